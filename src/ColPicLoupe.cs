using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CLaunch2.Item;

namespace CLaunch2 {
    /// <summary>
    /// ルーペフォーム
    /// With a capture screen (スポイト) it magnifies the frozen capture under the cursor. Without
    /// one it samples the live screen around the cursor.
    /// </summary>
    public class ColPicLoupe : BaseForm {

        /// <summary>
        /// The magnification shared by every loupe and stored in the settings (colpic/@zoom).
        /// SetZoomSize keeps it between ZOOM_MIN and ZOOM_MAX.
        /// </summary>
        public static int Zoom = 3;

        private const int ZOOM_MIN = 2;
        private const int ZOOM_MAX = 10;

        ColPicScreen _Scr;

        /// <summary>
        /// True: the window sticks to the cursor. False: it stays in a corner of the cursor's
        /// screen and only moves to the other corner when the cursor comes near it.
        /// </summary>
        bool _Follow;

        /// <summary>Sampled pixels, _SmpCnt x _SmpCnt, drawn enlarged by Zoom.</summary>
        Bitmap _BmpSmp = null;
        int _SmpCnt = 0;
        Color _SpuitColor = Color.Empty;

        Point _PrevCursor = new Point(int.MinValue, int.MinValue);

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer TmFollow;

        /// <summary>
        /// No activation and click-through, so the capture screen below keeps the mouse. The tool
        /// window style comes from BaseForm.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                if (!DesignMode) {
                    cp.ExStyle |= 0x08000020; // WS_EX_NOACTIVATE | WS_EX_TRANSPARENT
                }
                return cp;
            }
        }

        /// <summary>
        /// The colour of the pixel under the cursor. In スポイト mode it is read from the capture at
        /// the moment of the call, so a click reports the pixel it was made on.
        /// </summary>
        public Color SpuitColor {
            get {
                if (_Scr != null && !_Scr.IsDisposed && _Scr.BmpScrCpy != null) {
                    Bitmap src = _Scr.BmpScrCpy;
                    Point cp = _Scr.PointToClient(Cursor.Position);
                    if (cp.X >= 0 && cp.Y >= 0 && cp.X < src.Width && cp.Y < src.Height) {
                        return Color.FromArgb(255, src.GetPixel(cp.X, cp.Y));
                    }
                    return Color.Empty;
                }
                return _SpuitColor;
            }
        }

        public ColPicLoupe(CLaunchForm cf, ColPicScreen scr, bool follow) {
            InitializeComponent();
            _Scr = scr;
            _Follow = follow;

            this.Font = Util.DLG_FONT;
            this.DoubleBuffered = true;
            ShowInTaskbar = false;
            TopMost = true;

            this.Text = Util.WND_TTL_CPIC;

            // A zoom read from the settings may be out of range, so it goes through the clamp.
            SetZoomSize(Zoom);
            MoveLoupe(Cursor.Position);
        }

        /// <summary>
        /// Sets the magnification (clamped to 2..10), then resizes and redraws the loupe. The
        /// magnified area stays about 150 px wide, so a higher zoom shows fewer pixels.
        /// </summary>
        public void SetZoomSize(int z) {
            Zoom = Math.Max(ZOOM_MIN, Math.Min(ZOOM_MAX, z));

            // An odd count puts one pixel exactly in the middle, under the crosshair.
            int cnt = Util.ToDpiInt(150) / Zoom;
            if (cnt % 2 == 0) {
                cnt++;
            }
            if (cnt != _SmpCnt || _BmpSmp == null) {
                _SmpCnt = cnt;
                if (_BmpSmp != null) {
                    _BmpSmp.Dispose();
                }
                _BmpSmp = new Bitmap(_SmpCnt, _SmpCnt, PixelFormat.Format32bppArgb);
            }

            int sz = _SmpCnt * Zoom;
            this.ClientSize = new Size(sz, sz + TextHeight);

            SampleColor(Cursor.Position);
            _PrevCursor = new Point(int.MinValue, int.MinValue);
            this.Invalidate();
        }

        private int TextHeight {
            get { return this.Font.Height * 2 + Util.ToDpiInt(8); }
        }

        /// <summary>
        /// Fills _BmpSmp with the pixels around pt (screen coordinates) and keeps the centre
        /// colour.
        /// </summary>
        private void SampleColor(Point pt) {
            if (_BmpSmp == null) {
                return;
            }
            int half = _SmpCnt / 2;
            using (Graphics g = Graphics.FromImage(_BmpSmp)) {
                if (_Scr != null) {
                    // Pixels outside the capture stay grey.
                    g.Clear(Color.Gray);
                    if (_Scr.IsDisposed || _Scr.BmpScrCpy == null) {
                        return;
                    }
                    Bitmap src = _Scr.BmpScrCpy;
                    Point cp = _Scr.PointToClient(pt);
                    Rectangle srect = new Rectangle(cp.X - half, cp.Y - half, _SmpCnt, _SmpCnt);
                    Rectangle irect = Rectangle.Intersect(srect, new Rectangle(0, 0, src.Width, src.Height));
                    if (!irect.IsEmpty) {
                        g.DrawImage(src, new Rectangle(irect.X - srect.X, irect.Y - srect.Y, irect.Width, irect.Height), irect, GraphicsUnit.Pixel);
                    }
                } else {
                    // Only the part on the desktop is copied (off Windows a copy reaching past it
                    // fails); pixels beyond the desktop are grey.
                    Rectangle srect = new Rectangle(pt.X - half, pt.Y - half, _SmpCnt, _SmpCnt);
                    Rectangle irect = Rectangle.Intersect(srect, SystemInformation.VirtualScreen);
                    if (irect != srect) {
                        g.Clear(Color.Gray);
                    }
                    try {
                        if (!irect.IsEmpty) {
                            g.CopyFromScreen(irect.X, irect.Y, irect.X - srect.X, irect.Y - srect.Y, irect.Size);
                        }
                    } catch (Win32Exception) {
                        // The screen cannot be read while the desktop is locked or switched; the
                        // last picture is kept.
                        return;
                    }
                }
            }
            _SpuitColor = Color.FromArgb(255, _BmpSmp.GetPixel(half, half));
        }

        /// <summary>
        /// Places the loupe for the cursor at pt. It never covers the sampled area, so a live
        /// capture cannot see the loupe itself.
        /// </summary>
        private void MoveLoupe(Point pt) {
            Rectangle scr = Screen.FromPoint(pt).Bounds;
            int x, y;
            if (_Follow) {
                int ofs = _SmpCnt / 2 + Util.ToDpiInt(20);
                x = pt.X + ofs;
                y = pt.Y + ofs;
                // Flip to the left or above the cursor at the screen edge.
                if (x + this.Width > scr.Right) {
                    x = pt.X - ofs - this.Width;
                }
                if (y + this.Height > scr.Bottom) {
                    y = pt.Y - ofs - this.Height;
                }
            } else {
                int mgn = Util.ToDpiInt(10);
                x = scr.Left + mgn;
                y = scr.Top + mgn;
                Rectangle rc = new Rectangle(x, y, this.Width, this.Height);
                rc.Inflate(_SmpCnt, _SmpCnt);
                if (rc.Contains(pt)) {
                    x = scr.Right - mgn - this.Width;
                }
            }
            if (x != this.Left || y != this.Top) {
                if (IsHandleCreated) {
                    Util.SetWindowPos(Handle, Util.HWND_TOPMOST, x, y, 0, 0, Util.SWP_NOSIZE | Util.SWP_NOACTIVATE);
                } else {
                    this.Location = new Point(x, y);
                }
            }
        }

        private void TmFollow_Tick(object sender, EventArgs e) {
            Point pt = Cursor.Position;
            // The frozen capture only changes with the cursor; the live screen changes anyway.
            if (_Scr != null && pt == _PrevCursor) {
                return;
            }
            if (pt != _PrevCursor) {
                MoveLoupe(pt);
            }
            _PrevCursor = pt;
            SampleColor(pt);
            this.Invalidate();
        }

        private void ColPicLoupe_Paint(object sender, PaintEventArgs e) {
            if (_BmpSmp == null) {
                return;
            }
            Graphics g = e.Graphics;
            int sz = _SmpCnt * Zoom;
            int half = _SmpCnt / 2;

            // 拡大画像
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.DrawImage(_BmpSmp, new Rectangle(0, 0, sz, sz), new Rectangle(0, 0, _SmpCnt, _SmpCnt), GraphicsUnit.Pixel);
            g.PixelOffsetMode = PixelOffsetMode.Default;

            // 十字線: faint lines lead to a black-and-white frame round the centre pixel.
            Rectangle crc = new Rectangle(half * Zoom, half * Zoom, Zoom, Zoom);
            using (Pen pen = new Pen(Color.FromArgb(100, Color.Black))) {
                int cx = crc.Left + Zoom / 2;
                int cy = crc.Top + Zoom / 2;
                g.DrawLine(pen, cx, 0, cx, crc.Top - 2);
                g.DrawLine(pen, cx, crc.Bottom + 1, cx, sz);
                g.DrawLine(pen, 0, cy, crc.Left - 2, cy);
                g.DrawLine(pen, crc.Right + 1, cy, sz, cy);
            }
            g.DrawRectangle(Pens.White, crc.X - 2, crc.Y - 2, crc.Width + 3, crc.Height + 3);
            g.DrawRectangle(Pens.Black, crc.X - 1, crc.Y - 1, crc.Width + 1, crc.Height + 1);

            // 色の表示
            Color c = _SpuitColor;
            Rectangle trc = new Rectangle(0, sz, this.ClientSize.Width, TextHeight);
            g.FillRectangle(Brushes.Black, trc);
            int sw = TextHeight - Util.ToDpiInt(8);
            Rectangle src = new Rectangle(Util.ToDpiInt(4), sz + Util.ToDpiInt(4), sw, sw);
            if (c != Color.Empty) {
                using (SolidBrush sb = new SolidBrush(c)) {
                    g.FillRectangle(sb, src);
                }
                g.DrawRectangle(Pens.White, src.X, src.Y, src.Width - 1, src.Height - 1);
                Rectangle txrc = new Rectangle(src.Right, sz + Util.ToDpiInt(4), trc.Width - src.Right, sw / 2);
                TextRenderer.DrawText(g, ColPicItem.ToHEXVal(c), this.Font, txrc, Color.White, Util.TextFormatVHCenter);
                txrc.Offset(0, sw / 2);
                TextRenderer.DrawText(g, "RGB(" + ColPicItem.ToRGBVal(c) + ")", this.Font, txrc, Color.White, Util.TextFormatVHCenter);
            }

            // 枠
            g.DrawRectangle(Pens.DimGray, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
        }

        private void ColPicLoupe_Shown(object sender, EventArgs e) {
            MoveLoupe(Cursor.Position);
            TmFollow.Start();
        }

        private void ColPicLoupe_Activated(object sender, EventArgs e) {
            // In スポイト mode the keys (Esc, Enter, arrows) belong to the capture screen, so focus
            // is handed back to it.
            if (_Scr != null && !_Scr.IsDisposed) {
                BeginInvoke(new Action(() => {
                    if (_Scr != null && !_Scr.IsDisposed) {
                        _Scr.Activate();
                    }
                }));
            }
        }

        private void ColPicLoupe_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        private void ColPicLoupe_FormClosing(object sender, FormClosingEventArgs e) {
            TmFollow.Stop();
            if (_BmpSmp != null) {
                _BmpSmp.Dispose();
                _BmpSmp = null;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.TmFollow = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // TmFollow
            // 
            this.TmFollow.Interval = 20;
            this.TmFollow.Tick += new System.EventHandler(this.TmFollow_Tick);
            // 
            // ColPicLoupe
            // 
            // The size is set in pixels from the zoom, so no font scaling may change it.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(150, 180);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColPicLoupe";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.ColPicLoupe_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColPicLoupe_FormClosing);
            this.Shown += new System.EventHandler(this.ColPicLoupe_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColPicLoupe_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ColPicLoupe_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
