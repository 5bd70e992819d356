/*
 * Provides the launcher's screen-capture menu and its tools: a trimming capture, a colour-picking
 * eyedropper with a loupe, a paint overlay, a ruler and a colour history. Each menu entry is a
 * ColPicItem whose Type picks its behaviour in ExecL, ExecR, CreatePart and the draw overrides.
 * The open tool windows, the last trim settings and the paint settings live in static fields, so
 * any freshly built item can reach them. A capture starts in SetCupWnd, which may first wait on a
 * countdown tip, then copies every screen into one bitmap and hands it to a window covering the
 * desktop. That window's spuit, trim and wheel events come back here to update the history,
 * clipboard or capture folder, and the FormClosed handlers null the static references so the next
 * capture can start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using static CLaunch2.Util;

// アイテム：カラーピック（スクリーンキャプチャー）
namespace CLaunch2.Item {
    /// <summary>
    /// Implements DrawItem.IfPaintCtrl so the paint menu's DrawItem, which is built with this item,
    /// can read and change the shared drawing settings and forward edits to the capture screen.
    /// </summary>
    public class ColPicItem : FuncItem, DrawItem.IfPaintCtrl {
        /// <summary>
        /// Ids stored in Type; every switch in this class branches on them. The timer, reload and
        /// mouse-draw ids appear only on part buttons that CreatePart builds for the trim row.
        /// </summary>
        public enum ITEM_TYPE {
            COLPIC_TITLE = 54,
            COLPIC = 113,
            COLPIC_DRAWTOOL1 = 230,
            COLPIC_DRAWTOOL2 = 258,
            COLPIC_SPUIT = 271,
            COLPIC_TRIM = 272,
            COLPIC_TRIM_3SEC = 273,
            COLPIC_TRIM_5SEC = 274,
            COLPIC_TRIM_10SEC = 275,
            COLPIC_DRAWTOOL = 276,
            COLPIC_TRIM_RELOAD = 277,
            COLPIC_MOUSE_DRAW = 278,
            COLPIC_CPHIST = 279,
            COLPIC_CPHIST_CLR = 280,
            COLPIC_CPHIST_DEL = 281,
            COLPIC_CPHIST_RGB = 282,
            COLPIC_CPHIST_HEX = 283,
            COLPIC_CPTOOL_SET = 284,
            COLPIC_DRAWTOOL_CLOSE = 285,
            COLPIC_DRAWTOOL_TITLE = 286,
            COLPIC_RULER = 291,
            COLPIC_LOUPE = 292
        }

        /// <summary>
        /// Ids for plain FuncItem entries that the base class handles: separator rows, and the
        /// entry that opens the capture folder given as its tag.
        /// </summary>
        public enum FUNC_TYPE {
            OPEN_SYSFOLDER = 3,
            SEPA = 10
        }

        /// <summary>
        /// These three equal the SPUIT, TRIM and DRAWTOOL item ids, so a capture type can be given
        /// in either form.
        /// </summary>
        public const int CAP_TYPE_SPUIT = 271;
        public const int CAP_TYPE_CROP = 272;
        public const int CAP_TYPE_PTOOL = 276;
        /// <summary>
        /// Values for the DrawMode property; moving from DRAW_MODE_NONE to any other mode makes its
        /// setter clear the capture screen's selection through SelectDrawing(null).
        /// </summary>
        public const int DRAW_MODE_NONE = 0;
        public const int DRAW_MODE_PEN = 1;
        public const int DRAW_MODE_REDRAW = 2;
        public const int DRAW_MODE_MASK_RECT = 7;
        public const int DRAW_MODE_MASK_ELLIPSE = 8;
        public const int DRAW_TOOL_PEN = 0;

        /// <summary>
        /// Carries the capture type and replay flag on a countdown tip's Tag, so TipWnd_FormClosed
        /// can resume the same capture once the delay ends.
        /// </summary>
        public class SetCupPrm {
            public int Cuptype = 0;
            public bool Replay = false;
            public SetCupPrm(int cuptype, bool replay) {
                Cuptype = cuptype;
                Replay = replay;
            }
        }

        /// <summary>
        /// Shared by every instance, so at most one loupe, capture screen and ruler exist at a time
        /// and any menu item can reach or close them. The FormClosed handlers reset these to null;
        /// SetCupWnd treats a non-null screen as a capture already running.
        /// </summary>
        private static ColPicLoupe _ColPicLpe = null;
        private static ColPicScreen _ColPicScr = null;
        private static ColPicRuler _ColPicRlr = null;

        /// <summary>
        /// Last delay in seconds and last trim rectangle, kept for the reload part button; while
        /// the rectangle is empty, DrawPart greys that button's icon.
        /// </summary>
        private static int _RecentWaitTime = 0;
        private static Rectangle _RecentTrimRect = Rectangle.Empty;

        /// <summary>
        /// Paint settings behind the IfPaintCtrl properties; because they are static they carry
        /// over from one capture to the next while the process runs.
        /// </summary>
        public static int _DrawMode = DRAW_MODE_PEN;
        public static int _DrawTool = DRAW_TOOL_PEN;
        public static int _LineTool = 0;
        public static int _PenSize = 3;
        public static int _MarkerSize = 10;
        public static Color _PenColor = Color.Red;
        public static Color _MarkerColor = Color.Yellow;
        public static int _PenLine = 0;
        public static int _MarkerLine = 0;

        //////////////////////////////////////////////////////////////////////
        //
        // 色データを文字列に変換
        //
        public static string ToColorStr(Color c) {
            // Joins the padded RGB form and the hex form, so Color.FromArgb(5,128,255) gives "RGB(
            // 5,128,255) #0580FF", the name used for history entries.
            StringBuilder bld = new StringBuilder();
            bld.Append("RGB(");
            bld.Append(ToRGBVal(c, true));
            bld.Append(") ");
            bld.Append(ToHEXVal(c));
            return bld.ToString();
        }

        // 色をRGB値の文字列に変換
        public static string ToRGBVal(Color c, bool fmt = false) {
            StringBuilder bld = new StringBuilder();
            // With fmt, each channel is right-aligned in three characters so the history names
            // line up, for example "  5,128,255"; without it the result is "5,128,255", the form
            // copied by the RGB copy button.
            if (fmt) {
                bld.Append(string.Format("{0, 3}", c.R));
                bld.Append(",");
                bld.Append(string.Format("{0, 3}", c.G));
                bld.Append(",");
                bld.Append(string.Format("{0, 3}", c.B));
            } else {
                bld.Append(c.R.ToString());
                bld.Append(",");
                bld.Append(c.G.ToString());
                bld.Append(",");
                bld.Append(c.B.ToString());
            }
            return bld.ToString();
        }

        // 色をHEX値の文字列に変換
        public static string ToHEXVal(Color c) {
            // Two upper-case hex digits per channel with alpha dropped, so (255,0,16) gives
            // "#FF0010" whatever the colour's transparency.
            return string.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }

        //////////////////////////////////////////////////////////////////////
        //
        // 初期化
        public ColPicItem(CLaunchForm cf) {
            // Builds the toolbar button: a left click opens the capture menu and a right click
            // opens the launcher's right-click menu.
            this.CForm = cf;
            this.Type = (int)ITEM_TYPE.COLPIC;
            this.Btn = true;
            this.Name = "スクリーンキャプチャー";
        }

        // 初期化
        public ColPicItem(CLaunchForm cf, int type, string name, object tag = null, CLaunchMenu pm = null) {
            // Used for menu entries and part buttons. tag holds a Color for history entries and
            // their copy buttons, the source history item for the delete entry, or nothing; pm is
            // the menu hosting the item.
            this.CForm = cf;
            this.PMenu = pm;
            this.Type = type;
            this.Name = name;
            this.Tag = tag;

        }

        // すべて閉じる
        public void CloceAll() {
            // Closing the screen or the loupe also runs its FormClosed handler, which nulls the
            // static fields and closes the partner window.
            _ColPicLpe?.Close();
            _ColPicScr?.Close();
            _ColPicRlr?.Close();
        }

        //////////////////////////////////////////////////////////////////////
        //
        // 左ボタン実行
        public override bool ExecL(Point pt) {
            // The tool entries close all launcher menus before calling SetCupWnd; the delayed and
            // reload trim entries go straight to SetCupWnd and start its countdown first.
            switch (this.Type) {
            case (int)ITEM_TYPE.COLPIC:              // メニュー表示
                this.OpenFuncMenu(this.MenuOpenPoint, this.CForm.RectangleToScreen(this.BtnRect), this.GetMenuItemList(), CLaunchMenu.MenuType.ColPic);
                return true;
            case (int)ITEM_TYPE.COLPIC_SPUIT:       // スポイトツール
            case (int)ITEM_TYPE.COLPIC_TRIM:        // トリミングツール
            case (int)ITEM_TYPE.COLPIC_DRAWTOOL:    // ペイントツール
                CForm.CloseAllMenu(false, false, false);
                // Type becomes the capture type with no delay; SetCupWnd returns true at once,
                // without another capture, if a screen is already open.
                return this.SetCupWnd(Type, 0, false);
            case (int)ITEM_TYPE.COLPIC_TRIM_3SEC:   // 3秒後にトリミング
                // Delayed entries always capture with the trim tool; SetCupWnd also stores the
                // seconds as the delay that a later reload reuses.
                return this.SetCupWnd((int)ITEM_TYPE.COLPIC_TRIM, 3, false);
            case (int)ITEM_TYPE.COLPIC_TRIM_5SEC:   // 5秒後にトリミング
                return this.SetCupWnd((int)ITEM_TYPE.COLPIC_TRIM, 5, false);
            case (int)ITEM_TYPE.COLPIC_TRIM_10SEC:  // 10秒後にトリミング
                return this.SetCupWnd((int)ITEM_TYPE.COLPIC_TRIM, 10, false);
            case (int)ITEM_TYPE.COLPIC_TRIM_RELOAD: // トリミングリロード
                // Reload passes 0, but SetCupWnd swaps in the stored delay and restores the last
                // trim rectangle, so a previous 5-second trim runs again after 5 seconds over the
                // same area.
                return this.SetCupWnd((int)ITEM_TYPE.COLPIC_TRIM, 0, true);
            case (int)ITEM_TYPE.COLPIC_RULER:       // 定規ツール
                CForm.CloseAllMenu(false, false, false);
                this.SetRulerWnd(Point.Empty);
                return true;
            case (int)ITEM_TYPE.COLPIC_LOUPE:       // ルーペの表示
                CForm.CloseAllMenu(false, false, false);
                this.SetLoupeWnd(Point.Empty); // カーソルに張り付け
                return true;
            case (int)ITEM_TYPE.COLPIC_MOUSE_DRAW:  // マウスカーソル描画ON／OFF
                // Flips the setting; DrawPart reads it to show either the cursor glyph or the
                // greyed cursor with the "not" overlay.
                CEnv.ColPicDrawmp = CEnv.ColPicDrawmp ? false : true;
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST:      // クリップボードにコピー
                // Copies this entry's ToString() text to the clipboard; AddColPicList sends a
                // fresh entry through here after every pick.
                CForm.ClipboardSetData(this.ToString());
                return true;
            case (int)ITEM_TYPE.COLPIC_CPHIST_DEL:  // この項目を削除
                // Tag is the history entry that was right-clicked in ExecR, and that entry's own
                // Tag is its Color.
                ColPicItem src = this.Tag as ColPicItem;
                if (src == null) {
                    return true;
                }
                if (MsgBox.ShowDialog(this.PMenu, "この項目を削除してもよろしいですか？", "カラーピック履歴削除", MsgBox.IconStat.Question) != DialogResult.Yes) {
                    // When the user declines, the delete item's menus close, the history entry's
                    // menu is reactivated and the list is left unchanged.
                    this.PMenu?.CloseChildAll(true, false);
                    src.PMenu?.CMenuActive(true, -1);
                    return false;
                }
                // List.Remove drops the first equal colour; AddColPicList keeps entries unique, so
                // that is the only one. Any open capture menus are then rebuilt.
                CEnv.ColPicList.Remove((Color)src.Tag);
                this.UpdtColPicMenu();
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST_CLR:  // カラーピック履歴をクリア
                // Clears every history colour only after confirmation; declining returns false
                // without touching the list.
                if (MsgBox.ShowDialog(this.PMenu, "カラーピック履歴を削除してもよろしいですか？", "カラーピック履歴削除", MsgBox.IconStat.Question) != DialogResult.Yes) {
                    return false;
                }
                CEnv.ColPicList.Clear();
                this.UpdtColPicMenu();
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST_RGB:  // RGB値をコピー
                // Tag is the entry's Color; the tip shows the unpadded RGB text in that colour
                // with a 1000 timeout, and the same text goes to the clipboard.
                TipWnd.ShowTipWnd("RGB値をコピーしました\r\n" + ToRGBVal((Color)Tag), 1000, (Color)Tag, this.PMenu);
                CForm.ClipboardSetData(ToRGBVal((Color)Tag));
                return true;
            case (int)ITEM_TYPE.COLPIC_CPHIST_HEX:  // HEX値をコピー
                TipWnd.ShowTipWnd("HEX値をコピーしました\r\n" + ToHEXVal((Color)Tag), 1000, (Color)Tag, this.PMenu);
                CForm.ClipboardSetData(ToHEXVal((Color)Tag));
                return true;
            case (int)ITEM_TYPE.COLPIC_CPTOOL_SET:  // カラーツール（カラーピッカー）
                // Opens the colour selection dialog without blocking, starting from no colour,
                // with this item passed to it.
                DlgSelColor col = new DlgSelColor(Color.Empty, this);
                col.Show(this.CForm);
                return true;
            case (int)ITEM_TYPE.COLPIC_DRAWTOOL_CLOSE:   // ペイントツールを閉じる
                // After a finished trim only the paint menu goes away and the screen falls back to
                // the trim tool, keeping the selection; before any trim the whole capture screen
                // closes. HoldMenu(false) releases the hold set in OpenPToolMenu before disposal.
                if (_ColPicScr != null) {
                    if (_ColPicScr.DoneTrim) {
                        _ColPicScr.PToolMenu?.HoldMenu(false);
                        _ColPicScr.PToolMenu?.Dispose();
                        _ColPicScr.PToolMenu = null;
                        _ColPicScr.ChgToolType((int)ITEM_TYPE.COLPIC_TRIM);
                    } else {
                        _ColPicScr.Close();
                    }
                }
                break;
            }
            return false;
        }

        //////////////////////////////////////////////////////////////////////
        //
        // 右ボタン実行
        public override bool ExecR(Point pt) {
            switch (this.Type) {
            case (int)ITEM_TYPE.COLPIC: // 右クリックメニューの表示
                // The main button's right click opens the launcher's general right-click menu with
                // this item as its context.
                this.CForm.OpenRMenu(pt, Rectangle.Empty, this);
                return true;
            case (int)ITEM_TYPE.COLPIC_CPHIST:  // カラーピック履歴
                // 右クリックメニューの表示
                List<BaseItem> rlst = new List<BaseItem>();
                // A one-entry menu whose delete item keeps this history entry in its Tag; ExecL
                // reads it back to find the colour to remove.
                rlst.Add(new ColPicItem(this.CForm, (int)ITEM_TYPE.COLPIC_CPHIST_DEL, "この項目を削除", this));
                this.CForm.OpenRRMenu(pt, rlst);
                break;
            }
            return false;
        }

        //////////////////////////////////////////////////////////////////////
        //
        // アイテムリストを作成して返す
        //
        public override List<BaseItem> GetMenuItemList() {
            // ItemListを作り直し
            List<BaseItem> mlst = new List<BaseItem>();
            // Builds a new list on each call, so UpdtColPicMenu can swap it into a live menu after
            // the history changes. Order: title, four tools, separator, capture folder, then, only
            // when there is history, a separator, one entry per stored colour newest first, a
            // separator and the clear entry.
            mlst.Add(new FuncItem(CForm, (int)ITEM_TYPE.COLPIC_TITLE, "スクリーンキャプチャー"));                // スクリーンキャプチャー
            mlst.Add(new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_TRIM, "トリミングツール (&T)"));               // トリミングツール
            mlst.Add(new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_SPUIT, "スポイトツール (&S)"));                // スポイトツール
            mlst.Add(new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_DRAWTOOL, "ペイントツール (&P)"));              // ペイントツール
            mlst.Add(new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_RULER, "定規ツール (&R)"));                    // 定規ツール
            mlst.Add(new FuncItem(CForm, (int)FUNC_TYPE.SEPA, "───（区切り）───"));
            // The capture folder path rides as the tag of a base FuncItem that opens it.
            mlst.Add(new FuncItem(CForm, (int)FUNC_TYPE.OPEN_SYSFOLDER, "キャプチャーフォルダ (&F)", CEnv.CapturePath));   // キャプチャーフォルダ

            if (CEnv.ColPicList != null && CEnv.ColPicList.Count > 0) {
                mlst.Add(new FuncItem(CForm, (int)FUNC_TYPE.SEPA, "───（区切り）───")); // 区切り
                foreach (Color c in CEnv.ColPicList) {
                    // Each entry keeps its Color in Tag; the name holds the padded text, while
                    // DrawMenuStr draws its own column layout from Tag.
                    mlst.Add(new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_CPHIST, ToColorStr(c), c));
                }
                // カラーピック履歴をクリア
                mlst.Add(new FuncItem(CForm, (int)FUNC_TYPE.SEPA, "───（区切り）───")); // 区切り
                mlst.Add(new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_CPHIST_CLR, "カラーピック履歴をクリア"));
            }

            return mlst;
        }

        //////////////////////////////////////////////////////////////////////
        //
        // パーツリストを作成
        public override bool CreatePart(CLaunchMenu pm) {
            // Adds the small square buttons on the right of certain rows. Each is MenuHeight
            // square and placed by counting back from the row width: with width 300 and height 24,
            // the trim row's five buttons sit at x 180, 204, 228, 252 and 276, the last ending at
            // 300. MeasureText widens these rows to leave that room.
            if (Type == (int)ITEM_TYPE.COLPIC_TRIM) {     // トリミングツール
                PartList = new List<BaseItem>();
                ColPicItem fi;
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_TRIM_3SEC, "3秒後に実行");
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 5, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_TRIM_5SEC, "5秒後に実行");
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 4, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_TRIM_10SEC, "10秒後に実行");
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 3, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_TRIM_RELOAD, "前回と同様のトリミング");
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight * 2, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_MOUSE_DRAW, "マウスカーソル描画ON／OFF");
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                return true;
            }
            if (Type == (int)ITEM_TYPE.COLPIC_SPUIT) {     // カラーツール
                PartList = new List<BaseItem>();
                ColPicItem fi;
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_CPTOOL_SET, "カラー選択ツール", null, pm);
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                return true;
            }
            if (Type == (int)ITEM_TYPE.COLPIC_CPHIST) {     // コピーボタン
                PartList = new List<BaseItem>();
                ColPicItem fi;
                // Both copy buttons take the row's Tag colour, so each copies its own row's value.
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_CPHIST_RGB, "RGB値コピー", Tag, pm);
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight*2, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_CPHIST_HEX, "HEX値コピー", Tag, pm);
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
                return true;
            }
            if (Type == (int)ITEM_TYPE.COLPIC_DRAWTOOL_TITLE) {     // ペイントツール
                PartList = new List<BaseItem>();
                ColPicItem fi;
                fi = new ColPicItem(CForm, (int)ITEM_TYPE.COLPIC_DRAWTOOL_CLOSE, "閉じる");
                // The close button spans the title's height less the menu margin instead of being
                // square.
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height - pm._Margin);
                PartList.Add(fi);
                return true;
            }
            // All other types use the base layout.
            return base.CreatePart(pm);
        }

        // テキストを描いたサイズを返す
        public override Size MeasureText(Graphics g, Font ft) {
            // Starts from the base measurement and widens only the rows that carry part buttons.
            Size tsz = base.MeasureText(g, ft);

            switch (this.Type) {
            // Trim rows grow by five button widths, one per part button placed by CreatePart.
            case (int)ITEM_TYPE.COLPIC_TRIM:
                // パーツアイコン5個分の幅
                tsz.Width += CEnv.MenuHeight * 5;
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST:
                // History rows measure a fixed widest sample rather than their own text, so every
                // row has the same width whatever its values, then add room for the two copy
                // buttons plus half a button.
                tsz = TextRenderer.MeasureText(g, "RGB(255,255,255) #ABCDEF", ft, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.VerticalCenter);
                tsz.Width += (int)(CEnv.MenuHeight * 2.5);
                break;
            }
            return tsz;
        }

        // メニューの文字を描く
        protected override void DrawMenuStr(Graphics g, SolidBrush brush_text, MouseStat mstat, int x, int y, int w, int h) {
            // History rows draw RGB in columns: each channel sits in a right-aligned box as wide
            // as "255", so 5 and 128 end at the same x in every row and the hex text starts at one
            // column. The channel and comma boxes use NoPadding so the pieces sit flush.
            if (Type == (int)ITEM_TYPE.COLPIC_CPHIST) {
                TextFormatFlags lflg = TextFormatFlags.VerticalCenter;
                TextFormatFlags rflg = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                int xp = x;
                Size tsz;
                tsz = TextRenderer.MeasureText(g, "RGB(", CEnv.MenuFont, new Size(int.MaxValue, int.MaxValue), lflg);
                TextRenderer.DrawText(g, "RGB(", CEnv.MenuFont, new Rectangle(xp, y, tsz.Width, h), brush_text.Color, lflg);
                xp += tsz.Width;
                // Tag must hold a Color for history entries; GetMenuItemList and AddColPicList
                // always give one.
                Color col = (Color)Tag;
                // One box width, measured from "255", is reused for all three channels.
                tsz = TextRenderer.MeasureText(g, "255", CEnv.MenuFont, new Size(int.MaxValue, int.MaxValue), rflg | TextFormatFlags.NoPadding);
                Size szc = TextRenderer.MeasureText(g, ", ", CEnv.MenuFont, new Size(int.MaxValue, int.MaxValue), lflg | TextFormatFlags.NoPadding);
                TextRenderer.DrawText(g, col.R.ToString(), CEnv.MenuFont, new Rectangle(xp, y, tsz.Width, h), brush_text.Color, rflg | TextFormatFlags.NoPadding);
                xp += tsz.Width;
                TextRenderer.DrawText(g, ", ", CEnv.MenuFont, new Rectangle(xp, y, szc.Width, h), brush_text.Color, lflg | TextFormatFlags.NoPadding);
                xp += szc.Width;
                TextRenderer.DrawText(g, col.G.ToString(), CEnv.MenuFont, new Rectangle(xp, y, tsz.Width, h), brush_text.Color, rflg | TextFormatFlags.NoPadding);
                xp += tsz.Width;
                TextRenderer.DrawText(g, ", ", CEnv.MenuFont, new Rectangle(xp, y, szc.Width, h), brush_text.Color, lflg | TextFormatFlags.NoPadding);
                xp += szc.Width;
                TextRenderer.DrawText(g, col.B.ToString(), CEnv.MenuFont, new Rectangle(xp, y, tsz.Width, h), brush_text.Color, rflg | TextFormatFlags.NoPadding);
                xp += tsz.Width;
                tsz = TextRenderer.MeasureText(g, ") ", CEnv.MenuFont, new Size(int.MaxValue, int.MaxValue), lflg);
                TextRenderer.DrawText(g, ") ", CEnv.MenuFont, new Rectangle(xp, y, tsz.Width, h), brush_text.Color, lflg);
                xp += tsz.Width;
                // The hex text takes whatever width is left after the RGB part, measured from x.
                TextRenderer.DrawText(g, ToHEXVal(col), CEnv.MenuFont, new Rectangle(xp, y, w - (xp - x), h), brush_text.Color, lflg);
            } else {
                base.DrawMenuStr(g, brush_text, mstat, x, y, w, h);
            }
        }

        //////////////////////////////////////////////////////////////////////
        //
        // パーツを描く
        public override void DrawPart(Graphics g, Rectangle mrect, MouseStat mstat, int itemmoveflg = 0) {
            // Every part first draws its background state, then a glyph. The timer buttons grey
            // the clock glyph and lay the seconds over its bottom-right corner in the text colour.
            this.DrawMenuBack(g, mrect, mstat, itemmoveflg);
            SolidBrush brush_text = this.SelBrushText(mstat, itemmoveflg);

            switch (this.Type) {
            case (int)ITEM_TYPE.COLPIC_SPUIT:
            break;
            case (int)ITEM_TYPE.COLPIC_TRIM_3SEC:   // 3秒後にトリミング
                DrawIconStr(g, UIStr.Timer, CEnv.UIFontMenu, mrect, CEnv.ColorGrayText);
                TextRenderer.DrawText(g, "3", CEnv.MenuFont10, mrect, brush_text.Color, TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                break;
            case (int)ITEM_TYPE.COLPIC_TRIM_5SEC:   // 5秒後にトリミング
                DrawIconStr(g, UIStr.Timer, CEnv.UIFontMenu, mrect, CEnv.ColorGrayText);
                TextRenderer.DrawText(g, "5", CEnv.MenuFont10, mrect, brush_text.Color, TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                break;
            case (int)ITEM_TYPE.COLPIC_TRIM_10SEC:   // 10秒後にトリミング
                DrawIconStr(g, UIStr.Timer, CEnv.UIFontMenu, mrect, CEnv.ColorGrayText);
                TextRenderer.DrawText(g, "10", CEnv.MenuFont10, mrect, brush_text.Color, TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                break;
            case (int)ITEM_TYPE.COLPIC_TRIM_RELOAD: // トリミングリロード
                // The reload glyph stays grey until a trim has been recorded in _RecentTrimRect.
                DrawIconStr(g, UIStr.Replay, CEnv.UIFontMenu, mrect, _RecentTrimRect == Rectangle.Empty ? CEnv.ColorGrayText : brush_text.Color);
                break;
            case (int)ITEM_TYPE.COLPIC_MOUSE_DRAW:	// マウスカーソル描画ON／OFF
                // When on, the cursor glyph uses the normal text colour; when off it is greyed and
                // a "not" glyph is laid over its bottom-right corner.
                if (CEnv.ColPicDrawmp) {
                    DrawIconStr(g, UIStr.Cursor, CEnv.UIFontMenu, mrect, brush_text.Color);
                } else {
                    TextRenderer.DrawText(g, UIStr.Cursor, CEnv.UIFontMenuM, this.MenuRect, CEnv.ColorGrayText, Util.TextFormatVHCenter);
                    TextRenderer.DrawText(g, UIStr.Not, CEnv.UIFontMenu, this.MenuRect, brush_text.Color, TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                }
                break;
            case (int)ITEM_TYPE.COLPIC_CPTOOL_SET: // カラーツール（カラーピッカー）
                DrawIconStr(g, UIStr.Palette, CEnv.UIFontMenu, mrect, brush_text.Color);
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST_RGB:   // RGB値コピー
                // Both copy buttons share the memo glyph and are told apart by the RGB or HEX
                // overlay.
                DrawIconStr(g, UIStr.Memo, CEnv.UIFontMenu, mrect, CEnv.ColorGrayText);
                TextRenderer.DrawText(g, "RGB", CEnv.MenuFont10, mrect, brush_text.Color, TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST_HEX:   // HEX値コピー
                DrawIconStr(g, UIStr.Memo, CEnv.UIFontMenu, mrect, CEnv.ColorGrayText);
                TextRenderer.DrawText(g, "HEX", CEnv.MenuFont10, mrect, brush_text.Color, TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.NoPadding);
                break;
            case (int)ITEM_TYPE.COLPIC_DRAWTOOL_CLOSE: // 閉じる
            DrawIconStr(g, UIStr.Exit, CEnv.UIFontMenu, mrect, CEnv.ColorGrayText);
                break;
            }
        }

        protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text, MouseStat mstat, int x, int y, int w, int h) {
            // The toolbar button shows the trim glyph whatever its type.
            DrawIconStr(g, UIStr.Trim, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
        }

        //////////////////////////////////////////////////////////////////////
        //
        // メニューのアイコンを描く
        //
        protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text, MouseStat mstat, int x, int y, int w, int h) {
            // Tool entries map to a glyph drawn one pixel larger on each side, history entries
            // draw a swatch of their colour, and any other type falls back to the base icon.
            String iconstr = null;
            Color col = (mstat == MouseStat.Down) ? CEnv.ColorDownBack : (mstat == MouseStat.Over) ? CEnv.ColorOverBack : CEnv.ColorBack;
            switch (this.Type) {
            case (int)ITEM_TYPE.COLPIC_DRAWTOOL:
                iconstr = UIStr.FreeHand;
                break;
            case (int)ITEM_TYPE.COLPIC_SPUIT:   // カラーツール
                iconstr = UIStr.Spuit;
                break;
            case (int)ITEM_TYPE.COLPIC_TRIM:
                iconstr = UIStr.Trim;
                break;
            case (int)ITEM_TYPE.COLPIC_RULER:   // ルーラーツール
                iconstr = UIStr.Ruler;
                break;
            case (int)ITEM_TYPE.COLPIC_LOUPE:   // ルーペ表示
                iconstr = UIStr.Loupe;
                break;
            case (int)ITEM_TYPE.COLPIC_CPTOOL_SET:   // カラーツール（カラーピッカー）
                iconstr = UIStr.Palette;
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST_CLR:   // カラーピック履歴クリア
                iconstr = UIStr.Recycle;
                break;
            case (int)ITEM_TYPE.COLPIC_CPHIST:   // カラーピック履歴の色アイテム
                // The swatch is inset one pixel and outlined in the text colour, so even a colour
                // close to the background stays visible.
                using (SolidBrush sbr = new SolidBrush((Color)this.Tag)) {
                    g.FillRectangle(sbr, x + 1, y + 1, w - 2, h - 2);
                }
                using (Pen pen = new Pen(brush_text.Color)) {
                    g.DrawRectangle(pen, x + 1, y + 1, w - 2, h - 2);
                }
                return;
            }
            if (iconstr != null) {
                TextRenderer.DrawText(g, iconstr, CEnv.UIFontMenu, new Rectangle(x - 1, y - 1, w + 2, h + 2), brush_text.Color, Util.TextFormatVHCenter);
                return;
            }
            base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
        }

        // ツールチップウインドウが閉じた
        private void TipWnd_FormClosed(object sender, FormClosedEventArgs e) {
            // Runs when a countdown tip closes. A click on the tip cancels the capture; otherwise
            // the saved parameters resume it with sec -1, which tells SetCupWnd to skip the delay
            // and keep the stored wait time.
            TipWnd tip = sender as TipWnd;
            if (tip == null) {
                return;
            }
            if (tip.MouseDownClose) {
                // クリックして閉じた
                return;
            }
            SetCupPrm prm = tip.Tag as SetCupPrm;
            if (prm == null) {
                return;
            }
            SetCupWnd(prm.Cuptype, -1, prm.Replay);
        }

        // キャプチャーウインドウを表示
		public bool SetCupWnd(int cuptype, int sec = 0, bool replay = false) {
            // Only one capture screen may exist; a second request returns true and does nothing.
            if (_ColPicScr != null) { return true; }
            try {
                if (cuptype == (int)ITEM_TYPE.COLPIC_TRIM) {
                    // sec -1 marks the resume after a countdown. For a 5-second trim, the first
                    // call stores 5 and shows the tip; the tip's timeout calls back with -1, which
                    // skips these lines and the wait, so the capture starts. A reload call with 0
                    // first takes the stored 5 and waits again.
                    if (replay && sec != -1) { sec = _RecentWaitTime; } // 前回の遅延実行時間
                    if (sec != -1) { _RecentWaitTime = sec; }           // 前回の遅延実行時間
                    if (sec != 0 && sec != -1) {
                        // ちょっと待機
                        TipWnd tip = TipWnd.ShowTipWnd("スクリーンキャプチャー遅延実行待機中…\r\n（このウインドウクリックでキャンセルできます）", sec * 1000, Util.GetIcon("shell32.dll|34", 32), null);
                        // The tip closes after sec seconds and carries the capture parameters in
                        // Tag; its FormClosed handler restarts this method.
                        tip.FormClosed += this.TipWnd_FormClosed;
                        tip.Tag = new SetCupPrm(cuptype, replay);
                        return true;
                    }
                }
                // Unions every monitor's bounds into one virtual-desktop rectangle, starting from
                // an empty one at the origin; monitors at (-1920,0,1920,1080) and (0,0,2560,1440)
                // give (-1920,0,4480,1440).
                Rectangle rc = new Rectangle(0, 0, 0, 0);
                foreach (Screen scr in Screen.AllScreens) {
                    rc = Rectangle.Union(rc, scr.Bounds);
                }
                using (Bitmap bitmap = new Bitmap(rc.Width, rc.Height, PixelFormat.Format32bppRgb)) {
                    using (Graphics g = Graphics.FromImage(bitmap)) {
                        // Copies the whole desktop into the bitmap, mapping the rectangle's
                        // top-left, which may be negative, to pixel 0,0.
                        g.CopyFromScreen(rc.X, rc.Y, 0, 0, rc.Size);
                        if (_ColPicScr == null) {
                            _ColPicScr = new ColPicScreen(this.CForm, this, cuptype);
                            _ColPicScr.FormClosed += this.ColPicScr_FormClosed;
                            _ColPicScr.SpuitEvent += ColPicScr_SpuitEvent;
                            _ColPicScr.TrimEvent += ColPicScr_TrimEvent;
                            _ColPicScr.WheelEvent += ColPicScr_WheelEvent;
                            // The screen window is moved and sized to cover the same rectangle
                            // that was captured.
                            _ColPicScr.Location = new Point(rc.X, rc.Y);
                            _ColPicScr.Size = new Size(rc.Width, rc.Height);
                            if (cuptype == (int)ITEM_TYPE.COLPIC_TRIM || cuptype == (int)ITEM_TYPE.COLPIC_DRAWTOOL) {
                                // For trim and paint the cursor image is captured separately. The
                                // position is passed by ref so the helper can adjust it, then
                                // converted to the window's client coordinates. The image is
                                // cloned because the using block disposes the original.
                                if (Cursor.Current != null) {
                                    // マウス取得
                                    int cx = Cursor.Position.X;
                                    int cy = Cursor.Position.Y;
                                    using (Bitmap curimg = Util.CaptureCursor(ref cx,ref cy)) {
                                        _ColPicScr.BmpCursor = (Bitmap)curimg.Clone();
                                        _ColPicScr.PtCursor = _ColPicScr.PointToClient(new Point(cx, cy));
                                        
                                    }
                                }
                            }
                            // トリミングリロード
                            if (cuptype == (int)ITEM_TYPE.COLPIC_TRIM && replay) {
                                // Reload restores the last rectangle and marks the trim done, so
                                // the screen opens with the previous selection already made.
                                _ColPicScr.CurDragRect = _RecentTrimRect;   // 前回のトリミング範囲
                                _ColPicScr.TrimRect = _RecentTrimRect;      // 前回のトリミング範囲
                                _ColPicScr.DoneTrim = true;                 // 範囲指定まで完了できた
                            }
                            // Cloned because the source bitmap is disposed when the using block
                            // ends.
                            _ColPicScr.BmpScrCpy = (Bitmap)bitmap.Clone();
                            _ColPicScr.Show();
                            // トリミングツール
                            if(cuptype == (int)ITEM_TYPE.COLPIC_TRIM) {
                                SetFormActive(_ColPicScr);
                            }
                        }
                    }
                }
                // スポイトツール
                if(cuptype == (int)ITEM_TYPE.COLPIC_SPUIT) {
                    // The spuit opens a loupe tied to the screen window; if a loupe is already
                    // open, it is closed instead of opening a second one.
                    if (_ColPicLpe == null) {
                        _ColPicLpe = new ColPicLoupe(this.CForm, _ColPicScr, false);
                        _ColPicLpe.FormClosed += this.ColPicLpe_FormClosed;
                        _ColPicLpe.Show();
                        SetFormActive(_ColPicLpe);
                    } else {
                        _ColPicLpe.Close();
                    }
                }
                // ペイントツール
                else if (cuptype == (int)ITEM_TYPE.COLPIC_DRAWTOOL) {
                    // Paint capture starts in pen mode through the DrawMode setter, then opens the
                    // floating paint menu over the screen.
                    DrawMode = DRAW_MODE_PEN;
                    this.OpenPToolMenu(Rectangle.Empty);
                    SetFormActive(_ColPicScr);
                }
            } catch (Exception ex) {
                // On any failure the error is logged and both windows are closed and their fields
                // cleared, so a later capture can start.
                WriteErr(this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                // おしまい
                _ColPicScr?.Close();
                _ColPicScr = null;
                _ColPicLpe?.Close();
                _ColPicLpe = null;
                return false;
            }
            return true;
        }

        // メニュー
		public void OpenPToolMenu(Rectangle trect) {
            // Does nothing without a capture screen. The paint menu is built only once per screen
            // and stored on it; later calls only reactivate the screen.
            if (_ColPicScr == null) { return; }
            if (_ColPicScr.PToolMenu == null) {
                CLaunchMenu pm = new CLaunchMenu(this.CForm);
                pm.IsMenuType = CLaunchMenu.MenuType.Ptool;
                pm.Owner = _ColPicScr;
                pm.Init();
                pm.ItemList.Add(new ColPicItem(this.CForm, (int)ITEM_TYPE.COLPIC_DRAWTOOL_TITLE, "ペイントツール"));
                pm.ItemList.Add(new DrawItem(this.CForm, this, (int)ITEM_TYPE.COLPIC_DRAWTOOL1, "ペイントツール"));
                Point lpt = Cursor.Position;
                // The menu is anchored at the cursor, or, once a trim exists, at the trim
                // rectangle's bottom-left corner converted to screen coordinates.
                if (_ColPicScr.TrimRect != Rectangle.Empty) { lpt = _ColPicScr.PointToScreen(new Point(_ColPicScr.TrimRect.Left, _ColPicScr.TrimRect.Bottom)); }
                pm.RecalcItem(null, lpt, false);
                pm.ShowMenu(_ColPicScr, lpt, _ColPicScr.RectangleToScreen(_ColPicScr.TrimRect), false, false);
                // Held open so it stays up while the user draws on the screen; ExecL and
                // ClosePToolMenu remove it.
                pm.HoldMenu(true);
                _ColPicScr.PToolMenu = pm;
            }
            SetFormActive(_ColPicScr);
        }

        // メニューを閉じる
		public void ClosePToolMenu() {
            if (_ColPicScr == null) { return; }
            // Disposes the paint menu and leaves the screen open, so a later OpenPToolMenu builds
            // a new one.
            _ColPicScr.PToolMenu?.Dispose();
            _ColPicScr.PToolMenu = null;
        }


        // ピッキングしました
        private void ColPicScr_SpuitEvent(object sender, EventArgs e) {
            // Raised when the screen picks a colour; the colour is read from the loupe, so nothing
            // happens when no loupe is open. Closing the loupe then also closes the screen through
            // ColPicLpe_FormClosed.
            if (_ColPicLpe == null) { return; }
            AddColPicList(_ColPicLpe.SpuitColor);
            _ColPicLpe.Close();
            _ColPicLpe = null;
        }

        // 現在のカラーピック履歴に追加
        public void AddColPicList(Color c) {
            // Color.Empty means nothing was picked, and it is ignored.
            if (c == Color.Empty) { return; }
            // 前に登録されたものがあればいったん削除する
            for (int i = 0; i < CEnv.ColPicList.Count; i++) {
                // An equal colour already stored is removed first, so re-picking moves it to the
                // front instead of adding a duplicate.
                if (CEnv.ColPicList[i] == c) {
                    CEnv.ColPicList.RemoveAt(i);
                    break;
                }
            }
            // 履歴に追加
            CEnv.ColPicList.Insert(0, c);
            // Caps the history at 20: with 20 stored and a new colour, the insert makes 21 and
            // index 20, the oldest, is dropped; re-picking a stored colour keeps the count the
            // same.
            if (CEnv.ColPicList.Count > 20) {
                CEnv.ColPicList.RemoveAt(20);
            }
            // クリップボードにコピー
            ColPicItem pi = new ColPicItem(this.CForm, (int)ITEM_TYPE.COLPIC_CPHIST, ToColorStr(c), c);
            // A temporary history entry is run with a left click, so the new colour is handled
            // like a click on its history entry, which copies it.
            pi.MenuExec(MouseButtons.Left, Cursor.Position);
            // カラーピックのメニューを開いているならリロードする
            this.UpdtColPicMenu();
        }

        // カラーピック履歴のメニューを更新
        private void UpdtColPicMenu() {
            // IsMenuAlive gives the open capture menus or null; each gets a rebuilt item list, is
            // laid out again and reshown at its current location, so the history change appears
            // without reopening it.
            List<CLaunchMenu> l = CLaunchMenu.IsMenuAlive(CLaunchMenu.MenuType.ColPic);
            if (l == null) { return; }
            foreach (CLaunchMenu m in l) {
                m.ItemList = this.GetMenuItemList();
                m.RecalcItem(null, m.Location, false);
                m.ShowMenu(this.CForm, m.Location, Rectangle.Empty, false, false);
                m.Invalidate();
            }
        }


        //////////////////////////////////////////////////////////////////////
        //
        // トリミングしました
        private void ColPicScr_TrimEvent(object sender, EventArgs e) {
            // Raised when a trim finishes; without a trimmed bitmap nothing happens and the screen
            // stays open.
            if (_ColPicScr == null) { return; }
            if (_ColPicScr.BmpTrim == null) { return; }
            try {
                // Stored first, so the reload button can repeat this area even if a later step
                // fails.
                _RecentTrimRect = _ColPicScr.TrimRect;
                // Hidden but not yet closed, so its trimmed bitmap and coordinates stay usable for
                // the steps below.
                _ColPicScr.Visible = false;
                // メモを作成する
                if (_ColPicScr.CreateMemo) {
                    // The memo is placed at the trim's top-left in screen coordinates and holds
                    // the trimmed image.
                    CForm.MemoAdd(_ColPicScr.PointToScreen(new Point(_ColPicScr.TrimRect.X, _ColPicScr.TrimRect.Y)), _ColPicScr.BmpTrim);
                    // Nothing after the try runs; ExecTrim closes the screen window after this
                    // event, and its FormClosed handler clears _ColPicScr.
                    return;
                }
                // クリップボードにコピー
                CForm.ClipboardSetData(_ColPicScr.BmpTrim);
                // ファイル保存
                if (_ColPicScr.SaveFile) {
                    // Named by local time as year, month and day, then hours and minutes, then
                    // seconds; two saves within one second share a name, and File.Create replaces
                    // the earlier file.
                    string fname = System.IO.Path.Combine(CEnv.CapturePath, DateTime.Now.ToString("yyyyMMdd_HHmm_ss") + ".png");
                    // Saved through a stream, so the path is opened by the framework's file I/O
                    // (which maps the folder's backslashes off Windows), not by the image library.
                    using (FileStream fs = File.Create(fname)) {
                        _ColPicScr.BmpTrim.Save(fs, ImageFormat.Png);
                    }
                    // 保存したファイルを起動する
                    if (CEnv.ColPicSoft != null && CEnv.ColPicSoft.Length > 0) {
                        // The path is quoted so a folder containing spaces reaches the configured
                        // program as one argument.
                        ProcessStart(CEnv.ColPicSoft, "\"" + fname + "\"");
                    }
                }
            } catch (Exception ex) {
                WriteErr(this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            // おしまい
            _ColPicScr?.Close();
            // Reached after saving or after an error; closing runs ColPicScr_FormClosed, which
            // also closes any loupe.
            _ColPicScr = null;
        }

        // ホイールでルーペのズーム
        private void ColPicScr_WheelEvent(object sender, EventArgs e) {
            if (_ColPicLpe == null) { return; }
            // sender carries the wheel delta as a boxed int rather than the window; a positive
            // delta zooms in one step, a negative one zooms out one step, and zero does nothing.
            if ((int)sender > 0) {
                _ColPicLpe.SetZoomSize(ColPicLoupe.Zoom + 1);
            } else if ((int)sender < 0) {
                _ColPicLpe.SetZoomSize(ColPicLoupe.Zoom - 1);
            }
        }

        // 親が閉じたので自分も閉じる
        private void ColPicScr_FormClosed(object sender, FormClosedEventArgs e) {
            // Nulling _ColPicScr before closing the loupe ends the chain: the loupe's handler then
            // finds no screen to close, so closing either window closes both exactly once.
            _ColPicScr = null;
            _ColPicLpe?.Close();
            _ColPicLpe = null;
        }

        // 子が閉じたので自分を閉じる
        private void ColPicLpe_FormClosed(object sender, FormClosedEventArgs e) {
            // The same pairing from the other side: when a loupe closes, any open capture screen
            // closes with it.
            _ColPicLpe = null;
            _ColPicScr?.Close();
            _ColPicScr = null;
        }

        // 定規ツールを表示する
        public void SetRulerWnd(Point pt) {
            // Created once; later calls only move the existing ruler.
            if (_ColPicRlr == null) {
                _ColPicRlr = new ColPicRuler(CForm, this);
                _ColPicRlr.FormClosed += ColPicRlr_FormClosed;
                _ColPicRlr.Show();
                SetFormActive(_ColPicRlr);
            }
            if (pt != Point.Empty) {
                // A vertical ruler follows pt horizontally and keeps its Y, and a horizontal one
                // follows pt vertically; Point.Empty, as ExecL passes, leaves the ruler where it
                // opened.
                if (ColPicRuler.RulerVertical) {
                    _ColPicRlr.Location = new Point(pt.X, _ColPicRlr.Location.Y);
                } else {
                    _ColPicRlr.Location = new Point(_ColPicRlr.Location.X, pt.Y);
                }
                _ColPicRlr.FitSize(false, pt);
            }
        }
        private void ColPicRlr_FormClosed(object sender, FormClosedEventArgs e) {
            _ColPicRlr = null;
        }

        // ルーペを表示する
        public void SetLoupeWnd(Point pt) {
            // Works as a toggle: the first call opens a free loupe with no capture screen behind
            // it, and the next call closes it.
            if (_ColPicLpe == null) {
                _ColPicLpe = new ColPicLoupe(this.CForm, null, true);
                _ColPicLpe.FormClosed += this.ColPicLpe_FormClosed;
                _ColPicLpe.Show();
                SetFormActive(_ColPicLpe);
            } else {
                _ColPicLpe.Close();
            }
        }



        //////////////////////////////////////////////////////////////////////////////////////
        // IfPaintCtrl の実装
        //

        // 描画モード
        public int DrawMode { get { return _DrawMode; } set { if (_DrawMode == DRAW_MODE_NONE && value != DRAW_MODE_NONE) { _ColPicScr?.SelectDrawing(null); } _DrawMode = value; } }   // 描画モード

        // 描画ツール
        public int DrawTool { get { return _DrawTool; } set { _DrawTool = value; } }

        // 直線描画ツール
        public int LineTool { get { return _LineTool; } set { _LineTool = value; } }

        // ペンの太さ
        public int PenSize { get { return _PenSize; } set { _PenSize = value; } }

        // マーカーの太さ
        public int MarkerSize { get { return _MarkerSize; } set { _MarkerSize = value; } }

        // ペンの色
        public Color PenColor { get { return _PenColor; } set { _PenColor = value; } }

        // マーカーの色
        public Color MarkerColor { get { return _MarkerColor; } set { _MarkerColor = value; } }

        // ペンの線スタイル
        public int PenLine { get { return _PenLine; } set { _PenLine = value; } }

        // マーカーの線スタイル
        public int MarkerLine { get { return _MarkerLine; } set { _MarkerLine = value; } }

        // 親ウインドウ
        public Form OwnerForm { get { return _ColPicScr; } }

        // ズームしてよい
        public bool IsZooming { get { return true; } }

        // 編集モードだ
        public bool EditMode { get { return _ColPicScr == null ? false : true; } }

        // 色が選択された
        public void ChgSelColor(int colortype, Color color) {
            // An empty colour asks the user with a colour dialog over the capture screen; if the
            // result is still empty, neither colour changes.
            if (color == Color.Empty) { color = Util.OpenColorDialog(this.OwnerForm, Color.Empty); }
            if (color != Color.Empty) {
                // The DRAWTOOL2 id sets the pen colour; every other id sets the marker colour.
                if (colortype == (int)ITEM_TYPE.COLPIC_DRAWTOOL2) {
                    this.PenColor = color;
                } else {
                    this.MarkerColor = color;
                }
            }
        }

        // 編集モード切替
        public void ChgEditMode(bool editmode) {
            // Only entering edit mode acts: it closes the menus and starts a paint capture. false
            // does nothing here.
            if (editmode) {
                this.CForm.CloseAllMenu(false, false, false);
                this.SetCupWnd((int)ITEM_TYPE.COLPIC_DRAWTOOL);
            }
        }

        // ズーム
        public void ZoomInOut(bool zoomin) {
            // These calls forward to the capture screen and do nothing when none is open.
            _ColPicScr?.ZoomInOut(zoomin);
        }

        // 描画内容をすべてクリア
        public void ClearDrawing() {
            _ColPicScr?.ClearDrawing();
        }

        // 元に戻す
        public void UndoDrawing() {
            _ColPicScr?.UndoDrawing();
        }

        // やり直す
        public void RedoDrawing() {
            _ColPicScr?.RedoDrawing();
        }

        // 元に戻すことが可能か
        public bool IsUndo() {
            // With no screen open there is nothing to undo or redo, so both checks report false.
            if (_ColPicScr == null) { return false; }
            return _ColPicScr.IsUndo();
        }

        // やり直すことが可能か
        public bool IsRedo() {
            if (_ColPicScr == null) { return false; }
            return _ColPicScr.IsRedo();
        }

        // ツールの切り替え
        public void ChgToolType(int tooltype) {
            // Forwards the tool id to the capture screen; ignored when no screen is open.
            if (_ColPicScr == null) { return; }
            _ColPicScr.ChgToolType(tooltype);
        }

    }

}
