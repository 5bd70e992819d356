/*
 * Shows a reusable message dialog with an icon, a message label and up to three buttons, set up by
 * static factory methods. Each factory creates a new instance, calls SetTextAndSize for the title,
 * message and height, and loads an icon, falling back to the system question icon if the load
 * fails. It then hides or relabels buttons and shows the box either modelessly (Show,
 * ShowMailAlert) or modally (ShowDialog, ShowDialogAutoOk). The mode field turns the Yes buttons
 * into mail actions on the owning launcher form, and the timer counts seconds down to an automatic
 * Yes.
 */
namespace CLaunch2
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using CLaunch2.Item;

  /// <summary>
  /// MsgBox
  /// </summary>
  public class MsgBox : Form
  {
    //1:MailAlert
    private int       _MsgBoxMode = 0;
    /// <summary>
    /// Only ShowMailAlert sets this, and the mode-1 branches of the Yes handlers dereference it, so
    /// mode 1 must never be set without it.
    /// </summary>
    private CLaunchForm CForm;

    /// <summary>
    /// Seconds left before the automatic Yes; each timer tick takes one away.
    /// </summary>
    private int       _CountDown = 0;
    private string    _CountDownMsg = "";
    /// <summary>
    /// When true, the Shown handler centres the box on the mouse cursor instead of keeping the
    /// CenterParent start position.
    /// </summary>
    private bool      _ShowCenter   = false;

    private IContainer components = null;
    private Button     BtnNo;
    private Label      LblMsg;
    private PictureBox PbxIcon;
    private Button     BtnYes;
    private Timer      TmAutoOk;
    private Label      LblCdt;
    private Button     BtnYes2;
    private GroupBox   groupBox1;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MsgBox()
    {
      InitializeComponent();
      Icon = Util.ICON_APP;
      Font = Util.DLG_FONT;
    }

    //Shown
    private void MsgBox_Shown(object sender, EventArgs e)
    {
      if (_ShowCenter)
      {
        // This runs on Shown, after SetTextAndSize has fixed the final height, so centring uses
        // the grown size.
        Util.CenterForm(this, Cursor.Position);
      }
    }

    private void BtnYes2_Click(object sender, EventArgs e)
    {
      // The timer is stopped first so that a pending Tick cannot set Yes and close again after the
      // user has chosen.
      if (TmAutoOk.Enabled)
      {
        TmAutoOk.Stop();
      }
      if (_MsgBoxMode == 1)
      {
        // In mail-alert mode this button starts the configured external mail program;
        // ShowMailAlert hides it when no program is configured.
        Util.ProcessStart(CForm.CEnv.MailSoft, "", false);
      }
      DialogResult = DialogResult.Yes;
      Close();
    }

    //はい
    private void  BtnYes_Click(object sender, EventArgs e)
    {
      if (TmAutoOk.Enabled)
      {
        TmAutoOk.Stop();
      }
      if (_MsgBoxMode == 1)
      {
        // In mail-alert mode Yes runs the mail check (the received-mail list) instead of only confirming.
        CForm.MailChk();
      }
      DialogResult = DialogResult.Yes;
      Close();
    }

    //いいえ
    private void  BtnNo_Click(object sender, EventArgs e)
    {
      if (TmAutoOk.Enabled)
      {
        TmAutoOk.Stop();
      }
      // The Escape key also reaches this handler through the PreviewKeyDown handler, so Escape
      // likewise stops the countdown.
      DialogResult = DialogResult.No;
      Close();
    }

    /// <summary>
    /// メールアラート表示
    /// </summary>
    /// <param name="cf">メインフォーム</param>
    /// <param name="msg">メッセージ</param>
    /// <param name="title">タイトル</param>
    public static void ShowMailAlert(CLaunchForm cf, string msg, string title)
    {
      MsgBox mb = new MsgBox( );
      mb.SetTextAndSize(msg, title);
      mb.CForm = cf;
      mb._MsgBoxMode = 1;
      Bitmap   bmp = Util.GetIcon( "shell32.dll|277", 32 );
      mb.PbxIcon.Image   = (bmp == null ? SystemIcons.Question.ToBitmap() : bmp);
      // A null or empty mail program path hides the second button, leaving only the built-in
      // mailer button and the close button.
      if (cf.CEnv.MailSoft != null && cf.CEnv.MailSoft.Length > 0)
      {
        mb.BtnYes2.Text = "メーラー起動";
      }
      else
      {
        mb.BtnYes2.Visible = false;
      }

      mb.BtnYes.Text = "内蔵メーラー起動";
      mb.BtnNo.Text  = "閉じる";

      mb._ShowCenter = true;
      mb.TopMost     = true;
      // The box is shown modelessly, so this method returns at once and the button handlers act
      // later on the owner form.
      mb.Show( cf );
    }

    /// <summary>
    /// フォーム表示
    /// </summary>
    /// <param name="owner">表示元フォーム</param>
    /// <param name="msg">メッセージ</param>
    /// <param name="title">タイトル</param>
    /// <param name="szw">幅</param>
    /// <param name="szh">高さ</param>
    public static void Show( Form owner, string msg, string title, int szw = 0, int szh=0)
    {
      MsgBox mb = new MsgBox( );
      mb.SetTextAndSize(msg, title, szw, szh);
      Bitmap   bmp = Util.GetIcon( "shell32.dll|277", 32 );
      mb.PbxIcon.Image   = (bmp == null ? SystemIcons.Question.ToBitmap() : bmp);
      // Only BtnYes stays visible, relabelled OK; no result is returned because the form is
      // modeless.
      mb.BtnYes2.Visible = false;
      mb.BtnNo.Visible   = false;
      mb.BtnYes.Text     = "OK";
      mb._ShowCenter     = true;
      mb.TopMost         = true;
      mb.Show( owner );
    }

    //ShowDialog
    /// <summary>
    /// ダイアログ表示
    /// </summary>
    /// <param name="owner">表示元フォーム</param>
    /// <param name="msg">メッセージ</param>
    /// <param name="title">タイトル</param>
    /// <param name="icnstat">アイコン種別</param>
    /// <param name="szx">幅</param>
    /// <param name="szy">高さ</param>
    /// <returns>押されたボタン</returns>
    public static DialogResult ShowDialog( Form owner, string msg, string title, IconStat icnstat=IconStat.Question, int szx=0, int szy=0)
    {
      // The owner can be any form; only a CLaunchMenu owner gets this flag while the modal box
      // holds focus.
      CLaunchMenu cm = owner as CLaunchMenu;
      if (cm != null)
      {
        cm._SkipDeactivateEvent = true;      //メッセージBOX中にアプリがバックに回るのを許可
      }
      MsgBox   mb = new MsgBox();
      mb.SetTextAndSize(msg, title);

      Bitmap   bmp = null;
      // Question, Alert and all other values each load a different shell32 icon index.
      if (icnstat == IconStat.Question)
      {
        bmp = Util.GetIcon("shell32.dll|23", 32);
      }
      else if (icnstat == IconStat.Alert)
      {
        bmp = Util.GetIcon("shell32.dll|77", 32);
      }
      else
      {
        bmp = Util.GetIcon("shell32.dll|277", 32);
      }
      mb.PbxIcon.Image   = (bmp == null ? SystemIcons.Question.ToBitmap() : bmp );
      mb.BtnYes2.Visible = false;
      // The call is modal; closing through the title bar instead of a button gives Cancel rather
      // than Yes or No.
      return mb.ShowDialog( owner );
    }

    //自動OK
    /// <summary>
    /// 自動OKダイアログ表示
    /// </summary>
    /// <param name="owner">表示元フォーム</param>
    /// <param name="msg">メッセージ</param>
    /// <param name="title">タイトル</param>
    /// <param name="wait_sec">自動実行までの秒数</param>
    /// <returns>押されたボタン</returns>
    public static DialogResult ShowDialogAutoOk(Form owner, string msg, string title, int wait_sec)
    {
      CLaunchMenu cm = owner as CLaunchMenu;
      if (cm != null)
      {
        cm._SkipDeactivateEvent = true;      //メッセージBOX中にアプリがバックに回るのを許可
      }

      MsgBox   mb = new MsgBox( );
      mb.SetTextAndSize(msg, title);
      
      Bitmap   bmp = Util.GetIcon( "shell32.dll|277", 32 );
      mb.PbxIcon.Image   = (bmp == null ? SystemIcons.Question.ToBitmap() : bmp);
      mb.BtnYes2.Visible = false;
      mb.BtnYes.Text     = "直ちに実行";
      mb.BtnNo.Text      = "キャンセル";
      mb._ShowCenter     = true;
      // Example: wait_sec 5 shows 5 at once, then the ticks show 4, 3, 2 and 1, and the fifth
      // tick, about 5 s later, reaches 0 and returns Yes.
      mb._CountDown      = wait_sec;
      mb._CountDownMsg   = " 秒後に実行"; 
      mb.LblCdt.Text     = "（" + wait_sec.ToString( ) + mb._CountDownMsg + "）";
      mb.TmAutoOk.Interval = 1000;
      // The timer starts before ShowDialog; its ticks are delivered by the dialog's own message
      // loop.
      mb.TmAutoOk.Start();
      return mb.ShowDialog( owner );
    }

    //テキストサイズ設定
    private void SetTextAndSize(string msg, string title, int szw=0, int szh=0)
    {
      Text = title;

      // A literal backslash-n, <br> or <BR> in the message becomes a real line break.
      msg = msg.Replace(@"\n", "\n");
      msg = msg.Replace(@"<br>", "\n");
      msg = msg.Replace(@"<BR>", "\n");
      LblMsg.Text = msg;
      // Both dimensions must be nonzero to force a size; otherwise only the height is adjusted.
      if (szw != 0 && szh != 0)
      {
        Size = new Size(szw, szh);
      }
      else
      {
        // Measures the wrapped text at the label's width with unbounded height. Example: label 45
        // high and text measuring 75 gives h = 30, so the form grows by 30; the four-side anchors
        // stretch the label and group box, and the bottom-anchored buttons move down. The form
        // never shrinks.
        Size sz = TextRenderer.MeasureText(msg, LblMsg.Font, new Size(LblMsg.Width, Int32.MaxValue), TextFormatFlags.WordBreak);
        int  h  = sz.Height - LblMsg.Height;
        if (h > 0)
        {
          Size = new Size(Width, Height + h);
        }
      }
    }

    //csec秒後に自動で"はい"を押したことにする
    private void  TmAutoOk_Tick(object sender, EventArgs e)
    {
      _CountDown--;
      LblCdt.Text = "（" + _CountDown.ToString() + _CountDownMsg + "）";
      // Using <= instead of == also closes on the first tick when the countdown started at zero or
      // below.
      if (_CountDown <= 0)
      {
        TmAutoOk.Stop();
        DialogResult = DialogResult.Yes;
        Close();
      }
    }

    //ESC
    private void MsgBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        BtnNo_Click(BtnNo, EventArgs.Empty);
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
      this.components = new Container();
      this.BtnNo      = new Button();
      this.LblMsg     = new Label();
      this.LblCdt     = new Label();
      this.PbxIcon    = new PictureBox();
      this.BtnYes     = new Button();
      this.TmAutoOk   = new Timer(this.components);
      this.BtnYes2    = new Button();
      this.groupBox1  = new GroupBox();
      ((ISupportInitialize)(this.PbxIcon)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      //
      // BtnNo
      //
      this.BtnNo.Anchor   = AnchorStyles.Bottom | AnchorStyles.Right;
      this.BtnNo.Location = new Point(225, 95);
      this.BtnNo.Name     = "BtnNo";
      this.BtnNo.Size     = new Size(85, 25);
      this.BtnNo.TabIndex = 1;
      this.BtnNo.Text     = "いいえ";
      this.BtnNo.UseVisualStyleBackColor = true;
      this.BtnNo.Click          += new EventHandler(this.BtnNo_Click);
      this.BtnNo.PreviewKeyDown += new PreviewKeyDownEventHandler(this.MsgBox_PreviewKeyDown);
      //
      // LblMsg
      //
      this.LblMsg.Anchor    = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.LblMsg.Location  = new Point(75, 25);
      this.LblMsg.Name      = "LblMsg";
      this.LblMsg.Size      = new Size(255, 45);
      this.LblMsg.TabIndex  = 0;
      this.LblMsg.Text      = "メッセージ";
      this.LblMsg.TextAlign = ContentAlignment.MiddleLeft;
      //
      // LblCdt
      //
      this.LblCdt.Anchor    = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.LblCdt.Location  = new Point(120, 70);
      this.LblCdt.Name      = "LblCdt";
      this.LblCdt.Size      = new Size(210, 20);
      this.LblCdt.TabIndex  = 1;
      this.LblCdt.TextAlign = ContentAlignment.MiddleLeft;
      //
      // PbxIcon
      //
      this.PbxIcon.Location = new Point(35, 35);
      this.PbxIcon.Name     = "PbxIcon";
      this.PbxIcon.Size     = new Size(32, 32);
      this.PbxIcon.TabIndex = 4;
      this.PbxIcon.TabStop  = false;
      //
      // BtnYes
      //
      this.BtnYes.Anchor   = AnchorStyles.Bottom | AnchorStyles.Right;
      this.BtnYes.Location = new Point(130, 95);
      this.BtnYes.Name     = "BtnYes";
      this.BtnYes.Size     = new Size(85, 25);
      this.BtnYes.TabIndex = 0;
      this.BtnYes.Text     = "はい";
      this.BtnYes.UseVisualStyleBackColor = true;
      this.BtnYes.Click          += new EventHandler(this.BtnYes_Click);
      this.BtnYes.PreviewKeyDown += new PreviewKeyDownEventHandler(this.MsgBox_PreviewKeyDown);
      //
      // TmAutoOk
      //
      this.TmAutoOk.Interval = 1000;
      this.TmAutoOk.Tick    += new EventHandler(this.TmAutoOk_Tick);
      //
      // BtnYes2
      //
      this.BtnYes2.Anchor   = AnchorStyles.Bottom | AnchorStyles.Right;
      this.BtnYes2.Location = new Point(35, 95);
      this.BtnYes2.Name     = "BtnYes2";
      this.BtnYes2.Size     = new Size(85, 25);
      this.BtnYes2.TabIndex = 2;
      this.BtnYes2.Text     = "はい2";
      this.BtnYes2.UseVisualStyleBackColor = true;
      this.BtnYes2.Click          += new EventHandler(this.BtnYes2_Click);
      this.BtnYes2.PreviewKeyDown += new PreviewKeyDownEventHandler(this.MsgBox_PreviewKeyDown);
      //
      // groupBox1
      //
      this.groupBox1.Anchor    = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.groupBox1.BackColor = Color.FromArgb(249, 249, 249);
      this.groupBox1.Controls.Add(this.LblCdt);
      this.groupBox1.Controls.Add(this.PbxIcon);
      this.groupBox1.Controls.Add(this.LblMsg);
      this.groupBox1.Location  = new Point(-5, -10);
      this.groupBox1.Name      = "groupBox1";
      this.groupBox1.Size      = new Size(355, 95);
      this.groupBox1.TabIndex  = 3;
      this.groupBox1.TabStop   = false;
      this.groupBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.MsgBox_PreviewKeyDown);
      //
      // MsgBox
      //
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode       = AutoScaleMode.Font;
      this.BackColor           = SystemColors.Control;
      this.ClientSize          = new Size(344, 131);
      this.Controls.Add(this.BtnYes2);
      this.Controls.Add(this.BtnNo);
      this.Controls.Add(this.BtnYes);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle     = FormBorderStyle.FixedSingle;
      this.MaximizeBox         = false;
      this.MinimizeBox         = false;
      this.Name                = "MsgBox";
      this.StartPosition       = FormStartPosition.CenterParent;
      this.Text                = "メッセージボックス";
      this.Shown          += new EventHandler(this.MsgBox_Shown);
      this.PreviewKeyDown += new PreviewKeyDownEventHandler(this.MsgBox_PreviewKeyDown);
      ((ISupportInitialize)(this.PbxIcon)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// 表示内容列挙型
    /// </summary>
    public enum IconStat
    {
      /// <summary>
      /// 情報
      /// </summary>
      Info,
      /// <summary>
      /// 確認
      /// </summary>
      Question,
      /// <summary>
      /// 注意
      /// </summary>
      Alert,
    }
  }
}
