/*
 * FuncItem is a menu and toolbar entry whose whole behaviour is chosen by its integer Type. Each
 * override switches on Type and hands any code it does not handle to BaseItem. Shared state lives
 * in the static CEnv settings and in the owning CForm. Tag carries a payload that handlers cast
 * back: a BaseItem, a CLaunchMenu, a window handle, a CalDat, a FileItem or a List<BaseItem>.
 * IsEnable reads the same CEnv flags that ExecL flips, so check marks follow the last click.
 * CreatePart builds child items whose codes are derived by arithmetic (Type + 10, Type + 5), so
 * the ExecL, IsEnable and drawing cases must keep those ranges in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2.Item
{
    /// <summary>
    /// ファンクションアイテムクラス
    /// </summary>
    public class FuncItem : BaseItem
    {
        /// <summary>
        /// Leaves CForm, Type, Name and the other fields at their defaults, so the caller must set
        /// them before the item is drawn or clicked.
        /// </summary>
        public FuncItem() : base()
        {
        }

        /// <summary>
        /// 下位アイテムの通常表示時にアイコンを持つかどうか<br/>
        /// 下位アイテムの展開表示時はアイコンは必ず持つ
        /// </summary>
        public override bool IsOwngetIcon
        {
            // Returns true for every FuncItem, whatever its Type, so no sub-item of this class
            // falls back to drawing without an icon in normal display.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 挙動のON/OFFを示します
        /// </summary>
        public virtual bool IsEnable
        {
            // Maps Type codes onto live settings rather than stored state. Codes 81–88 read the
            // Btn* flags; 71–78 and 91 read the Use* flags; 138–143 and 175–180 compare the theme
            // values; 61–64 read the sort state of GPMenu; 92–94 also require hotkeys not to be
            // stopped; 423–434 read navi-mouse settings; 67–69 compare TitleBarIcon. Any other
            // Type returns the stored _IsEnable.
            get
            {
                // Codes 81–88 pair with the ExecL cases that flip the same Btn* flag and then
                // rebuild the button bar. CreatePart also reaches these codes as Type + 10 from
                // 71–78.
                if (Type == 81)
                {
                    return CEnv.BtnMailChk;
                }
                else if (Type == 82)
                {
                    return CEnv.BtnVolCtrl;
                }
                else if (Type == 83)
                {
                    return CEnv.BtnMemo;
                }
                else if (Type == 84)
                {
                    return CEnv.BtnAlarm;
                }
                else if (Type == 85)
                {
                    return CEnv.BtnCalendar;
                }
                else if (Type == 86)
                {
                    return CEnv.BtnTaskList;
                }
                else if (Type == 87)
                {
                    return CEnv.BtnResMon;
                }
                else if (Type == 88)
                {
                    return CEnv.BtnColPic;
                }
                else if (Type == 78)
                {
                    // Codes 78 and 91 sit out of numeric order but follow the same rule as 71–77:
                    // each reads the Use* flag that its ExecL case toggles.
                    return CEnv.UseColPic;
                }
                else if (Type == 91)
                {
                    return CEnv.UseClipChk;
                }
                else if (Type == 71)
                {
                    return CEnv.UseMailChk;
                }
                else if (Type == 73)
                {
                    return CEnv.UseMemo;
                }
                else if (Type == 72)
                {
                    return CEnv.UseVolCtrl;
                }
                else if (Type == 74)
                {
                    return CEnv.UseAlarm;
                }
                else if (Type == 75)
                {
                    return CEnv.UseCalendar;
                }
                else if (Type == 76)
                {
                    return CEnv.UseTaskList;
                }
                else if (Type == 77)
                {
                    return CEnv.UseResMon;
                }

                else if (Type == 138)
                {
                    // Codes 138–142 test ThemaColor against Type − 138, and 143 tests it against
                    // 90, matching the value ExecL assigns. For example, the Type 140 entry shows
                    // as enabled only while ThemaColor is 2.
                    return CEnv.ThemaColor == 0;
                }
                else if (Type == 139)
                {
                    return CEnv.ThemaColor == 1;
                }
                else if (Type == 140)
                {
                    return CEnv.ThemaColor == 2;
                }
                else if (Type == 141)
                {
                    return CEnv.ThemaColor == 3;
                }
                else if (Type == 142)
                {
                    return CEnv.ThemaColor == 4;
                }
                else if (Type == 143)
                {
                    return CEnv.ThemaColor == 90;
                }

                else if (Type == 175)
                {
                    // Calendar theme codes use the same scheme with base 175: codes 175–179
                    // compare CalThemaColor with 0–4, and 180 compares it with 90.
                    return CEnv.CalThemaColor == 0;
                }
                else if (Type == 176)
                {
                    return CEnv.CalThemaColor == 1;
                }
                else if (Type == 177)
                {
                    return CEnv.CalThemaColor == 2;
                }
                else if (Type == 178)
                {
                    return CEnv.CalThemaColor == 3;
                }
                else if (Type == 179)
                {
                    return CEnv.CalThemaColor == 4;
                }
                else if (Type == 180)
                {
                    return CEnv.CalThemaColor == 90;
                }

                else if (Type == 61)
                {
                    // Codes 61–64 cover the four pairs of SortMode 0 or 1 with SortOrder true or
                    // false. With no GPMenu all four report false, so no sort entry is marked.
                    return GPMenu != null && GPMenu.SortMode == 0 && GPMenu.SortOrder == true;
                }
                else if (Type == 62)
                {
                    return GPMenu != null && GPMenu.SortMode == 0 && GPMenu.SortOrder == false;
                }
                else if (Type == 63)
                {
                    return GPMenu != null && GPMenu.SortMode == 1 && GPMenu.SortOrder == true;
                }
                else if (Type == 64)
                {
                    return GPMenu != null && GPMenu.SortMode == 1 && GPMenu.SortOrder == false;
                }

                else if (Type == 92)
                {
                    // Hotkey, key/mouse hook and navi-mouse entries show as disabled while
                    // CForm._HotKeyMouStop is set, even when their CEnv switch is on.
                    return CEnv.UseHotkey && CForm._HotKeyMouStop == false;
                }
                else if (Type == 93)
                {
                    return CEnv.UseKMHook && CForm._HotKeyMouStop == false;
                }

                // ナビマウス
                else if (Type == 94)
                {
                    return CEnv.UseNaviMouse == true && CForm._HotKeyMouStop == false;
                }
                else if (Type == 423)
                {
                    return CEnv.NaviCursor == true;
                }
                else if (Type == 424)
                {
                    return CEnv.NaviCursorClick == true;
                }
                else if (Type == 425)
                {
                    return CEnv.NaviMouseImg == true;
                }
                else if (Type == 426)
                {
                    return CEnv.NaviMouseTracking == true;
                }
                else if (Type == 430)
                {
                    return CEnv.NaviKeyboard == true;
                }
                else if (Type == 432)
                {
                    // Prm is parsed with Util.ToInt, and ExecL writes that same parsed value into
                    // NaviKeyDispTgt. In a group of entries whose Prm values are "0", "1" and "2",
                    // only the one that matches the current setting reads as enabled.
                    return CEnv.NaviKeyDispTgt == Util.ToInt(Prm);
                }
                else if (Type == 434)
                {
                    return CEnv.NaviKeyDispPos == Util.ToInt(Prm);
                }

                else if (Type == 67)
                {
                    // TitleBarIcon values 0, 1 and 2 correspond to codes 67, 68 and 69, the same
                    // offset ExecL applies when it sets TitleBarIcon = Type − 67.
                    return CEnv.TitleBarIcon == 0;
                }
                if (Type == 68)
                {
                    return CEnv.TitleBarIcon == 1;
                }
                if (Type == 69)
                {
                    return CEnv.TitleBarIcon == 2;
                }
                else
                {
                    // Only codes that no branch above claims reach the stored flag.
                    return _IsEnable;
                }
            }
            set
            {
                // Writes only the backing field. For any Type that the getter maps to a CEnv
                // value, assigning IsEnable has no visible effect.
                _IsEnable = value;
            }
        }
        /// <summary>
        /// Defaults to true, so an unmapped item counts as enabled until someone sets it false.
        /// CreatePart copies the parent's IsEnable into window parts.
        /// </summary>
        protected bool _IsEnable = true;

        //--------------------------------------
        /// <summary>
        /// ファンクションアイテムを初期化します
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="path"></param>
        /// <param name="ipath"></param>
        /// <param name="prm"></param>
        public FuncItem(CLaunchForm cf, int type, string name, string path = "", string ipath = "",
          string prm = "")
        {
            // This overload does not set PMenu, so handlers that use PMenu without a null check
            // must not be reached by items built here.
            CForm = cf;
            Type = type;
            Name = name;
            Path = path;
            IPath = ipath;
            Prm = prm;
            // Type 104 is flagged as a button, and DrawBtnIcon draws its Name as the button glyph.
            if (Type == 104)
            {
                Btn = true;
            }
        }
        /// <summary>
        /// ファンクションアイテムを初期化します
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="itm"></param>
        public FuncItem(CLaunchForm cf, int type, string name, BaseItem itm)
        {
            // The item takes on the target's path, parameters, icon path and admin flag. It keeps
            // the target in Tag, which later handlers cast back to BaseItem.
            CForm = cf;
            Type = type;
            Name = name;
            Path = itm.Path;
            Prm = itm.Prm;
            IPath = itm.IPath;
            // Adm is copied so that ExecL for Type 147 can pass !Adm to Util.ProcessStart without
            // reading Tag. GetIcon for 147 still decides from the Adm of the Tag item.
            Adm = itm.Adm;
            Tag = itm;
        }
        /// <summary>
        /// ファンクションアイテムを初期化します
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="micon"></param>
        public FuncItem(CLaunchForm cf, int type, string name, Bitmap micon)
        {
            CForm = cf;
            Type = type;
            Name = name;
            // Only the menu icon is supplied here; Path, IPath and Prm keep whatever BaseItem
            // sets.
            MenuIcon = micon;
        }
        /// <summary>
        /// ファンクションアイテムを初期化します
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="tag"></param>
        public FuncItem(CLaunchForm cf, int type, string name, object tag)
        {
            CForm = cf;
            Type = type;
            Name = name;
            // ExecR uses this overload, with PMenu cast to object, for codes 66–69, so the refresh
            // in ExecL can find the menu to rebuild in Tag.
            Tag = tag;
        }
        /// <summary>
        /// ファンクションアイテムを初期化します
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="pm"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="path"></param>
        /// <param name="ipath"></param>
        /// <param name="prm"></param>
        /// <param name="tag"></param>
        public FuncItem(CLaunchForm cf, CLaunchMenu pm, int type, string name, string path = "", string ipath = "",
          string prm = "", object tag = null)
        {
            CForm = cf;
            // This is the only overload that also sets PMenu. ExecL codes 44, 45, 144, 145, 61–64
            // and 464 need it, and so do DrawPart codes 44, 45, 144 and 145.
            PMenu = pm;
            Type = type;
            Name = name;
            Path = path;
            IPath = ipath;
            Prm = prm;
            Tag = tag;
        }


        //--------------------------------------
        /// <summary>
        /// アイコンハンドルを取得します
        /// </summary>
        /// <param name="iconsize"></param>
        /// <returns></returns>
        public override Bitmap GetIcon(int iconsize)
        {
            // Returns a Type-specific icon for 146, 147, 459 and 9, and delegates everything else
            // to BaseItem.GetIcon.
            BaseItem itm;

            switch (Type)
            {
                // Code 146 shows the icon of the item it edits. When Tag is not a BaseItem, the
                // break falls through to the base icon.
                case 146:
                    itm = Tag as BaseItem;
                    if (itm != null)
                    {
                        return itm.GetIcon(iconsize);
                    }
                    break;

                case 147:
                    itm = Tag as BaseItem;
                    // The icon index string is chosen from the Adm flag of the Tag item, not from
                    // this item's own copy. A missing Tag gives the second icon.
                    if (itm != null && itm.Adm == true)
                    {
                        return Util.GetIcon("imageres.dll|101", iconsize);
                    }
                    else
                    {
                        return Util.GetIcon("imageres.dll|73", iconsize);
                    }

                case 459:
                    return Util.GetIcon("imageres.dll|100", iconsize);

                // Code 9 uses a fixed index string from shell32.dll and ignores Path.
                case 9:
                    return Util.GetIcon("shell32.dll|260", iconsize);
            }

            return base.GetIcon(iconsize);
        }

        /// <summary>
        /// 左クリック
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override bool ExecL(Point pt)
        {
            BaseItem itm;
            CLaunchMenu m;
            DlgItem dlg;
            List<BaseItem> list;

            // Runs the left-click action for the item's Type and returns the handler's boolean to
            // the caller. Codes with no case here go to BaseItem.ExecL at the end.
            switch (Type)
            {
                // Codes 44 and 45 are the title-bar tabs made in CreatePart for code 43. They
                // reopen PMenu at its current location with a new item list and menu type (Normal
                // for 44, Setting for 45), which DrawPart then compares to highlight the active
                // tab.
                case 44:
                    CForm.OpenMenu(PMenu, PMenu.Location, Rectangle.Empty,
                        CForm.ClockBtn.GetMenuItemList(), PMenu.ParentItem, CLaunchMenu.MenuType.Normal);
                    return false;

                case 45:
                    CForm.OpenMenu(PMenu, PMenu.Location, Rectangle.Empty,
                        CForm.GetRMenuItemList(PMenu.ParentItem, false), PMenu.ParentItem, CLaunchMenu.MenuType.Setting);
                    return false;

                // A title-bar shortcut made in CreatePart forwards the click to the item it holds
                // in Tag.
                case 65:
                    itm = Tag as BaseItem;
                    return itm.ExecL(pt);

                case 67:
                case 68:
                case 69:
                    // Type − 67 gives 0, 1 or 2; for example, Type 68 sets TitleBarIcon to 1.
                    // Child menus are closed first, and then the menu in Tag is recalculated and
                    // repainted so that the title bar is rebuilt with the new shortcut set.
                    CEnv.TitleBarIcon = Type - 67;
                    if (PMenu != null)
                    {
                        PMenu.CloseChildAll();
                    }
                    m = Tag as CLaunchMenu;
                    if (m != null)
                    {
                        m.RecalcItem(m.ParentItem, m.Location, true);
                        m.Invalidate(false);
                    }
                    return false;

                case 66:
                    // Clears CForm.HistList and then refreshes the menu in Tag exactly as codes
                    // 67–69 do.
                    CForm.HistList.Clear();
                    if (PMenu != null)
                    {
                        PMenu.CloseChildAll();
                    }
                    m = Tag as CLaunchMenu;
                    if (m != null)
                    {
                        m.RecalcItem(m.ParentItem, m.Location, true);
                        m.Invalidate(false);
                    }
                    return false;

                // These window-control codes, including the parts 452–457 that CreatePart places
                // on a window row, are all handed to CForm.ExecTaskWnd with this item.
                case 450:
                case 451:
                case 452:
                case 453:
                case 454:
                case 455:
                case 456:
                case 457:
                case 458:
                case 460:
                case 461:
                case 462:
                case 465:
                case 466:
                    return CForm.ExecTaskWnd(this);

                case 463:
                    return CForm.ExecTaskWnd(this);

                // Same call as 463, followed by a repaint of PMenu so that DrawMenuIcon for 464
                // recomputes which display now shows the window.
                case 464:
                    bool r = CForm.ExecTaskWnd(this);
                    CLaunchMenu pm1 = PMenu;
                    if (pm1 != null)
                    {
                        pm1.Invalidate();
                    }
                    return r;

                case 459:
                    itm = Tag as BaseItem;
                    // Paths are compared ignoring case, and the length test cheaply rejects most
                    // entries first. A path already in NgPgList produces a tip and returns without
                    // adding it again; otherwise a new NgPgItem is appended and a 3000 ms tip is
                    // shown. Nothing in this method writes the list out.
                    foreach (NgPgItem ngpg in CEnv.NgPgList)
                    {
                        if (ngpg.Path.Length == itm.Path.Length &&
                          string.Compare(ngpg.Path, itm.Path, true) == 0)
                        {
                            TipWnd.ShowTipWnd("既にキーマウ／ホットキー無効プログラムに登録済です。\r\n" + itm.Path, 3000);
                            return true;
                        }
                    }
                    CEnv.NgPgList.Add(new NgPgItem(true, itm.Path, false));
                    TipWnd.ShowTipWnd("キーマウ／ホットキー無効プログラムに登録しました。\r\n" + itm.Path, 3000);
                    return true;

                case 147:
                    // Starts Path with Prm and passes the inverse of this item's Adm flag as the
                    // third argument.
                    return Util.ProcessStart(Path, Prm, !Adm);

                case 146:
                    // Edits the item held in Tag. If that item belongs to a menu, the menu's own
                    // editor is opened after child menus are closed. Otherwise a modal DlgItem
                    // runs, where OK writes the edits back and Abort removes the item. Both
                    // results persist the item list, clear ItemListChanged and rebuild the
                    // buttons; Cancel changes nothing.
                    itm = Tag as BaseItem;
                    if (itm.PMenu != null)
                    {
                        itm.PMenu.CloseChildAll(false, true);
                        PMenu.CloseChildAll();
                        itm.PMenu.DlgEditItem(itm, null, 0);
                        return false;
                    }
                    else
                    {
                        CForm.CloseAllMenu();
                        DlgItem dlgenv = new DlgItem(false);
                        dlgenv.SetEnv(itm);
                        DialogResult dlgres = dlgenv.ShowDialog(CForm);
                        if (dlgres == DialogResult.OK || dlgres == DialogResult.Abort)
                        {
                            if (dlgres == DialogResult.OK)
                            {
                                dlgenv.GetEnv(itm);
                            }
                            else if (dlgres == DialogResult.Abort)
                            {
                                CEnv.RemoveItm(itm);
                            }
                            CEnv.WriteXml_ItemList();
                            CForm.ItemListChanged = false;
                            CForm.InitBtnList(true);
                        }
                        return true;
                    }

                case 148:
                    // Menus are closed and a new item is built from Path before the target list in
                    // Tag is checked. A missing list therefore returns false with the menus
                    // already closed. On OK the item is appended, the list is saved and the button
                    // bar is rebuilt.
                    CForm.CloseAllMenu();
                    dlg = new DlgItem(true);
                    itm = new BaseItem(CForm, Path);
                    list = Tag as List<BaseItem>;
                    if (list == null)
                    {
                        return false;
                    }
                    dlg.SetEnv(itm);
                    if (dlg.ShowDialog(CForm) == DialogResult.OK)
                    {
                        dlg.GetEnv(itm);
                        list.Add(itm);
                        CEnv.WriteXml_ItemList();
                        CForm.ItemListChanged = false;
                        CForm.InitBtnList(true);
                    }
                    return false;

                case 9:
                    // Puts this item's Path on the clipboard.
                    CForm.ClipboardSetData(Path, false);
                    return true;

                case 40:
                case 41:
                    // VerInfo receives the Type itself, either 40 or 41, to tell the two entries
                    // apart.
                    CForm.VerInfo(Type);
                    return true;

                case 42:
                    CForm.AppHelp();
                    return true;

                case 135:
                    CForm.AppExit();
                    return true;

                case 136:
                    CForm.ChgShowHideWnd();
                    return true;

                case 169:
                    CForm.DlgCEnv("カレンダー");
                    return true;

                case 166:
                    CForm.CalEditMemo(Tag as CLaunchCal.CalDat);
                    return true;

                case 167:
                    CForm.CalGetGglCal();
                    return true;

                case 168:
                    CForm.CalGetGglHoliday();
                    return true;

                case 170:
                    CForm.CalChgShowHideWnd();
                    return true;

                case 149:
                    // Plays the Path of the FileItem stored in Tag.
                    FileItem fitm = Tag as FileItem;
                    Util.WmpPlay(fitm.Path);
                    return false;

                case 150:
                    Util.WmpStop();
                    return true;

                case 103:
                    // Opens the right-click menu anchored to the button's rectangle in screen
                    // coordinates. ExecR for the same code passes an empty rectangle instead.
                    CForm.OpenRMenu(pt, CForm.RectangleToScreen(BtnRect), this, true);
                    return true;

                case 144:
                    // Toggles the pin state of the parent menu. DrawPart for code 144 reads
                    // PMenu.IsHold to choose between the rotated and the upright pin glyph.
                    if (PMenu != null)
                    {
                        HoldMenu(PMenu, !PMenu.IsHold);
                        PMenu.HoldMenu(!PMenu.IsHold);
                    }
                    return true;

                case 145:
                    if (PMenu != null)
                    {
                        PMenu.TopMost = !PMenu.TopMost;
                    }
                    return true;

                case 61:
                    // Codes 61–64 pass 0–3 to SortMenu on the grandparent menu and then close its
                    // children. The null-conditional chain makes a missing menu a no-op. These are
                    // the same four codes whose state IsEnable reads from GPMenu.
                    PMenu?.ParentMenu?.SortMenu(0);
                    PMenu?.ParentMenu?.CloseChildAll(false, true);
                    return false;

                case 62:
                    PMenu?.ParentMenu?.SortMenu(1);
                    PMenu?.ParentMenu?.CloseChildAll(false, true);
                    return false;

                case 63:
                    PMenu?.ParentMenu?.SortMenu(2);
                    PMenu?.ParentMenu?.CloseChildAll(false, true);
                    return false;

                case 64:
                    PMenu?.ParentMenu?.SortMenu(3);
                    PMenu?.ParentMenu?.CloseChildAll(false, true);
                    return false;

                case 109:
                    CForm.CalBtnMenu(this);
                    return true;

                case 110:
                    CForm.OpenClipMenu(MenuOpenPoint,
                      CForm.RectangleToScreen(BtnRect),
                      true, -1, 1);
                    return true;

                case 111:
                    CForm.OpenTaskMenu(MenuOpenPoint,
                      CForm.RectangleToScreen(BtnRect));
                    return true;

                case 71:
                    // Each feature toggle flips its CEnv flag and then passes the new value to the
                    // matching CForm handler. Memo and calendar also bring the form to the front
                    // when they are switched on.
                    CEnv.UseMailChk = !CEnv.UseMailChk;
                    CForm.OnMailChk(CEnv.UseMailChk);
                    return false;

                case 72:
                    CEnv.UseVolCtrl = !CEnv.UseVolCtrl;
                    CForm.OnVolCtrl(CEnv.UseVolCtrl);
                    return false;

                case 73:
                    CEnv.UseMemo = !CEnv.UseMemo;
                    CForm.OnMemo(CEnv.UseMemo);
                    if (CEnv.UseMemo == true)
                    {
                        Util.SetFormActive(CForm);
                    }
                    return false;

                case 74:
                    CEnv.UseAlarm = !CEnv.UseAlarm;
                    CForm.OnAlarm(CEnv.UseAlarm);
                    return false;

                case 75:
                    CEnv.UseCalendar = !CEnv.UseCalendar;
                    CForm.OnCalendar(CEnv.UseCalendar);
                    if (CEnv.UseCalendar == true)
                    {
                        Util.SetFormActive(CForm);
                    }
                    return false;

                case 76:
                    CEnv.UseTaskList = !CEnv.UseTaskList;
                    CForm.OnTaskList(CEnv.UseTaskList);
                    return false;

                case 77:
                    CEnv.UseResMon = !CEnv.UseResMon;
                    CForm.OnResMon(CEnv.UseResMon);
                    return false;

                case 78:
                    CEnv.UseColPic = !CEnv.UseColPic;
                    CForm.OnColPic(CEnv.UseColPic);
                    return false;

                case 91:
                    CEnv.UseClipChk = !CEnv.UseClipChk;
                    CForm.OnClipChk(CEnv.UseClipChk);
                    return false;

                case 92:
                    CEnv.UseHotkey = !CEnv.UseHotkey;
                    CForm.OnHotkey(CEnv.UseHotkey);
                    return false;

                case 93:
                    CEnv.UseKMHook = !CEnv.UseKMHook;
                    CForm.OnKMHook(CEnv.UseKMHook);
                    return false;

                case 94:
                    // Unlike the other toggles, OnNaviMouse takes no argument and reads the CEnv
                    // values itself. The navi-mouse cases below rely on this.
                    CEnv.UseNaviMouse = !CEnv.UseNaviMouse;
                    CForm.OnNaviMouse();
                    return false;

                case 96:
                    // Codes 96–99 open the settings dialog on a named page. CreatePart reaches
                    // them as Type + 5 from 91–94, and 421 opens the same page as 99.
                    CForm.DlgCEnv("クリップボード");
                    return false;

                case 97:
                    CForm.DlgCEnv("ホットキー");
                    return false;

                case 98:
                    CForm.DlgCEnv("キーマウ");
                    return false;

                case 99:
                case 421:
                    CForm.DlgCEnv("ナビマウス");
                    return false;

                case 81:
                    // Flipping a button-visibility flag only takes effect after InitBtnList(true)
                    // rebuilds the button bar.
                    CEnv.BtnMailChk = !CEnv.BtnMailChk;
                    CForm.InitBtnList(true);
                    return false;

                case 82:
                    CEnv.BtnVolCtrl = !CEnv.BtnVolCtrl;
                    CForm.InitBtnList(true);
                    return false;

                case 83:
                    CEnv.BtnMemo = !CEnv.BtnMemo;
                    CForm.InitBtnList(true);
                    return false;

                case 84:
                    CEnv.BtnAlarm = !CEnv.BtnAlarm;
                    CForm.InitBtnList(true);
                    return false;

                case 85:
                    CEnv.BtnCalendar = !CEnv.BtnCalendar;
                    CForm.InitBtnList(true);
                    return false;

                case 86:
                    CEnv.BtnTaskList = !CEnv.BtnTaskList;
                    CForm.InitBtnList(true);
                    return false;

                case 87:
                    CEnv.BtnResMon = !CEnv.BtnResMon;
                    CForm.InitBtnList(true);
                    return false;

                case 88:
                    CEnv.BtnColPic = !CEnv.BtnColPic;
                    CForm.InitBtnList(true);
                    return false;

                case 138:
                case 139:
                case 140:
                case 141:
                case 142:
                case 143:
                    // Code 143 maps to 90 and codes 138–142 map to 0–4; for example, Type 141 sets
                    // ThemaColor to 3. CEnv.Init runs before the form and all menus repaint, so
                    // the new theme values exist when they are drawn.
                    CEnv.ThemaColor = Type == 143 ? 90 : (Type - 138);
                    CEnv.Init();
                    CForm.SetThemaWnd(CEnv.ThemaColor);
                    CForm.Invalidate();
                    PMenu?.InvalidateAllMenu();
                    return false;

                case 175:
                case 176:
                case 177:
                case 178:
                case 179:
                    // The calendar window's current position is saved into CEnv before InitCal
                    // runs, so reinitialising the calendar for the new theme keeps it where it
                    // was. Codes 175–179 give CalThemaColor 0–4.
                    CEnv.CalThemaColor = Type - 175;
                    CEnv.CalXpos = CForm.Calendar.Location.X;
                    CEnv.CalYpos = CForm.Calendar.Location.Y;
                    CEnv.InitCal();
                    CForm.OnCalendar(CEnv.UseCalendar, false);
                    PMenu?.InvalidateAllMenu();
                    return false;

                case 180:
                    // Same sequence as 175–179, but stores CalThemaColor 90.
                    CEnv.CalThemaColor = 90;
                    CEnv.CalXpos = CForm.Calendar.Location.X;
                    CEnv.CalYpos = CForm.Calendar.Location.Y;
                    CEnv.InitCal();
                    CForm.OnCalendar(CEnv.UseCalendar, false);
                    PMenu?.InvalidateAllMenu();
                    return false;

                case 361:
                    CForm.MailChk();
                    return true;

                case 422:
                    // Code 422 turns the navi mouse off unconditionally, where 94 toggles it.
                    CEnv.UseNaviMouse = false;
                    CForm.OnNaviMouse();
                    return true;

                case 423:
                    CEnv.NaviCursor = !CEnv.NaviCursor;
                    CForm.OnNaviMouse();
                    return true;

                case 424:
                    CEnv.NaviCursorClick = !CEnv.NaviCursorClick;
                    CForm.OnNaviMouse();
                    return true;

                case 425:
                    CEnv.NaviMouseImg = !CEnv.NaviMouseImg;
                    CForm.OnNaviMouse();
                    return true;

                case 426:
                    CEnv.NaviMouseTracking = !CEnv.NaviMouseTracking;
                    CForm.OnNaviMouse();
                    return true;

                case 430:
                    CEnv.NaviKeyboard = !CEnv.NaviKeyboard;
                    CForm.OnNaviMouse();
                    return true;

                case 432:
                    // Prm holds the value that this entry selects. IsEnable compares the same
                    // parsed value, so the clicked entry becomes the marked one.
                    CEnv.NaviKeyDispTgt = Util.ToInt(Prm);
                    CForm.OnNaviMouse();
                    return true;

                case 434:
                    CEnv.NaviKeyDispPos = Util.ToInt(Prm);
                    CForm.OnNaviMouse();
                    return true;

                case 428:
                case 429:
                    // Both codes store their own Path as the navi-mouse image path.
                    CEnv.NaviMouseImgPath = Path;
                    CForm.OnNaviMouse();
                    return true;

                default:
                    break;
            }
            // Unhandled codes fall through to BaseItem.ExecL.
            return base.ExecL(pt);
        }

        /// <summary>
        /// 右クリック
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override bool ExecR(Point pt)
        {
            // Handles only the button codes, the window-row code 450 and the title-bar codes 43
            // and 65; every other Type returns false.
            switch (Type)
            {
                case 101:
                case 103:
                case 109:
                case 110:
                case 111:
                    // Button entries open the right-click menu at the cursor with an empty anchor
                    // rectangle.
                    CForm.OpenRMenu(pt, Rectangle.Empty, this);
                    return true;

                case 450:
                    // Builds a context menu for a window row from the file behind EnvexpPath. If
                    // the file info or its directory is missing, no menu opens.
                    var fi = Util.GetFileInfo(EnvexpPath);
                    if (fi != null && fi.DirectoryName != null)
                    {
                        var listrr = new List<BaseItem>();
                        // Code 3 receives the folder as Path and the full file name as Prm. Codes
                        // 463 and 464 carry this row's Tag, the window handle, so ExecTaskWnd and
                        // the icon drawing can act on the window.
                        listrr.Add(new FuncItem(CForm, 3, "ファイルの場所を開く (&O)", fi.DirectoryName, "", fi.FullName));
                        listrr.Add(new FuncItem(CForm, 10, "───（区切り）───", "", "", ""));
                        listrr.Add(new FuncItem(CForm, PMenu, 463, "デスクトップ内に表示（&D）", "", "", "", Tag));
                        if (Screen.AllScreens.Length > 1)
                        {
                            for (int i = 0; i < Screen.AllScreens.Length; i++)
                            {
                                // Per-display entries are added only with two or more screens. Prm
                                // holds the 1-based display number, so two monitors give "1" and
                                // "2", and DrawMenuIcon subtracts 1 to index Screen.AllScreens.
                                listrr.Add(new FuncItem(CForm, PMenu, 464,
                                  "ディスプレイ &" + (i + 1).ToString() + " 内に表示",
                                  "", "", (i + 1).ToString(), Tag));
                            }
                        }
                        listrr.Add(new FuncItem(CForm, 10, "───（区切り）───", "", "", ""));
                        // Passing this binds to the BaseItem overload because FuncItem derives
                        // from BaseItem. The new entry therefore copies this row's Path and keeps
                        // the row in Tag, which ExecL for 459 reads.
                        listrr.Add(new FuncItem(CForm, 459, "キーマウ／ホットキー無効プログラムに登録 (&X)", this));
                        CForm.OpenRRMenu(pt, listrr);
                        return false;
                    }
                    return false;

                case 43:
                case 65:
                    // The three title-bar display options keep PMenu in Tag so that ExecL can
                    // rebuild it. The history-clear entry is offered only while TitleBarIcon is 1.
                    var list = new List<BaseItem>();
                    list.Add(new FuncItem(CForm, 68, "最近実行したアイテムを表示", (object)PMenu));
                    list.Add(new FuncItem(CForm, 69, "よく使うアイテムを表示", (object)PMenu));
                    list.Add(new FuncItem(CForm, 67, "ショートカットアイコンを表示しない", (object)PMenu));
                    if (CEnv.TitleBarIcon == 1)
                    {
                        list.Add(new FuncItem(CForm, 10, "───（区切り）───", "", "", ""));
                        list.Add(new FuncItem(CForm, 66, "最近実行したアイテム履歴をクリア", (object)PMenu));
                    }

                    CForm.OpenRRMenu(pt, list);
                    return false;

                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// 真ん中クリック
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override bool ExecM(Point pt)
        {
            // Middle clicks are ignored for every FuncItem, and the base handler is not consulted.
            return false;
        }

        /// <summary>
        /// サイズメニューのパーツを作成します
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public override bool CreatePart(CLaunchMenu pm)
        {
            // Builds PartList, the small clickable parts laid inside this item's MenuRect, for
            // window rows, feature toggles and the title bar. Any other Type gets BaseItem's
            // parts.
            FuncItem itm;

            if (Type == 450)
            {
                // Tag must hold a boxed window handle here; any other type makes the unboxing cast
                // throw.
                int tpos = Util.GetWindowPos((IntPtr)Tag);
                PartList = new List<BaseItem>();
                // The four window buttons are square slots of MenuHeight, counted back from
                // MenuRect.Width: Width − 4h, −3h, −2h and −h. With Width 300 and MenuHeight 24
                // they start at x = 204, 228, 252 and 276. When GetWindowPos returns 6 the first
                // slot offers 453 instead of 452, and when it returns 3 the second slot does.
                if (tpos != 6)
                {
                    itm = new FuncItem(CForm, pm, 452, "最小化", "",
                        Util.UIStr.WinMin, "", this);
                    // Each part copies the row's IsEnable, so a disabled row draws all its buttons
                    // grayed.
                    itm.IsEnable = IsEnable;
                    itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 4, MenuRect.Top,
                      CEnv.MenuHeight, MenuRect.Height);
                    PartList.Add(itm);
                }
                else
                {
                    itm = new FuncItem(CForm, pm, 453, "通常サイズ", "",
                        Util.UIStr.WinNormal, "", this);
                    itm.IsEnable = IsEnable;
                    itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 4, MenuRect.Top,
                      CEnv.MenuHeight, MenuRect.Height);
                    PartList.Add(itm);
                }
                if (tpos != 3)
                {
                    itm = new FuncItem(CForm, pm, 454, "最大化", "",
                        Util.UIStr.WinMax, "", this);
                    itm.IsEnable = IsEnable;
                    itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 3, MenuRect.Top,
                      CEnv.MenuHeight, MenuRect.Height);
                    PartList.Add(itm);
                }
                else
                {
                    itm = new FuncItem(CForm, pm, 453, "通常サイズ", "",
                        Util.UIStr.WinNormal, "", this);
                    itm.IsEnable = IsEnable;
                    itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 3, MenuRect.Top,
                      CEnv.MenuHeight, MenuRect.Height);
                    PartList.Add(itm);
                }
                itm = new FuncItem(CForm, pm, 455, "閉じる", "",
                    Util.UIStr.WinExit, "", this);
                itm.IsEnable = IsEnable;
                itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 2, MenuRect.Top,
                  CEnv.MenuHeight, MenuRect.Height);
                PartList.Add(itm);

                itm = new FuncItem(CForm, pm, 456, "タスクトレイに入れる", "",
                    Util.UIStr.TrayIn, "", this);
                itm.IsEnable = IsEnable;
                itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top,
                  CEnv.MenuHeight, MenuRect.Height);
                PartList.Add(itm);
                return true;
            }
            else if (Type == 458)
            {
                // Code 458 rows get a single part, code 457, in the rightmost slot.
                PartList = new List<BaseItem>();
                itm = new FuncItem(CForm, pm, 457, "タスクトレイから出す", "",
                    Util.UIStr.WinShow, "", this);
                itm.IsEnable = IsEnable;
                itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top,
                  CEnv.MenuHeight, MenuRect.Height);
                PartList.Add(itm);
                return true;
            }

            else if (Type == 71 ||
              Type == 72 ||
              Type == 73 ||
              Type == 74 ||
              Type == 75 ||
              Type == 76 ||
              Type == 77 ||
              Type == 78)
            {
                // Codes 71–78 get one button-toggle part with code Type + 10. For example, 73
                // gives 83, which flips BtnMemo. No IsEnable is copied, because the getter reads
                // the Btn* flag directly.
                PartList = new List<BaseItem>();
                itm = new FuncItem(CForm, pm, Type + 10, "ボタンON／OFF", "", "", "", null);
                itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top,
                  CEnv.MenuHeight, MenuRect.Height);
                PartList.Add(itm);
                return true;
            }

            else if (Type == 91 ||
              Type == 92 ||
              Type == 93 ||
              Type == 94)
            {
                // Codes 91–94 get one settings part with code Type + 5. For example, 92 gives 97,
                // which opens the ホットキー page.
                PartList = new List<BaseItem>();
                itm = new FuncItem(CForm, pm, Type + 5, "設定", "", "", "", null);
                itm.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top,
                  CEnv.MenuHeight, MenuRect.Height);
                PartList.Add(itm);
                return true;
            }

            else if (Type == 43)
            {
                // The title bar is laid out left to right: the two tabs 44 and 45, each MenuHeight
                // + _TtlMargin wide; a _Margin gap; as many shortcuts as fit; and the pin 144
                // flush with the right edge. Parts are _Margin shorter than the row.
                PartList = new List<BaseItem>();

                int itm_left = MenuRect.Left;
                itm = new FuncItem(CForm, pm, 44, "メインメニュー", "", "", "", null);
                itm.MenuRect = new Rectangle(itm_left, MenuRect.Top,
                  CEnv.MenuHeight + pm._TtlMargin, MenuRect.Height - pm._Margin);
                PartList.Add(itm);
                itm_left += itm.MenuRect.Width;

                itm = new FuncItem(CForm, pm, 45, "設定メニュー", "", "", "", null);
                itm.MenuRect = new Rectangle(itm_left, MenuRect.Top,
                  CEnv.MenuHeight + pm._TtlMargin, MenuRect.Height - pm._Margin);
                PartList.Add(itm);
                itm_left += itm.MenuRect.Width;

                List<BaseItem> list = null;
                itm_left += pm._Margin;
                if (CEnv.TitleBarIcon == 1)
                {
                    // TitleBarIcon 1 uses this item's ItemList in its existing order. TitleBarIcon
                    // 0 leaves list null, so no shortcuts are added.
                    list = ItemList;
                }
                else if (CEnv.TitleBarIcon == 2)
                {
                    // For frequent items (TitleBarIcon 2) the full item list is sorted with
                    // comparer mode SORT_OFTEN, descending. With TitleBarIcon 0 the list stays null
                    // and no shortcuts are added.
                    list = CEnv.GetAllItemList();
                    // The full item list is sorted with the SORT_OFTEN comparer and false as its
                    // second argument.
                    list.Sort(new BaseItem.ItemComparer(BaseItem.ItemComparer.SORT_OFTEN, false));
                }
                if (list != null)
                {
                    for (int i1 = 0; i1 < list.Count; i1++)
                    {
                        // A shortcut is added only while its right edge stays at or before Right −
                        // 2·MenuHeight + _Margin. With Right 400, MenuHeight 24 and _Margin 2 the
                        // limit is 354, so a shortcut starting at 330 fits and one starting at 331
                        // ends the loop.
                        if (itm_left + CEnv.MenuHeight > MenuRect.Right - CEnv.MenuHeight * 2 + pm._Margin)
                        {
                            break;
                        }
                        // Each shortcut keeps its source item in Tag. ExecL forwards clicks to it,
                        // DrawPart draws its icon, and TipString adds its last run time or run
                        // count.
                        itm = new FuncItem(CForm, pm, 65,
                            list[i1].Name, "", "", "", list[i1]);
                        itm.MenuRect = new Rectangle(itm_left, MenuRect.Top,
                          CEnv.MenuHeight, MenuRect.Height - pm._Margin);
                        PartList.Add(itm);
                        itm_left += itm.MenuRect.Width;
                    }
                }

                itm = new FuncItem(CForm, pm, 144, "ピン留め", "", "", "", this);
                itm.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight, MenuRect.Top,
                  CEnv.MenuHeight, MenuRect.Height - pm._Margin);
                PartList.Add(itm);

                return true;
            }

            // Types without custom parts use BaseItem's parts.
            return base.CreatePart(pm);
        }

        /// <summary>
        /// メニューに描画される文字列幅を計算します
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        public override Size MeasureText(Graphics g, Font ft)
        {
            Size size;
            switch (Type)
            {
                // Navi-mouse image rows are fixed at 32 pixels high. Their width is the text width
                // plus 32 − MenuHeight, so 100-pixel text with MenuHeight 24 measures 108.
                case 428:
                case 429:
                    size = TextRenderer.MeasureText(g, Name, ft, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.VerticalCenter);
                    size.Width += 32 - CEnv.MenuHeight;
                    size.Height = 32;
                    return size;

                // Window rows reserve 3·MenuHeight extra for the part buttons. DrawMenuStr
                // subtracts the same amount when it draws the name, so the text and the buttons do
                // not overlap.
                case 450:
                case 451:
                    size = TextRenderer.MeasureText(g, Name, ft, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.VerticalCenter);
                    size.Width += CEnv.MenuHeight * 3;
                    return size;

                default:
                    break;
            }
            return base.MeasureText(g, ft);
        }


        /// <summary>ボタンを描画します</summary>
        /// <param name="g"></param>
        /// <param name="mstat"></param>
        public override void DrawBtn(Graphics g, Util.MouseStat mstat)
        {
            // Only codes 101, 135 and 103 are drawn here, and only while SkinMode is 0. With any
            // other SkinMode they draw nothing at all, not even the base button.
            if (Type == 101 || Type == 135 ||
                Type == 103)
            {
                if (CEnv.SkinMode != 0)
                {
                    return;
                }
                switch (Type)
                {
                    case 101:
                        Rectangle a;
                        if (CEnv.Vertical)
                        {
                            // Code 101 fills a border-coloured bar inset by 2 DPI-scaled pixels at
                            // the top and left. The cross axis shrinks by 4 and the other axis by
                            // 2, so the bar follows the toolbar orientation.
                            a = new Rectangle(BtnRect.X + Util.ToDpiInt(2),
                              BtnRect.Y + Util.ToDpiInt(2),
                              BtnRect.Width - Util.ToDpiInt(4), BtnRect.Height - Util.ToDpiInt(2));
                        }
                        else
                        {
                            a = new Rectangle(BtnRect.X + Util.ToDpiInt(2),
                              BtnRect.Y + Util.ToDpiInt(2),
                              BtnRect.Width - Util.ToDpiInt(2), BtnRect.Height - Util.ToDpiInt(4));
                        }
                        g.FillRectangle(CEnv.BrBorder, a);
                        break;

                    case 135:
                        // The exit glyph area is shrunk by 4 pixels per side for icons larger than
                        // 20 and by 3 otherwise. The glyph appears only on hover (in ColorBack) or
                        // press (in ColorText); in the idle state nothing is drawn.
                        int ex = CEnv.BtnIconSize > 20 ? -4 : -3;
                        var rect = Rectangle.Inflate(BtnRect, ex, ex);
                        switch (mstat)
                        {
                            case Util.MouseStat.Over:
                            case Util.MouseStat.Down:
                                // The font is sized in pixels to the rectangle width and chosen by
                                // OS version. It is created and disposed on each paint.
                                using (var ft = new Font(Util.OS_VER == 11 ? Util.W11UI_FONT_NAME : Util.W10UI_FONT_NAME,
                                  rect.Width, GraphicsUnit.Pixel))
                                {
                                    DrawIconStr(g, Util.UIStr.WinExit, ft, rect,
                                      (mstat == Util.MouseStat.Over ? CEnv.ColorBack : CEnv.ColorText));
                                }
                                break;

                            case Util.MouseStat.None:
                            default:
                                break;
                        }
                        break;

                    case 103:
                        if (CEnv.Vertical)
                        {
                            // Code 103 uses the same bar geometry as 101, except that the edge
                            // facing the previous button is not inset.
                            a = new Rectangle(BtnRect.X + Util.ToDpiInt(2),
                              BtnRect.Y,
                              BtnRect.Width - Util.ToDpiInt(4), BtnRect.Height - Util.ToDpiInt(2));
                        }
                        else
                        {
                            a = new Rectangle(BtnRect.X,
                              BtnRect.Y + Util.ToDpiInt(2),
                              BtnRect.Width - Util.ToDpiInt(2), BtnRect.Height - Util.ToDpiInt(4));
                        }

                        SolidBrush fbr;
                        Point mp = new Point(0, 0);
                        // The background is filled only on hover or press. Pressing also shifts
                        // the triangle by one pixel, and the triangle is always laid out over the
                        // full BtnRect rather than the filled bar.
                        switch (mstat)
                        {
                            case Util.MouseStat.Over:
                                g.FillRectangle(CEnv.BrOverBack, a);
                                fbr = CEnv.BrOverText;
                                break;

                            case Util.MouseStat.Down:
                                g.FillRectangle(CEnv.BrDownBack, a);
                                fbr = CEnv.BrDownText;
                                mp = new Point(1, 1);
                                break;

                            case Util.MouseStat.None:
                            default:
                                fbr = CEnv.BrText;
                                break;
                        }
                        Util.DrawOptionTriangle(g, new Rectangle(BtnRect.X + mp.X,
                          BtnRect.Y + mp.Y, BtnRect.Width, BtnRect.Height), fbr);
                        break;
                }
            }

            else
            {
                base.DrawBtn(g, mstat);
            }
        }

        /// <summary>
        /// サイズメニューのパーツを描画します
        /// </summary>
        /// <param name="g"></param>
        /// <param name="mrect"></param>
        /// <param name="mstat"></param>
        /// <param name="itemmoveflg"></param>
        public override void DrawPart(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
        {
            // Paints the background of a part and picks its state colours. Only fcolor is grayed
            // for a disabled item; fbr, which the pin case uses, keeps its state colour.
            DrawMenuBack(g, mrect, mstat, itemmoveflg);
            SolidBrush fbr = SelBrushText(mstat, itemmoveflg);
            var fcolor = SelColorText(mstat, itemmoveflg);
            var bgcolor = SelColorBack(mstat, itemmoveflg);

            if (IsEnable == false)
            {
                fcolor = CEnv.ColorGrayText;
            }

            switch (Type)
            {
                case 65:
                    // A title-bar shortcut draws its target's glyph string if it has one, grayed
                    // until hovered. Otherwise it draws ForceMenuIcon centred, so a 28-pixel part
                    // with a 16-pixel icon starts 6 pixels in. If the target has neither, nothing
                    // is drawn.
                    BaseItem itm = Tag as BaseItem;
                    if (itm == null)
                    {
                        break;
                    }
                    string s = itm.GetIconStr();
                    if (s != null)
                    {
                        DrawIconStr(g, s, CEnv.UIFontMenu, mrect,
                            mstat != Util.MouseStat.None ? fcolor : CEnv.ColorGrayText);
                    }
                    else if (itm.ForceMenuIcon != null)
                    {
                        if (mstat != Util.MouseStat.None)
                        {
                            g.DrawImage(itm.ForceMenuIcon,
                              new Rectangle(mrect.Left + (mrect.Width - CEnv.MenuIconSize) / 2,
                              mrect.Top + (mrect.Height - CEnv.MenuIconSize) / 2,
                              CEnv.MenuIconSize, CEnv.MenuIconSize));
                        }
                        else
                        {
                            // Matrix33 scales the alpha channel, so the idle icon is drawn at 75 %
                            // opacity while the colour channels stay unchanged.
                            ColorMatrix cm = new ColorMatrix();
                            ImageAttributes ia = new ImageAttributes();
                            cm.Matrix00 = 1.0f;
                            cm.Matrix11 = 1.0f;
                            cm.Matrix22 = 1.0f;
                            cm.Matrix33 = 0.75f;
                            cm.Matrix44 = 1.0f;
                            ia.SetColorMatrix(cm);
                            g.DrawImage(itm.ForceMenuIcon,
                              new Rectangle(mrect.Left + (mrect.Width - CEnv.MenuIconSize) / 2,
                              mrect.Top + (mrect.Height - CEnv.MenuIconSize) / 2,
                              CEnv.MenuIconSize, CEnv.MenuIconSize),
                              0, 0, itm.ForceMenuIcon.Width, itm.ForceMenuIcon.Height,
                              GraphicsUnit.Pixel, ia
                              );
                        }
                    }
                    break;

                case 145:
                    // The topmost toggle draws from PMenu.TopMost, which ExecL for 145 flips.
                    Util.DrawTopBtmMostIcon(g, mrect, true, PMenu.TopMost, fcolor, CEnv.ColorGrayText, bgcolor);
                    break;

                case 44:
                case 45:
                    // A tab counts as active when PMenu's menu type matches it: 44 with Normal, 45
                    // with Setting. An active tab is outlined on three sides with its bottom open
                    // and uses normal text; an inactive tab gets a full rectangle and gray text.
                    if ((Type == 44 &&
                      PMenu.IsMenuType == CLaunchMenu.MenuType.Normal) ||
                      (Type == 45 &&
                      PMenu.IsMenuType == CLaunchMenu.MenuType.Setting))
                    {
                        g.DrawLine(CEnv.PenBorder, mrect.Left, mrect.Top, mrect.Left, mrect.Bottom);
                        g.DrawLine(CEnv.PenBorder, mrect.Left, mrect.Top,
                          mrect.Right, mrect.Top);
                        g.DrawLine(CEnv.PenBorder, mrect.Right, mrect.Top,
                          mrect.Right, mrect.Bottom);
                        fcolor = CEnv.ColorText;
                    }
                    else
                    {
                        g.DrawRectangle(CEnv.PenBorder, mrect);
                        fcolor = CEnv.ColorGrayText;
                    }
                    DrawIconStr(g, (Type == 44 ? Util.UIStr.List : Util.UIStr.Env), CEnv.UIFontMenu, mrect, fcolor);
                    break;

                case 144:
                    // While the menu is pinned, or while the pin is pressed, the pin glyph is
                    // drawn rotated in a square area. With UIFontId 1 it turns −45° around an
                    // origin shifted left by a sixth of the width; otherwise it turns −90° from
                    // the bottom-left corner. ResetTransform restores the graphics state for later
                    // drawing.
                    if (PMenu.IsHold == true ||
                      (PMenu.IsHold == false && mstat == Util.MouseStat.Down))
                    {
                        Rectangle r1 = Util.ToSquare(mrect);
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        if (CEnv.UIFontId == 1)
                        {
                            g.TranslateTransform(r1.X - r1.Width / 6.0f,
                              r1.Y + r1.Height / 2.0f);
                            g.RotateTransform(-45);
                            g.DrawString(Util.UIStr.Pin,
                              CEnv.UIFontMenu, fbr,
                              new RectangleF(0, 0, r1.Width, r1.Height), sf);
                            g.ResetTransform();
                        }
                        else
                        {
                            g.TranslateTransform(r1.X,
                              r1.Y + r1.Height);
                            g.RotateTransform(-90);
                            g.DrawString(Util.UIStr.Pin,
                              CEnv.UIFontMenu, fbr,
                              new RectangleF(0, 0, r1.Width, r1.Height), sf);
                            g.ResetTransform();
                        }
                        sf.Dispose();
                    }
                    else if (PMenu.IsHold == false || (PMenu.IsHold == true &&
                      mstat == Util.MouseStat.Down))
                    {
                        // An unpinned, unpressed pin is drawn as upright centred text.
                        TextRenderer.DrawText(g, Util.UIStr.Pin, CEnv.UIFontMenu,
                          new Rectangle(mrect.X, mrect.Y, mrect.Width, mrect.Height),
                          fbr.Color, Util.TextFormatVHCenter);
                    }
                    break;
                default:
                    // Any other part draws its own glyph string and falls back to IPath as text,
                    // using this item's UIFontMenu rather than the CEnv font.
                    string txt = GetIconStr();
                    if (txt == null)
                    {
                        txt = IPath;
                    }
                    if (txt != null)
                    {
                        DrawIconStr(g, txt, UIFontMenu, mrect, fcolor);
                    }
                    break;
            }
        }

        /// <summary>メニューの文字列部分を描画します</summary>
        protected override void DrawMenuStr(Graphics g, SolidBrush brush_text,
          Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // When not hovered, disabled items are grayed, and code 457 is always grayed.
            if (mstat == Util.MouseStat.None)
            {
                if (IsEnable == false || Type == 457)
                {
                    brush_text = CEnv.BrGrayText;
                }
            }

            // Window rows draw their name with an ellipsis in the width left after the three part
            // slots. They return early so the base text is not drawn on top.
            if (Type == 450 ||
              Type == 451)
            {
                var textcolor = brush_text.Color;
                if (mstat == Util.MouseStat.None && IsEnable == false)
                {
                    textcolor = CEnv.ColorGrayText;
                }

                TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, this.Name, CEnv.MenuFont,
                      new Rectangle(x, y, w - CEnv.MenuHeight * 3, h), textcolor, flags);
                return;
            }
            base.DrawMenuStr(g, brush_text, mstat, x, y, w, h);
        }

        /// <summary>
        /// ボタンのアイコンを描画します
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush_text"></param>
        /// <param name="mstat"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text,
          Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // Code 104 draws its Name as the button glyph; 109, 110 and 111 draw fixed glyphs.
            // Every other code uses the base icon.
            switch (Type)
            {
                case 104:
                    DrawIconStr(g, Name, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
                    break;

                case 109:
                    DrawIconStr(g, Util.UIStr.Calendar, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
                    break;

                case 110:
                    DrawIconStr(g, Util.UIStr.Clip, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
                    break;

                case 111:
                    DrawIconStr(g, Util.UIStr.Task, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
                    break;

                default:
                    base.DrawBtnIcon(g, brush_text, mstat, x, y, w, h);
                    break;
            }
        }

        /// <summary>
        /// メニューにアイコンを描画します
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush_text"></param>
        /// <param name="mstat"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text,
          Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // Calendar day entries are handled before the IPath check, so their day cell is always
            // drawn.
            if (Type == 166)
            {
                DrawMenuIcon_Cal(g, mstat, x, y, w, h);
                return;
            }

            // A non-empty IPath always takes precedence over the type-specific drawing below.
            if (IPath != null && IPath.Length > 0)
            {
                base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
                return;
            }

            string iconstr = null;
            Pen pen = null;
            GraphicsPath r = null;
            switch (Type)
            {
                case 146:
                    // Code 146 without a MenuIcon draws the settings glyph when its Tag item has
                    // Type 17. Otherwise iconstr stays null and the Name table and the base icon
                    // are tried.
                    if (MenuIcon == null)
                    {
                        BaseItem itm = Tag as BaseItem;
                        if (itm != null && itm.Type == 17)
                        {
                            DrawIconStr(g, Util.UIStr.Env, CEnv.UIFontMenu, x, y, w, h, brush_text.Color);
                            return;
                        }
                    }
                    break;

                case 464:
                    Util.RECT rect;
                    // Reads the window rectangle from the handle in Tag and shrinks it by 10
                    // pixels when GetWindowPos returns 3. It then tests the rectangle against
                    // display Prm − 1; for example, Prm "2" checks Screen.AllScreens[1]. Prm must
                    // lie between 1 and the screen count, or the index throws.
                    Util.GetWindowRect((IntPtr)Tag, out rect);
                    Rectangle rct = new Rectangle(rect.left, rect.top,
                      rect.right - rect.left, rect.bottom - rect.top);
                    if (Util.GetWindowPos((IntPtr)Tag) == 3)
                    {
                        rct.Inflate(-10, -10);
                    }
                    if (Screen.AllScreens[Util.ToInt(Prm) - 1].Bounds.IntersectsWith(rct))
                    {
                        iconstr = Util.UIStr.WinShow;
                    }
                    else
                    {
                        iconstr = Util.UIStr.WinHide;
                    }
                    break;

                case 462:
                    // Codes 462, 461 and 460 draw outline shapes: a plain rectangle, a rectangle
                    // with corner radius 3 and one with radius 5. The rounded ones switch
                    // anti-aliasing on and restore Default afterwards.
                    pen = new Pen(brush_text.Color);
                    g.DrawRectangle(pen, new Rectangle(x, y, w, h));
                    pen?.Dispose();
                    r?.Dispose();
                    return;

                case 461:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    pen = new Pen(brush_text.Color);
                    r = Util.GetRoundRect(new Rectangle(x, y, w, h), 3);
                    g.DrawPath(pen, r);
                    pen?.Dispose();
                    r?.Dispose();
                    g.SmoothingMode = SmoothingMode.Default;
                    return;

                case 460:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    pen = new Pen(brush_text.Color);
                    r = Util.GetRoundRect(new Rectangle(x, y, w, h), 5);
                    g.DrawPath(pen, r);
                    pen?.Dispose();
                    r?.Dispose();
                    g.SmoothingMode = SmoothingMode.Default;
                    return;

                case 361:
                    // メールチェック
                    using (Bitmap icomail = Util.ICON_MAIL.ToBitmap())
                    {
                        g.DrawImage(icomail,
                          new Rectangle(x, y, w, h));
                    }
                    return;

                default:
                    iconstr = GetIconStr();
                    break;
            }

            // With no glyph yet, the icon is chosen by an exact match on Name, including the
            // access-key suffixes such as " (&F)", so changing a label's text changes or loses its
            // icon.
            if (iconstr == null)
            {
                if (Name == "メールチェッカー")
                {
                    iconstr = Util.UIStr.Mail;
                }
                else if (Name == "本体フォルダ (&F)")
                {
                    iconstr = Util.UIStr.Folder;
                }
                else if (Name == "キャプチャーフォルダ (&F)")
                {
                    iconstr = Util.UIStr.Folder;
                }
                else if (Name == "設定フォルダ (&U)")
                {
                    iconstr = Util.UIStr.Folder;
                }
                else if (Name == "モード切替 (&C)")
                {
                    iconstr = Util.UIStr.Setting;
                }
                else if (Name == "カレンダー")
                {
                    iconstr = Util.UIStr.Calendar;
                }
                else if (Name == "タスクリスト")
                {
                    iconstr = Util.UIStr.Task;
                }
                else if (Name == "リソースモニター")
                {
                    iconstr = Util.UIStr.Resmon;
                }
                else if (Name == "ボリュームコントロール")
                {
                    iconstr = Util.UIStr.Volume;
                }
                else if (Name == "付箋メモ")
                {
                    iconstr = Util.UIStr.Memo;
                }
                else if (Name == "画像の位置")
                {
                    iconstr = Util.UIStr.Image;
                }
                else if (Name == "タブ操作")
                {
                    iconstr = Util.UIStr.MemoCopy;
                }
                else if (Name == "デザイン適用")
                {
                    iconstr = Util.UIStr.StarS;
                }
                else if (Name == "デザイン保存")
                {
                    iconstr = Util.UIStr.Star;
                }
                else if (Name == "ペイントツール (&P)")
                {
                    iconstr = Util.UIStr.Palette;
                }
                else if (Name == "ペイントツール")
                {
                    iconstr = Util.UIStr.Palette;
                }
                else if (Name == "全ウインドウ操作")
                {
                    iconstr = Util.UIStr.Task;
                }
                else if (Name == "アラーム／タイマー")
                {
                    // The alarm entry shows the timer glyph while AlmCdt exists and is checked,
                    // and the alarm glyph otherwise.
                    if (CEnv.AlmCdt != null && CEnv.AlmCdt.Chk == true)
                    {
                        iconstr = Util.UIStr.Timer;
                    }
                    else
                    {
                        iconstr = Util.UIStr.Alarm;
                    }
                }
                else if (Name == "スクリーンキャプチャー")
                {
                    // Screen capture draws two glyphs in the smaller font, one at the top left and
                    // one at the bottom right, then returns without the base icon.
                    TextRenderer.DrawText(g, Util.UIStr.Trim, CEnv.UIFontMenuM,
                      new Rectangle(x, y, w, h), brush_text.Color,
                      TextFormatFlags.NoPadding);
                    TextRenderer.DrawText(g, Util.UIStr.Spuit, CEnv.UIFontMenuM,
                      new Rectangle(x, y, w, h), brush_text.Color,
                      TextFormatFlags.Bottom | TextFormatFlags.Right |
                      TextFormatFlags.NoPadding);
                    return;
                }
            }
            if (iconstr != null)
            {
                DrawIconStr(g, iconstr, CEnv.UIFontMenu, x, y, w, h, brush_text.Color);
                return;
            }

            // Nothing matched, so the base icon is drawn.
            base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
        }

        private void DrawMenuIcon_Cal(Graphics g, Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // Draws a calendar day cell for the CalDat in Tag. Without one, nothing is drawn.
            CLaunchCal.CalDat caldat = Tag as CLaunchCal.CalDat;
            if (caldat == null)
            {
                return;
            }

            // The background and text colour come from the calendar's rules for that date. Today's
            // date then overrides only the background with CalBrNowBack.
            SolidBrush brush_back = CForm.Calendar.GetCalBrBack(caldat);
            Color forecolor = CForm.Calendar.GetCalColText(caldat.Dtm, caldat.cm, caldat.cm_holidays);

            // 当日
            if (caldat.Dtm == DateTime.Today)
            {
                brush_back = CEnv.CalBrNowBack;
            }

            // The cell extends 4 pixels to each side and 2 pixels above and below, so a 16 × 16
            // area fills 24 × 20, with the day number centred in it.
            Rectangle r = new Rectangle(x - 4, y - 2, w + 8, h + 4);
            g.FillRectangle(brush_back, r);
            TextRenderer.DrawText(g, caldat.Dtm.Day.ToString(), CEnv.MenuFont,
              r, forecolor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        /// <summary>
        /// チップスの文字列を返します
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public override string TipString(Util.TipStat ts)
        {
            // Builds tooltip text per Type. Any TipStat value a case does not answer falls through
            // to BaseItem.TipString.
            switch (Type)
            {
                case 135:
                    // The exit button shows "Exit" as its title, an empty path line, and the base
                    // text for any other TipStat.
                    if (ts == Util.TipStat.Title || ts == Util.TipStat.Both)
                    {
                        return "Exit";
                    }
                    else if (ts == Util.TipStat.PathPrm)
                    {
                        return "";
                    }
                    break;

                case 166:
                    // A day entry shows its date in DTM_FMT_YMDD and its memo lines joined with
                    // CRLF. Without a CalDat in Tag the base tip is used.
                    CLaunchCal.CalDat caldat2 = Tag as CLaunchCal.CalDat;
                    if (caldat2 == null)
                    {
                        return base.TipString(ts);
                    }
                    else if (ts == Util.TipStat.Title)
                    {
                        return caldat2.Dtm.ToString(Util.DTM_FMT_YMDD);
                    }
                    else if (ts == Util.TipStat.PathPrm)
                    {
                        return caldat2.GetCalMemoStr("\r\n");
                    }
                    else if (ts == Util.TipStat.Both)
                    {
                        return caldat2.Dtm.ToString(Util.DTM_FMT_YMDD) + "\r\n" + caldat2.GetCalMemoStr("\r\n");
                    }
                    break;

                case 167:
                case 168:
                    // Code 167 reports CalDtmGgl and code 168 reports CalDtmHoliday.
                    // DateTime.MinValue means no import has run yet and shows （未取込）; any other
                    // value is formatted as yyyy.MM.dd HH:mm.
                    DateTime dtm = (Type == 167 ? CEnv.CalDtmGgl : CEnv.CalDtmHoliday);
                    if (ts == Util.TipStat.Title)
                    {
                        return Name;
                    }
                    else if (ts == Util.TipStat.PathPrm)
                    {
                        return (dtm != DateTime.MinValue ? dtm.ToString("yyyy.MM.dd HH:mm") : "（未取込）");
                    }
                    else if (ts == Util.TipStat.Both)
                    {
                        return Name + "\r\n" + (dtm != DateTime.MinValue ? dtm.ToString("yyyy.MM.dd HH:mm") : "（未取込）");
                    }
                    break;

                case 65:
                    if (ts == Util.TipStat.Title)
                    {
                        return Name;
                    }
                    else if (ts == Util.TipStat.PathPrm || ts == Util.TipStat.Both)
                    {
                        // A shortcut's tip starts with its target's own tip. TitleBarIcon 1 adds
                        // the last run time when Dtm is set, and TitleBarIcon 2 adds the run count
                        // when Cnt is above zero. CRLF is inserted only if text already exists, so
                        // an empty target tip with Cnt 5 gives "[実行回数] 5". A missing Tag returns
                        // an empty string rather than the base tip.
                        StringBuilder sb = new StringBuilder();
                        BaseItem itm = Tag as BaseItem;
                        if (itm != null)
                        {
                            sb.Append(itm.TipString(ts));

                            if (CEnv.TitleBarIcon == 1)
                            {
                                if (itm.Dtm != DateTime.MinValue)
                                {
                                    if (sb.Length > 0)
                                    {
                                        sb.Append("\r\n");
                                    }
                                    sb.Append("[最終実行日時] " + itm.DtmStr);
                                }
                            }
                            else if (CEnv.TitleBarIcon == 2 && itm.Cnt > 0)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append("\r\n");
                                }
                                sb.Append("[実行回数] " + itm.Cnt.ToString());
                            }
                        }
                        return sb.ToString();
                    }
                    break;

                default:
                    break;
            }
            // Types without a custom tip use BaseItem's text.
            return base.TipString(ts);
        }
    }
}
