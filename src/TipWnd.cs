/*
 * Shows a non-activating, topmost hint window with either a line of text and an optional icon or a
 * mouse gesture with its action text, plus a bar showing how much display time is left. The public
 * ShowTipWnd overloads measure the content and store what Paint draws, then pass a size to the
 * private overload. That overload adds the bar strip, places the window centred on an owner or at
 * the cursor below other visible hint windows, shows it and starts the lifetime. A
 * BackgroundWorker polls elapsed ticks and reports progress, so the UI thread repaints the
 * shrinking bar and keeps the window topmost. On completion or on a mouse click, HideTipWnd calls
 * the base form's SetOpacityWnd.
 */
namespace CLaunch2
{
  using System;
  using System.Linq;
  using System.Windows.Forms;
  using System.Threading;
  using System.Web;
  using System.Drawing;
  using System.ComponentModel;
  using System.Drawing.Drawing2D;

  using CLaunch2.Item;

  /// <summary>
  /// TipWnd
  /// </summary>
  public class TipWnd : BaseForm
  {
    /// <summary>
    /// Extended style bits OR-ed into CreateParams; the SWP flags let SetWindowPos keep the window
    /// topmost without moving, resizing or activating it.
    /// </summary>
    private const int  WS_EX_TOOLWINDOW = 0x00000080;
    private const int  WS_EX_NOACTIVATE = 0x08000000;
    private const uint SWP_NOSIZE       = 0x0001;
    private const uint SWP_NOMOVE       = 0x0002;
    private const uint SWP_NOACTIVATE   = 0x0010;

    private IContainer components = null;
    private Form      _OwnerForm;
    private Font      _UIFont18;    //ジェスチャー
    private Bitmap    _Ico;
    private GestureItem _GItm;
    /// <summary>
    /// The lifetime fields are in milliseconds; the worker thread writes _CurTime and Paint reads
    /// it.
    /// </summary>
    private int       _LifeTime;
    private int       _StartTime;
    private int       _CurTime;
    private BackgroundWorker _BgW;
    /// <summary>
    /// The margin and bar height are scaled for DPI.
    /// </summary>
    private int       _Margin   = Util.ToDpiInt(10);
    private int       _BarH     = Util.ToDpiInt(2);
    private bool      _DispProgbar  = true;
    private string    _TipText  = "";
    private Rectangle _LifeTimeBar  = Rectangle.Empty;
    /// <summary>
    /// -99999 is a sentinel meaning that no other hint window was found during enumeration.
    /// </summary>
    private int       _WndTop   = -99999;
    /// <summary>
    /// Only a mouse click sets this, so callers can use MouseDownClose to tell a click-close from a
    /// timeout.
    /// </summary>
    private bool      _MouseDownClose = false;

    /// <summary>_MouseDownClose プロパティ</summary>
    public bool MouseDownClose { get { return _MouseDownClose; } }
    /// <summary>ShowWithoutActivation プロパティ</summary>
    protected override bool ShowWithoutActivation { get { return true; } }

    /// <summary>
    /// ウィンドウ拡張スタイルCreateParams
    /// </summary>
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        // The styles are skipped in design mode so the designer shows an ordinary window.
        if (!this.DesignMode)
        {
          //タスクバーに表示しない＋アクティブにしない
          cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
        }
        return cp;
      }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="owner">表示元フォーム</param>
    public TipWnd( Form owner=null )
    {
      InitializeComponent();
      DoubleBuffered = true; //ダブルバッファ
      ShowInTaskbar  = false;
      TopMost = true;
      Visible = false;

      //Window検出時にこのTextで引っかかるのでユニークなのを設定
      Text = (owner == null ? Util.WND_TTL_TIPW : Util.WND_TTL_TIPW_FIX);

      Font = new Font(Util.DLG_FONT.Name, Util.DLG_FONT.Size + 1.00f, FontStyle.Bold );
      // Glyph font for the gesture line: 18 pixels, DPI-scaled, with the face chosen by OS
      // version.
      _UIFont18 = new Font((Util.OS_VER == 11 ? Util.W11UI_FONT_NAME : Util.W10UI_FONT_NAME), Util.ToDpiInt( 18 ), GraphicsUnit.Pixel );

      _OwnerForm = owner;
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// ヒントウィンドウを表示する
    /// </summary>
    /// <param name="tiptext">ヒント文字列</param>
    /// <param name="lifetime">表示時間(msec)</param>
    /// <param name="ico">アイコンビットマップ</param>
    public void ShowTipWnd(string tiptext, int lifetime=0, Bitmap ico=null )
    {
      Graphics g = Graphics.FromHwnd(Handle);
      Size sz    = TextRenderer.MeasureText( tiptext, Font );
      g.Dispose();

      _TipText = tiptext;
      _GItm = null;
      _Ico  = ico;
      if (_Ico != null)
      {
        // Example: 120x16 text with a 32x32 icon and margin 10 gives 120+32+5 = 157 by 32, and
        // adding twice the margin passes 177x52 on.
        sz.Width += _Ico.Width + _Margin/2;
        sz.Height = Math.Max(sz.Height, _Ico.Height);
      }

      ShowTipWnd(Cursor.Position, new Size(sz.Width + _Margin * 2, sz.Height + _Margin * 2), lifetime);
    }

    /// <summary>
    /// ヒントウィンドウを表示する
    /// </summary>
    /// <param name="gi">ジェスチャー</param>
    /// <param name="lifetime">表示時間(msec)</param>
    public void ShowTipWnd( GestureItem gi, int lifetime=0 )
    {
      // The text is cleared so Paint takes the gesture branch; a null gesture returns before
      // anything is shown.
      _TipText = "";
      _GItm  = gi; 
      if (_GItm == null)
      {
        return;
      }

      Graphics g = Graphics.FromHwnd(Handle);
      string   gs = _GItm.Gesture; 
      // The arrow characters are swapped for glyph codes of the UI font; Paint repeats the same
      // mapping so the measured size and the drawn text match.
      gs = gs.Replace("→", "\uF0AF ");
      gs = gs.Replace("←", "\uF0B0 ");
      gs = gs.Replace("↑", "\uF0AD ");
      gs = gs.Replace("↓", "\uF0AE ");
      if (_GItm.RbtnClick)
      {
       gs = "\uE962 " + gs;
      }

      Size   sz1 = TextRenderer.MeasureText(gs, _UIFont18);
      Size   sz2 = TextRenderer.MeasureText(_GItm.ActPathStr, Font);
      sz1.Width  = Math.Max(sz1.Width, sz2.Width);
      // Two lines are stacked with a 4-pixel gap, and the width is the wider of the two.
      sz1.Height = sz1.Height + sz2.Height + 4;

      //表示
      ShowTipWnd(Cursor.Position, new Size( sz1.Width + _Margin * 2, sz1.Height + _Margin * 2 ), lifetime );
    }

    //ヒントウィンドウを表示する
    private void  ShowTipWnd(Point pt, Size sz, int lifetime=0 )
    {
      int   bw = Util.ToDpiInt( 2 );
      // Example: with _BarH and bw both 2, a 177x52 size becomes 177x54, and the bar lies at (2,
      // 50) with size 173x2, bw above the bottom edge.
      sz.Height += _BarH;
      _LifeTimeBar = new Rectangle(bw, sz.Height - (_BarH+bw), sz.Width - bw*2, _BarH ); 
      //ウィンドウサイズ設定
      Size = sz;

      if (_OwnerForm != null)
      {
        // A tip with an owner is centred on it and takes no part in stacking.
        Location = new Point(_OwnerForm.Left + (_OwnerForm.Width - Width) / 2, _OwnerForm.Top + (_OwnerForm.Height - Height) / 2);
      }
      else
      {
        //マウスが中央に来るように配置
        Util.CenterForm(this, pt);

        // The sentinel is reset before enumerating, so windows seen on an earlier call do not
        // count.
        _WndTop = -99999;
        Util.EnumWindows(EnumWindowCallBack, IntPtr.Zero);
        if (_WndTop != -99999)
        {
          // Places this tip 5 px below the lowest bottom edge among the visible owner-less tips.
          Top = _WndTop + 5;
        }
      }

      Opacity = 0.8f;

      //表示
      Visible = true;
      Invalidate();
      // A lifetime of 0 starts no countdown; the window then stays until it is hidden or clicked.
      SetLifeTime(lifetime);
    }

    //EnumWindowコールバック
    //表示中の他のヒントウィンドウの下端を求める
    private bool  EnumWindowCallBack(IntPtr hWnd, IntPtr lparam)
    {
      //ウインドウが表示されていなければ無視する
      if (!Util.IsWindowVisible(hWnd))
      {
        return true;
      }
      //ウィンドウのｷｬﾌﾟｼｮﾝ文字列がヒントウィンドウ以外
      string ttl = Util.GetWindowTitle(hWnd);
      if (ttl != Util.WND_TTL_TIPW)
      {
        return true;
      }
      //ウィンドウの位置を取得する
      Util.RECT rc;
      Util.GetWindowRect(hWnd, out rc);

      if (_WndTop == -99999)
      {
        _WndTop = rc.bottom;
      }
      else
      {
        _WndTop = Math.Max( _WndTop, rc.bottom );
      }
      // Returning true continues enumeration over all top-level windows.
      return true;
    }
    /// <summary>
    /// 表示時間を設定
    /// </summary>
    /// <param name="lifetime">time(msec)</param>
    public void SetLifeTime(int lifetime )
    {
       // While the worker is busy, a new call only resets the fields; the running loop rereads
       // them, so the new lifetime takes effect without a second worker.
       if (lifetime != 0)
      {
        _LifeTime  = lifetime;
        _CurTime   = lifetime;
        _StartTime = Environment.TickCount;
        if (_BgW == null)
        {
          _BgW = new BackgroundWorker();
          _BgW.WorkerReportsProgress      = true;
          _BgW.DoWork             += new DoWorkEventHandler(BgW_DoWork);
          _BgW.ProgressChanged    += new ProgressChangedEventHandler(BgW_ProgressChanged);
          _BgW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BgW_RunWorkerCompleted);
        }
        if (!_BgW.IsBusy)
        {
          _BgW.RunWorkerAsync();
        }
      }
    }
    private void BgW_DoWork(object sender, DoWorkEventArgs e)
    {
      do
      {
        // The remaining time is recomputed each pass from TickCount, about every 15 ms, until it
        // is 0 or less.
        _CurTime = _LifeTime - (Environment.TickCount - _StartTime);
        Thread.Sleep(15);
        _BgW.ReportProgress(0);
      }  while (_CurTime > 0 );

      // Set to zero so the final paint draws an empty bar rather than a small negative width.
      _CurTime = 0;
    }
    private void BgW_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // The worker can report after the window is hidden or disposed, so the repaint and
      // SetWindowPos are skipped then.
      if (!IsDisposed && Visible)
      {
        Invalidate(_LifeTimeBar);
        // Each report raises the window back to topmost without activating it, keeping it above
        // windows that became topmost later.
        Util.SetWindowPos(Handle, Util.HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
      }
    }
    //終了
    private void BgW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Completion fires on the UI thread once the lifetime has run out.
      HideTipWnd();
    }
    //マウスClick
    private void TipWnd_MouseDown(object sender, MouseEventArgs e)
    {
      _MouseDownClose = true;
      HideTipWnd();
    }

    //非表示
    /// <summary>
    /// ヒントウィンドウを非表示
    /// </summary>
    public void HideTipWnd()
    {
      if (Visible)
      {
        // Nothing happens when the window is already hidden.
        SetOpacityWnd(true, 0.1);
      }
    }
    //描画
    private void TipWnd_Paint(object sender, PaintEventArgs e)
    {
      // The whole window is filled black first; the text and bar are drawn over it in white and
      // gray.
      e.Graphics.FillRectangle(Brushes.Black, 0, 0, Width, Height);
      if (_GItm != null)
      {
        string   gs = _GItm.Gesture;   //グリフ
        gs = gs.Replace("→", "\uF0AF ");
        gs = gs.Replace("←", "\uF0B0 ");
        gs = gs.Replace("↑", "\uF0AD ");
        gs = gs.Replace("↓", "\uF0AE ");
        if (_GItm.RbtnClick)
        {
         gs = "\uE962 " + gs;
        }

        TextRenderer.DrawText(e.Graphics, gs, _UIFont18, new Point(_Margin, _Margin), Color.White);
        Size   sz1 = TextRenderer.MeasureText(gs, _UIFont18);
        TextRenderer.DrawText(e.Graphics, _GItm.ActPathStr, Font, new Point(_Margin, _Margin + sz1.Height + 4), Color.White); 
      }
      else
      {
        Point   pt = new Point(_Margin, _Margin); 
        if (_Ico != null)
        {
          // The icon is centred vertically within the content area between the margins.
          e.Graphics.DrawImage(_Ico, pt.X, pt.Y + (Height - _Margin * 2 - _Ico.Height) / 2 );
          pt.X += _Ico.Width + _Margin/2;
        }
        TextRenderer.DrawText(e.Graphics, _TipText, Font, pt, Color.White);
      }
      //プログレスバー
      if (_DispProgbar)
      {
        Rectangle   rcb = _LifeTimeBar;
        // Bar width shrinks in proportion to remaining time: a 200 px bar with 1500 of 3000 ms
        // left draws 100 px.
        rcb.Width = (int)((float)_LifeTimeBar.Width * (float)_CurTime / (float)_LifeTime);
        e.Graphics.FillRectangle(Brushes.DimGray, _LifeTimeBar);
        e.Graphics.FillRectangle( Brushes.WhiteSmoke, rcb);
      }
    }

    /// <summary>
    /// ヒントウィンドウを表示する
    /// </summary>
    /// <param name="msg">ヒント文字列</param>
    /// <param name="lifetime">表示時間(msec)</param>
    /// <param name="ico">アイコンビットマップ</param>
    /// <param name="owner">表示元フォーム</param>
    /// <returns>表示したヒントウィンドウ</returns>
    public static TipWnd ShowTipWnd(string msg, int lifetime, Bitmap ico=null, Form owner=null)
    {
      TipWnd   ta = new TipWnd( owner );
      // The fade action is set to Close, so each tip made by these factories is a one-shot
      // instance.
      ta.FadeOutAct = FadeOutActType.Close;
      ta.ShowTipWnd(msg, lifetime, ico );
      return ta;
    }

    /// <summary>
    /// ヒントウィンドウを表示する
    /// </summary>
    /// <param name="msg">ヒント文字列</param>
    /// <param name="lifetime">表示時間(msec)</param>
    /// <param name="color">アイコン色</param>
    /// <param name="owner">表示元フォーム</param>
    /// <returns>表示したヒントウィンドウ</returns>
    public static TipWnd ShowTipWnd(string msg, int lifetime, Color color, Form owner = null )
    {
      // Builds a 32x32 icon filled with the given colour and edged in white, then shows it through
      // the bitmap overload.
      Bitmap   bmp = new Bitmap(32, 32);
      using (Graphics gx = Graphics.FromImage(bmp))
      {
        using (SolidBrush bbr = new SolidBrush(color))
        {
          gx.FillRectangle(bbr, 0, 0, 32, 32);
          gx.DrawRectangle(Pens.White, 0, 0, 31, 31);
          return ShowTipWnd(msg, lifetime, bmp, owner );
        }
      }
    }

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップ
    /// </summary>
    /// <param name="disposing">マネージリソースを破棄する場合 true</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //フォーム初期化
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode       = AutoScaleMode.Font;
      this.BackColor           = SystemColors.Window;
      this.ClientSize          = new Size(159, 78);
      this.MaximizeBox         = false;
      this.MinimizeBox         = false;
      this.Name                = "TipWnd";
      this.TopMost             = true;
      this.Paint     += new PaintEventHandler(this.TipWnd_Paint);
      this.MouseDown += new MouseEventHandler(this.TipWnd_MouseDown);
      this.ResumeLayout(false);
    }
  }
}
