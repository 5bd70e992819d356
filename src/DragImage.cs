using System;
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2
{
    /// <summary>
    /// Semi-transparent, click-through picture that follows the cursor while a menu item or a
    /// memo tab is dragged. It owns the bitmap it is given and disposes it on DragEnd.
    /// </summary>
    public class DragImage : BaseForm
    {
        private Bitmap _Img;
        private Point _Offset;
        private Timer _TmFollow;

        /// <summary>
        /// No-activate, layered, tool-window and transparent styles: the picture never takes the
        /// focus and mouse input passes to the windows below it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var ret = base.CreateParams;
                if (!this.DesignMode)
                {
                    const uint WS_EX_NOACTIVATE = 0x8000000;
                    const uint WS_EX_LAYERED = 0x80000;
                    const uint WS_EX_TOOLWINDOW = 0x80;
                    const uint WS_EX_TRANSPARENT = 0x20;
                    ret.ExStyle |= (int)(WS_EX_NOACTIVATE | WS_EX_LAYERED | WS_EX_TOOLWINDOW | WS_EX_TRANSPARENT);
                }
                return ret;
            }
        }

        protected override bool ShowWithoutActivation { get { return true; } }

        /// <summary>
        /// img: ドラッグ画像（所有権はこのクラスへ）
        /// offset: 画像左上のカーソルからの相対位置
        /// adjust: 追加のずらし量（(-1,-1)はなし）
        /// </summary>
        public DragImage(Bitmap img, Point offset, Point adjust)
        {
            _Img = img;
            _Offset = offset;
            if (adjust.X != -1 || adjust.Y != -1)
            {
                _Offset.Offset(adjust);
            }

            Text = "";
            AutoScaleMode = AutoScaleMode.None;
            AllowDrop = false;
            TopMost = true;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            Opacity = 0.7;
            BackColor = SystemColors.Window;
            Size = (_Img != null) ? _Img.Size : new Size(1, 1);
            Location = FollowPoint();

            _TmFollow = new Timer();
            _TmFollow.Interval = 10;
            _TmFollow.Tick += TmFollow_Tick;
            _TmFollow.Start();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The window keeps the bitmap's size whatever the base form did while showing.
            if (_Img != null)
            {
                Size = _Img.Size;
            }
        }

        private Point FollowPoint()
        {
            Point pt = Cursor.Position;
            pt.Offset(_Offset);
            return pt;
        }

        private void TmFollow_Tick(object sender, EventArgs e)
        {
            Point pt = FollowPoint();
            if (Location != pt)
            {
                Location = pt;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Img != null)
            {
                e.Graphics.DrawImageUnscaled(_Img, 0, 0);
            }
        }

        /// <summary>
        /// ドラッグ終了（閉じて画像を破棄）
        /// </summary>
        public void DragEnd()
        {
            _TmFollow?.Stop();
            Close();
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_TmFollow != null)
                {
                    _TmFollow.Stop();
                    _TmFollow.Dispose();
                    _TmFollow = null;
                }
                if (_Img != null)
                {
                    _Img.Dispose();
                    _Img = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
