/*
 * Sets up and runs the launcher's main window: construction, first display, window-message
 * dispatch, applying settings, exit, and the global hook and hotkey registration. The main
 * constructor fixes the culture, reads assembly info, picks the settings folder, loads CLaunchEnv,
 * and then calls Init(true), which turns each feature on or off from the settings and rebuilds the
 * button list. The Shown handler sets visibility, loads history and held menus, and, unless
 * started with /restart, runs startup alarms and a background version check. WndProc maps custom
 * message numbers and the hotkey ids that OnHotkey registers (100+i, 200+i) to actions. Shutdown
 * goes through AppExitProc, which saves state and disables hooks, then either writes settings or
 * relaunches with /restart.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Runtime.Serialization.Json;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Management;
using System.Threading;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using WF = System.Windows.Forms;
using DR = System.Drawing;
using CLaunch2.Item;

namespace CLaunch2
{
    public partial class CLaunchForm : BaseForm
    {
        /// <summary>
        /// Button margin steps with the icon size and is DPI-scaled by Util.ToDpiInt. Icon size 48
        /// or more gives ToDpiInt(8), 28 to 47 gives ToDpiInt(6), and anything smaller gives
        /// ToDpiInt(4). For example, a 32 px icon uses ToDpiInt(6).
        /// </summary>
        private int _Margin
        {
            get
            {
                if (CEnv.BtnIconSize >= 48)
                    return Util.ToDpiInt(8);
                else if (CEnv.BtnIconSize >= 28)
                    return Util.ToDpiInt(6);
                else
                    return Util.ToDpiInt(4);
            }
        }
        public int BtnMargin { get { return _Margin; } }

        public int _BtnRow = 1;

        /// <summary>
        /// InitBtnList replaces this list with a new one from GetBtnList rather than editing it, so
        /// a reference kept to an older list will not see later rebuilds.
        /// </summary>
        public List<BaseItem> BtnList = new List<BaseItem>();

        public List<ClipItem> ClipList = new List<ClipItem>();

        public List<BaseItem> HistList = new List<BaseItem>();

        public CLaunchEnv CEnv;

        /// <summary>
        /// WriteCEnv clears this flag only when it writes items. AppExitProc passes it as bItem, so
        /// items are written at exit only if they changed.
        /// </summary>
        public bool ItemListChanged;

        Color _SkinSideColor = Color.Empty;

        public int ClipCancelTickCount = Environment.TickCount;

        private DateTime _PrevTime = DateTime.Now;

        /// <summary>
        /// Stops AppExitProc from repeating its work. AppExit stores AppExitProc's result here
        /// before calling Application.Exit, so the FormClosing that follows returns early.
        /// </summary>
        private bool _IsExitProc;

        /// <summary>
        /// Set only by the clone constructor. That constructor never creates CEnv, and a clone
        /// neither runs AppExitProc on closing nor accepts AppExit.
        /// </summary>
        private bool _IsClone;

        public CLaunchCal Calendar { get { return _Calendar; } }

        public  MemoItem MemoBtn { get { return _MemoBtn; } }

        public ClockItem ClockBtn { get { return _ClockBtn; } }

        public ResMonItem ResmonBtn { get { return _ResmonBtn; } }

        public ColPicItem ColPicBtn { get { return _ColPicBtn; } }

        public NaviMouse NaviMouse { get { return _NaviMouse; } }

        public string[] DropFilePaths { get { return _DropFilePaths; } set { _DropFilePaths = value; } }

        /// <summary>
        /// The form counts as active while the pointer is on an item, while the L, R or C menu is
        /// visible, while the command box is shown, while the cursor is inside the form's bounds,
        /// or while the form is the foreground window. SetOpacityWnd(true) checks this before
        /// dimming the form.
        /// </summary>
        public override bool IsActive
        {
            get
            {
                if (_MouseOverItem != null)     return true;
                if (IsMenuVisible)              return true;
                if (CmdBox.Visible)             return true;
                if (Bounds.Contains(Cursor.Position)) return true;
                if (Util.GetForegroundWindow() == Handle)   return true;
                return false;
            }
        }

        private CLaunchMenu _LMenu;
        private CLaunchMenu _RMenu;
        private CLaunchMenu _CMenu;
        private CLaunchMenu _RRMenu;
        public Form MenuOpenForm;
        /// <summary>
        /// Each accessor returns null once its menu is disposed, so callers only need a null check
        /// before using it.
        /// </summary>
        public CLaunchMenu LMenu { get { return (_LMenu != null && !_LMenu.IsDisposed) ? _LMenu : null; } set { _LMenu = value; } }
        public CLaunchMenu RMenu { get { return (_RMenu != null && !_RMenu.IsDisposed) ? _RMenu : null; } set { _RMenu = value; } }
        public CLaunchMenu RRMenu { get { return (_RRMenu != null && !_RRMenu.IsDisposed) ? _RRMenu : null; } set { _RRMenu = value; } }
        public CLaunchMenu CMenu { get{ return (_CMenu != null && !_CMenu.IsDisposed) ? _CMenu : null; } set { _CMenu=value; } }

        /// <summary>
        /// Covers the L, R and C menus only. A visible RR menu does not count here or in IsActive.
        /// </summary>
        public bool IsMenuVisible
        {
            get 
            {
                if (IsLMenuVisible || IsRMenuVisible || IsCMenuVisible)  return true;
                return false;
            }
        }

        public bool IsLMenuVisible
        {
            get 
            {
                if (LMenu != null && LMenu.Visible) return true;
                return false; 
            }
        }
        public bool IsRMenuVisible
        {
            get 
            {
                if (RMenu != null && RMenu.Visible) return true;
                return false; 
            }
        }
        public bool IsRRMenuVisible
        {
            get
            {
                // Reads the _RRMenu field directly, without the disposed check that the RRMenu
                // accessor applies.
                if (_RRMenu != null && _RRMenu.Visible) return true;
                return false;
            }
        }
        public bool IsCMenuVisible
        {
            get 
            {
                if (CMenu != null && CMenu.Visible) return true;
                return false; 
            }
        }

        private CLaunchCal _Calendar;

        private KeyMouHook _GKMHook;

        private ClockItem _ClockBtn;

        private MailChkItem _MailChkBtn;

        private AlarmItem _AlarmBtn;

        private VolCtrlItem _VolCtrlBtn;

        private MemoItem _MemoBtn;

        private ResMonItem _ResmonBtn;

        private ColPicItem _ColPicBtn;

        private BaseItem _GomibakoBtn;

        public DragImage _MemoDragImage;

        private NaviCursor _NaviCursor;

        private NaviMouse _NaviMouse;

        private NaviKeyboard _NaviKeyboard;

        public BaseItem _MouseDownItem;

        public BaseItem _MouseOverItem;

        private string[] _DropFilePaths;

        private List<BaseItem> _HkeyList;

        public int _KeyMouDispTickCount;

        /// <summary>
        /// When this is true, OnKMHook(true) and OnHotkey(true) return at once, so neither the hook
        /// nor any hotkey is installed.
        /// </summary>
        public bool _HotKeyMouStop;     // ホットキー、マウスジェスチャの無効化

        DR.Image _ImgSkin, _ImgSkinR90, _ImgSkinNum;    // スキン画像

        /// <summary>
        /// When set, AppExitProc starts a new process with "/restart" and does not write the
        /// settings.
        /// </summary>
        private bool _RestartCL2;       // 再起動フラグ

        #region 
        private TipWnd _MGTipWnd;

        DlgEnv _DlgEnv;

        private bool _UseGesture, _UseWheel, _UseCorner;
        /// <summary>
        /// OnKMHook rebuilds these from CEnv.GestureList each time it is enabled and sets them to
        /// null when disabled.
        /// </summary>
        private List<GestureItem> _GestureList, _WheelList, _CornerList;
        private bool _NowRbtnDrag;
        private int _MGTipWndLifeTime = 750;
        private int _MGSensitivityPoint = 75;
        private int _MGSensitivityTime = 1200;
        private int _MGPrevTickCount;
        private Point _MGPrevPoint = Cursor.Position;
        private GestureItem _MGHitItem;
        private List<MouGesPrm> _MGPrmList = new List<MouGesPrm>(21);

        private bool _SkipCornerMouseAction;

        private Point _SkipGKMHookMouseMovePoint = new Point(-1, -1);
        private int _RBPrevTickCount;
        private Point _RBPrevPoint = new Point(-1, -1);
        private int _LBPrevTickCount;
        private Point _LBPrevPoint = new Point(-1, -1);
        private Point _LBDownPoint = new Point(-1, -1);
        private bool _LBtnIsDown;

        private WF.Timer _TmKeyMouAct;
        private int _KUPrevTickCount;
        private int _KUPrevKeyCode = -1;

        private List<BaseItem> _TaskList, _TrayList;
        private bool _EnumAllWnd;
        private int _DisplayId;

        private Point _SkipMouseMovePoint = new Point(-1, -1);

        public int _SkipClipImageTickCount;
        public Size _SkipClipImageSize = Size.Empty;

        private bool _SkipUpdateFocusWnd;
        private IntPtr _FocusWnd = IntPtr.Zero;

        private CLaunchMemo _MemoDragTarget;
        #endregion

        #region 
        private List<CmdItem> _CmdItemList;
        private List<CmdItem> _CmdRecentList;
        private CmdList _CmdList;

        private bool _IsCmdSetup;
        private bool _IsBackDelete;
        #endregion

        private System.ComponentModel.IContainer components;
        private NotifyIcon NIcoCLaunch;
        private WF.Timer TmClock;
        private WF.Timer TmMOpen;
        private TextBox CmdBox;
        private NotifyIcon NIcoCal;
        private WF.Timer TmNaviMouse;

        public CLaunchForm()
        {
            // Start tick, used at the end of the constructor to log how long startup took in
            // milliseconds.
            int et = Environment.TickCount;
            // 日付
            var culture = new CultureInfo("ja-JP", true);
            // Uses a localized Gregorian calendar with the ja-JP culture on the UI thread, so date
            // text formatted on this thread follows it.
            culture.DateTimeFormat.Calendar = new GregorianCalendar( GregorianCalendarTypes.Localized );
            Thread.CurrentThread.CurrentCulture = culture;
            // アプリ情報
            try
            {
                // Attribute.GetCustomAttribute returns null when the attribute is absent, so a
                // missing attribute throws here. The assignments after it in this block are then
                // skipped, and the error is logged.
                var asm = Assembly.GetExecutingAssembly();
                Util.CL2_OWNER = ((AssemblyCopyrightAttribute) Attribute.GetCustomAttribute( asm, typeof( AssemblyCopyrightAttribute ))).Copyright;
                Util.CL2_VER = ((AssemblyFileVersionAttribute) Attribute.GetCustomAttribute( asm, typeof( AssemblyFileVersionAttribute ))).Version;
				// Reading Handle creates the window handle here, before InitializeComponent. Shown
				// reads the class name again after the window is displayed.
				Util.CL2_CLASSNM = Util.GetWindowClassName( Handle );
                Util.DLG_FONT = new Font("Yu Gothic UI", 9f);
            }
            catch (Exception ex) { Util.WriteErr( GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex); }
            CLaunchEnv.PrivateFontInit();

            // If a file exists at GlobalEnvPath, settings go under the per-user
            // LocalApplicationData\CLaunch2 folder; otherwise they go in the executable's folder.
            // EnvPath is set before CEnv is created and read.
            if (File.Exists( CLaunchEnv.GlobalEnvPath ))
            {
                CLaunchEnv.EnvPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "CLaunch2" );
            }
            else
            {
                CLaunchEnv.EnvPath = Application.StartupPath;
            }
            CEnv = new CLaunchEnv( this );
            CEnv.ReadXml();

            // Shadow modes other than WndShadow are applied before InitializeComponent and Init.
            // WndShadow is applied only after Init, at the end of the constructor.
            if (CEnv.MenuShadow != (int)CLaunchEnv.MenuShadowEnvList.WndShadow)
                SetShadow( CEnv.MenuShadow );

            CEnv.Init();
            InitializeComponent();

            // The window starts hidden. CLaunchForm_Shown decides the real visibility from
            // CEnv.HideWnd.
            Visible = false;
            Text = Util.CL2_TITLE;
            Icon = Util.ICON_APP.Clone() as Icon;
            DoubleBuffered = true;
            ShowInTaskbar = false;

            MouseWheel += new MouseEventHandler( CLaunchForm_MouseWheel );
            CmdBox.Visible = false;
            CmdBox.MouseWheel += new MouseEventHandler( CmdBox_MouseWheel );

            // Passing true places the form at the saved Xpos/Ypos.
            Init( true );
            if (CEnv.MenuShadow == (int)CLaunchEnv.MenuShadowEnvList.WndShadow)
                SetShadow( CEnv.MenuShadow );

            Util.InnerDesktop( this );
            et = Environment.TickCount - et;
            Util.WriteLog( Util.LogStat.Notice, "CLaunnch2.Start", Util.CL2_TITLE + " Ver: " + Util.CL2_VER + "（起動時間: " + et.ToString() + " ミリ秒）" );
        }

        // 多重起動
        public CLaunchForm(bool clone)
        {
            // Only the designer setup runs here. There is no culture, settings load or Init, so
            // CEnv stays null in this instance.
            InitializeComponent();
            ShowInTaskbar = false;
            Visible = false;
            _IsClone = true;
        }
        #region ここから 
        private void CLaunchForm_Shown(object sender, EventArgs e)
        {
            // The setting is pushed to the form, the memos and the calendar only when it is on;
            // when off, nothing is changed.
            if (CEnv.NoScrCap)
            {
                SetNoScrCap( CEnv.NoScrCap );
                MemoAllNoScrCap( CEnv.NoScrCap );
                _Calendar?.SetNoScrCap( CEnv.NoScrCap );
            }
            if (CEnv.HideWnd)
                Visible = false;
            else
                Visible = true;

            bool restart = false;
            // GetCommandLineArgs also includes the program path as its first element, so every
            // element is scanned for "/restart". AppExitProc passes that argument when it
            // relaunches.
            var args = Environment.GetCommandLineArgs();
            if (args != null && args.Length > 0)
            {
                foreach (var arg in args)
                {
                    if (arg == "/restart") restart = true;
                }
            }
            ReadHistList();
            // Menu icons are loaded in the background only when ReadHoldMenu returns false and
            // DispMenuIcon is 1.
            if (!ReadHoldMenu())
            {
                if (CEnv.DispMenuIcon == 1)
                {
                    Task.Run( () =>
                    {
                        TaskGetIcon( CEnv.ItemList );
                    } );
                }
            }
            // A relaunch after a restart skips startup alarms, the day notification and the
            // version check.
            if (restart)
                return;
            if (CEnv.UseAlarm)
            {
                foreach (var al in CEnv.AlarmList)
                {
                    // Only checked alarms whose TimeId is TM_START fire here at startup.
                    if (al.Chk && al.TimeId == AlarmItem.Alarm.TM_START)
                        al.Action();
                }
            }
            NotificationDayMsg();
            // The check runs on a worker thread after a 3000 ms pause. It then posts message 1028,
            // so WndProc shows any version dialog on the UI thread.
            if (CEnv.ChkNewVer)
            {
                System.Threading.Tasks.Task.Run( () =>
                {
                    System.Threading.Thread.Sleep( 3000 );
                    Util.ChkNewVer();
                    Util.PostMessage( Handle, 1028, IntPtr.Zero, IntPtr.Zero );
                } );
            }
            Util.CL2_CLASSNM = Util.GetWindowClassName( Handle );
            Util.SetFormActive( this );
        }
        
        /// <summary>
        /// Shows or hides the tray icon. The application icon is cloned each time the tray icon is
        /// shown.
        /// </summary>
        private void OnCLaunchNIco(bool visible)
        {
            if (visible)
            {
                NIcoCLaunch.Icon = Util.ICON_APP.Clone() as Icon;
                NIcoCLaunch.Text = Util.CL2_TITLE + "\r\nVer: " + Util.CL2_VER;
                NIcoCLaunch.Visible = true;
            }
            else
            {
                NIcoCLaunch.Visible = false;
            }
        }

        /// <summary>
        /// Walks the item tree depth-first on a worker thread, loading children before their
        /// parent. Items that set IsOwngetIcon or already have a MenuIcon are skipped. The walk
        /// stops at any level once the form is closing or disposed.
        /// </summary>
        private void TaskGetIcon( List<BaseItem> itmlist )
        {
            if (itmlist == null)
                return;

            foreach (var itm in itmlist)
            {
                if (IsClosing || this.IsDisposed)
                    return;
                if (itm.ItemList != null && itm.ItemList.Count > 0)
                    TaskGetIcon( itm.ItemList );
                if (!itm.IsOwngetIcon && itm.MenuIcon == null)
                    itm.MenuIcon = itm.GetIcon( CEnv.MenuIconSize );
            }
        }
        #endregion

        #region 

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Posted by the version-check task in Shown. The dialog appears only when
                // Util.CL2_NEWVER is set, and the message is not passed on to the base class.
                case 1028:
                    if (Util.CL2_NEWVER)
                    {
                        var dlg = new DlgVerInfo(Util.CL2_CHKVER_INFO);
                        dlg.ShowDialog( this );
                    }
                    return;
                case 0x401:
                    // BaseForm forces the foreground, and passes on Mono's mouse-enter message of the
                    // same number.
                    base.WndProc( ref m );
                    // After the base handling, an LParam of 1 also opens the command box.
                    if ((int)m.LParam == 1)
                    {
                        CmdShowTbox();
                    }
                    return;
                // Clipboard text, if any, becomes the single drop path, and the left menu opens at
                // the cursor. Data is read as UnicodeText even when only Text was reported.
                // Non-text or empty data leaves _DropFilePaths as it was. Read errors are logged,
                // and the menu still opens.
                case 0x402:
                    try 
                    {
                        var iData = WF.Clipboard.GetDataObject();
                        if (iData != null)
                        {
                            if (iData.GetDataPresent( DataFormats.Text ) || iData.GetDataPresent( DataFormats.UnicodeText ))
                            {
                                string s = (string) iData.GetData( DataFormats.UnicodeText );
                                if (s != null && s.Length > 0)
                                    _DropFilePaths = new string[] { s };
                            }
                        }
                    }
                    catch (Exception ex) { Util.WriteErr( GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex); }
                    CFormActive();
                    OpenLMenu( Cursor.Position );
                    return;
                case 0x403:
                    ExecKeyMouAction( 1, "", "" );
                    return;
                case 0x031D:
                    ClipboardUpdate();
                    m.Result = IntPtr.Zero;
                    return;
                // The WParam id is the one given in OnHotkey. Ids 100 to 199 index
                // CEnv.HotkeyList; all other ids subtract 200 and index _HkeyList. For example,
                // 203 selects _HkeyList[3]. Ids below 100 give a negative index and fail the range
                // check. An index that fails its range check falls through to base.WndProc.
                case 0x0312:
                    int i = 0;
                    if ((int)m.WParam >= 100 && (int)m.WParam < 200)
                    {
                        i = (int)m.WParam - 100;
                        if (CEnv.HotkeyList != null && i >= 0 && i < CEnv.HotkeyList.Count)
                        {
                            // The action is not run inside the message handler; it is handed to
                            // TmKeyMouAct_Start with 50.
                            TmKeyMouAct_Start( 50, new KeyMouAct( CEnv.HotkeyList[i].ActType, CEnv.HotkeyList[i].ActPath, CEnv.HotkeyList[i].OptType, false, null ) );
                            m.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    else
                    {
                        i = (int)m.WParam - 200;
                        if (_HkeyList != null && i >= 0 && i < _HkeyList.Count)
                        {
                            if (_HkeyList[i].IsSubMenu)
                                CFormActive();
                            _HkeyList[i].ExecL( Cursor.Position );
                            m.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    break;
            }
            base.WndProc( ref m );
        }
        #endregion

        #region フォーム設定＆アプリ終了関連

        /// <summary>
        /// Applies every setting from CEnv in a fixed order: position, topmost, opacity, tray icon,
        /// hook, navigation, hotkeys, clipboard, each optional feature, skin, and the button list.
        /// The theme is applied last. Passing false keeps the current location.
        /// </summary>
        public void Init(bool setLocation)
        {
            if (setLocation)
            {
                Location = new Point(CEnv.Xpos, CEnv.Ypos);
            }
            if (TopMost != CEnv.TopMost)
                TopMost = CEnv.TopMost;

            SetOpacityWnd(true);

            _SideAct = CEnv.SideAct;
            OnCLaunchNIco( CEnv.AlwaysTray || CEnv.HideWnd );
            OnKMHook( CEnv.UseKMHook );
            OnNaviMouse();
            OnHotkey( CEnv.UseHotkey );
            OnClipChk( CEnv.UseClipChk );
            OnAlarm( CEnv.UseAlarm, false );
            OnMailChk( CEnv.UseMailChk, false );
            OnCalendar( CEnv.UseCalendar, false );
            OnVolCtrl( CEnv.UseVolCtrl, false );
            OnResMon( CEnv.UseResMon, false );
            OnMemo( CEnv.UseMemo, false );
            OnColPic( CEnv.UseColPic, false );
            SetSkin( CEnv.SkinMode, CEnv.SkinPath );
            InitBtnList( true );
            SetThemaWnd( CEnv.ThemaColor, true, 4 );

            // The clock timer is started only once, with its first interval set to the time left
            // until the next whole second. For example, at 12:00:00.300 the interval is 700 ms.
            if (!TmClock.Enabled)
            {
                TmClock.Interval = 1000 - DateTime.Now.Millisecond;
                TmClock.Start();
            }
        }
        /// <summary>
        /// Rebuilds BtnList, first clearing _GomibakoBtn. It also resets the cached command items,
        /// the side-hide state and _FormBounds. With blfunc false, the layout is not recalculated
        /// and the form is not repainted.
        /// </summary>
        public void InitBtnList(bool blfunc = true)
        {
            _GomibakoBtn = null;
            BtnList = GetBtnList( blfunc );
            if (blfunc)
            {
                RecalcItem();
                Invalidate( false );
            }
            _CmdItemList = null;
            _SideHide = false;
            _FormBounds = Rectangle.Empty;
        }

        /// <summary>
        /// Disposes any earlier skin images first. The new mode and path are stored in CEnv before
        /// loading. Only mode 1 loads an image, keeping three copies: the original, a copy with
        /// transparency for _ImgSkinNum, and a copy rotated 90 degrees.
        /// </summary>
        public void SetSkin(int skinmode, string skinpath = "")
        {
            _SkinTpColor = Color.Empty;
            TransparencyKey = Color.Empty;
            if (_ImgSkin != null)
            {
                _ImgSkin.Dispose();
                _ImgSkin = null;
            }
            if (_ImgSkinR90 != null)
            {
                _ImgSkinR90.Dispose();
                _ImgSkinR90 = null;
            }
            if (_ImgSkinNum != null)
            {
                _ImgSkinNum.Dispose();
                _ImgSkinNum = null;
            }
            CEnv.SkinMode = skinmode;
            CEnv.SkinPath = skinpath;
            if (skinmode == 1)
            {
                try
                {
                    // If GetImage returns null, the Clone call throws, so the catch block turns
                    // the skin off.
                    _ImgSkin = Util.GetImage( skinpath );
                    _ImgSkinNum = (Bitmap) _ImgSkin.Clone();
                    _ImgSkinR90 = (Bitmap) _ImgSkin.Clone();
                    _ImgSkinR90.RotateFlip( RotateFlipType.Rotate90FlipNone );
                    if (_ImgSkin != null)
                    {
                        // A pixel at a fixed position gives the transparency key, unless it is
                        // pure black (0,0,0), in which case no transparency is set. A second pixel
                        // gives _SkinSideColor.
                        Color tp = ((Bitmap) _ImgSkin).GetPixel( 2, 89 );
                        if (tp.R != 0 || tp.G != 0 || tp.B != 0)
                        {
                            _SkinTpColor = tp;
                            TransparencyKey = tp;
                            ((Bitmap) _ImgSkinNum).MakeTransparent( tp );
                        }
                        _SkinSideColor = ((Bitmap) _ImgSkin).GetPixel( 0, 89 );
                    }
                }
                catch (Exception ex)
                {
                    TipWnd.ShowTipWnd( "スキン画像読込中にエラーが発生しました。スキンの設定を解除します。\r\n" + skinpath, 5000, Util.GetIcon( "imageres.dll|93", 32 ), null );
                    CEnv.SkinMode = 0;
                    Util.WriteErr( GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex );
                }
            }
        }

        /// <summary>
        /// The form's location is saved only while it is shown; while hidden, the Xpos/Ypos that
        /// HideWnd stored are kept. The calendar position uses FormBounds when it is not empty, and
        /// otherwise the calendar's Location.
        /// </summary>
        private void WriteCEnv(bool bItem, bool bClip, bool bBkup)
        {
            if (!CEnv.HideWnd)
            {
                CEnv.Xpos = Location.X; CEnv.Ypos = Location.Y;
            }
            if (_Calendar != null)
            {
                if (_Calendar.FormBounds != Rectangle.Empty)
                {
                    CEnv.CalXpos = _Calendar.FormBounds.X; CEnv.CalYpos = _Calendar.FormBounds.Y;
                }
                else
                {
                    CEnv.CalXpos = _Calendar.Location.X; CEnv.CalYpos = _Calendar.Location.Y;
                }
            }
            CEnv.WriteXml( bItem, bClip, bBkup );
            if (bItem) ItemListChanged = false;
        }

        private void CLaunchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_IsClone) return;

            AppExitProc( e.CloseReason );
        }
        
        /// <summary>
        /// Order matters here. The form is hidden, history and held menus are written, tray icons
        /// are hidden and tray tasks are moved out, and then the hook, hotkeys, navigation,
        /// clipboard, memo and color-picker features are turned off. Last, the app either
        /// relaunches or saves settings. The restart path does not call WriteCEnv. This method does
        /// not set _IsExitProc itself; AppExit sets it.
        /// </summary>
        public bool AppExitProc(CloseReason cr)
        {
            if (_IsExitProc) return true;

            if (_DlgEnv != null)
                _DlgEnv.Close();

            Util.WriteLog( Util.LogStat.Notice, "CLaunnch2.End", Util.CL2_TITLE + " Ver: " + Util.CL2_VER + "（" + cr.ToString() + "）" );

            Visible = false;
            WriteHistList();
            WriteHoldMenu();
            if(NIcoCLaunch != null) NIcoCLaunch.Visible = false;
            if (NIcoCal != null) NIcoCal.Visible = false;
            TaskTrayOutAll();
            OnKMHook( false );
            OnHotkey( false );
            OnNaviMouse( false, false, false );
            OnClipChk( false );
            OnMemo( false, false );
            OnColPic( false, false );
            if (_RestartCL2)
                Process.Start( Application.ExecutablePath, "/restart" );
            else
                WriteCEnv( ItemListChanged, false, false );
            return true;
        }

        /// <summary>
        /// With msg true, types 121 to 125 and 0 each ask for confirmation through ShowDialogAutoOk
        /// and return false unless the answer is Yes. Any other type skips the prompt.
        /// </summary>
        public bool AppExit(int type = 0, bool msg = false)
        {
            if (_IsClone) return false;

            CloseAllMenu();
            if (msg)
            {
                switch (type)
                {
                    case 121:   // シャットダウン
                        if (MsgBox.ShowDialogAutoOk(this, "シャットダウンします。", "シャットダウン", 5) != DialogResult.Yes)
                            return false;
                        break;
                    case 122:   // 再起動
                        if (MsgBox.ShowDialogAutoOk(this, "再起動します。", "再起動", 5) != DialogResult.Yes)
                            return false;
                        break;
                    case 123:   // ログオフ
                        if (MsgBox.ShowDialogAutoOk(this, "ログオフします。", "ログオフ", 5) != DialogResult.Yes)
                            return false;
                        break;
                    case 124:   // スリープ
                        if (MsgBox.ShowDialogAutoOk(this, "スリープ状態にします。", "スリープ", 5) != DialogResult.Yes)
                            return false;
                        break;
                    case 125:   // 休止状態
                        if (MsgBox.ShowDialogAutoOk(this, "休止状態にします。", "休止状態", 5) != DialogResult.Yes)
                            return false;
                        break;
                    case 0:     // CL2 終了
                        if (MsgBox.ShowDialogAutoOk(this, "ClockLauncher2を終了します。", "終了確認", 5) != DialogResult.Yes)
                            return false;
                        break;
                }
            }
            // Sleep (124) and hibernate (125) leave the app running; every other type shuts the
            // app down before the system action. An unknown type exits the app and performs no
            // system action.
            if (124 != type && 125 != type)
            {
                _IsExitProc = AppExitProc( CloseReason.ApplicationExitCall );
                Application.Exit();
            }
            switch (type)
            {
                case 121:   // シャットダウン
                    Util.Win32Shutdown( 1 );
                    break;
                case 122:   // 再起動
                    Util.Win32Shutdown( 2 );
                    break;
                case 123:   // ログオフ
                    Util.Win32Shutdown( 0 );
                    break;
                case 124:   // スリープ
                    Util.SendKeyCmd( new byte[] { 91, 88 } );  // Win + X
                    Thread.Sleep( 150 );
                    Util.SendKeyCmd( new byte[] { 85, 83 } );  // U → S
                    break;
                case 125:   // 休止状態
                    // The arguments are force = false and disableWakeEvent = false.
                    Application.SetSuspendState( PowerState.Hibernate, false, false );
                    break;
                case 0:     // CL2 終了
                    break;
            }
            return true;
        }

        /// <summary>
        /// When OpacityWnd is off, the form is kept fully opaque. With enable true, the form dims
        /// to OpacityVal only while it is not active and not already at that value. With enable
        /// false, the overload is called to restore the form when it is not fully opaque.
        /// </summary>
        public void SetOpacityWnd(bool enable)
        {
            if (!CEnv.OpacityWnd)
            {
                if (Opacity != 1) Opacity = 1;
                return;
            }
            
            if (enable)
            {
                if (!IsActive && Opacity != CEnv.OpacityVal)
                {
                    SetOpacityWnd( true, CEnv.OpacityVal );
                }
            }
            else if (Opacity != 1)
            {
                SetOpacityWnd( false, CEnv.OpacityVal );
            }
        }

        /// <summary>
        /// Toggles HideWnd and updates the tray icon, so the icon is always present while the
        /// window is hidden.
        /// </summary>
        public void ChgShowHideWnd()
        {
            if (CEnv.HideWnd)
            {
                CEnv.HideWnd = false;
                ShowWnd( CEnv.DispMouPos, false );
            }
            else
            {
                CEnv.HideWnd = true;
                HideWnd();
            }
            OnCLaunchNIco( CEnv.AlwaysTray || CEnv.HideWnd );
        }

        /// <summary>
        /// Any side-hidden bounds are restored first. With dispmoupos, the form moves to the cursor
        /// and is kept within that screen, and the time and point are saved in _KeyMouDispTickCount
        /// and _SkipMouseMovePoint. A hidden form appears at once only in menu mode with MenuShadow
        /// 0; otherwise it fades in.
        /// </summary>
        private void ShowWnd(bool dispmoupos, bool showmenumode)
        {
            if (_SideHide)
            {
                SetFormBounds( true );
                _SideHide = false;
            }
            if (dispmoupos)
            {
                _KeyMouDispTickCount = Environment.TickCount;
                _SkipMouseMovePoint = Cursor.Position;
                Location = Cursor.Position;
                Util.InnerBounds( this, Screen.FromPoint( Cursor.Position ).Bounds );
            }
            else
            {
                Location = new Point( CEnv.Xpos, CEnv.Ypos );
                Util.InnerDesktop( this );
            }
            if (!Visible)
            {
                if(showmenumode && CEnv.MenuShadow == 0)
                {
                    Visible = true;
                }
                else
                {
                    FadeVisible = true;
                }
            }
        }

        private void HideWnd()
        {
            if (Visible)
            {
                CEnv.Xpos = Location.X;  CEnv.Ypos = Location.Y;  // アイコン変更時のずれ防止
                FadeVisible = false;
            }
        }
        #endregion

        #region ホットキー＆マウスジェスチャ
        /// <summary>
        /// The hook object and its handlers are created once. Later enables only call Hook again
        /// with the current mouse and key needs, so the handlers are never attached twice.
        /// Disabling unhooks but keeps the object.
        /// </summary>
        public void OnKMHook(bool enable)
        {
            if (enable)
            {
                if (_HotKeyMouStop)
                    return;

                if(_GKMHook == null)
                {
                    _GKMHook = new KeyMouHook();
                    _GKMHook.MouseMoveEvent += new KeyMouHook.MouseEventHandler( _GKMHook_MouseMoveEvent );
                    _GKMHook.LButtonDownEvent += new KeyMouHook.MouseEventHandler( _GKMHook_LButtonDownEvent );
                    _GKMHook.LButtonUpEvent += new KeyMouHook.MouseEventHandler( _GKMHook_LButtonUpEvent );
                    _GKMHook.RButtonDownEvent += new KeyMouHook.MouseEventHandler( _GKMHook_RButtonDownEvent );
                    _GKMHook.RButtonUpEvent += new KeyMouHook.MouseEventHandler( _GKMHook_RButtonUpEvent );
                    _GKMHook.MButtonDownEvent += new KeyMouHook.MouseEventHandler( _GKMHook_MButtonDownEvent )
                        ;
                    _GKMHook.MButtonUpEvent += new KeyMouHook.MouseEventHandler( _GKMHook_MButtonUpEvent );
                    _GKMHook.MouseWheelEvent += new KeyMouHook.MouseEventHandler( _GKMHook_MouseWheelEvent );
                    _GKMHook.XButtonDownEvent += new KeyMouHook.MouseEventHandler( _GKMHook_XButtonDownEvent );
                    _GKMHook.XButtonUpEvent += new KeyMouHook.MouseEventHandler( _GKMHook_XButtonUpEvent );
                    _GKMHook.KeyDownEvent += new KeyMouHook.KeyEventHandler( _GKMHook_KeyDownEvent );
                    _GKMHook.KeyUpEvent += new KeyMouHook.KeyEventHandler( _GKMHook_KeyUpEvent );
                }

                // The mouse hook is needed if any mouse-based setting is in use or any gesture
                // exists. The key hook is needed for the navigation mouse or the Ctrl, Shift or
                // Alt drag-and-drop actions.
                bool hasMouse = (CEnv.UseNaviMouse || CEnv.InnerDtpType ||
                    CEnv.RClickTrayIn ||
                    CEnv.ExpDClickType != 0 ||
                    CEnv.ExpMClickType != 0 ||
                    CEnv.DtpDClickAct.IsUse ||
                    CEnv.TbarDClickAct.IsUse ||
                    CEnv.DtpWheelAct.IsUse ||
                    CEnv.TbarWheelAct.IsUse ||
                    CEnv.DtpMClickAct.IsUse ||
                    CEnv.TbarMClickAct.IsUse ||
                    CEnv.TtlMClickAct.IsUse ||
                    CEnv.LRClickAct.IsUse ||
                    CEnv.RDClickAct.IsUse ||
                    (CEnv.GestureList != null && CEnv.GestureList.Count > 0));
                bool hasKey = CEnv.UseNaviMouse || CEnv.CtrlDDAct.IsUse || CEnv.ShiftDDAct.IsUse || CEnv.AltDDAct.IsUse;
                _GKMHook.Hook( Handle, hasMouse, hasKey );

                _UseGesture = false;
                _UseWheel = false;
                _UseCorner = false;
                _GestureList = new List<GestureItem>();
                _WheelList = new List<GestureItem>();
                _CornerList = new List<GestureItem>();
                if(CEnv.GestureList != null)
                {
                    foreach(var gst in CEnv.GestureList)
                    {
                        if(gst.Chk)
                        {
                            // The first match wins. A corner value above 0 takes priority; the
                            // wheel list needs both RbtnClick and a Wheel above 0; everything else
                            // is a gesture. For example, RbtnClick with Wheel 0 goes to the
                            // gesture list.
                            if(gst.Corner > 0)
                            {
                                _UseCorner = true;
                                _CornerList.Add( gst );
                            }
                            else if(gst.RbtnClick && gst.Wheel > 0)
                            {
                                _UseWheel = true;
                                _WheelList.Add( gst );
                            }
                            else
                            {
                                _UseGesture = true;
                                _GestureList.Add( gst );
                            }
                        }
                    }
                }
            }
            else
            {
                if (_GKMHook != null)
                    _GKMHook.UnHook();
                _UseGesture = false;
                _UseWheel = false;
                _UseCorner = false;
                _GestureList = null;
                _CornerList = null;
                _WheelList = null;
            }
        }

        /// <summary>
        /// The hotkey id is the list index plus 100 for CEnv.HotkeyList and plus 200 for item
        /// hotkeys, which is how WndProc finds them. Unchecked entries and entries with key 0 are
        /// skipped but keep their index, so each id always matches its list position.
        /// </summary>
        public void OnHotkey(bool enable)
        {
            if (enable)
            {
                if (_HotKeyMouStop)
                    return;

                if (CEnv.HotkeyList != null && CEnv.HotkeyList.Count > 0)
                {
                    for(int i=0; i < CEnv.HotkeyList.Count; i++)
                    {
                        if(CEnv.HotkeyList[i].Chk && CEnv.HotkeyList[i].HkKey != 0)
                        {
                            Util.RegisterHotKey(Handle, 100 + i, CEnv.HotkeyList[i].HkNoRepeat | CEnv.HotkeyList[i].HkMod, CEnv.HotkeyList[i].HkKey);
                        }
                    }
                }
                _HkeyList = GetHkeyList( CEnv.ItemList );
                if (_HkeyList != null && _HkeyList.Count > 0)
                {
                    for (int i=0; i<_HkeyList.Count; i++)
                    {
                        if (_HkeyList[i].HkKey != 0)
                        {
                            // Item hotkeys always add 0x4000 to their modifiers, while entries in
                            // the global list use their own HkNoRepeat value.
                            Util.RegisterHotKey(Handle, 200 + i, 0x4000 | _HkeyList[i].HkMod, _HkeyList[i].HkKey);
                        }
                    }
                }
            }
            else
            {
                // Every index is unregistered, including ones that were never registered because
                // they were skipped.
                if (CEnv.HotkeyList != null && CEnv.HotkeyList.Count > 0)
                {
                    for(int i=0; i < CEnv.HotkeyList.Count; i++)
                    {
                        Util.UnregisterHotKey( Handle, 100 + i );
                    }
                }

                if (_HkeyList != null && _HkeyList.Count > 0)
                {
                    for (int i = 0; i < _HkeyList.Count; i++)
                    {
                        Util.UnregisterHotKey( Handle, 200 + i );
                    }
                    // With the list cleared, any later message with an id of 200 or more fails the
                    // range check in WndProc.
                    _HkeyList = null;
                }
            }
        }
        #endregion
    }
}
