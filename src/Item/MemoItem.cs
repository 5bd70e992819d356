/*
 * Implements the memo entries of the launcher's menus as a FuncItem whose integer Type selects the
 * behavior. The base item (type 107) opens a menu built by GetMenuItemList: a new-memo entry, then
 * a separator and per-memo entries from CForm.MemoGetMemosMenuItemList when any exist. The other
 * instances carry a CLaunchMemo in CMemo, and ExecL acts on that note by toggling window mode,
 * changing image fit or position, paging, copying, deleting, or applying and saving designs. For
 * type 205 with a note, CreatePart adds small buttons at the right of the row, MeasureText widens
 * the row to fit them, and DrawPart uses IsEnable to draw their on/off state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2.Item
{
    /// <summary>メモ項目クラス</summary>
    public class MemoItem : FuncItem
    {
        /// <summary>
        /// Created on the first read of MemoList, so that getter never returns null.
        /// </summary>
        private List<CLaunchMemo> _MemoList = null;     // Memoリスト
        /// <summary>
        /// Null for the type-107 constructor and for entries built with a null note, such as the
        /// new-memo entry; most ExecL cases return false when it is null.
        /// </summary>
        private CLaunchMemo CMemo;                      // 付箋メモ
        
        /// <summary>有効フラグ</summary>
        public override bool IsEnable
        {
            get
            {
                // For 223 and 224 the flag reflects whether the note is currently TopMost or
                // BottomMost, so the toggle buttons draw as on or off; these two types read CMemo
                // without a null check and need a note.
                switch (Type)
                {
                    case 223: return CMemo.MemoDt.WndMode == (int)CLaunchEnv.WndModeList.TopMost;
                    case 224: return CMemo.MemoDt.WndMode == (int)CLaunchEnv.WndModeList.BottomMost;
                    default: return _IsEnable;
                }
            }
        }

        /// <summary>Memoリスト</summary>
        public List<CLaunchMemo> MemoList
        {
            get
            {
                if (_MemoList == null)
                    _MemoList = new List<CLaunchMemo>();
                return _MemoList;
            }
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="cf">CLaunchFormインスタンス</param>
        public MemoItem(CLaunchForm cf)
        {
            CForm = cf;
            // Type 107 marks the button entry; both ExecL and ExecR treat it as the one that opens
            // the memo menus.
            Type = 107;
            Btn = true;
            Name = "付箋メモ";
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="cf">CLaunchFormインスタンス</param>
        /// <param name="cm">CLaunchMemoインスタンス</param>
        public MemoItem(CLaunchForm cf, CLaunchMemo cm, int type, string name, object tag=null)
        {
            // cm may be null, as for the new-memo entry in GetMenuItemList; tag holds the
            // per-entry argument that types 208, 209, 211, 212 and 222 read back.
            CForm = cf;
            CMemo = cm;
            Type = type;
            Name = name;
            Tag = tag;
        }

        /// <summary>項目左クリック動作</summary>
        /// <param name="pt">マウス位置</param>
        /// <returns>フォーム使用中であればTrue</returns>
        public override bool ExecL(Point pt)
        {
            // 選択時に表示するメニュー
            if (Type == 107)
            {
                // The button rectangle is converted to screen coordinates before being handed to
                // the menu; returning true reports the form as in use while the menu is open.
                OpenFuncMenu(MenuOpenPoint, CForm.RectangleToScreen(BtnRect), GetMenuItemList(), CLaunchMenu.MenuType.Memo);
                return true;
            }

            // Shared by several cases below: cm2 for the duplicate, md for the resolved design and
            // i for the design index taken from Tag.
            CLaunchMemo cm2;
            CLaunchMemo.MemoDat md = null;
            int i;
            switch (Type)
            {
                case 223:
                    // Every case that works on one note starts with this guard, so an entry
                    // without a note does nothing and reports false.
                    if (CMemo == null) return false;
                    // Pressing the active mode again turns it off and goes back to 0. Pressing the
                    // other mode switches straight across, so TopMost and BottomMost can never both
                    // be set.
                    if (CMemo.MemoDt.WndMode == (int)CLaunchEnv.WndModeList.TopMost)
                        CMemo.MemoDt.WndMode = 0;
                    else
                        CMemo.MemoDt.WndMode = (int)CLaunchEnv.WndModeList.TopMost;
                    // The window is switched to the new mode first, then SaveFlag is raised so the
                    // changed MemoDt is flagged as modified.
                    CMemo.SetWndMode(CMemo.MemoDt.WndMode);
                    CMemo.MemoDt.SaveFlag = true;
                    break;
                case 224:
                    if (CMemo == null) return false;
                    // Same toggle as case 223 but for BottomMost, so choosing it while the note is
                    // TopMost replaces that mode instead of adding to it.
                    if (CMemo.MemoDt.WndMode == (int)CLaunchEnv.WndModeList.BottomMost)
                        CMemo.MemoDt.WndMode = 0;
                    else
                        CMemo.MemoDt.WndMode = (int)CLaunchEnv.WndModeList.BottomMost;
                    CMemo.SetWndMode(CMemo.MemoDt.WndMode);
                    CMemo.MemoDt.SaveFlag = true;
                    break;
                case 221:
                    if (CMemo == null) return false;
                    // Flips ImgFit, e.g. true becomes false; RecalcParts runs before Invalidate so
                    // the repaint uses the new layout.
                    CMemo.MemoDt.ImgFit = CMemo.MemoDt.ImgFit ? false : true;
                    CMemo.MemoDt.SaveFlag = true;
                    CMemo.RecalcParts();
                    CMemo.Invalidate();
                    break;
                case 222:
                    if (CMemo == null) return false;
                    // Tag must hold a boxed int here or the cast throws; DrawMenuIcon compares the
                    // same Tag with ImgPos to check-mark the current position.
                    CMemo.MemoDt.ImgPos = (int)Tag;
                    CMemo.MemoDt.SaveFlag = true;
                    CMemo.RecalcParts();
                    CMemo.Invalidate();
                    break;
                case 219:
                    if (CMemo == null) return false;
                    CMemo.DelBmp();
                    CMemo.RecalcParts();
                    CMemo.Invalidate();
                    break;
                case 220:
                    if (CMemo == null) return false;
                    // All menus are closed before the modal save dialog opens; a cancelled dialog
                    // gives null and the case returns false with nothing saved.
                    CForm.CloseAllMenu();
                    FileInfo ff = Util.SaveFileDialog(CMemo, "名前を付けて画像を保存", "画像ファイル (*.png)|*.png|画像ファイル (*.bmp)|*.bmp|画像ファイル (*.jpg)|*.jpg");
                    if (ff == null) return false;
                    CMemo.SaveImg(ff.FullName);
                    break;
                case 218:
                    if (CMemo == null) return false;
                    CForm.CloseAllMenu();
                    // Same pattern as saving: menus close, the open dialog runs, and only a chosen
                    // file is passed to DropImg.
                    FileInfo f = Util.OpenFileDialog(CMemo, "画像ファイル選択", "画像ファイル (*.bmp;*.png;*.jpg;*.jpeg;*.gif)|*.bmp;*.png;*.jpg;*.jpeg;*.gif|すべてのファイル (*.*)|*.*");
                    if (f == null) return false;
                    CMemo.DropImg(f.FullName);
                    break;
                case 211:
                    // Type 211 needs no note: a MemoParts Tag has its Name started through
                    // Util.ProcessStart, any other Tag does nothing, and both report true.
                    if (Tag is CLaunchMemo.MemoParts)
                        Util.ProcessStart((Tag as CLaunchMemo.MemoParts).Name);
                    break;
                case 212:
                    {
                        if (CMemo == null) return false;
                        // Clipboard copy by Tag: a MemoParts of type 217 copies the image, one of
                        // type 211 copies its Name, other part types copy nothing; a string Tag
                        // copies that text and any other Tag calls SetClipText with null.
                        CLaunchMemo.MemoParts mp = Tag as CLaunchMemo.MemoParts;
                        if (mp == null)
                        {
                            string s = Tag as string;
                            if (s != null)
                                CMemo.SetClipText(s);
                            else
                                CMemo.SetClipText(null);
                        }
                        else if (mp.Type == 217)
                            CMemo.SetClipImg();
                        else if (mp.Type == 211)
                            CMemo.SetClipText(mp.Name);
                    }
                    break;
                case 210:
                    if (CMemo == null) return false;
                    if (CMemo.WinPos == 6)
                        Util.SetWindowPos(CMemo.Handle, 1);
                    // Type 210 brings the note back inside the desktop area and then activates it;
                    // the SetWindowPos call runs first only when WinPos equals 6.
                    Util.InnerDesktop(CMemo, false, 0);
                    Util.SetFormActive(CMemo, 0, 0);
                    break;
                case 201:
                    // Needs no note: a new memo is created at the current cursor position.
                    CForm.MemoAdd(Cursor.Position);
                    break;
                case 202:
                    if (CMemo == null) return false;
                    CMemo.ChgEditMode();
                    break;
                case 203:
                    if (CMemo == null) return false;
                    // Duplicates the note: the copy is initialized from this note's MemoDt, placed
                    // at the cursor and shown, then kept inside the bounds of the screen holding
                    // that point before CForm registers it.
                    cm2 = new CLaunchMemo(CForm);
                    cm2.Init(CMemo.MemoDt);
                    cm2.Location = Cursor.Position;
                    cm2.Show();
                    Util.InnerBounds(cm2, Screen.FromPoint(cm2.Location).Bounds);
                    CForm.MemoAdd(cm2);
                    break;
                case 215:
                    if (CMemo == null) return false;
                    // Types 215 and 216 step one page back or forward through MovePage with -1 or
                    // 1.
                    CMemo.MovePage(-1);
                    break;
                case 216:
                    if (CMemo == null) return false;
                    CMemo.MovePage(1);
                    break;
                case 214:
                    if (CMemo == null) return false;
                    CForm.CloseAllMenu();
                    // Menus are closed before the current page is deleted; case 204 below does the
                    // same before CForm removes the whole note.
                    CMemo.DelPage();
                    break;
                case 204:
                    if (CMemo == null) return false;
                    CForm.CloseAllMenu();
                    CForm.MemoDel(CMemo);
                    break;
                case 205:
                    CForm.CloseAllMenu();
                    // Opens this note's own settings when there is a note, otherwise the general
                    // memo settings on CForm.
                    if (CMemo != null)
                        CMemo.EnvMemo();
                    else
                        CForm.MemoEnv();
                    break;
                case 225:
                    // Has no guard returning false, so it reports true even when there is no note
                    // to minimize.
                    if (CMemo != null)
                        CMemo.Minimize();
                    break;
                case 206:
                    // Types 206 and 207 act on all memos through CForm and need no note.
                    CForm.MemoAllFront();
                    break;
                case 207:
                    CForm.MemoAllBack();
                    break;
                case 208:
                    if (CMemo == null) return false;
                    // Tag 0 or 1 picks SystemDesigns[0] or [1]; 10 to 15 pick user slots 0 to 5,
                    // e.g. Tag 12 gives MemoDesigns[2]; any other value, or an empty slot, returns
                    // false.
                    i = (int)Tag;
                    if (i == 0 || i == 1)
                        md = CLaunchMemo.SystemDesigns[i];
                    else if (i >= 10 && i <= 15)
                        md = CEnv.MemoDesigns[i - 10];
                    if (md == null) return false;
                    CMemo.MemoDt.CopyDesign(md);
                    // Reports false after copying the design instead of reaching the shared return
                    // true below.
                    return false;
                case 209:
                    if (CMemo == null) return false;
                    i = (int)Tag;
                    // Only user slots 10 to 15 can be written; other Tag values skip the block and
                    // still return true, and a No answer returns false.
                    if (i >= 10 && i <= 15)
                    {
                        CForm.CloseAllMenu();
                        if (MsgBox.ShowDialog(CMemo, "デザイン設定を保存します。\r\nよろしいですか？", "デザイン設定保存", MsgBox.IconStat.Question, 0, 0) != DialogResult.Yes)
                            return false;
                        md = CMemo.MemoDt.Clone(null, true);
                        md.Bounds = CMemo.Bounds;
                        // The stored design keeps the note's current Bounds, and CurPageId is
                        // reset to 0 before it fills slot i - 10.
                        md.CurPageId = 0;
                        CEnv.MemoDesigns[i - 10] = md;
                    }
                    break;
                default:
                    // Any type not listed reports false without doing anything.
                    return false;
            }
            return true;
        }

        /// <summary>項目右クリック動作</summary>
        /// <param name="pt">マウス位置</param>
        /// <returns>フォーム使用中であればTrue</returns>
        public override bool ExecR(Point pt)
        {
            // Type 107 opens the right-click menu for this item and reports true; type 210 opens
            // the note's own right-click menu, reads CMemo without a null check, and reports
            // false.
            switch (Type)
            {
                // 選択時に表示するメニュー
                case 107:
                    CForm.OpenRMenu(pt, Rectangle.Empty, this);
                    return true;
                case 210:
                    CForm.OpenRRMenu(pt, CMemo.GetRMenuItemList(false, null));
                    return false;
            }
            return false;
        }

        /// <summary>項目中クリック動作</summary>
        /// <param name="pt">マウス位置</param>
        /// <returns>フォーム使用中であればTrue</returns>
        public override bool ExecM(Point pt)
        {
            // Middle click has no action for any memo type.
            return false;
        }

        /// <summary>メニュー用項目リスト</summary>
        /// <returns>選択時に表示するメニュー項目リスト</returns>
        public override List<BaseItem> GetMenuItemList()
        {
            // 上段
            List<BaseItem> mlist = new List<BaseItem>();
            // The new-memo entry is built with a null note, since case 201 works without one.
            mlist.Add(new MemoItem(CForm, null, 201, "新規メモ作成"));

            // The list may be null or empty; the separator (a FuncItem of type 10) and the memo
            // entries are added only when at least one entry exists, so with no memos the menu
            // holds just the new-memo entry.
            List<BaseItem> blist2 = CForm.MemoGetMemosMenuItemList(null);
            if (blist2 != null && blist2.Count > 0)
            {
                mlist.Add(new FuncItem(CForm, 10, "───（区切り）───"));
                mlist.AddRange(blist2);
            }

            return mlist;
        }

        /// <summary>付箋用アイテム登録</summary>
        /// <param name="pm">付箋</param>
        /// <returns>True:パーツ生成あり</returns>
        public override bool CreatePart(CLaunchMenu pm)
        {
            // Builds square buttons MenuHeight wide at the right end of the row: with
            // MemoShowTaskbar, minimize at Width-3h, TopMost at Width-2h and BottomMost at
            // Width-h; e.g. Width 200 and MenuHeight 20 give x 140, 160 and 180.
            if (Type == 205 && CMemo != null)
            {
                // PartList is replaced on each call, so the buttons are rebuilt from the current
                // settings every time.
                PartList = new List<BaseItem>();
                MemoItem mi;
                if (CEnv.MemoShowTaskbar)
                {
                    mi = new MemoItem(CForm, CMemo, 225, "最小化");
                    mi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 3, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                    PartList.Add(mi);
                }

                mi = new MemoItem(CForm, CMemo, 223, "常に手前に表示");
                mi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 2, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(mi);

                mi = new MemoItem(CForm, CMemo, 224, "常に背面に表示");
                mi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(mi);

                return true;
            }
            // Every other type, and type 205 without a note, uses the base part creation.
            return base.CreatePart(pm);
        }

        /// <summary>メニューで使用する文字列と長さを取得</summary>
        /// <param name="g">Graphicsオブジェクト</param>
        /// <param name="ft">描画フォント</param>
        /// <returns>描画サイズ</returns>
        public override Size MeasureText(Graphics g, Font ft)
        {
            Size s = base.MeasureText(g, ft);
            if (Type == 205 && CMemo != null)
                s.Width += CEnv.MenuHeight * (CEnv.MemoShowTaskbar? 3:2);
            return s;
        }

        /// <summary>付箋用アイテム描画</summary>
        /// <param name="g">Graphicsインスタンス</param>
        /// <param name="mrect">項目描画範囲</param>
        /// <param name="mstat">マウス押下状態</param>
        /// <param name="itemmoveflg">アイテム間移動時の位置フラグ:-1=前方, 1=後方, 0=中央 項目の移動時はMenuLocBase[]と合わせる</param>
        public override void DrawPart(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
        {
            DrawMenuBack(g, mrect, mstat, itemmoveflg);
            Color colText = SelColorText(mstat, itemmoveflg);
            Color colBack = SelColorBack(mstat, itemmoveflg);
            // A disabled item draws in gray; for 223 and 224 this means the mode is currently off.
            if (IsEnable == false)
                colText = CEnv.ColorGrayText;

            SolidBrush brText = null;
            Pen pen = null;
            switch (Type)
            {
                case 225:
                    Util.DrawShowWindowIcon(g, mrect, colText, colBack, 6);
                    break;
                case 223:
                    // The boolean picks the TopMost icon (true) or the BottomMost icon (false),
                    // and IsEnable passes the mode's current on/off state.
                    Util.DrawTopBtmMostIcon(g, mrect, true, IsEnable, colText, CEnv.ColorGrayText, colBack);
                    break;
                case 224:
                    Util.DrawTopBtmMostIcon(g, mrect, false, IsEnable, colText, CEnv.ColorGrayText, colBack);
                    break;
                default:
                    break;
            }

            if (brText != null) brText.Dispose();
            if (pen != null) pen.Dispose();
        }

        /// <summary>名前ボタン用アイコン描画</summary>
        /// <param name="g">Graphicsインスタンス</param>
        /// <param name="brush_text">文字色Brush</param>
        /// <param name="mstat">マウスステータス</param>
        /// <param name="x">アイコン描画位置X</param>
        /// <param name="y">アイコン描画位置Y</param>
        /// <param name="w">アイコン描画サイズW</param>
        /// <param name="h">アイコン描画サイズH</param>
        protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // The name button draws the Memo glyph with the button UI font in the text brush's
            // color.
            DrawIconStr(g, Util.UIStr.Memo, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
        }

        /// <summary>メニュー用アイコン描画</summary>
        /// <param name="g">Graphicsインスタンス</param>
        /// <param name="brush_text">文字色Brush</param>
        /// <param name="mstat">マウスステータス</param>
        /// <param name="x">アイコン描画位置X</param>
        /// <param name="y">アイコン描画位置Y</param>
        /// <param name="w">アイコン描画サイズW</param>
        /// <param name="h">アイコン描画サイズH</param>
        protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
        {
            string s = null;
            switch (Type)
            {
                case 222:
                    // Only the entry whose Tag equals the note's current ImgPos gets a check mark;
                    // the others leave s null and fall through to the base icon.
                    s = CMemo.MemoDt.ImgPos == (int)Tag ? Util.UIStr.CheckMark : null;
                    break;
                case 221:
                    s = CMemo.MemoDt.ImgFit ? Util.UIStr.Chkon : Util.UIStr.Chkoff;
                    break;
                case 219:
                    s = Util.UIStr.Exit;
                    break;
                case 220:
                    s = Util.UIStr.MemoSave;
                    break;
                case 218:
                    s = Util.UIStr.Image;
                    break;
                case 211:
                    s = Util.UIStr.Link;
                    break;
                case 212:
                    s = Util.UIStr.Clip;
                    break;
                case 201:
                    s = Util.UIStr.MemoNew;
                    break;
                case 202:
                    // The icon follows edit mode: the save glyph while editing, the edit glyph
                    // otherwise.
                    s = (CMemo.EditMode ? Util.UIStr.MemoSave : Util.UIStr.MemoEdit);
                    break;
                case 203:
                    s = Util.UIStr.MemoCopy;
                    break;
                case 215:
                    s = Util.UIStr.Left;
                    break;
                case 216:
                    s = Util.UIStr.Right;
                    break;
                case 214:
                    s = Util.UIStr.Exit;
                    break;
                case 204:
                    s = Util.UIStr.Recycle;
                    break;
                case 205:
                    s = Util.UIStr.Setting;
                    break;
                case 206:
                    s = Util.UIStr.WinShow;
                    break;
                case 207:
                    s = Util.UIStr.WinHide;
                    break;
                case 208:
                case 209:
                case 210:
                    CLaunchMemo.MemoDat md = null;
                    // Type 210 previews the note's own design; 208 and 209 resolve Tag exactly as
                    // ExecL does, and an unresolved index draws nothing.
                    if (Type == 210)
                    {
                        md = CMemo.MemoDt;
                    }
                    else
                    {
                        int i = (int)Tag;
                        if (i == 0 || i == 1)
                            md = CLaunchMemo.SystemDesigns[i];
                        else if (i >= 10 && i <= 15)
                            md = CEnv.MemoDesigns[i - 10];
                        if (md == null) return;
                    }
                    // The swatch extends the icon box 3 pixels left and right and 1 up and down,
                    // e.g. x=10, y=5, w=16, h=16 gives (7, 4, 22, 18); the border uses Width-1 and
                    // Height-1 so it stays inside the filled area.
                    Rectangle rect = new Rectangle(x - 3, y - 1, w + 6, h + 2);
                    g.FillRectangle(md.BrBack, rect);
                    TextRenderer.DrawText(g, "あ", md.MemoHedFont, rect, md.ColorText);
                    if (md.DrawBorder)
                        g.DrawRectangle(md.PenBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    return;
            }

            // Types that set a glyph draw it centered in a box grown by 1 pixel on each side; a
            // null glyph leaves the icon to the base class.
            if (s != null)
                TextRenderer.DrawText(g, s, CEnv.UIFontMenu, new Rectangle(x - 1, y - 1, w + 2, h + 2), brush_text.Color, Util.TextFormatVHCenter);
            else
                base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
        }

        /// <summary>ツールチップ文字列取得</summary>
        /// <returns>ツールチップ文字列</returns>
        public override string TipString()
        {
            // The parameterless form always asks for the Both layout.
            return TipString(Util.TipStat.Both);
        }

        /// <summary>ツールチップ文字列取得</summary>
        /// <param name="ts">文字列の構成</param>
        /// <returns>ツールチップ文字列</returns>
        public override string TipString(Util.TipStat ts)
        {
            // Title and any other value return Name; Prop returns an empty string because only
            // Both appends Name to the builder.
            switch (ts)
            {
                case Util.TipStat.Title:
                    return Name;
                case Util.TipStat.Prop:
                case Util.TipStat.Both:
                    StringBuilder sb = new StringBuilder();
                    if (ts == Util.TipStat.Both)
                        sb.Append(Name);
                    return sb.ToString();
                default:
                    return Name;
            }
        }
    }
}
