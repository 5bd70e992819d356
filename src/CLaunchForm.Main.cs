/*
 * Routes global keyboard and mouse hook events to the launcher's own actions. Each hook handler
 * first forwards the event to the optional navigation helpers. It then decides, from CEnv settings
 * and the window under the cursor, whether a configured action applies. Window tests resolve the
 * point with Util.WindowFromPoint and compare Win32 class names, list-view selection or hit-test
 * codes. Most matched actions are not run inside the handler: TmKeyMouAct_Start parks one
 * KeyMouAct on a single WinForms timer, and its Tick calls ExecKeyMouAction, which maps the
 * numeric code to menus, window toggles, key injection or feature buttons. Double clicks and
 * modifier double taps are detected from tick counts and positions kept in fields between events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Automation;
using System.Windows.Forms;
using System.Reflection;
using CLaunch2.Item;
using System.Threading;
using WPoint = System.Windows.Point;

namespace CLaunch2 {
    public partial class CLaunchForm : BaseForm {
        /// <summary>
        /// These numbers are the action codes held in KeyMouAct.ActType and in settings, and
        /// ExecKeyMouAction switches on them as ints, so renumbering a member changes which stored
        /// code runs which action.
        /// </summary>
        public enum ActType {
            BMenuNormal = 1,
            RMenu = 2,
            File = 3,
            Clipboard = 4,
            ShowWnd = 5,
            ShowWndCmd = 6,
            HideWnd = 7,
            SendKeyCmd = 8,
            SetWindowCtrl = 9,
            FuncMenu = 10,
            FileMenu = 11,
            MailChk = 12,
            VolCtrl = 13,
            Memo = 14,
            Alarm = 15,
            Calendar = 16,
            TaskList = 17,
            ResMon = 18,
            ColPic = 19,
            InnerDesktop = 21,
            Clock = 22,
        }

        /// <summary>
        /// EnvSet gives second names that share ActType's numbers; for example, EnvSet.Active
        /// equals 5, the same code as ShowWnd, so a value from either enum reaches the same
        /// ExecKeyMouAction branch.
        /// </summary>
        public enum EnvSet {
            Active = ActType.ShowWnd,
            CmdRun = ActType.ShowWndCmd,
            SwitchWin = ActType.HideWnd,
            ListMenu = ActType.BMenuNormal,
            ClipHist = ActType.Clipboard,
        }

        /// <summary>
        /// ItemType values start at 50, above every ActType value, so the two sets of codes cannot
        /// coincide.
        /// </summary>
        public enum ItemType {
            Group = 50,
            Menu = 51,
        }

        /// <summary>
        /// Records the press state and position that the button-up handler compares for its corner
        /// test, then detects a double click itself: a second press less than 500 ms after the
        /// previous one and less than 3 px away on each axis.
        /// </summary>
        private void _GKMHook_LButtonDownEvent(object sender, MouseEventArg e) {
            _NaviCursor?.GKMHook_LButtonDownEvent(sender, e);
            _NaviMouse?.GKMHook_LButtonDownEvent(sender, e);

            _LBtnIsDown = true;
            _LBDownPoint = Cursor.Position;

            ClearMGParam();

            // When none of the three double-click features is enabled, detection is skipped and
            // the previous-click record is left as it was.
            if (!CEnv.DtpDClickAct.IsUse && !CEnv.TbarDClickAct.IsUse && CEnv.ExpDClickType == 0) return;

            // Example: a first press at tick 10000 at (200,300) and a second at tick 10350 at
            // (201,302) give 350 < 500 and offsets 1 and 2 < 3, so the pair counts as a double
            // click.
            if (Environment.TickCount - _LBPrevTickCount < 500) {
                if (Math.Abs(_LBPrevPoint.X - Cursor.Position.X) < 3 &&
                   Math.Abs(_LBPrevPoint.Y - Cursor.Position.Y) < 3) {
                    // The desktop, taskbar and Explorer checks run in that order and the first
                    // match wins. The desktop and Explorer checks pass UnselItm, so they act only
                    // when the list view reports no selected item.
                    if (CEnv.DtpDClickAct.IsUse && PtIsDesktop(Cursor.Position, PtOpt.UnselItm)) {
                        TmKeyMouAct_Start(50, CEnv.DtpDClickAct);
                    } else if (CEnv.TbarDClickAct.IsUse && PtIsTaskbar(Cursor.Position)) {
                        TmKeyMouAct_Start(50, CEnv.TbarDClickAct);
                    } else if (CEnv.ExpDClickType != 0 && PtIsExplorer(Cursor.Position, PtOpt.UnselItm) != IntPtr.Zero) {
                        if (CEnv.ExpDClickType == 1) {
                            // Each of the three ExpDClickType values sends its own fixed key
                            // sequence directly, without the timer. Any other non-zero value sends
                            // nothing.
                            Util.SendKeyCmd(new byte[] { 0x12, 0x26 });
                        } else if (CEnv.ExpDClickType == 2) {
                            Util.SendKeyCmd(new byte[] { 17, 0x6B });
                        } else if (CEnv.ExpDClickType == 3) {
                            Util.SendKeyCmd(new byte[] { 17, 0x41 });
                        }
                    }
                    // After a recognised double click the record is reset (tick 0, point -1,-1),
                    // so a third quick press starts a new pair instead of firing again.
                    _LBPrevTickCount = 0;
                    _LBPrevPoint = new Point(-1, -1);
                    return;
                }
            }
            // Any press that does not complete a double click becomes the first half of the next
            // candidate pair.
            _LBPrevTickCount = Environment.TickCount;
            _LBPrevPoint = Cursor.Position;
        }

        private void _GKMHook_LButtonUpEvent(object sender, MouseEventArg e) {
            _NaviCursor?.GKMHook_LButtonUpEvent(sender, e);
            _NaviMouse?.GKMHook_LButtonUpEvent(sender, e);

            _LBtnIsDown = false;

            // CornerAct gets true only when the cursor is on exactly the pixel where the button
            // went down, that is, a click rather than a drag. When it returns true, nothing else
            // runs for this release.
            if (_UseCorner && CornerAct(_LBDownPoint == Cursor.Position)) return;


            // With InnerDtpType on, every left release checks the foreground window. The RECT
            // edges become a Rectangle of width right-left and height bottom-top; for example,
            // left 100 and right 500 give width 400.
            if (CEnv.InnerDtpType) {
                IntPtr hWnd = Util.GetForegroundWindow();
                if(hWnd == IntPtr.Zero) return;

                Util.RECT rc;
                Util.GetWindowRect(hWnd, out rc);
                Rectangle rectangle = new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);

                // InnerDesktopOpt receives the rectangle by ref. When it returns false, the
                // InnerDesktop action is queued through the timer, and that action later calls the
                // overload taking the window handle.
                if (!Util.InnerDesktopOpt(ref rectangle, CEnv.InnerDtpOpt)) {
                    TmKeyMouAct_Start(50, new KeyMouAct((int)ActType.InnerDesktop, ""));
                }
            }
        }

        private void _GKMHook_MButtonDownEvent(object sender, MouseEventArg e) {
            _NaviCursor?.GKMHook_MButtonDownEvent(sender, e);
            _NaviMouse?.GKMHook_MButtonDownEvent(sender, e);
            // Like the left press, a middle press calls ClearMGParam.
            ClearMGParam();
        }

        private void _GKMHook_MButtonUpEvent(object sender, MouseEventArg e) {
            _NaviCursor?.GKMHook_MButtonUpEvent(sender, e);
            _NaviMouse?.GKMHook_MButtonUpEvent(sender, e);

            // A middle release runs three stages in order: the Explorer key sequence, then the
            // taskbar or title-bar action, then the desktop action. The Explorer stage does not
            // return, so its keys can be followed by an action queued in a later stage.
            if (CEnv.ExpMClickType != 0 && PtIsExplorer(Cursor.Position, PtOpt.UnselItm) != IntPtr.Zero) {
                if (CEnv.ExpMClickType == 1) {
                    Util.SendKeyCmd(new byte[] { 0x12, 0x26 });
                } else if (CEnv.ExpMClickType == 2) {
                    Util.SendKeyCmd(new byte[] { 17, 0x6B });
                } else if (CEnv.ExpMClickType == 3) {
                    Util.SendKeyCmd(new byte[] { 17, 0x41 });
                }
            }
            // With DtpMClickNoDtp set, the taskbar and title-bar actions are skipped entirely.
            if (!CEnv.DtpMClickNoDtp) {
                if (CEnv.TbarMClickAct.IsUse && PtIsTaskbar(Cursor.Position)) {
                    TmKeyMouAct_Start(50, CEnv.TbarMClickAct);
                    return;
                } else if (CEnv.TtlMClickAct.IsUse && PtIsTitlebar(Cursor.Position)) {
                    TmKeyMouAct_Start(50, CEnv.TtlMClickAct);
                    return;
                }
            }

            // Without DtpMClickNoDtp, the desktop action needs the cursor over the desktop. With
            // it, the action fires anywhere except over this program's own windows as judged by
            // PtIsCLaucnh2.
            if (CEnv.DtpMClickAct.IsUse) {
                if (!CEnv.DtpMClickNoDtp) {
                    if (!PtIsDesktop(Cursor.Position, PtOpt.None)) return;
                } else {
                    if (PtIsCLaucnh2(Cursor.Position)) return;
                }
                TmKeyMouAct_Start(50, CEnv.DtpMClickAct);
                return;
            }
        }

        private void _GKMHook_MouseWheelEvent(object sender, MouseEventArg e) {
            _NaviMouse?.GKMHook_MouseWheelEvent(sender, e);

            // Wheel gestures fire only while the right button is physically held and no right-drag
            // is in progress. A Param above zero selects gestures with Wheel 1, below zero those
            // with Wheel 2, and zero matches neither.
            if (_UseWheel && !_NowRbtnDrag && Control.MouseButtons == MouseButtons.Right) {
                if (e.Param > 0) {
                    // TmKeyMouAct_Start ignores calls while its timer is running, so only the
                    // first matching gesture in _WheelList is queued for each wheel event.
                    foreach (GestureItem gi in _WheelList) {
                        if (gi.Wheel == 1) {
                            TmKeyMouAct_Start(50, new KeyMouAct(gi.ActType, gi.ActPath, gi.OptType));
                        }
                    }
                } else if (e.Param < 0) {
                    foreach (GestureItem gi in _WheelList) {
                        if (gi.Wheel == 2) {
                            TmKeyMouAct_Start(50, new KeyMouAct(gi.ActType, gi.ActPath, gi.OptType));
                        }
                    }
                }
            }
            // The desktop and taskbar wheel actions ignore direction. They are checked after the
            // gestures, so they are dropped too if a gesture has already started the timer.
            if (CEnv.DtpWheelAct.IsUse && PtIsDesktop(Cursor.Position, PtOpt.None)) {
                TmKeyMouAct_Start(50, CEnv.DtpWheelAct);
            }
            if (CEnv.TbarWheelAct.IsUse && PtIsTaskbar(Cursor.Position)) {
                TmKeyMouAct_Start(50, CEnv.TbarWheelAct);
            }
        }

        private void _GKMHook_XButtonDownEvent(object sender, MouseEventArg e) {
            // X buttons only feed the mouse navigation helper; they have no actions of their own
            // here.
            _NaviMouse?.GKMHook_XButtonDownEvent(sender, e);
        }

        private void _GKMHook_XButtonUpEvent(object sender, MouseEventArg e) {
            _NaviMouse?.GKMHook_XButtonUpEvent(sender, e);
        }

        ///////////////////////////////////////////////////////////////////
        private void TmKeyMouAct_Start(int interval, KeyMouAct kma) {
            // Defers an action by interval milliseconds on one reused WinForms timer, so it runs
            // later from the form's message loop. A null kma or ActType 0 means nothing is
            // configured and is ignored.
            if (kma == null || kma.ActType == 0) return;

            // For clipboard actions, the focused window is captured now, at trigger time rather
            // than after the delay, and _SkipUpdateFocusWnd is raised. The point output is
            // discarded.
            if (kma.ActType == (int)ActType.Clipboard) {
                UpdateFocusWnd(out Point pt);
                _SkipUpdateFocusWnd = true;
            }

            // The timer is created on first use. While it is enabled, a new request is dropped
            // rather than replacing the pending one, so the first trigger in a burst wins.
            if (_TmKeyMouAct == null) {
                _TmKeyMouAct = new System.Windows.Forms.Timer();
                _TmKeyMouAct.Tick += new EventHandler(TmKeyMouAct_Tick);
            } else {
                if (_TmKeyMouAct.Enabled) return;
            }
            _TmKeyMouAct.Interval = interval;
            // The action travels in the timer's Tag, which the Tick handler casts back to
            // KeyMouAct.
            _TmKeyMouAct.Tag = kma;
            _TmKeyMouAct.Start();
        }

        private void TmKeyMouAct_Tick(object sender, EventArgs e) {
            // The timer is stopped first so each Start yields exactly one Tick, and Enabled turns
            // false so TmKeyMouAct_Start accepts the next request.
            _TmKeyMouAct.Stop();
            KeyMouAct kma = (KeyMouAct)_TmKeyMouAct.Tag;
            // ClsPopm closes any open popup, sends 0x12 (VK_MENU, per the hotkey code below) and
            // clears _KUPrevKeyCode so a half-finished modifier double tap is forgotten. The
            // background task then retries closing five more times at 150 ms intervals, about 750
            // ms in all.
            if (kma.ClsPopm) {
                Util.ClosePopupMenu();
                Util.SendKeyCmd(new byte[] { 0x12 });
                _KUPrevKeyCode = -1;
                Task.Run(() => {
                    for (int i = 0; i < 5; i++) {
                        Thread.Sleep(150);
                        Util.ClosePopupMenu();
                    }
                });
            }
            // The action runs at once on the UI thread while the close retries continue on the
            // thread pool.
            ExecKeyMouAction(kma.ActType, kma.ActPath, kma.OptType, kma.Tag);
        }

        ///////////////////////////////////////////////////////////////////
        private IntPtr PtIsExplorer(Point pt, PtOpt opt) {
            // Returns the window under the point when it sits in an Explorer-type top-level window
            // and passes the opt test, otherwise IntPtr.Zero.
            return WndIsExplorer(Util.WindowFromPoint(pt), pt, opt);
        }
        private IntPtr WndIsExplorer(IntPtr hWnd, Point pt, PtOpt opt) {
            try {
                if (hWnd == IntPtr.Zero) return IntPtr.Zero;
                // First the root window (GA_ROOT) must have class CabinetWClass, ExploreWClass or
                // #32770. Then the class of the exact window under the point chooses between the
                // list-view test and the DirectUIHWND test.
                IntPtr parent = Util.GetAncestor(hWnd, Util.GA_ROOT);
                if (parent == IntPtr.Zero) return IntPtr.Zero;
                string className = Util.GetWindowClassName(parent);
                if (className != "CabinetWClass" && className != "ExploreWClass" && className != "#32770") return IntPtr.Zero;
                className = Util.GetWindowClassName(hWnd);
                if (className == "SysListView32") {
                    // LVM_GETNEXTITEM from index -1 with the selected flag returns the first
                    // selected item's index, or -1 when nothing is selected. It describes the
                    // whole list, not the item under the point.
                    long cn = (long)Util.SendMessage(hWnd, 0x100C, new IntPtr(-1), new IntPtr(0x00000002)); // LVM_GETNEXTITEM
                    // None accepts any such view, SelItm needs a selection (cn != -1), and
                    // UnselItm needs none (cn == -1).
                    switch (opt) {
                        case PtOpt.None:
                            return hWnd;
                        case PtOpt.SelItm:
                            if (cn != -1) return hWnd;
                            break;
                        case PtOpt.UnselItm:
                            if (cn == -1) return hWnd;
                            break;
                    }
                } else if (className == "DirectUIHWND") {
                    // Here, selection means "the point is over an item" as judged by PtIsViewItem,
                    // not the list's selection state.
                    Boolean sel = PtIsViewItem(pt);
                    switch (opt) {
                        case PtOpt.None:
                            return hWnd;
                        case PtOpt.SelItm:
                            if (sel) return hWnd;
                            break;
                        case PtOpt.UnselItm:
                            if (!sel) return hWnd;
                            break;
                    }
                }
                // A window under the point with any other class inside an Explorer-type window
                // yields IntPtr.Zero.
                return IntPtr.Zero;
            } catch (Exception ex) {
                // Any exception, including a UI Automation failure, is logged through
                // Util.WriteErr and reported as not-Explorer.
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
            }
            return IntPtr.Zero;
        }

        // Kept apart from WndIsExplorer, so that a runtime without UI Automation fails only when a
        // DirectUIHWND view is really hit.
        private Boolean PtIsViewItem(Point pt) {
            AutomationElement element = AutomationElement.FromPoint(new WPoint(pt.X, pt.Y));
            // The result is true when an element is found at the point and its Name differs from
            // the literal compared here. A hit on the element carrying that name, or no element at
            // all, counts as no item.
            return (element != null && element.Current.Name != "項目ビュー");
        }

        private Boolean PtIsDesktop(Point pt, PtOpt opt) {
            return WndIsDesktop(Util.WindowFromPoint(pt), opt);
        }
        private Boolean WndIsDesktop(IntPtr hWnd, PtOpt opt) {
            // The desktop test needs a root of class Progman or WorkerW containing
            // SHELLDLL_DefView with a SysListView32 child. A root without that chain yields false
            // even if the class matches.
            if (hWnd == IntPtr.Zero) return false;
            IntPtr parent = Util.GetAncestor(hWnd, Util.GA_ROOT);
            if (parent == IntPtr.Zero) return false;
            string className = Util.GetWindowClassName(parent);
            if (className != "Progman" && className != "WorkerW") return false;
            IntPtr defView = Util.FindWindowEx(parent, IntPtr.Zero, "SHELLDLL_DefView", null);
            if (defView == IntPtr.Zero) return false;
            IntPtr sysListView32 = Util.FindWindowEx(defView, IntPtr.Zero, "SysListView32", null);
            if (sysListView32 == IntPtr.Zero) return false;

            // This is the same selection query as in WndIsExplorer, but sent to the icon list
            // found by class under the root rather than to the window under the point.
            long cn = (long)Util.SendMessage(sysListView32, 0x100C, new IntPtr(-1), new IntPtr(0x00000002)); // LVM_GETNEXTITEM
            switch (opt) {
                case PtOpt.None:
                    return true;
                case PtOpt.SelItm:
                    if (cn != -1) return true;
                    break;
                case PtOpt.UnselItm:
                    if (cn == -1) return true;
                    break;
            }
            return false;
        }

        private Boolean PtIsTaskbar(Point pt) {
            return WndIsTaskbar(Util.WindowFromPoint(pt));
        }
        private Boolean WndIsTaskbar(IntPtr hWnd) {
            // Only the exact window under the point is tested, not its root. The primary and
            // secondary taskbar frames and MSTaskListWClass match; other child windows of the
            // taskbar do not.
            if (hWnd == IntPtr.Zero) return false;
            string className = Util.GetWindowClassName(hWnd);
            if (className == "Shell_TrayWnd" || className == "Shell_SecondaryTrayWnd") return true;
            if (className == "MSTaskListWClass") return true;
            return false;
        }

        private Boolean PtIsTitlebar(Point pt) {
            // A title bar is recognised by the window's own answer to a non-client hit test, so
            // custom-drawn captions count if they report HTCAPTION.
            return PtIsHotspot(pt, Util.HTCAPTION);
        }

        private Boolean PtIsHotspot(Point pt, int hittest) {
            return PtIsHotspot(Util.WindowFromPoint(pt), pt, hittest);
        }
        private Boolean PtIsHotspot(IntPtr hwnd, Point pt, int hittest) {
            if (hwnd == IntPtr.Zero) return false;
            // lParam packs the screen point with X in the low 16 bits and Y above; for example,
            // (100,200) gives 0x00C80064, and a negative X is masked to 16 bits. The point matches
            // when the returned code equals hittest.
            if (hittest == (int)Util.SendMessage(hwnd, Util.WM_NCHITTEST, IntPtr.Zero, new IntPtr((pt.X & 0xFFFF) | (pt.Y << 16)))) {
                return true;
            }
            return false;
        }
        private Boolean PtIsCLaucnh2(Point pt) {
            return WndIsCLaucnh2(Util.WindowFromPoint(pt));
        }
        private Boolean WndIsCLaucnh2(IntPtr hWnd) {
            if (hWnd == IntPtr.Zero) return false;
            string className = Util.GetWindowClassName(hWnd);
            string title = Util.GetWindowTitle(hWnd);
            // A match needs both the class name and the title of this program's main window.
            if (className == Util.CL2_CLASSNM && title == Util.CL2_TITLE) return true;
            // Any window whose class equals LMenu's class also matches, so every window of that
            // class counts, not only LMenu itself.
            if (LMenu != null && className == Util.GetWindowClassName(LMenu.Handle)) return true;
            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private void _GKMHook_KeyDownEvent(object sender, KeyEventArg e) {
            _NaviKeyboard?.GKMHook_KeyDownEvent(sender, e);

            // Pressing any non-modifier key cancels a pending double tap, so Ctrl, A, Ctrl does
            // not fire the Ctrl action.
            if (!IsModifierKeys(e.KeyCode)) _KUPrevKeyCode = -1;
        }

        private void _GKMHook_KeyUpEvent(object sender, KeyEventArg e) {
            _NaviKeyboard?.GKMHook_KeyUpEvent(sender, e);

            // Releasing a non-modifier key resets both fields, so only two consecutive modifier
            // releases can pair up.
            if (!IsModifierKeys(e.KeyCode)) {
                _KUPrevTickCount = 0;
                _KUPrevKeyCode = -1;
                return;
            }
            // Example: LShiftKey released at tick 1000 and again at 1300 gives the same code and
            // 300 < 500, so ShiftDDAct is queued. LShiftKey and RShiftKey have different codes, so
            // releasing one then the other is not a double tap.
            if (_KUPrevKeyCode == e.KeyCode && Environment.TickCount - _KUPrevTickCount < 500) {
                if (e.KeyCode == (int)Keys.Control || e.KeyCode == (int)Keys.LControlKey || e.KeyCode == (int)Keys.RControlKey) {
                    TmKeyMouAct_Start(50, CEnv.CtrlDDAct);
                } else if (e.KeyCode == (int)Keys.LShiftKey || e.KeyCode == (int)Keys.RShiftKey) {
                    TmKeyMouAct_Start(50, CEnv.ShiftDDAct);
                } else if (e.KeyCode == (int)Keys.Menu || e.KeyCode == (int)Keys.LMenu || e.KeyCode == (int)Keys.RMenu) {
                    TmKeyMouAct_Start(50, CEnv.AltDDAct);
                }
                // The record is cleared after firing, so a third release starts a new pair.
                _KUPrevTickCount = 0;
                _KUPrevKeyCode = -1;
                return;
            }
            // This release becomes the first half of a candidate pair.
            _KUPrevTickCount = Environment.TickCount;
            _KUPrevKeyCode = e.KeyCode;
        }

        private Boolean IsModifierKeys(int keycode) {
            // Only the six side-specific Ctrl, Shift and Alt codes count as modifiers here; the
            // Windows keys do not.
            switch (keycode) {
                case (int)Keys.LControlKey:
                case (int)Keys.RControlKey:
                case (int)Keys.LShiftKey:
                case (int)Keys.RShiftKey:
                case (int)Keys.LMenu:
                case (int)Keys.RMenu:
                    return true;
            }
            return false;
        }

        ///////////////////////////////////////////////////////////////////
        public Boolean ExecKeyMouAction(int acttype, string actpath = "", string opttyoe = "", object tag = null) {
            // Dispatches an action code. It returns true for every ActType case here, even when
            // the feature is disabled or its button is null, and false only for codes with no
            // case. Most cases call CFormActive(false, false) before opening a menu at the cursor.
            switch (acttype) {
                case (int)ActType.BMenuNormal: {
                        CFormActive(false, false);
                        // actpath names a group. When no group has that name, the default launcher
                        // menu opens at the cursor instead.
                        BaseItem bi = CEnv.GetGrpItemFmName(CEnv.ItemList, actpath);
                        if (bi != null) {
                            OpenLMenu(Cursor.Position, Rectangle.Empty, bi.ItemList, bi, CLaunchMenu.MenuType.Normal);
                        } else {
                            OpenLMenu(Cursor.Position);
                        }
                        return true;
                    }
                case (int)ActType.FileMenu: {
                        CFormActive(false, false);
                        // Builds a FileItem for actpath, fills its FileList by listing that path
                        // with DirFolder, and opens the listing as a menu. Nothing is stored in
                        // the item lists.
                        BaseItem bi = new FileItem(this, 2, Path.GetFileName(actpath), actpath, "");
                        bi.FileList = bi.DirFolder(bi.Path, 2);
                        OpenLMenu(Cursor.Position, Rectangle.Empty, bi.FileList, bi, CLaunchMenu.MenuType.Normal);
                        return true;
                    }
                case (int)ActType.RMenu: {
                        CFormActive(false, false);
                        OpenRMenu(Cursor.Position, Rectangle.Empty, null, false);
                        return true;
                    }
                case (int)ActType.File: {
                        CFormActive(false, false);
                        // Alt is pressed with keybd_event before ProcessStart and released after
                        // it. _KUPrevKeyCode is then reset so the synthetic Alt does not count
                        // toward an Alt double tap.
                        Util.keybd_event(0x12, 0, 0, UIntPtr.Zero);
                        Util.ProcessStart(actpath);
                        Util.keybd_event(0x12, 0, Util.KEYEVENTF_KEYUP, UIntPtr.Zero);
                        _KUPrevKeyCode = -1;
                        return true;
                    }
                case (int)ActType.Clipboard: {
                        CFormActive(false, false);
                        // The option string, converted with Util.ToInt, is passed on as the
                        // clipboard menu's option.
                        OpenClipMenu(Cursor.Position, Rectangle.Empty, true, Util.ToInt(opttyoe), 1);
                        return true;
                    }
                case (int)ActType.ShowWnd:
                case (int)ActType.ShowWndCmd: {
                        // The show/hide toggle happens only when HideWnd is enabled. The form is
                        // activated in either case, and ShowWndCmd passes true for its second
                        // argument.
                        if (CEnv.HideWnd) {
                            if (!Visible) {
                                ShowWnd(CEnv.DispMouPos, false);
                            } else {
                                HideWnd();
                            }
                        }
                        CFormActive(false, acttype == (int)ActType.ShowWndCmd);
                        return true;
                    }
                case (int)ActType.HideWnd: {
                        ChgShowHideWnd();
                        return true;
                    }
                case (int)ActType.Clock: {
                        // Option 1 opens the clock button's item menu and option 2 its right-click
                        // menu, both anchored to the button's screen rectangle. Any other value
                        // only shows the window, and ShowWnd's second argument is true just for 1
                        // and 2.
                        ShowWnd(true, opttyoe == "1" || opttyoe == "2");
                        CFormActive(false, false);
                        if (opttyoe == "1") {
                            OpenLMenu(_ClockBtn.MenuOpenPoint, RectangleToScreen(_ClockBtn.BtnRect), _ClockBtn.GetMenuItemList(), _ClockBtn, CLaunchMenu.MenuType.Normal);
                        } else if (opttyoe == "2") {
                            OpenRMenu(_ClockBtn.MenuOpenPoint, RectangleToScreen(_ClockBtn.BtnRect), _ClockBtn, false);
                        }
                        return true;
                    }
                case (int)ActType.SendKeyCmd: {
                        SendKeyCmd(opttyoe);
                        return true;
                    }
                case (int)ActType.SetWindowCtrl: {
                        SetWndCtrl(opttyoe);
                        return true;
                    }
                case (int)ActType.FuncMenu: {
                        OpenFuncMenu(Cursor.Position, opttyoe);
                        return true;
                    }
                case (int)ActType.MailChk: {
                        if (CEnv.UseMailChk && _MailChkBtn != null) {
                            CFormActive(false, false);
                            OpenLMenu(Cursor.Position, Rectangle.Empty, _MailChkBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.Normal);
                        }
                        return true;
                    }
                case (int)ActType.VolCtrl: {
                        if (CEnv.UseVolCtrl && _VolCtrlBtn != null) {
                            if (opttyoe == "1") {
                                // Options 1 and 2 step the volume up or down by 0.01 from
                                // CurVolume, and option 3 flips mute. Each then pops a VolNotify
                                // menu without activating the form. Other values activate the form
                                // and open the full VolCtrl menu. InvalidateVolCtrl is called
                                // after all four paths.
                                _VolCtrlBtn.SetVolume(_VolCtrlBtn.CurVolume + 0.01f);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _VolCtrlBtn.GetVolMenuItemList(false), null, CLaunchMenu.MenuType.VolNotify);
                            } else if (opttyoe == "2") {
                                _VolCtrlBtn.SetVolume(_VolCtrlBtn.CurVolume - 0.01f);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _VolCtrlBtn.GetVolMenuItemList(false), null, CLaunchMenu.MenuType.VolNotify);
                            } else if (opttyoe == "3") {
                                _VolCtrlBtn.SetMute(_VolCtrlBtn.CurMute ? false : true);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _VolCtrlBtn.GetVolMenuItemList(false), null, CLaunchMenu.MenuType.VolNotify);
                            } else {
                                CFormActive(false, false);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _VolCtrlBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.VolCtrl);
                            }
                            InvalidateVolCtrl();
                        }
                        return true;
                    }
                case (int)ActType.Memo: {
                        if (CEnv.UseMemo && _MemoBtn != null) {
                            // Option 1 adds a memo at the cursor and option 2 brings all memos to
                            // the front. Otherwise the memo menu opens.
                            if (opttyoe == "1") {
                                MemoAdd(Cursor.Position);
                            } else if (opttyoe == "2") {
                                MemoAllFront();
                            } else {
                                CFormActive(false, false);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _MemoBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.Memo);
                            }
                        }
                        return true;
                    }
                case (int)ActType.Alarm: {
                        if (CEnv.UseAlarm && _AlarmBtn != null) {
                            CFormActive(false, false);
                            OpenLMenu(Cursor.Position, Rectangle.Empty, _AlarmBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.Normal);
                        }
                        return true;
                    }
                case (int)ActType.Calendar: {
                        if (CEnv.UseCalendar && _Calendar != null) {
                            if (opttyoe == "1") {
                                // Option 1 activates the calendar form directly instead of opening
                                // its menu.
                                Util.SetFormActive(_Calendar, 0, 0);
                            } else {
                                CFormActive(false, false);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _Calendar.GetMenuItemList(), null, CLaunchMenu.MenuType.Cal);
                            }
                        }
                        return true;
                    }
                case (int)ActType.TaskList: {
                        if (CEnv.UseTaskList) {
                            CFormActive(false, false);
                            OpenLMenu(Cursor.Position, Rectangle.Empty, GetTaskMenuItemList(), null, CLaunchMenu.MenuType.Task);
                        }
                        return true;
                    }
                case (int)ActType.ResMon: {
                        if (CEnv.UseResMon && _ResmonBtn != null) {
                            CFormActive(false, false);
                            OpenLMenu(Cursor.Position, Rectangle.Empty, _ResmonBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.Resmon);
                        }
                        return true;
                    }
                case (int)ActType.ColPic: {
                        if (CEnv.UseColPic && _ColPicBtn != null) {
                            // Options 1 to 3 call SetCupWnd with fixed codes and option 4 opens
                            // the ruler at the cursor; otherwise the color-picker menu opens.
                            // These match OpenFuncMenu codes 12 to 15.
                            if (opttyoe == "1") {
                                _ColPicBtn.SetCupWnd(272, 0, false);
                            } else if (opttyoe == "2") {
                                _ColPicBtn.SetCupWnd(271, 0, false);
                            } else if (opttyoe == "3") {
                                _ColPicBtn.SetCupWnd(276, 0, false);
                            } else if (opttyoe == "4") {
                                _ColPicBtn.SetRulerWnd(Cursor.Position);
                            } else {
                                CFormActive(false, false);
                                OpenLMenu(Cursor.Position, Rectangle.Empty, _ColPicBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.ColPic);
                            }
                        }
                        return true;
                    }
                case (int)ActType.InnerDesktop: {
                        // Applies InnerDesktopOpt to whichever window is in the foreground when
                        // the action runs, not when it was queued.
                        Util.InnerDesktopOpt(Util.GetForegroundWindow(), CEnv.InnerDtpOpt);
                        return true;
                    }
            }
            return false;
        }

        ///////////////////////////////////////////////////////////////////
        public void OpenFuncMenu(Point pt, string otttype) {
            // Codes 1 to 7 and 11 choose a menu list and menu type. Codes 8 to 10 and 12 to 16 act
            // directly and return without a menu. An unknown code, a disabled feature or an empty
            // list returns without opening anything.
            List<BaseItem> list = null;
            CLaunchMenu.MenuType type = CLaunchMenu.MenuType.Normal;
            switch (Util.ToInt(otttype)) {
                case 1:
                    if (CEnv.UseMailChk && _MailChkBtn != null) list = _MailChkBtn.GetMenuItemList();
                    break;
                case 2:
                    if (CEnv.UseVolCtrl && _VolCtrlBtn != null) {
                        list = _VolCtrlBtn.GetMenuItemList();
                        type = CLaunchMenu.MenuType.VolCtrl;
                    }
                    break;
                case 3:
                    if (CEnv.UseMemo && _MemoBtn != null) {
                        list = _MemoBtn.GetMenuItemList();
                        type = CLaunchMenu.MenuType.Memo;
                    }
                    break;
                case 4:
                    if (CEnv.UseAlarm && _AlarmBtn != null) list = _AlarmBtn.GetMenuItemList();
                    break;
                case 5:
                    if (CEnv.UseCalendar && _Calendar != null) {
                        list = _Calendar.GetMenuItemList();
                        type = CLaunchMenu.MenuType.Cal;
                    }
                    break;
                case 6:
                    if (CEnv.UseTaskList) {
                        list = GetTaskMenuItemList();
                        type = CLaunchMenu.MenuType.Task;
                    }
                    break;
                case 7:
                    if (CEnv.UseResMon && _ResmonBtn != null) {
                        list = _ResmonBtn.GetMenuItemList();
                        type = CLaunchMenu.MenuType.Resmon;
                    }
                    break;
                case 8:
                    if (CEnv.UseMemo && _MemoBtn != null) MemoAdd(Cursor.Position);
                    return;
                case 9:
                    if (CEnv.UseMemo && _MemoBtn != null) MemoAllFront();
                    return;
                case 10:
                    if (CEnv.UseCalendar && _Calendar != null)
                        Util.SetFormActive(_Calendar, 0, 0);
                    return;
                case 11:
                    if (CEnv.UseColPic && _ColPicBtn != null) {
                        list = _ColPicBtn.GetMenuItemList();
                        type = CLaunchMenu.MenuType.ColPic;
                    }
                    break;
                case 12:
                    if (CEnv.UseColPic && _ColPicBtn != null)
                        _ColPicBtn.SetCupWnd(272, 0, false);
                    return;
                case 13:
                    if (CEnv.UseColPic && _ColPicBtn != null)
                        _ColPicBtn.SetCupWnd(271, 0, false);
                    return;
                case 14:
                    if (CEnv.UseColPic && _ColPicBtn != null)
                        _ColPicBtn.SetCupWnd(276, 0, false);
                    return;
                case 15:
                    if (CEnv.UseColPic && _ColPicBtn != null)
                        _ColPicBtn.SetRulerWnd(Cursor.Position);
                    return;
                case 16:
                    if (CEnv.UseColPic && _ColPicBtn != null)
                        _ColPicBtn.SetLoupeWnd(Cursor.Position);
                    return;
            }
            if (list == null || list.Count == 0) return;
            // All open menus are closed before the form is activated and the new menu opens, so a
            // function menu replaces any menu already shown.
            CloseAllMenu(false, false, false);
            CFormActive(false, false);
            OpenLMenu(pt, Rectangle.Empty, list, null, type);
        }

        ///////////////////////////////////////////////////////////////////
        private Boolean SendKeyCmd(string opttype) {
            // opttype has the form "code,k1,k2", where k1 and k2 are used only by Hotkey. Missing
            // parts keep these defaults.
            string kc = "";
            int k1 = 0;
            int k2 = 0;

            if (opttype != null && opttype.Length > 0) {
                string[] ext = opttype.Split(new char[] { ',' });
                if (ext.Length >= 1) kc = ext[0];
                if (ext.Length >= 2) k1 = Util.ToInt(ext[1]);
                if (ext.Length >= 3) k2 = Util.ToInt(ext[2]);
            }
            switch (Util.ToInt(kc)) {
                case (int)Util.KeyCmdAct.AltLeft: // Alt + 左
                    Util.SendKeyCmd(new byte[] { 0x12, 0x25 });
                    return true;
                case (int)Util.KeyCmdAct.AltRight: // Alt + 右
                    Util.SendKeyCmd(new byte[] { 0x12, 0x27 });
                    return true;
                case (int)Util.KeyCmdAct.AltUp: // Alt + 上
                    Util.SendKeyCmd(new byte[] { 0x12, 0x26 });
                    return true;
                case (int)Util.KeyCmdAct.WinUp: // Win + 上
                    Util.SendKeyCmd(new byte[] { 0x5B, 0x26 });
                    return true;
                case (int)Util.KeyCmdAct.WinDown: // Win + 下
                    Util.SendKeyCmd(new byte[] { 0x5B, 0x28 });
                    return true;
                case (int)Util.KeyCmdAct.WinD: // Win + D
                    Util.SendKeyCmd(new byte[] { 0x5B, 0x44 });
                    return true;
                case (int)Util.KeyCmdAct.WinTab: // Win + Tab
                    Util.SendKeyCmd(new byte[] { 0x5B, 0x09 });
                    return true;
                // Bits of k1 add modifiers in a fixed order (Ctrl, Shift, Alt, Win), then k2 is
                // appended as a byte. Example: k1=6 and k2=65 give {0x11, 0x10, 0x41}. A k2 above
                // 255 wraps in the cast, so 321 becomes 65.
                case (int)Util.KeyCmdAct.Hotkey:
                    List<byte> lkc = new List<byte>();
                    if ((k1 & 0x02) > 0) lkc.Add(0x11); //VK_CONTROL
                    if ((k1 & 0x04) > 0) lkc.Add(0x10); //VK_SHIFT
                    if ((k1 & 0x01) > 0) lkc.Add(0x12); //VK_MENU
                    if ((k1 & 0x08) > 0) lkc.Add(0x5B); //VK_LWIN
                    lkc.Add((byte)k2);
                    Util.SendKeyCmd(lkc.ToArray());

                    return true;
            }
            // An unknown code sends nothing and returns false.
            return false;
        }

        private Boolean SetWndCtrl(string opttype) {
            // Acts on the foreground window at the moment the action runs. A null or unrecognised
            // option returns false.
            IntPtr hwnd = Util.GetForegroundWindow();
            if (hwnd == IntPtr.Zero) return false;

            int pos;
            switch (opttype) {
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    // Options 1 to 9 pass their number to MoveDesktop together with the fixed 10,
                    // and its result is returned.
                    return Util.MoveDesktop(hwnd, Util.ToInt(opttype), 10);
                case "10":
                    // Options 10 and 11 toggle: if GetWindowPos already reports the target state
                    // (3 or 6), the window goes back to state 1, otherwise the target is applied.
                    // Option 12 sets state 0 unconditionally.
                    if (Util.GetWindowPos(hwnd) == 3) {
                        Util.SetWindowPos(hwnd, 1);
                    } else {
                        Util.SetWindowPos(hwnd, 3);
                    }
                    return true;
                case "11":
                    if (Util.GetWindowPos(hwnd) == 6) {
                        Util.SetWindowPos(hwnd, 1);
                    } else {
                        Util.SetWindowPos(hwnd, 6);
                    }
                    return true;
                case "12":
                    Util.SetWindowPos(hwnd, 0);
                    return true;
                case "13":
                    pos = Util.GetRoundWindow(hwnd);
                    // When no round-window state is recorded, the current WS_EX_TOOLWINDOW ex-style
                    // bit decides whether the window is treated as state 3 or state 2. The state
                    // then advances one step in the cycle.
                    if (pos == 0) {
                        if ((Util.GetWindowLong(hwnd, Util.GWL_EXSTYLE) & Util.WS_EX_TOOLWINDOW) != 0) {
                            pos = 3;
                        } else {
                            pos = 2;
                        }
                    }
                    // Example: a window with no recorded state and without WS_EX_TOOLWINDOW is
                    // treated as state 2 and gets SetRoundWindow(hwnd, true, true).
                    if (pos == 2) {
                        Util.SetRoundWindow(hwnd, true, true);
                    } else if (pos == 3) {
                        Util.SetRoundWindow(hwnd, false, false);
                    } else {
                        Util.SetRoundWindow(hwnd, true, false);
                    }
                    return true;
                case "14":
                    pos = Util.GetRoundWindow(hwnd);
                    // Option 14 clears any recorded state. If none is applicable, it reapplies the
                    // state according to the WS_EX_TOOLWINDOW ex-style bit.
                    if (pos == 0 || pos == 2 || pos == 3) {
                        Util.SetRoundWindow(hwnd, false, false);
                    } else {
                        if ((Util.GetWindowLong(hwnd, Util.GWL_EXSTYLE) & Util.WS_EX_TOOLWINDOW) != 0) {
                            Util.SetRoundWindow(hwnd, true, true);
                        } else {
                            Util.SetRoundWindow(hwnd, true, false);
                        }
                    }
                    return true;
            }
            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private void CLaunchForm_MouseWheel(object sender, MouseEventArgs e) {
            // The hovered item is refreshed from the cursor first, so _MouseOverItem reflects
            // where the wheel turned. Over or pressing the volume button with the launcher menu
            // hidden, the form is activated and the button executed as a left click before the
            // wheel is forwarded. With the menu already visible, only the wheel is forwarded.
            SelectOverItem(GetItem(PointToClient(Cursor.Position)));
            if (_VolCtrlBtn != null) {
                if (_MouseOverItem == _VolCtrlBtn || _MouseDownItem == _VolCtrlBtn) {
                    if (!IsLMenuVisible) {
                        Util.SetFormActive(this, 0, 0);
                        _VolCtrlBtn.BtnExec(MouseButtons.Left, Cursor.Position);
                    }
                    _VolCtrlBtn.MouseWheel(sender, e);
                }
            }
        }
    }
}
