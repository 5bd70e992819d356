/*
 * Draws a circle highlight centered on the mouse pointer, in a borderless, click-through,
 * always-on-top window, and adds a grow or shrink ripple when a button is pressed. A tracking
 * timer calls TmTracking_Tick, which moves the window back over the pointer after it moves. Global
 * mouse hook handlers call ClickEffect, which runs the ripple on a background task by stepping
 * shared effect fields and invalidating. NaviCursor_Paint reads those fields and the CEnv settings
 * to draw. Black is both the transparency key and the background fill, so only the circle shows.
 */
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CLaunch2
{
    public class NaviCursor : BaseForm
    {
        public CLaunchForm CForm;
        /// <summary>
        /// Returns null when no owning form is set, but the size, paint and click code reads CEnv
        /// with no null check, so CForm must be set before any of them runs.
        /// </summary>
        public CLaunchEnv CEnv { get { if (CForm == null) { return null; } return CForm.CEnv; } }
        /// <summary>
        /// Set on a press and cleared only after the release animation has made its first nonzero
        /// step. It keeps the held disk drawn, and it lets GKMHook_MouseMoveEvent follow the
        /// pointer during a press.
        /// </summary>
        private bool _NowMouseDown;
        private System.ComponentModel.IContainer components = null;

        protected override CreateParams CreateParams
        {
            get
            {
                var ret = base.CreateParams;
                // Extended styles are added only at run time, so the designer keeps an ordinary
                // window.
                if (!this.DesignMode)
                {
                    const uint WS_EX_NOACTIVATE = 0x8000000;
                    const uint WS_EX_LAYERED = 0x80000;
                    const uint WS_EX_TOOLWINDOW = 0x80;
                    const uint WS_EX_TRANSPARENT = 0x20;
                    // No-activate keeps focus in the user's window, and layered allows Opacity and
                    // TransparencyKey. Tool window keeps the form off the taskbar and the Alt+Tab
                    // list, and transparent (with layered) lets clicks pass through to the windows
                    // underneath.
                    ret.ExStyle |= (int)(WS_EX_NOACTIVATE | WS_EX_LAYERED | WS_EX_TOOLWINDOW | WS_EX_TRANSPARENT);
                }
                return ret;
            }
        }

        public NaviCursor(CLaunchForm cf)
        {
            InitializeComponent();
            CForm = cf;
            Text = Util.WND_TTL_NAVI_CUR;
            TopMost = true;
            DoubleBuffered = true;
            ShowInTaskbar = false;
            // Black pixels become see-through, which is why NaviCursor_Paint fills the background
            // with black. Over the coloured circle, the half-opaque black used for press effects
            // darkens it rather than hiding it.
            TransparencyKey = Color.Black;
        }

        private void NaviCursor_Shown(object sender, System.EventArgs e)
        {
            // The window is two pixels larger than NaviCursorSize, so the circle drawn from (1,1)
            // fits inside with a margin.
            Size = new Size(CEnv.NaviCursorSize + 2, CEnv.NaviCursorSize + 2);
        }

        public void InitNavi()
        {
            Opacity = CEnv.NaviCursorOpacityVal;
            Size = new Size(CEnv.NaviCursorSize + 2, CEnv.NaviCursorSize + 2);
            Invalidate(false);
        }

        public void EndNavi()
        {
            Close();
        }

        /// <summary>
        /// The last pointer position seen by the tick. It starts at (-1,-1), so the first tick
        /// positions the window.
        /// </summary>
        private Point _SkipTmTrackingPoint = new Point(-1, -1);
        public void TmTracking_Tick(object sender, System.EventArgs e)
        {
            // Moves the window only when the pointer has moved since the previous tick, so an idle
            // pointer causes no SetWindowPos call.
            if (_SkipTmTrackingPoint != Cursor.Position)
            {
                ShowCursorPos();
            }
            _SkipTmTrackingPoint = Cursor.Position;
        }

        private void ShowCursorPos()
        {
            // Subtracting half the window size centers the circle on the pointer. For example,
            // NaviCursorSize 30 gives a 32-pixel window placed 16 pixels up and left of the
            // pointer.
            Util.SetWindowPos(Handle, Util.HWND_TOPMOST,
                Cursor.Position.X - this.Width / 2,
                Cursor.Position.Y - this.Height / 2, 0, 0, Util.SWP_NOSIZE | Util.SWP_NOACTIVATE);
        }

        /// <summary>
        /// Number of animation steps. Effect values advance by NaviCursorSize / _MDUParam per step,
        /// using integer division.
        /// </summary>
        private int _MDUParam = 10;
        /// <summary>
        /// -1 means no press effect is running. Otherwise the drawn disk's diameter is
        /// NaviCursorSize minus this value.
        /// </summary>
        private int _MouseDownEffectParam = -1;
        private int _MouseUpEffectParam = -1;
        private void NaviCursor_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.Black, 0, 0, this.Width, this.Height);

            // In the default mode the coloured circle is always drawn and presses add a
            // half-transparent black disk on top. With NaviCursorClick on, nothing is drawn except
            // the animated disk in NaviCursorColor.
            if (CEnv.NaviCursorClick == false)
            {
                using (SolidBrush sb = new SolidBrush(CEnv.NaviCursorColor))
                {
                    e.Graphics.FillEllipse(sb, 1, 1,
                        CEnv.NaviCursorSize - 2, CEnv.NaviCursorSize - 2);
                }
                if ((_MouseDownEffectParam < CEnv.NaviCursorSize && _MouseDownEffectParam > 0) || _NowMouseDown)
                {
                    // With size 30, the press animation sets the value to 30, 27, down to 0, so di
                    // grows 0, 3, up to 30 and the disk expands from the center. When the value
                    // returns to -1 while the button is still held, di is 31 and a full disk
                    // stays.
                    var di = CEnv.NaviCursorSize - _MouseDownEffectParam;
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(128, Color.Black)))
                    {
                        e.Graphics.FillEllipse(sb, (CEnv.NaviCursorSize - di) / 2f,
                            (CEnv.NaviCursorSize - di) / 2f, di, di);
                    }
                }
                if (_MouseUpEffectParam < CEnv.NaviCursorSize && _MouseUpEffectParam > 0)
                {
                    // A release sets the value to 0, 3, up to 30, so di shrinks from 30 to 0. The
                    // range test skips the first step and the last.
                    var di = CEnv.NaviCursorSize - _MouseUpEffectParam;
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(128, Color.Black)))
                    {
                        e.Graphics.FillEllipse(sb, (CEnv.NaviCursorSize - di) / 2f,
                            (CEnv.NaviCursorSize - di) / 2f, di, di);
                    }
                }
            }
            else
            {
                if ((_MouseDownEffectParam < CEnv.NaviCursorSize && _MouseDownEffectParam > 0) || _NowMouseDown)
                {
                    var di = CEnv.NaviCursorSize - _MouseDownEffectParam;
                    using (SolidBrush sb = new SolidBrush(CEnv.NaviCursorColor))
                    {
                        e.Graphics.FillEllipse(sb, (CEnv.NaviCursorSize - di) / 2f,
                            (CEnv.NaviCursorSize - di) / 2f, di, di);
                    }
                }
                if (_MouseUpEffectParam < CEnv.NaviCursorSize && _MouseUpEffectParam > 0)
                {
                    var di = CEnv.NaviCursorSize - _MouseUpEffectParam;
                    using (SolidBrush sb = new SolidBrush(CEnv.NaviCursorColor))
                    {
                        e.Graphics.FillEllipse(sb, (CEnv.NaviCursorSize - di) / 2f,
                            (CEnv.NaviCursorSize - di) / 2f, di, di);
                    }
                }
            }
        }

        private void ClickEffect(bool down)
        {
            // Recenters at once so the effect starts at the click point. The task then sleeps
            // about 1 ms between steps and invalidates after each one, so painting happens on the
            // UI thread.
            ShowCursorPos();
            Task.Run(() =>
            {
                if (down)
                {
                    _NowMouseDown = true;
                    // Setting the other effect to -1 also ends its loop early, because each loop
                    // checks its own value for -1 before every step. A release therefore cuts
                    // short a press animation that is still running, and a press does the same to
                    // a release.
                    _MouseUpEffectParam = -1;
                    _MouseDownEffectParam = CEnv.NaviCursorSize;
                    int i = _MDUParam;
                    const int MIN = 0;
                    while (true)
                    {
                        System.Threading.Thread.Sleep(1);
                        // i counts down from _MDUParam to 0; one further pass with i = -1 resets
                        // the value to -1 and ends the loop.
                        if (i < MIN || _MouseDownEffectParam == -1)
                        {
                            _MouseDownEffectParam = -1;
                            this.Invalidate();
                            break;
                        }
                        _MouseDownEffectParam = CEnv.NaviCursorSize / _MDUParam * i;
                        this.Invalidate();
                        i--;
                    }
                }
                else
                {
                    _MouseDownEffectParam = -1;
                    _MouseUpEffectParam = 0;
                    int i = 0;
                    int MAX = _MDUParam;
                    while (true)
                    {
                        System.Threading.Thread.Sleep(1);
                        if (i > MAX || _MouseUpEffectParam == -1)
                        {
                            _MouseUpEffectParam = -1;
                            this.Invalidate();
                            break;
                        }
                        _MouseUpEffectParam = CEnv.NaviCursorSize / _MDUParam * i;
                        this.Invalidate();
                        // The flag is cleared only once the shrink has a positive value, so the
                        // first step (value 0) still draws the held disk and there is no blank
                        // frame between press and release.
                        if (_MouseUpEffectParam > 0)
                        {
                            _NowMouseDown = false;
                        }
                        i++;
                    }
                }
            });
        }

        /// <summary>
        /// Every button, whether right, left, middle or X, gives the same press effect, and every
        /// up handler gives the same release effect.
        /// </summary>
        public void GKMHook_RButtonDownEvent(object sender, MouseEventArg e)
        {
            ClickEffect(true);
        }

        public void GKMHook_RButtonUpEvent(object sender, MouseEventArg e)
        {
            ClickEffect(false);
        }

        public void GKMHook_LButtonDownEvent(object sender, MouseEventArg e)
        {
            ClickEffect(true);
        }

        public void GKMHook_LButtonUpEvent(object sender, MouseEventArg e)
        {
            ClickEffect(false);
        }

        public void GKMHook_MButtonDownEvent(object sender, MouseEventArg e)
        {
            ClickEffect(true);
        }

        public void GKMHook_MButtonUpEvent(object sender, MouseEventArg e)
        {
            ClickEffect(false);
        }

        public void GKMHook_XButtonDownEvent(object sender, MouseEventArg e)
        {
            ClickEffect(true);
        }

        public void GKMHook_XButtonUpEvent(object sender, MouseEventArg e)
        {
            ClickEffect(false);
        }

        public void GKMHook_MouseMoveEvent(object sender, MouseEventArg e)
        {
            // In click-only mode the circle appears only around a press, so each hooked move
            // during a press repositions it at once instead of waiting for the timer tick.
            if (CEnv.NaviCursorClick && _NowMouseDown)
            {
                ShowCursorPos();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer's client size is replaced by NaviCursorSize + 2 when the form is shown or
        /// when InitNavi runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(184, 161);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NaviCursor";
            this.Shown += new System.EventHandler(this.NaviCursor_Shown);
            this.Paint += new PaintEventHandler(this.NaviCursor_Paint);
            this.ResumeLayout(false);
        }

    }
}
