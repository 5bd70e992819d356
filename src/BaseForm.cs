/*
 * Gives the borderless tool windows built on it their shared window behaviour. WndProc rewrites
 * z-order, drag and key messages so the window can be kept at the bottom, confined while dragged
 * and protected from Alt+F4. Two WinForms timers drive animations: one slides the window into a
 * 2-pixel strip at a screen edge and back, using _FormBounds to hold the full size in between. The
 * other fades Opacity in or out and can hide or close the form when a fade-out ends. The rest
 * covers Mica and Acrylic backdrops, rounded corners and shadows, capture exclusion, tooltips and
 * resize hit-testing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using CLaunch2.Item;


namespace CLaunch2
{
    public class BaseForm : Form
    {
        // フェードアウト後の動作
        public enum FadeOutActType
        {
            /// <summary>
            /// None leaves the form as it is once a fade-out ends, Hidden hides it and sets Opacity
            /// back to 1, and Close does the same and then calls Close; TmOpacity_Tick applies the
            /// value and then resets it to None.
            /// </summary>
            None,
            Hidden,
            Close
        }

        private const int WM_SHOWWINDOW = 0x0018;
        private const int WM_DRAWITEM = 0x002B;
        private const int WM_MEASUREITEM = 0x002C;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_MOVING = 0x0216;
        private const int WM_FORCEFOREGROUND = 0x0401;
        private const int VK_F4 = 0x73;
        private const int HTNOWHERE = 0;
        /// <summary>
        /// Values of _ThemaColor that SetThemaWnd and WndProc recognise: 2 and 3 both select Mica
        /// and 4 selects Acrylic, while any other value leaves the window double-buffered with no
        /// backdrop effect.
        /// </summary>
        private const int THEMA_MICA = 2;
        private const int THEMA_MICA_ALT = 3;
        private const int THEMA_ACRYLIC = 4;

        /// <summary>
        /// Once true, neither timer can be started again, and any timer still running stops itself
        /// on its next tick.
        /// </summary>
        public bool IsClosing = false;

        public Rectangle FormBounds { get { return _FormBounds; } }
        protected int _ThemaColor;

        protected int _MenuShadowEnv;
        protected bool _BottomMost;
        protected bool _TopMostForce = false;
        protected bool _NoScrCap;
        /// <summary>
        /// Compared with SideActList.Hide to enable edge hiding; any value above zero also makes
        /// WM_MOVING keep the window inside the bounds around the cursor.
        /// </summary>
        public int _SideAct;
        protected System.Windows.Forms.Timer _TmSideHide = null;
        /// <summary>
        /// Direction of the current slide: true while collapsing toward the edge, false while
        /// expanding back.
        /// </summary>
        protected bool _SideHide;
        protected int _SideHideWaitTime;
        /// <summary>
        /// Edge chosen by SetSideHide: 1 top, 2 bottom, 3 left, 4 right, and 0 for none, in which
        /// case no slide starts.
        /// </summary>
        protected int _SideHidePos = 0;
        /// <summary>
        /// Fraction of the saved size being shown, from 1.0 (full size) down to 0.0 (collapsed).
        /// </summary>
        protected float _SideHideCnt = 0.0f;
        /// <summary>
        /// True only while the slide timer is running, that is, during an animation and not once it
        /// has finished.
        /// </summary>
        protected bool IsSideAct
        {
            get
            {
                if (_TmSideHide == null)
                    return false;
                return _TmSideHide.Enabled;
            }
        }
        /// <summary>
        /// When false, WndProc swallows Alt+F4 so that the key combination cannot close this
        /// window.
        /// </summary>
        protected bool AltF4Close = false;
        protected object _PrevMouseOverItem = null;
        /// <summary>
        /// Fade state: _CurOpacityVal moves by _AddOpacityVal on each tick until it reaches
        /// _TargetOpacityVal; TmOpacity_Start sets all three values.
        /// </summary>
        private System.Windows.Forms.Timer _TmOpacity = null;
        private double _CurOpacityVal;
        private double _TargetOpacityVal;
        private double _AddOpacityVal;
        public FadeOutActType FadeOutAct = FadeOutActType.None;

        /// <summary>
        /// Full bounds the window had before it was edge-hidden, restored by SetFormBounds(true).
        /// Rectangle.Empty means no hide is pending.
        /// </summary>
        protected System.Drawing.Rectangle _FormBounds = Rectangle.Empty;
        /// <summary>
        /// Transparency key that SetSideHide restores when the window slides back; SetFormBounds
        /// clears TransparencyKey while the window is collapsed.
        /// </summary>
        protected Color _SkinTpColor = Color.Empty;

        /// <summary>
        /// Read when the window handle is created, so a change to _MenuShadowEnv only affects
        /// CS_DROPSHADOW for handles created after it. WS_EX_TOOLWINDOW is always added, which
        /// keeps the window off the taskbar.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // BorderLess時に影を表示
                if (_MenuShadowEnv == (int)CLaunchEnv.MenuShadowEnvList.DropShadow)
                {
                    p.ClassStyle = p.ClassStyle | Util.CS_DROPSHADOW;
                }
                p.ExStyle = p.ExStyle | Util.WS_EX_TOOLWINDOW;
                return p;
            }
        }
        protected bool BottomMost
        {
            get
            {
                return _BottomMost;
            }
            set
            {
                _BottomMost = value;
            }
        }
        public int WinPos { get { return Util.GetWindowPos(Handle); } }
        public bool IsModkey
        {
            get
            {
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    return true;
                if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                    return true;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    return true;
                return false;
            }
        }
        public bool IsCtrlkey { get { return (Control.ModifierKeys & Keys.Control) == Keys.Control; } }
        public bool IsShiftkey { get { return (Control.ModifierKeys & Keys.Shift) == Keys.Shift; } }
        /// <summary>
        /// Counts the form as active if the cursor is anywhere inside its bounds, even when another
        /// window has focus; SetSideHide will not start hiding while this is true.
        /// </summary>
        public virtual bool IsActive
        {
            get
            {
                if (Bounds.Contains(Cursor.Position))
                    return true;
                if (Util.GetForegroundWindow() == Handle)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Starts at -1, which matches no mode, so the first SetWndMode call always applies its
        /// setting.
        /// </summary>
        private int _PrevWndMode = -1;

        public BaseForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Messages that return early never reach base.WndProc. All other cases change the message
        /// or do side work first and then fall through to the default handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SHOWWINDOW:
                    // 表示時のアクリル効果の再設定
                    if (_ThemaColor == THEMA_ACRYLIC)
                        SetThemaWnd(_ThemaColor, false);
                    break;

                case Util.WM_ACTIVATE:
                    // The low word of wParam holds the activation state, so the high-word bits are
                    // masked off before the comparison.
                    int loword = (int)m.WParam & 0xffff;
                    if (loword == Util.WA_ACTIVE || loword == Util.WA_CLICKACTIVE)
                    {
                        // アクティブ時のMica効果の再設定
                        if (_ThemaColor == THEMA_MICA ||
                            _ThemaColor == THEMA_MICA_ALT)
                        {
                            // Uses the default reset, which disables both Acrylic and Mica and
                            // then enables Mica again.
                            SetThemaWnd(_ThemaColor);
                        }
                    }
                    break;

                case WM_FORCEFOREGROUND:
                    Util.SetForceForegroundWindow(m.HWnd);
                    // Passed on to base: Mono's own mouse-enter message has this number too, and
                    // its Control raises MouseEnter from it (on Windows base does nothing).
                    break;

                case Util.WM_WINDOWPOSCHANGING:
                    // Rewrites the WINDOWPOS structure in place so that every z-order change puts
                    // the window at HWND_BOTTOM. This is how BottomMost is enforced, because
                    // WinForms has no property for it.
                    if (_BottomMost)
                    {
                        Util.WINDOWPOS wp = (Util.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(Util.WINDOWPOS));
                        wp.hwndInsertAfter = Util.HWND_BOTTOM;
                        Marshal.StructureToPtr(wp, m.LParam, true);
                    }
                    break;

                case WM_SYSKEYDOWN:
                    if (!AltF4Close)
                    {
                        // wParam holds the virtual-key code. Returning with Result 0, and without
                        // calling base, means the system never turns Alt+F4 into a close request.
                        if (m.WParam.ToInt32() == VK_F4)//F4
                        {
                            // Alt+F4によるアプリケ−ションの終了をキャンセルする
                            m.Result = new IntPtr(0);
                            return;
                        }
                    }
                    break;

                case WM_MOVING:
                    // Shifts the proposed drag rectangle so it stays inside the Util.PtToScreen
                    // rectangle for the cursor, keeping its size. For example, with bounds
                    // starting at x=0 and a 200-wide window dragged to left=-30, it becomes left
                    // 0, right 200. When the window is wider than the bounds, the left-edge check
                    // wins.
                    if (_SideAct > 0)
                    {
                        Util.RECT rct = (Util.RECT)Marshal.PtrToStructure(m.LParam, typeof(Util.RECT));

                        System.Drawing.Rectangle wkRct = Util.PtToScreen(Cursor.Position);
                        int width = rct.right - rct.left;
                        int height = rct.bottom - rct.top;
                        if (rct.left < wkRct.Left)
                        {
                            rct.left = wkRct.Left;
                            rct.right = rct.left + width;
                        }
                        else if (wkRct.Right < rct.right)
                        {
                            rct.left = wkRct.Right - width;
                            rct.right = rct.left + width;
                        }
                        if (rct.top < wkRct.Top)
                        {
                            rct.top = wkRct.Top;
                            rct.bottom = rct.top + height;
                        }
                        else if (wkRct.Bottom < rct.bottom)
                        {
                            rct.top = wkRct.Bottom - height;
                            rct.bottom = rct.top + height;
                        }
                        Marshal.StructureToPtr(rct, m.LParam, true);
                    }

                    break;

                // Returns without calling base, so the default handling of these owner-draw
                // messages never runs for this form.
                case WM_DRAWITEM:
                case WM_MEASUREITEM:
                    return;

            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Does nothing unless _SideAct is the Hide mode. Hiding also needs the window to be shown,
        /// inactive (see IsActive) and touching an edge of its Util.PtToScreen rectangle. Showing
        /// only acts when the last slide was a collapse.
        /// </summary>
        public void SetSideHide(bool hide)
        {
            if (_SideAct != (int)CLaunchEnv.SideActList.Hide)
                return;
            int sidepos = 0;
            if (hide)
            {
                if (!_SideHide && !IsActive)
                {
                    Rectangle wkrct = Util.PtToScreen(Location);
                    // A tall window tests its left and right edges first and a wide one its top
                    // and bottom, so a window that touches two edges collapses along its shorter
                    // dimension.
                    if (Width < Height)
                    {
                        if (Left == wkrct.Left)
                            sidepos = 3;
                        else if (Right == wkrct.Right)
                            sidepos = 4;
                        else if (Top == wkrct.Top)
                            sidepos = 1;
                        else if (Bottom == wkrct.Bottom)
                            sidepos = 2;
                        else
                            sidepos = 0;
                    }
                    else
                    {
                        if (Top == wkrct.Top)
                            sidepos = 1;
                        else if (Bottom == wkrct.Bottom)
                            sidepos = 2;
                        else if (Left == wkrct.Left)
                            sidepos = 3;
                        else if (Right == wkrct.Right)
                            sidepos = 4;
                        else
                            sidepos = 0;
                    }
                    if (sidepos != 0)
                    {
                        // Saves the bounds only when no slide is running, so a hide that
                        // interrupts a show keeps the full size rather than a half-expanded one.
                        if (_TmSideHide == null || !_TmSideHide.Enabled)
                            _FormBounds = Bounds;
                        _SideHidePos = sidepos;
                        TmSideHide_Start(true, 1.0f);
                    }
                }
            }
            else
            {
                if (_SideHide)
                {
                    // Starts expanding from 0.0. The transparency key is restored at the start of
                    // the expansion, while SetFormBounds(true) restores the size only at the end.
                    TmSideHide_Start(false, 0.0f);
                    this.TransparencyKey = _SkinTpColor;
                }
            }
        }
        /// <summary>
        /// Reuses a single timer for both directions. Stopping it before Start ensures that a
        /// change of direction begins a fresh 15 ms cycle, with _SideHideCnt set to the new
        /// starting value.
        /// </summary>
        private void TmSideHide_Start(bool sidehide, float sidehidecnt)
        {
            if (IsClosing)
                return;
            _SideHide = sidehide;
            _SideHideCnt = sidehidecnt;
            if (_TmSideHide == null)
            {
                _TmSideHide = new System.Windows.Forms.Timer();
                _TmSideHide.Tick += new EventHandler(TmSideHide_Tick);
            }
            else if (_TmSideHide.Enabled)
                _TmSideHide.Stop();
            _TmSideHide.Interval = 15;
            _TmSideHide.Start();
        }
        /// <summary>
        /// Changes the shown fraction by 0.3 per tick. A collapse runs 1.0, 0.7, 0.4, 0.1 and then
        /// -0.2, which stops the timer and lets SetFormBounds(false) leave a 2-pixel strip. An
        /// expansion runs 0.3, 0.6, 0.9 and then 1.2, which restores _FormBounds.
        /// </summary>
        private void TmSideHide_Tick(object sender, EventArgs e)
        {
            float addcnt = 0.3f;
            if (IsClosing)
            {
                _TmSideHide.Stop();
                return;
            }
            if (_SideHide)
            {
                _SideHideCnt = _SideHideCnt - addcnt;
                if (_SideHideCnt <= 0.0f)
                {
                    _TmSideHide.Stop();
                    SetFormBounds(false);
                    return;
                }
            }
            else
            {
                _SideHideCnt = _SideHideCnt + addcnt;
                if (_SideHideCnt >= 1.0f)
                {
                    _TmSideHide.Stop();
                    SetFormBounds(true);
                    return;
                }
            }
            // Edges 1 and 3 just shrink Height or Width, keeping Top and Left. Edges 2 and 4 also
            // move Top or Left so the far side stays on the bottom or right edge.
            switch (_SideHidePos)
            {
                case 1:
                    Height = (int)(_FormBounds.Height * _SideHideCnt);
                    break;
                case 2:
                    // For example, with a saved height of 300 and a fraction of 0.4, height is 120
                    // and Top is the bottom of the rectangle minus 120.
                    int height = (int)(_FormBounds.Height * _SideHideCnt);
                    Rectangle wkrct = Util.PtToScreen(_FormBounds.Location);
                    this.Top = (wkrct.Bottom - height);
                    this.Height = height;
                    break;
                case 3:
                    Width = (int)(_FormBounds.Width * _SideHideCnt);
                    break;
                case 4:
                    int width = (int)(_FormBounds.Width * _SideHideCnt);
                    wkrct = Util.PtToScreen(_FormBounds.Location);
                    this.Left = (wkrct.Right - width);
                    this.Width = width;
                    break;
            }
            Invalidate(false);
        }
        /// <summary>
        /// With show true, restores the saved bounds if there are any, clears _FormBounds and puts
        /// back the rounded corners on OS_VER 11 with WndShadow. With show false, leaves a 2-pixel
        /// strip on edge _SideHidePos and removes the rounding and the transparency key.
        /// </summary>
        public void SetFormBounds(bool show)
        {
            if (show)
            {
                if (_FormBounds != Rectangle.Empty)
                {
                    this.Bounds = _FormBounds;
                }
                _FormBounds = Rectangle.Empty;
                if (Util.OS_VER == 11)
                {
                    if (_MenuShadowEnv == (int)CLaunchEnv.MenuShadowEnvList.WndShadow)
                        SetRoundWindow(true, true);
                }
            }
            else
            {
                // Measured from the saved bounds' location, so the strip sits on the bottom or
                // right of the rectangle that held the full-size window.
                Rectangle wkrct = Util.PtToScreen(_FormBounds.Location);
                switch (_SideHidePos)
                {
                    case 1:
                        this.Height = 2;
                        break;
                    case 2:
                        this.Top = wkrct.Bottom - 2;
                        this.Height = 2;
                        break;
                    case 3:
                        this.Width = 2;
                        break;
                    case 4:
                        this.Left = wkrct.Right - 2;
                        this.Width = 2;
                        break;
                }
                if (Util.OS_VER == 11)
                {
                    if (_MenuShadowEnv == (int)CLaunchEnv.MenuShadowEnvList.WndShadow)
                        SetRoundWindow(false);
                }
                if (TransparencyKey != Color.Empty)
                    TransparencyKey = Color.Empty;
            }
            Invalidate(false);
        }
        /// <summary>
        /// Sets WDA_EXCLUDEFROMCAPTURE or WDA_NONE on this window. It then enumerates top-level
        /// windows and passes 1 or 0 in lParam, so the callback gives this process's shadow windows
        /// the same setting.
        /// </summary>
        public void SetNoScrCap(bool onf)
        {
            _NoScrCap = onf;
            Util.SetWindowDisplayAffinity(Handle, onf ? Util.WDA_EXCLUDEFROMCAPTURE : Util.WDA_NONE);
            Util.EnumWindows(EnumShadowWindowCallBack, onf ? (IntPtr)1 : (IntPtr)0);
        }

        // ウィンドウ列挙
        private bool EnumShadowWindowCallBack(IntPtr hWnd, IntPtr lparam)
        {
            // Always returns true so enumeration continues. It skips windows that are invalid,
            // hidden or not of class SysShadow.
            if (Util.IsWindow(hWnd) == 0)
            {
                return true;
            }
            if (!Util.IsWindowVisible(hWnd))
            {
                return true;
            }
            string classname = Util.GetWindowClassName(hWnd);
            if ("SysShadow" != classname)
                return true;

            uint pid;
            Util.GetWindowThreadProcessId(hWnd, out pid);
            uint cpid;
            Util.GetWindowThreadProcessId(Handle, out cpid);
            // Only changes shadow windows whose process id matches the one that owns this form's
            // handle.
            if (pid == cpid)
                Util.SetWindowDisplayAffinity(hWnd, (int)lparam == 1 ? Util.WDA_EXCLUDEFROMCAPTURE : Util.WDA_NONE);
            return true;
        }
        // 最上部に表示
        public void ShowTopMost()
        {
            // Moves the window into the topmost band without activating, moving or resizing it.
            // TopMost and _PrevWndMode are left unchanged.
            Util.SetWindowPos(Handle, Util.HWND_TOPMOST, 0, 0, 0, 0,
                Util.SWP_NOACTIVATE | Util.SWP_NOMOVE | Util.SWP_NOSIZE);
        }
        // 影の設定
        protected void SetShadow(int shadowenv)
        {
            // Only WndShadow does work here: rounded corners on OS_VER 11, otherwise
            // Util.SetDropShadow. The DropShadow value takes effect only through CreateParams.
            _MenuShadowEnv = shadowenv;
            if (shadowenv == (int)CLaunchEnv.MenuShadowEnvList.WndShadow)
            {
                if (Util.OS_VER == 11)
                    SetRoundWindow(true, true);
                else
                    SetDropShadow(true);
            }
        }
        // Borderless時にウィンドウの影を表示する
        // ウィンドウプロパティでDropShadowを有効にする必要があるので注意
        protected void SetDropShadow(bool set)
        {
            Util.SetDropShadow(this.Handle, set);
        }
        // 丸窓
        protected void SetRoundWindow(bool set, bool r_small = false)
        {
            // When Util.SetRoundWindow returns false, clips the window with a Region instead: a
            // rounded rectangle of radius 9 sized to the current Size, which does not follow later
            // resizes.
            if (!Util.SetRoundWindow(this.Handle, set, r_small))
            {
                if (set)
                    Region = new Region(Util.GetRoundRect(new Rectangle(0, 0, Size.Width, Size.Height), 9));
                else
                    Region = null;
            }
        }
        // テーマ効果対応
        public void SetThemaWnd(int themaid, bool reset = true, int micaopt = 4)
        {

            // With reset true, turns Acrylic and Mica off before applying the new effect, so
            // switching between themes does not leave the old backdrop active.
            _ThemaColor = themaid;
            if (reset)
            {
                Util.SetAcrylicWindow(Handle, Util.AccentState.ACCENT_DISABLED, 0);
                Util.SetMicaWindow(Handle, false);
            }
            switch (themaid)
            {
                case THEMA_MICA:
                case THEMA_MICA_ALT:
                    // Double buffering is turned off for the Mica and Acrylic backdrops and back
                    // on for every other theme id.
                    this.DoubleBuffered = false;
                    Util.SetMicaWindow(Handle, true, micaopt);
                    break;
                case THEMA_ACRYLIC:
                    this.DoubleBuffered = false;
                    Util.SetAcrylicWindow(Handle, Util.AccentState.ACCENT_ENABLE_ACRYLIC, (uint)Util.GradientColors.ACRYLIC);
                    break;
                default:
                    this.DoubleBuffered = true;
                    break;
            }
        }

        /// <summary>
        /// Always hides the current tooltip first, then shows a new one only for a BaseItem that is
        /// not a separator break. A null or non-BaseItem argument just clears the tooltip.
        /// </summary>
        public virtual void ChgTtpMsg(object obj)
        {
            HideTtpMsg();
            BaseItem item = obj as BaseItem;
            if (item != null && item != _PrevMouseOverItem && !item.IsSepBreak)
                SetTtpMsg(item);
            _PrevMouseOverItem = item;
        }
        protected virtual void SetTtpMsg(BaseItem itm)
        {
            SetTtpMsg(itm.TipString(Util.TipStat.Title), itm.TipString(Util.TipStat.PathPrm));
        }
        protected virtual void SetTtpMsg(string title, string text)
        {
            // Skips the update when both the title and the text already match, so the tooltip is
            // not reset while the mouse moves over the same item.
            if (TtpMsg.ToolTipTitle == title && TtpMsg.GetToolTip(this) == text)
                return;
            // With no text, the title is shown as the tooltip body and the title line is left
            // blank.
            if (text == null || text.Length == 0)
            {
                TtpMsg.ToolTipTitle = "";
                TtpMsg.SetToolTip(this, title);
            }
            else
            {
                TtpMsg.ToolTipTitle = title;
                TtpMsg.SetToolTip(this, text);
            }
        }
        /// <summary>
        /// Also forgets _PrevMouseOverItem, so the same item shows its tooltip again when the mouse
        /// next enters it.
        /// </summary>
        protected virtual void HideTtpMsg()
        {
            TtpMsg.ToolTipTitle = "";
            TtpMsg.SetToolTip(this, "");
            TtpMsg.Hide(this);
            _PrevMouseOverItem = null;
        }
        /// <summary>
        /// TopMost and _BottomMost exclude each other here. Any mode other than TopMost or
        /// BottomMost clears both. Repeating the same mode does nothing.
        /// </summary>
        public void SetWndMode(int wndmode)
        {
            if (_PrevWndMode == wndmode)
                return;
            _PrevWndMode = wndmode;
            if (wndmode == (int)CLaunchEnv.WndModeList.TopMost)
            {
                _BottomMost = false;
                TopMost = true;
            }
            else if (wndmode == (int)CLaunchEnv.WndModeList.BottomMost)
            {
                TopMost = false;
                _BottomMost = true;
            }
            else
            {
                TopMost = false;
                _BottomMost = false;
            }
        }

        #region フェードイン・フェードアウト
        // ウィンドウ表示切替（非表示時フェードあり）
        protected bool FadeVisible
        {
            set
            {
                // Showing sets Opacity to 0 before making the form visible and then fades it up to
                // 1. Hiding fades to 0.1 and leaves TmOpacity_Tick to set Visible false.
                if (value)
                {
                    Opacity = 0;
                    this.Visible = true;
                    SetOpacityWnd(false, 1);
                }
                else
                {
                    FadeOutAct = FadeOutActType.Hidden;
                    SetOpacityWnd(true, 0.1);
                }
            }
        }
        // 透明度を変える
        public void SetOpacityWnd(bool opacityWnd, double targetVal = 1)
        {
            // The step size is one seventh of the distance to cover. For example, fading from 1 to
            // 0.1 gives -(0.9/7), about -0.129 per tick. No timer starts when Opacity is already
            // at the target.
            if (opacityWnd)
            {
                if (Opacity != targetVal)
                    TmOpacity_Start(15, targetVal, -((Opacity - targetVal) / 7));
            }
            else
            {
                // Fading in always targets 1, so targetVal is ignored here.
                if (Opacity != 1)
                    TmOpacity_Start(15, 1, (1 - Opacity) / 7);
            }
        }
        /// <summary>
        /// Works like TmSideHide_Start: a single timer that is stopped before restarting with new
        /// values. It starts from the current Opacity.
        /// </summary>
        private void TmOpacity_Start(int interval, double tgtval, double addval)
        {
            if (IsClosing)
                return;
            _CurOpacityVal = Opacity;
            _TargetOpacityVal = tgtval;
            _AddOpacityVal = addval;
            if (_TmOpacity == null)
            {
                _TmOpacity = new System.Windows.Forms.Timer();
                _TmOpacity.Tick += new EventHandler(TmOpacity_Tick);
            }
            else if (_TmOpacity.Enabled)
                _TmOpacity.Stop();
            _TmOpacity.Interval = interval;
            _TmOpacity.Start();
        }
        /// <summary>
        /// Applies _CurOpacityVal first and adds the step only afterwards. The clamp with Max or
        /// Min ensures the last step lands exactly on the target and stops the timer.
        /// </summary>
        private void TmOpacity_Tick(object sender, EventArgs e)
        {
            if (IsClosing || IsDisposed)
            {
                _TmOpacity.Stop();
                return;
            }
            if (_AddOpacityVal < 0)
            {
                _CurOpacityVal = Math.Max(_TargetOpacityVal, _CurOpacityVal);
                Opacity = _CurOpacityVal;
                if (_CurOpacityVal == _TargetOpacityVal)
                {
                    _TmOpacity.Stop();
                    if (FadeOutAct == FadeOutActType.Hidden || FadeOutAct == FadeOutActType.Close)
                    {
                        if (Visible && !IsDisposed)
                        {
                            // Setting Opacity back to 1 after hiding lets a later plain
                            // Visible=true show the form fully opaque.
                            Visible = false;
                            Opacity = 1;
                        }
                        if (FadeOutAct == FadeOutActType.Close)
                        {
                            Close();
                        }
                        FadeOutAct = FadeOutActType.None;
                    }
                }
            }
            else
            {
                _CurOpacityVal = Math.Min(_TargetOpacityVal, _CurOpacityVal);
                // At or below 0.2 only a tenth is applied. Fading in from 0 with steps of about
                // 0.143 therefore shows 0, then 0.014, then 0.286, so the first frames stay almost
                // invisible.
                Opacity = (_CurOpacityVal <= 0.2) ? _CurOpacityVal / 10 : _CurOpacityVal;
                if (_CurOpacityVal == _TargetOpacityVal)
                {
                    _TmOpacity.Stop();
                    // キャプチャ動作の再設定（再描画のため）
                    if (_NoScrCap)
                        SetNoScrCap(_NoScrCap);
                }
            }
            _CurOpacityVal += _AddOpacityVal;
        }
        #endregion

        /// <summary>
        /// Hit-tests window-relative coordinates. The 7-pixel corner zones are checked before the
        /// 6-pixel edge bands. For example, on a 100x100 window (95,95) gives HTBOTTOMRIGHT,
        /// (95,50) gives HTRIGHT and (50,50) gives HTNOWHERE.
        /// </summary>
        protected virtual int GetHtPos(int x, int y)
        {
            int dgX = 7;
            int dgY = 7;
            int dgX2 = 6;
            if (x > this.Width - dgX && x < this.Width &&
                y > this.Height - dgY && y < this.Height)
                return Util.HTBOTTOMRIGHT;
            if (x < dgX && y > this.Height - dgY && y < this.Height)
                return Util.HTBOTTOMLEFT;
            if (x > this.Width - dgX && x < this.Width &&
                y < dgY)
                return Util.HTTOPRIGHT;
            if (x < dgX && y < dgY)
                return Util.HTTOPLEFT;
            if (y > this.Height - dgX2 && y < this.Height)
                return Util.HTBOTTOM;
            if (x > this.Width - dgX2 && x < this.Width)
                return Util.HTRIGHT;
            if (x < dgX2)
                return Util.HTLEFT;
            if (y < dgX2)
                return Util.HTTOP;
            return HTNOWHERE;
        }
        /// <summary>
        /// Normalises any two corner points. For example, (10,50) and (30,20) give X 10, Y 20,
        /// Width 20 and Height 30.
        /// </summary>
        public Rectangle GetPt2Rect(Point pt1, Point pt2)
        {
            return new Rectangle()
            {
                X = Math.Min(pt1.X, pt2.X),
                Y = Math.Min(pt1.Y, pt2.Y),
                Width = Math.Abs(pt1.X - pt2.X),
                Height = Math.Abs(pt1.Y - pt2.Y)
            };
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent with ShowAlways, so it appears even when the form is not
        /// active; SetTtpMsg and HideTtpMsg always target the form itself.
        /// </summary>
        protected ToolTip TtpMsg;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TtpMsg = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // TtpMsg
            // 
            this.TtpMsg.AutoPopDelay = 5000;
            this.TtpMsg.InitialDelay = 500;
            this.TtpMsg.ReshowDelay = 500;
            this.TtpMsg.ShowAlways = true;
            // 
            // BaseForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(100, 100);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
