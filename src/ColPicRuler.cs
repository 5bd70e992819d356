/*
 * Shows a borderless, topmost on-screen ruler that draws ticks, numbers, a length label and
 * optional dashed dividers along its long side, and lets the user move, resize, rotate and fit it
 * with the mouse. Its look lives in static fields (color, orientation, divider count, zoom and
 * last bounds), so every instance shares them and a ruler opened later reuses whatever the
 * previous one left. Mouse and menu handlers only change those fields or the form bounds and then
 * repaint, and the Paint handler rebuilds the whole picture from that state. Moves and edge
 * resizes are handed to the window manager: capture is released and WM_NCLBUTTONDOWN is sent with
 * a hit-test code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CLaunch2.Item;

namespace CLaunch2 {
    /// <summary>ルーラーフォーム</summary>
    public class ColPicRuler : BaseForm {

        /// <summary>
        /// Background scheme index read by the Paint handler: 0 black, 1 white, 2 gray, 3 red, 4
        /// blue, 5 yellow, 6 green; any other value falls to the default case and paints black with
        /// white lines. Being static, it is shared by all rulers and kept after one closes.
        /// </summary>
        public static int RulerColor = 0;
        /// <summary>
        /// True when the ruler measures along its height; it picks the axis for ticks, dividers,
        /// fit and size commands, and the constructor's default 50x500 versus 500x50 shape.
        /// </summary>
        public static bool RulerVertical = false;
        /// <summary>
        /// Number of equal parts marked by dashed divider lines; the Paint handler draws lines only
        /// for 2 to 5, so 0 or any other value shows none.
        /// </summary>
        public static int RulerGlid = 0;
        /// <summary>
        /// Bounds saved when the ruler is closed from its menu; while empty, the constructor places
        /// a new ruler at the cursor instead.
        /// </summary>
        public static Rectangle RulerRect = Rectangle.Empty;
        /// <summary>
        /// Pixels per ruler unit; the Paint handler and the wheel-down step keep it at 0.5 or more,
        /// and the label shows the form length divided by it.
        /// </summary>
        public static float RulerZoom = 1.0f;

        CLaunchForm _CForm;
        ColPicItem _CPItm;

        /// <summary>
        /// Set on mouse down and cleared on mouse up or once a native move or resize starts; while
        /// set, MouseMove watches for a drag instead of updating the cursor shape.
        /// </summary>
        bool _MouseDownFlag = false;

        /// <summary>
        /// Screen coordinates of the last press, compared against Cursor.Position to detect a drag
        /// of more than 2 pixels.
        /// </summary>
        System.Drawing.Point _MouseDownPoint = new Point(-1, -1);

        Cursor _CurrentCursor = Cursors.Default;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Applied only outside the designer: the no-activate style keeps a click on the ruler from
        /// taking focus away from the window being measured, and the tool-window style keeps it out
        /// of the Alt+Tab list.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                if (!DesignMode) {
                    cp.ExStyle |= 0x08000080; // WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW
                }
                return cp;
            }
        }

        /// <summary>
        /// The wheel handler is attached here, while the other handlers are wired in
        /// InitializeComponent.
        /// </summary>
        public ColPicRuler(CLaunchForm cf, ColPicItem cpitm) {
            InitializeComponent();
            _CForm = cf;
            _CPItm = cpitm;

            this.Font = Util.DLG_FONT;
            this.DoubleBuffered = true; // ダブルバッファ イラつくちらつきを防止
            ShowInTaskbar = false;
            TopMost = true;

            this.Text = Util.WND_TTL_CPIC;

            this.MouseWheel += new MouseEventHandler(ColPicRulero_MouseWheel);

            this.SetOpacityWnd(true, 0.7); // 透明度

            // A saved rectangle wins; otherwise the top-left corner goes to the mouse pointer with
            // a 500-pixel length and 50-pixel thickness in the current orientation.
            if (RulerRect != Rectangle.Empty) {
                this.Bounds = RulerRect;
            }else if (RulerVertical) {
                Bounds = new Rectangle(Cursor.Position.X, Cursor.Position.Y, 50, 500);
            } else {
                Bounds = new Rectangle(Cursor.Position.X, Cursor.Position.Y, 500, 50);
            }
        }

        /// <summary>
        /// Repaints everything from the static fields on each call: background, dashed dividers,
        /// the length label, then ticks and their numbers. The brushes and pen are created per call
        /// and disposed at the end.
        /// </summary>
        private void ColPicRuler_Paint(object sender, PaintEventArgs e) {
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor; // ( Default 補間モード バイリニア) InterpolationMode.NearestNeighbor(濃淡の色をパレットの色に一致させる)
            
            SolidBrush bcolor, fcolor;
            Pen pen;
            switch (RulerColor) { // ２色以内推奨
            default: // 0: 黒背景、白文字
                bcolor = new SolidBrush(Color.Black);
                pen = new Pen(Color.White);
                break;
            case 1: // 白背景、黒文字
                bcolor = new SolidBrush(Color.White);
                pen = new Pen(Color.Black);
                break;
            case 2: // Gray(グレー背景、白文字)
                bcolor = new SolidBrush(Color.DimGray);
                pen = new Pen(Color.White);
                break;
            case 3: // Red
                bcolor = new SolidBrush(Color.FromArgb(234, 67, 53));
                pen = new Pen(Color.White);
                break;
            case 4: // Blue
                bcolor = new SolidBrush(Color.FromArgb(66, 133, 244));
                pen = new Pen(Color.White);
                break;
            case 5: // Yellow
                bcolor = new SolidBrush(Color.FromArgb(251, 188, 5));
                pen = new Pen(Color.Black);
                break;
            case 6: // Green
                bcolor = new SolidBrush(Color.FromArgb(52, 168, 83));
                pen = new Pen(Color.White);
                break;
            }
            // The text brush takes the pen's color so numbers match the tick lines.
            fcolor = new SolidBrush(pen.Color);

            e.Graphics.FillRectangle(bcolor, new Rectangle(0, 0, this.Width, this.Height)); // 背景
            bcolor.Dispose();
            
            // Dividers are dashed; the style is switched back to solid before the ticks are drawn.
            pen.DashStyle = DashStyle.Dash;
            if (RulerVertical){
                switch (RulerGlid) { // グリッド線
                case 2:
                    // Positions use integer division and then step back one pixel, e.g. a
                    // 500-pixel ruler with 3 parts gets lines at 165 and 332.
                    e.Graphics.DrawLine(pen, 0, this.Height / 2 - 1, this.Width, this.Height / 2 - 1); // 2分割
                    break;
                case 3:
                    e.Graphics.DrawLine(pen, 0, this.Height / 3 - 1, this.Width, this.Height / 3 - 1);  // 3分割
                    e.Graphics.DrawLine(pen, 0, this.Height / 3 * 2 - 1, this.Width, this.Height / 3 * 2 - 1);
                    break;
                case 4:
                    e.Graphics.DrawLine(pen, 0, this.Height / 4 - 1, this.Width, this.Height / 4 - 1);  // 4分割
                    e.Graphics.DrawLine(pen, 0, this.Height / 4 * 2 - 1, this.Width, this.Height / 4 * 2 - 1);
                    e.Graphics.DrawLine(pen, 0, this.Height / 4 * 3 - 1, this.Width, this.Height / 4 * 3 - 1);
                    break;
                case 5:
                    e.Graphics.DrawLine(pen, 0, this.Height / 5 - 1, this.Width, this.Height / 5 - 1);  // 5分割
                    e.Graphics.DrawLine(pen, 0, this.Height / 5 * 2 - 1, this.Width, this.Height / 5 * 2 - 1);
                    e.Graphics.DrawLine(pen, 0, this.Height / 5 * 3 - 1, this.Width, this.Height / 5 * 3 - 1);
                    e.Graphics.DrawLine(pen, 0, this.Height / 5 * 4 - 1, this.Width, this.Height / 5 * 4 - 1);
                    break;
                }
            }else {
                switch (RulerGlid) { // グリッド線
                case 2:
                    e.Graphics.DrawLine(pen, this.Width / 2 - 1, 0, this.Width / 2 - 1, this.Height); // 2分割
                    break;
                case 3:
                    e.Graphics.DrawLine(pen, this.Width / 3 - 1, 0, this.Width / 3 - 1, this.Height);  // 3分割
                    e.Graphics.DrawLine(pen, this.Width / 3 * 2 - 1, 0, this.Width / 3 * 2 - 1, this.Height);
                    break;
                case 4:
                    e.Graphics.DrawLine(pen, this.Width / 4 - 1, 0, this.Width / 4 - 1, this.Height);  // 4分割
                    e.Graphics.DrawLine(pen, this.Width / 4 * 2 - 1, 0, this.Width / 4 * 2 - 1, this.Height);
                    e.Graphics.DrawLine(pen, this.Width / 4 * 3 - 1, 0, this.Width / 4 * 3 - 1, this.Height);
                    break;
                case 5:
                    e.Graphics.DrawLine(pen, this.Width / 5 - 1, 0, this.Width / 5 - 1, this.Height);  // 5分割
                    e.Graphics.DrawLine(pen, this.Width / 5 * 2 - 1, 0, this.Width / 5 * 2 - 1, this.Height);
                    e.Graphics.DrawLine(pen, this.Width / 5 * 3 - 1, 0, this.Width / 5 * 3 - 1, this.Height);
                    e.Graphics.DrawLine(pen, this.Width / 5 * 4 - 1, 0, this.Width / 5 * 4 - 1, this.Height);
                    break;
                }
            }

            pen.DashStyle = DashStyle.Solid;
            float wn = 1.0f; // 線の太さ
            // Length of the measuring side in pixels, the limit for tick positions.
            float wmax = (RulerVertical ? this.Height : this.Width);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // Clamped here before zoom is used as a divisor and multiplier, so a value below 0.5
            // set elsewhere is raised at paint time.
            RulerZoom = Math.Max(RulerZoom, 0.5f);
            string tx;
            SizeF sxz;
            float px;

            if (RulerVertical) {
                // Label is the length in ruler units with the zoom on a second line, e.g. height
                // 500 at zoom 2.0 gives "250" and "(×2)"; the closing parenthesis is a literal
                // inside the format string, so 1.5 shows "(×1.5)".
                tx = ((int)(this.Height / RulerZoom)).ToString() + "\r\n(×" + RulerZoom.ToString("0.#)"); // 目盛り倍率表示
                sxz = e.Graphics.MeasureString(tx, this.Font, int.MaxValue);
                // px is the top edge of the label box at the bottom end; the tick loop uses it to
                // skip numbers that would overlap the label.
                px = (int)(this.Height - sxz.Height);
                e.Graphics.DrawString(tx, this.Font, fcolor, new RectangleF(this.Width / 2 - sxz.Width / 2, px, sxz.Width, sxz.Height), sf);
            } else {
                tx = ((int)(this.Width / RulerZoom)).ToString() + "\r\n(×" + RulerZoom.ToString("0.#)"); // 目盛り倍率表示
                sxz = e.Graphics.MeasureString(tx, this.Font, int.MaxValue);
                // Here px is the left edge of the label box at the right end.
                px = (int)(this.Width - sxz.Width);
                e.Graphics.DrawString(tx, this.Font, fcolor, new RectangleF(px, this.Height / 2 - sxz.Height / 2, sxz.Width, sxz.Height), sf);
            }
            sf.Dispose();

            // With zoom below 1 the units run past the form length, so the limit is raised to
            // length/zoom; e.g. 500 pixels at 0.5 lets wn run to 1000 while pixel positions still
            // end near 500.
            if (RulerZoom < 1.0f) { // 倍率が1未満の場合は補正する
                wmax /= RulerZoom;
            }

            float wxz, wy;
            // wn takes odd values 1, 3, 5, ... and each tick marks unit wn+1 at pixel wn*zoom;
            // with zoom above 1 the pixel check below ends the loop before wn reaches wmax.
            while (wn <= wmax) {
                wxz = wn * RulerZoom; // 目盛り倍率表示をしている場合は倍率をかける
                if (wxz > wmax) {
                    break;
                }
                // Tick length grows with the unit it marks: 3 by default, 6 at multiples of 10, 9
                // at 50, 12 at 100; e.g. wn=49 marks 50 with 9 pixels and wn=99 marks 100 with 12.
                wy = (((wn + 1) % 10) == 0) ? 6 : 3; // 線の長さ
                wy = (((wn + 1) % 50) == 0) ? 9 : wy;
                wy = (((wn + 1) % 100) == 0) ? 12 : wy;
                if (RulerVertical) {
                    e.Graphics.DrawLine(pen, 0, wxz, wy, wxz); // 左目盛り
                    // Right and bottom ticks are one pixel longer than the left and top ones.
                    e.Graphics.DrawLine(pen, this.Width, wxz, this.Width - (wy + 1), wxz); // 右目盛り
                } else { 
                    e.Graphics.DrawLine(pen, wxz, 0, wxz, wy); // 上目盛り
                    e.Graphics.DrawLine(pen, wxz, this.Height, wxz, this.Height - (wy + 1)); // 下目盛り
                }
                // Only 12-pixel ticks, i.e. every 100 units, get a number, centered across the
                // ruler at the tick.
                if (wy == 12) { // 目盛り数字
                    tx = (wn + 1).ToString();
                    System.Console.WriteLine(tx);
                    sxz = e.Graphics.MeasureString(tx, this.Font, int.MaxValue);
                    if (RulerVertical) {
                        // A number is drawn only if its far edge stays before px; on a 500-pixel
                        // horizontal ruler at zoom 1, 100 to 400 are drawn, while 500 falls inside
                        // the label area and is skipped.
                        if (wxz + sxz.Height / 2 < px) {
                            e.Graphics.DrawString(tx, this.Font, fcolor, this.Width / 2 - sxz.Width / 2, wxz - sxz.Height / 2 + 2f); // 中央
                        }
                    } else {
                        if (wxz + sxz.Width / 2 < px) {
                            e.Graphics.DrawString(tx, this.Font, fcolor, wxz - sxz.Width / 2 + 2f, this.Height / 2 - sxz.Height / 2); // 中央
                        }
                    }
                } 
                // Stepping by 2 puts a tick every two units.
                wn = wn + 2;
            }
           
            pen.Dispose();
            fcolor.Dispose();
        }

        /// <summary>
        /// When IsCtrlkey holds, each wheel event moves zoom by 0.1 according to the sign of Delta
        /// and repaints; otherwise any wheel movement, up or down, toggles orientation.
        /// </summary>
        private void ColPicRulero_MouseWheel(object sender, MouseEventArgs e) {
            if (IsCtrlkey) {
                if (e.Delta > 0) {
                    RulerZoom = RulerZoom + 0.1f;
                }else if (e.Delta < 0) {
                    RulerZoom = RulerZoom - 0.1f;
                    // Only the decrease is floored at 0.5 here.
                    RulerZoom = Math.Max(RulerZoom, 0.5f);
                }
                this.Invalidate(); // 自身を再描画
            } else {
                RotateSize();
            }
        }

        /// <summary>
        /// A left press where GetHtPos returns nonzero starts a native resize with that code, and
        /// the flag is cleared so MouseMove does not also start a move; a press elsewhere leaves
        /// the flag set for drag detection.
        /// </summary>
        private void ColPicRuler_MouseDown(object sender, MouseEventArgs e) {
            _MouseDownFlag = true; // MouseDown フラグON
            _MouseDownPoint = Cursor.Position; // マウスダウンした位置
            if (e.Button == MouseButtons.Left) {
                int wpos = GetHtPos(e.X, e.Y); // マウスの位置
                if (wpos != 0) { // ドラッグでサイズ変更
                    // Capture is released first so the system can take the mouse for its resize
                    // loop.
                    Util.ReleaseCapture();
                    Util.SendMessage(this.Handle, Util.WM_NCLBUTTONDOWN, (System.IntPtr)wpos, (System.IntPtr)0);
                    _MouseDownFlag = false; // MouseDown フラグOFF
                }
            }
        }

        /// <summary>右クリック時にコンテキストメニューを表示</summary>
        private void ColPicRuler_MouseUp(object sender, MouseEventArgs e) {
            _MouseDownFlag = false; // MouseDown フラグOFF
            // The context menu is rebuilt on every right-button release, with check marks taken
            // from the current static fields and the current length.
            if (e.Button == MouseButtons.Right) { 
                // Each item is recognized by its Text in Mi_Click, so a label changed here must
                // match the switch there.
                ContextMenu cmenu = new ContextMenu(); // ルーラー用コンテキストメニュー
                MenuItem omenu = new MenuItem("分割ライン"); // 親メニュー
                MenuItem mi = new MenuItem("分割なし"); // グリッド線
                if (RulerGlid == 0) { mi.Checked = true; }
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("2分割");
                if (RulerGlid == 2) { mi.Checked = true; }
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("3分割");
                if (RulerGlid == 3) { mi.Checked = true; }
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("4分割");
                if (RulerGlid == 4) { mi.Checked = true; }
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("5分割");
                if (RulerGlid == 5) { mi.Checked = true; }
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);
                cmenu.MenuItems.Add(omenu);

                omenu = new MenuItem("色");
                mi = new MenuItem("黒");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 0) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("白");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 1) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("グレー");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 2) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("赤");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 3) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("青");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 4) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("黄");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 5) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("緑");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerColor == 6) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);
                cmenu.MenuItems.Add(omenu);

                omenu = new MenuItem("サイズ");
                mi = new MenuItem("下のウインドウにフィット");
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);
                mi = new MenuItem("デスクトップにフィット");
                mi.Click += new System.EventHandler(Mi_Click);
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("250");
                mi.Click += new System.EventHandler(Mi_Click);
                // A size item is checked only when the measuring side already has exactly that
                // length.
                if ((RulerVertical && this.Height == 250) || (!RulerVertical && this.Width == 250)) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("500");
                mi.Click += new System.EventHandler(Mi_Click);
                if ((RulerVertical && this.Height == 500) || (!RulerVertical && this.Width == 500)) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("750");
                mi.Click += new System.EventHandler(Mi_Click);
                if ((RulerVertical && this.Height == 750) || (!RulerVertical && this.Width == 750)) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("1000");
                mi.Click += new System.EventHandler(Mi_Click);
                if ((RulerVertical && this.Height == 1000) || (!RulerVertical && this.Width == 1000)) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);
                cmenu.MenuItems.Add(omenu);

                omenu = new MenuItem("目盛縮尺");
                mi = new MenuItem("0.5");
                mi.Click += new System.EventHandler(Mi_Click);
                // Exact float comparison: an item is checked only when zoom equals that preset.
                if (RulerZoom == 0.5f) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("1.0");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerZoom == 1.0f) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("1.5");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerZoom == 1.5f) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);

                mi = new MenuItem("2.0");
                mi.Click += new System.EventHandler(Mi_Click);
                if (RulerZoom == 2.0f) { mi.Checked = true; }
                omenu.MenuItems.Add(mi);
                cmenu.MenuItems.Add(omenu);

                // Top-level item with its own click handler and no submenu.
                omenu = new MenuItem("縦横切替");
                omenu.Click += new System.EventHandler(Mi_Click);
                cmenu.MenuItems.Add(omenu);

                cmenu.MenuItems.Add("-");
                omenu = new MenuItem("閉じる");
                omenu.Click += new System.EventHandler(Mi_Click);
                cmenu.MenuItems.Add(omenu);

                cmenu.Show(this, e.Location);
            } 
        }

        /// <summary>
        /// Dispatches on the clicked item's Text: grid and color items set static fields, size
        /// items set the length along the current axis only, and zoom items set RulerZoom directly;
        /// texts not listed, such as the parent items, just lead to the repaint.
        /// </summary>
        private void Mi_Click(object sender, System.EventArgs e) {
            MenuItem wmi = sender as MenuItem;
            if (wmi == null) return;
            switch (wmi.Text) {
                case "分割なし":  RulerGlid = 0; break;
                case "2分割":  RulerGlid = 2; break;
                case "3分割":  RulerGlid = 3; break;
                case "4分割":  RulerGlid = 4; break;
                case "5分割":  RulerGlid = 5; break;
                case "黒":  RulerColor = 0; break;
                case "白":  RulerColor = 1; break;
                case "グレー":  RulerColor = 2; break;
                case "赤":  RulerColor = 3; break;
                case "青":  RulerColor = 4; break;
                case "黄":  RulerColor = 5; break;
                case "緑":  RulerColor = 6; break;
                // Menu fits use the form's own top-left as the probe point, while a double-click
                // uses the cursor.
                case "下のウインドウにフィット":  FitSize(false, this.Location); break;
                case "デスクトップにフィット":  FitSize(true, this.Location); break;
                case "250": if (RulerVertical) { this.Height = 250; } else { this.Width = 250; } break;
                case "500": if (RulerVertical) { this.Height = 500; } else { this.Width = 500; } break;
                case "750": if (RulerVertical) { this.Height = 750; } else { this.Width = 750; } break;
                case "1000": if (RulerVertical) { this.Height = 1000; } else { this.Width = 1000; } break;
                case "0.5":  RulerZoom = 0.5f; break;
                case "1.0":  RulerZoom = 1.0f; break;
                case "1.5":  RulerZoom = 1.5f; break;
                case "2.0":  RulerZoom = 2.0f; break;
                case "縦横切替": RotateSize(); break;
                // Bounds are saved before Close so the next ruler reopens at the same place and
                // size; the return skips repainting a closing form.
                case "閉じる":
                    RulerRect = this.Bounds;
                    this.Close();
                    return;
            }
            this.Invalidate(); // 自身を再描画
        }

        /// <summary>コントロールの上でマウスポインタを移動するたびに発生</summary>
        private void ColPicRuler_MouseMove(object sender, MouseEventArgs e) {
            // While pressed, moving the left button more than 2 pixels on either axis from the
            // press point starts a native move via HT_CAPTION, so a plain click or double-click
            // does not move the ruler; the early returns leave the cursor shape unchanged during a
            // press.
            if (_MouseDownFlag) { // MouseDown フラグON
                if (e.Button == MouseButtons.Left) {
                    if ((Math.Abs(_MouseDownPoint.X - Cursor.Position.X) > 2) ||
                        (Math.Abs(_MouseDownPoint.Y - Cursor.Position.Y) > 2)) {
                        // ドラッグで移動
                        Util.ReleaseCapture();
                        Util.SendMessage(this.Handle, Util.WM_NCLBUTTONDOWN, (System.IntPtr)Util.HT_CAPTION, (System.IntPtr)0);
                        _MouseDownFlag = false; // MouseDown フラグOFF
                        return;
                    }
                }
                return;
            }
            // Not pressed: the cursor shape follows the edge or corner code from GetHtPos,
            // matching the resize a press there would start.
            switch (GetHtPos(e.X, e.Y)) {
                case Util.HT_BOTTOM: 
                case Util.HT_TOP: 
                    _CurrentCursor = Cursors.SizeNS; 
                    break;
                case Util.HT_LEFT: 
                case Util.HT_RIGHT: 
                    _CurrentCursor = Cursors.SizeWE; 
                    break;
                case Util.HT_TOPLEFT: 
                case Util.HT_BOTTOMRIGHT: 
                    _CurrentCursor = Cursors.SizeNWSE; 
                    break;
                case Util.HT_TOPRIGHT: 
                case Util.HT_BOTTOMLEFT: 
                    _CurrentCursor = Cursors.SizeNESW; 
                    break;
                default:  
                    _CurrentCursor = Cursors.Default; 
                    break;
            }
            this.Cursor = _CurrentCursor;
        }

        /// <summary>画面（枠なしのルーラー部分）をダブルクリックした際に発生</summary>
        private void ColPicRuler_DoubleClick(object sender, System.EventArgs e) {
            // Fits the length to the top-level window under the pointer.
            FitSize(false, Cursor.Position);
        }

        private void ColPicRuler_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
        }

        /// <summary>
        /// Toggles orientation and swaps width and height around the same center: a 500x50 ruler at
        /// (100,100), center (350,125), becomes 50x500 at (325,-125), still centered at (350,125).
        /// Because that can push it off-screen, InnerDesktop is called last.
        /// </summary>
        public void RotateSize() {
            RulerVertical = !RulerVertical;
            if (RulerVertical) {
                this.Bounds = new Rectangle(this.Left + this.Width / 2 - this.Height / 2, this.Top - this.Width / 2 + this.Height / 2, this.Height, this.Width);
            }else {
                this.Bounds = new Rectangle(this.Left - this.Height / 2 + this.Width / 2, this.Top + this.Height / 2 - this.Width / 2, this.Height, this.Width);
            }
            Util.InnerDesktop(this, false, 0); // 画面内に収める
        }

        /// <summary>ルーラーの長さを下のウインドウまたはデスクトップに合わせる</summary>
        public void FitSize(bool dtpfit, Point pt) {
            // Desktop fit stretches only the measuring side to the working area of the screen
            // holding pt, keeping position on the other axis and thickness.
            if (dtpfit) { 
                Rectangle wdtp = Util.PtToScreen(pt, false); // カーソルの下のスクリーンのワーキングエリアを取得

                if (RulerVertical) { 
                    Bounds = new Rectangle(this.Location.X, wdtp.Y, this.Width, wdtp.Height);
                }else {
                    Bounds = new Rectangle(wdtp.X, this.Location.Y, wdtp.Width, this.Height); 
                }
                return;
            }
            try {
                // Hidden first so WindowFromPoint finds the window beneath, not the ruler itself;
                // finally shows it again on every path, including the early returns.
                this.Visible = false; // 非表示
                IntPtr wh = Util.WindowFromPoint(pt);
                if (wh == IntPtr.Zero) { return; }
                // Climbs from a child control to its top-level window so the fit spans the whole
                // window.
                wh = Util.GetAncestor(wh, Util.GA_ROOT);
                if (wh == IntPtr.Zero) { return; }

                string ncn = Util.GetWindowClassName(wh);
                // These are the shell desktop window classes, so the desktop case reuses the
                // working-area fit; that call returns before any try block, so it does not hide
                // the form again.
                if (ncn == "Progman" || ncn == "WorkerW") { // 下がデスクトップの場合
                    FitSize(true, pt); // デスクトップに合わせる
                    return;
                }

                Util.RECT rect = default(Util.RECT);
                // Extended frame bounds give the visible frame as drawn by DWM, without the
                // invisible resize borders that a plain window rectangle includes.
                Util.DwmGetWindowAttribute(wh, Util.DWMWINDOWATTRIBUTE.DWMWA_EXTENDED_FRAME_BOUNDS, out rect, Marshal.SizeOf(rect));

                // Only the measuring side adopts the window's span; position on the other axis and
                // thickness stay.
                if (RulerVertical) { 
                    Bounds = new Rectangle(
                        this.Location.X, rect.top, this.Width, (rect.bottom - rect.top));
                }else {
                    Bounds = new Rectangle(
                        rect.left, this.Location.Y, (rect.right - rect.left), this.Height);
                }
            } finally {
                this.Visible = true; // 表示
            }
        }

        /// <summary>
        /// Repaint after any size change, since ticks, dividers and label depend on the length.
        /// </summary>
        private void ColPicRuler_SizeChanged(object sender, System.EventArgs e) {
            this.Invalidate(); // 自身を再描画
        }

        /// <summary>
        /// Disposes the designer container, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 100x50 client size set here is replaced by the constructor's Bounds; it wires the
        /// size, paint, double-click, mouse and key handlers.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(100, 50);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColPicRuler";
            this.TopMost = true;
            this.SizeChanged += new System.EventHandler(this.ColPicRuler_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColPicRuler_Paint);
            this.DoubleClick += new System.EventHandler(this.ColPicRuler_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColPicRuler_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColPicRuler_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColPicRuler_MouseUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ColPicRuler_PreviewKeyDown);
            this.ResumeLayout(false);
        }
    }
}
