/*
 * Builds, lays out and paints the launcher's button bar, and builds and runs the menu of open
 * top-level windows. GetBtnList flattens the configured items into a button list that starts with
 * two fixed FuncItems and the clock and ends with a type 103 item. RecalcItem gives every entry of
 * BtnList a rectangle, resizes the form and places CmdBox over the clock; Draw and the GetItem hit
 * tests then read those rectangles, so a layout pass must come first. The task menu comes from
 * EnumWindowCallBack filling _TaskList, plus windows hidden into _TrayList. ExecTaskWnd acts on a
 * chosen entry and then refreshes the open menu. The same callback runs a bulk window operation
 * when its lparam carries an operation type code, using the shared _EnumAllWnd and _DisplayId
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Linq;


namespace CLaunch2
{
    public partial class CLaunchForm : BaseForm
    {
        /// <summary>
        /// Win32 ShowWindow command values (0 hides, 5 shows), cast to int for Util.ShowWindow when
        /// windows are moved into or out of the tray.
        /// </summary>
        private enum ShowWindowFlags
        {
            SW_HIDE = 0,
            SW_SHOW = 5,
        }

        /// <summary>
        /// Paints the whole client area and then each button whose BtnRect meets clipRect, so the
        /// rectangles from RecalcItem must already be set. In skin mode each button is a slice of
        /// the skin sheet. The slice column (x) and size come from the item type, and the row (y)
        /// comes from the mouse state: 0 normal, 25 hover, 50 pressed. After that, every button
        /// also draws itself through DrawBtn.
        /// </summary>
        public void Draw(Graphics g, Rectangle clipRect, List<Item.BaseItem> itmList)
        {
            if (CEnv.SkinMode == 1)
            {
                using (SolidBrush b = new SolidBrush(_SkinSideColor))
                {
                    g.FillRectangle(b, 0, 0, ClientSize.Width, ClientSize.Height);
                }
            }
            else
            {
                g.FillRectangle(CEnv.BrBack, 0, 0, ClientSize.Width, ClientSize.Height);
            }
            // While the bar is side-hidden and its hide timer is not running, only the background
            // is painted and no buttons are drawn.
            if (_SideHide && (_TmSideHide == null || !_TmSideHide.Enabled))
            {
                return;
            }

            foreach (Item.BaseItem i in itmList)
            {
                if (!clipRect.IntersectsWith(i.BtnRect))
                {
                    continue;
                }
                // Skin mode picks a source slice for each type. For example, a type 101 item gives
                // x 0 and h 15, which becomes a 15-wide, 25-tall slice at the sheet's left edge.
                // An ordinary button on hover gives (80, 25, 25, 25).
                if (CEnv.SkinMode == 1)
                {
                    int x = 0;
                    int y = 0;
                    int h = 25;
                    int w = 25;
                    if (i.Type == 101)
                    {
                        x = 0;
                        h = 15;
                    }
                    else if (i.Type == 135)
                    {
                        x = 0;
                        y = 0;
                        h = 12;
                        w = 12;
                    }
                    else if (i.Type == 102)
                    {
                        if (CEnv.ClockDispSec == 3)
                        {
                            x = 80;
                            h = 25;
                        }
                        else
                        {
                            x = 15;
                            h = 65;
                        }
                    }
                    else if (i.Type == 103)
                    {
                        x = 105;
                        h = 20;
                    }
                    else if (i.IsSepBreak)
                    {
                        // In skin mode, separator or break items get no slice and no DrawBtn call,
                        // which matches RecalcItem not placing them in that mode.
                        continue;
                    }
                    else
                    {
                        x = 80;
                        h = 25;
                    }
                    // Type 101 never changes row, so it looks the same on hover and press.
                    if (i.Type != 101)
                    {
                        if (_MouseDownItem == i)
                        {
                            y = 50;
                        }
                        else if (_MouseOverItem == i)
                        {
                            y = 25;
                        }
                    }

                    // Nearest-neighbour sampling with a half-pixel offset keeps the scaled skin
                    // pixels sharp and aligned to the button edges.
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    Rectangle rect = i.BtnRect;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    // The non-compact skinned clock is put together off screen on a 65×25 bitmap:
                    // background slice first, then digit glyphs. Each glyph is 9 px wide from row
                    // 75 of _ImgSkinNum, with digit d at source x d*9. For 14:07 the source x
                    // values are 9, 36, 0 and 63.
                    if (i.Type == 102 && CEnv.ClockDispSec != 3 && !CEnv.SkinDrawFont)
                    {
                        Bitmap clock = new Bitmap(65, 25);
                        Graphics gn = Graphics.FromImage(clock);
                        gn.DrawImage(_ImgSkin, new Rectangle(0, 0, 65, 25), new Rectangle(15, y, 65, 25), GraphicsUnit.Pixel);
                        int h10num = DateTime.Now.Hour / 10;
                        int h01num = DateTime.Now.Hour % 10;
                        gn.DrawImage(_ImgSkinNum, new Rectangle(11, 6, 9, 13), new Rectangle(h10num * 9, 75, 9, 13), GraphicsUnit.Pixel);
                        gn.DrawImage(_ImgSkinNum, new Rectangle(21, 6, 9, 13), new Rectangle(h01num * 9, 75, 9, 13), GraphicsUnit.Pixel);
                        // The 4-px separator glyph at source x 90 is drawn only on even seconds,
                        // so it blinks once per second as the bar is repainted.
                        if (DateTime.Now.Second % 2 == 0)
                        {
                            gn.DrawImage(_ImgSkinNum, new Rectangle(31, 6, 4, 13), new Rectangle(90, 75, 4, 13), GraphicsUnit.Pixel);
                        }
                        int m10num = DateTime.Now.Minute / 10;
                        int m01num = DateTime.Now.Minute % 10;
                        gn.DrawImage(_ImgSkinNum, new Rectangle(35, 6, 9, 13), new Rectangle(m10num * 9, 75, 9, 13), GraphicsUnit.Pixel);
                        gn.DrawImage(_ImgSkinNum, new Rectangle(45, 6, 9, 13), new Rectangle(m01num * 9, 75, 9, 13), GraphicsUnit.Pixel);

                        // The finished bitmap is turned a quarter turn so that its 25×65 shape
                        // fills the transposed rectangle RecalcItem makes in vertical mode.
                        if (CEnv.Vertical)
                        {
                            clock.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            g.DrawImage(clock, rect, new Rectangle(0, 0, 25, 65), GraphicsUnit.Pixel);
                        }
                        else
                        {
                            g.DrawImage(clock, rect, new Rectangle(0, 0, 65, 25), GraphicsUnit.Pixel);
                        }
                        clock.Dispose();
                        gn.Dispose();
                        continue;
                    }
                    else
                    {
                        // Vertical mode reads from a copy of the sheet rotated a quarter turn. A
                        // slice at row y of height w then begins at column 90 - (y + w). For a
                        // hovered ordinary button that gives source (40, 80, 25, 25).
                        if (CEnv.Vertical)
                        {
                            g.DrawImage(_ImgSkinR90, rect, new Rectangle(90 - (y + w), x, w, h), GraphicsUnit.Pixel);
                        }
                        else
                        {
                            // In this call h is passed as the slice width and w as the height, so
                            // a type 101 slice is 15 wide and 25 tall.
                            g.DrawImage(_ImgSkin, rect, new Rectangle(x, y, h, w), GraphicsUnit.Pixel);
                        }
                    }
                }
                if (_MouseDownItem == i)
                {
                    i.DrawBtn(g, Util.MouseStat.Down);
                }
                else if (_MouseOverItem == i)
                {
                    i.DrawBtn(g, Util.MouseStat.Over);
                }
                else
                {
                    i.DrawBtn(g, Util.MouseStat.None);
                }
            }
            // The outer one-pixel border is drawn only in non-skin mode and when ThemaColor is not
            // 4. Its width and height are reduced by 1 so the right and bottom lines stay inside
            // the client area.
            if (CEnv.SkinMode == 0 && CEnv.ThemaColor != 4)
            {
                g.DrawRectangle(CEnv.PenBorder, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        /// <summary>
        /// ショートカットキーが割り当てられているボタンのキー情報を格納
        /// </summary>
        /// <param name="itmlist">Item.BaseItem のリスト</param>
        private List<Item.BaseItem> GetHkeyList(List<Item.BaseItem> itmlist)
        {
            // The search is depth first: a parent is added before any of its descendants. A null
            // or empty child list returns an empty list, which ends the recursion.
            List<Item.BaseItem> hklist = new List<Item.BaseItem>();
            if (itmlist == null || itmlist.Count == 0)
            {
                return hklist;
            }
            foreach (CLaunch2.Item.BaseItem i in itmlist)
            {
                if (i.HkKey != 0)
                {
                    hklist.Add(i);
                }
                List<Item.BaseItem> hklist_sub = GetHkeyList(i.ItemList);
                if (hklist_sub != null && hklist_sub.Count != 0)
                {
                    hklist.AddRange(hklist_sub);
                }
            }
            return hklist;
        }
        /// <summary>
        /// Returns the bar's items in display order. Flagged items from CEnv.ItemList come first in
        /// depth-first order. Then FuncItems 101 and 135 and the clock are inserted at indexes 0, 1
        /// and 2, so they always lead. When blfunc is set, the enabled function buttons are
        /// appended, and a type 103 item always comes last. RecalcItem places type 103 at the right
        /// edge of everything before it.
        /// </summary>
        private List<Item.BaseItem> GetBtnList(bool blfunc)
        {
            List<Item.BaseItem> blist = new List<Item.BaseItem>();
            GetBtnLis_SubItemt(blist, CEnv.ItemList);
            Item.FuncItem fi;
            int n = 0;
            fi = new Item.FuncItem(this, 101, "", "", "", "");
            fi.Btn = true; // ボタンの状態
            blist.Insert(n++, fi);
            fi = new Item.FuncItem(this, 135, "", "", "", "");
            fi.Btn = true; // ボタンの状態
            blist.Insert(n++, fi);

            // The one clock item is kept across rebuilds. Only its icon is cleared, because the
            // clock draws time text instead of an icon.
            if (_ClockBtn == null)
            {
                _ClockBtn = new Item.ClockItem(this);
            }
            _ClockBtn.BtnIcon = null;
            blist.Insert(n++, _ClockBtn);

            if (blfunc)
            {
                // Each function button is added only when its feature and its button option are
                // both on. Buttons kept in fields are also skipped while that field is null. The
                // calendar, clipboard and task list entries are new FuncItems on every call.
                if (CEnv.UseMailChk && CEnv.BtnMailChk && _MailChkBtn != null)
                {
                    blist.Add(_MailChkBtn);
                }
                if (CEnv.UseVolCtrl && CEnv.BtnVolCtrl && _VolCtrlBtn != null)
                {
                    blist.Add(_VolCtrlBtn);
                }
                if (CEnv.UseMemo && CEnv.BtnMemo && _MemoBtn != null)
                {
                    blist.Add(_MemoBtn);
                }
                if (CEnv.UseAlarm && CEnv.BtnAlarm && _AlarmBtn != null)
                {
                    blist.Add(_AlarmBtn);
                }
                if (CEnv.UseCalendar && CEnv.BtnCalendar && _Calendar != null)
                {
                    fi = new Item.FuncItem(this, 109, "カレンダー", "", "", "");
                    fi.Btn = true;
                    blist.Add(fi);
                }
                if (CEnv.UseClipChk && CEnv.BtnClipChk)
                {
                    fi = new Item.FuncItem(this, 110, "クリップボード監視", "", "", "");
                    fi.Btn = true;
                    blist.Add(fi);
                }
                if (CEnv.UseTaskList && CEnv.BtnTaskList)
                {
                    fi = new Item.FuncItem(this, 111, "タスクリスト", "", "", "");
                    fi.Btn = true;
                    blist.Add(fi);
                }
                if (CEnv.UseResMon && CEnv.BtnResMon && _ResmonBtn != null)
                {
                    blist.Add(_ResmonBtn);
                }
                if (CEnv.UseColPic && CEnv.BtnColPic && _ColPicBtn != null)
                {
                    blist.Add(_ColPicBtn);
                }
            }

            fi = new Item.FuncItem(this, 103, "", "", "", "");
            fi.Btn = true;
            blist.Add(fi);

            return blist;
        }
        /// <summary>
        /// Adds every item whose Btn is set and loads its icon at the DPI-scaled button icon size.
        /// Child lists are walked recursively, parent first. An item whose Path equals the shell
        /// string is also kept in _GomibakoBtn; if several match, the last one found wins.
        /// </summary>
        private void GetBtnLis_SubItemt(List<Item.BaseItem> btnlist, List<Item.BaseItem> itmlist)
        {
            foreach (CLaunch2.Item.BaseItem i in itmlist)
            {
                if (i.Btn)
                {
                    i.BtnIcon = i.GetIcon(Util.ToDpiInt(CEnv.BtnIconSize));
                    btnlist.Add(i);
                    if (i.Path == "::{645FF040-5081-101B-9F08-00AA002F954E}")
                    {
                        _GomibakoBtn = i;
                    }
                }
                if (i.ItemList != null && i.ItemList.Count > 0)
                {
                    GetBtnLis_SubItemt(btnlist, i.ItemList);
                }
            }
        }
        /// <summary>
        /// Lays out BtnList in horizontal coordinates, then transposes everything if the bar is
        /// vertical. x and y form the cursor. sz and szy are the far right and bottom edges,
        /// starting from one button cell. breakcnt counts ordinary buttons in the current row, and
        /// _BtnRow counts rows. An empty list leaves every rectangle and the form size unchanged.
        /// </summary>
        public void RecalcItem()
        {
            if (BtnList.Count == 0)
            {
                return;
            }

            int x = 0;
            int y = 0;
            // One button cell is the icon plus a margin on each side. Outside skin mode, vertical
            // layout adds one more margin in this dimension, and that dimension becomes the bar's
            // thickness after the transpose.
            int maxx = Util.ToDpiInt(CEnv.BtnIconSize) + _Margin * 2;
            int maxy;
            if (CEnv.SkinMode == 1)
            {
                maxy = Util.ToDpiInt(CEnv.BtnIconSize) + _Margin * 2;
            }
            else
            {
                maxy = Util.ToDpiInt(CEnv.BtnIconSize) + _Margin * (CEnv.Vertical ? 3 : 2);
            }
            int sz = maxx;
            int szy = maxy;
            int breakcnt = 0;
            int currentX = 0;

            Item.BaseItem cachebtn = null;
            Item.BaseItem cachebtndate = null;
            _BtnRow = 0;

            foreach (CLaunch2.Item.BaseItem i in BtnList)
            {
                if (!i.Btn)
                {
                    continue;
                }
                // Type 101 sits at the cursor and is 0.6 of a cell wide, so a 24-px cell gives 14.
                // Its height is stretched below to reach the bottom of every later button, so it
                // spans all wrapped rows.
                if (i.Type == 101)
                {
                    if (CEnv.SkinMode == 1)
                    {
                        i.BtnRect = new Rectangle(x, y, ToSkinModeSize(15), ToSkinModeSize(25));
                    }
                    else
                    {
                        i.BtnRect = new Rectangle(x, y, (int)(maxx * 0.6), maxy);
                    }
                    cachebtn = i;
                }
                else if (i.Type == 135)
                {
                    if (CEnv.SkinMode == 1)
                    {
                        i.BtnRect = new Rectangle(0, 0, ToSkinModeSize(12), ToSkinModeSize(12));
                    }
                    else
                    {
                        i.BtnRect = new Rectangle(0, 0, (int)(maxx * 0.5), (int)(maxx * 0.5));
                    }
                    continue;
                }
                else if (i.Type == 103)
                {
                    // Type 103 is placed at the current right extent sz and as tall as szy. This
                    // only covers the whole bar because GetBtnList puts it last. In skin mode it
                    // overlaps its neighbour by one scaled pixel.
                    if (CEnv.SkinMode == 1)
                    {
                        i.BtnRect = new Rectangle(sz - ToSkinModeSize(1), 0, ToSkinModeSize(20), ToSkinModeSize(25));
                    }
                    else
                    {
                        i.BtnRect = new Rectangle(sz, 0, (int)(maxx * 0.6), szy);
                    }
                }
                else if (i.Type == 102)
                {
                    if (CEnv.SkinMode == 1)
                    {
                        if (CEnv.ClockDispSec == 3)
                        {
                            i.BtnRect = new Rectangle(x, y, ToSkinModeSize(25), ToSkinModeSize(25));
                        }
                        else
                        {
                            i.BtnRect = new Rectangle(x, y, ToSkinModeSize(65), ToSkinModeSize(25));
                        }
                    }
                    else
                    {
                        Graphics g = null;
                        Size sz1;
                        bool ftdisp = false;
                        // ftdisp is set when a row break is set and the list, minus three entries,
                        // has more items than one row holds. For example, 10 items with a break of
                        // 5 gives 10-3-5 = 2. The clock is then made wide enough for the
                        // "99/99(99)" sample as well.
                        if (CEnv.BtnIconBreak != 0 && (BtnList.Count - 3 - CEnv.BtnIconBreak) >= 1)
                        {
                            ftdisp = true;
                        }
                        switch (CEnv.ClockDispSec)
                        {
                            case 0://時インジケーター
                            case 1://"時:分.秒"表示
                            default:
                                // The width is measured from sample digit strings in the clock
                                // font rather than the live time, so the button does not resize as
                                // digits change. In vertical mode the measured length becomes
                                // twice (or, for the longer format, three times) the text height,
                                // and the transpose turns this into the clock's length along the
                                // bar.
                                g = CreateGraphics();
                                sz1 = TextRenderer.MeasureText(g, "99:99", CEnv.ClockFont, new Size(Int32.MaxValue, Int32.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                                if (CEnv.Vertical)
                                {
                                    sz1.Width = sz1.Height * 2;
                                }
                                if (CEnv.ClockDispSec == 1)
                                {
                                    Size sz2 = TextRenderer.MeasureText(g, ".99", CEnv.ClockSecFont, new Size(Int32.MaxValue, Int32.MaxValue), Util.TextFormatVHCenter);
                                    if (CEnv.Vertical)
                                    {
                                        sz1.Width += sz2.Height;
                                    }
                                    else
                                    {
                                        sz1.Width += sz2.Width;
                                    }
                                }
                                if (ftdisp && !CEnv.Vertical)
                                {
                                    Size sz3 = TextRenderer.MeasureText(g, "99/99(99)", CEnv.ClockFont, new Size(Int32.MaxValue, Int32.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                                    sz1.Width = Math.Max(sz3.Width, sz1.Width);
                                }
                                // The clock is never narrower than one ordinary cell, and it gets
                                // a margin on each side of the text.
                                i.BtnRect = new Rectangle(x, y, Math.Max(sz1.Width + _Margin * 2, maxx), maxy);
                                break;
                            case 2://"時:分.秒ミリ秒"表示
                                g = CreateGraphics();
                                sz1 = TextRenderer.MeasureText(g, "99:99.99", CEnv.ClockFont, new Size(Int32.MaxValue, Int32.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                                if (CEnv.Vertical)
                                {
                                    sz1.Width = sz1.Height * 3;
                                }
                                if (ftdisp && !CEnv.Vertical)
                                {
                                    sz1.Width = Math.Max(TextRenderer.MeasureText(g,
                                                  "99/99(99)", CEnv.ClockFont, new Size(Int32.MaxValue, Int32.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter).Width,
                                        sz1.Width);
                                }
                                i.BtnRect = new Rectangle(x, y, Math.Max(sz1.Width + _Margin * 2, maxx), maxy);
                                break;
                            case 3://曜日スタイル別
                                if (CEnv.SkinMode == 1)
                                {
                                    i.BtnRect = new Rectangle(x, y, ToSkinModeSize(25), ToSkinModeSize(25));
                                }
                                else
                                {
                                    i.BtnRect = new Rectangle(x, y, maxx, maxy);
                                }
                                break;
                        }
                        // Case 3 measures nothing and leaves g null, which is why the disposal is
                        // null-conditional.
                        g?.Dispose();
                    }
                    // Rows after a wrap restart at the clock's right edge. That keeps the leading
                    // items and the clock as a block on the left, and the clock's height is
                    // stretched like type 101.
                    currentX = i.BtnRect.Right;
                    cachebtndate = i;
                }
                else if (i.IsSepBreak)
                {
                    // In skin mode, separators and breaks get no rectangle and take no space.
                    // Otherwise they take a quarter cell. They never count toward breakcnt, so
                    // they don't trigger wrapping.
                    if (CEnv.SkinMode == 1)
                    {
                        continue;
                    }
                    i.BtnRect = new Rectangle(x, y, (int)(maxx * 0.25), maxy);
                }
                else
                {
                    if (breakcnt == 0)
                    {
                        _BtnRow++;
                    }
                    if (CEnv.SkinMode == 1)
                    {
                        i.BtnRect = new Rectangle(x, y, ToSkinModeSize(25), ToSkinModeSize(25));
                    }
                    else
                    {
                        i.BtnRect = new Rectangle(x, y, maxx, maxy);
                    }
                    breakcnt++;
                }
                // BtnRect is changed in place on the item. This works because BtnRect is a field:
                // a struct returned by a property could not have members assigned. As a result,
                // the two cached items grow taller each time a lower button is placed.
                sz = Math.Max(sz, i.BtnRect.X + i.BtnRect.Width);
                szy = Math.Max(szy, i.BtnRect.Y + i.BtnRect.Height);
                if (cachebtn != null)
                {
                    cachebtn.BtnRect.Height = i.BtnRect.Bottom;
                }
                if (cachebtndate != null)
                {
                    cachebtndate.BtnRect.Height = i.BtnRect.Bottom;
                }

                x += i.BtnRect.Width;
                // Skinned buttons overlap their neighbour by one scaled pixel so adjacent borders
                // share a line. Type 101 is the exception and advances by its full width.
                if (CEnv.SkinMode == 1 &&
                    i.Type != 101)
                {
                    x -= ToSkinModeSize(1);
                }

                // With a break of 3, icon 16, margin 4 and a 60-px clock, the layout goes as
                // follows. Type 101 is at (0,0,14,24) and the clock at (14,0,60,24). Buttons sit
                // at x 74, 98 and 122, then the cursor drops to (74,24). Type 101 and the clock
                // end up 48 tall.
                if (CEnv.BtnIconBreak != 0 && breakcnt >= CEnv.BtnIconBreak)
                {
                    x = currentX;
                    y = i.BtnRect.Bottom;
                    breakcnt = 0;
                }
            }

            // Vertical mode mirrors every rectangle across the diagonal by swapping X with Y and
            // width with height. Type 135 instead moves to the right edge of the final bar width
            // szy, so it stays in the top corner. The form size is swapped to match.
            if (CEnv.Vertical)
            {
                foreach (CLaunch2.Item.BaseItem bi in BtnList)
                {
                    Rectangle rec = bi.BtnRect;
                    if (bi.Type == 135)
                    {
                        bi.BtnRect.X = szy - rec.Height;
                        bi.BtnRect.Y = rec.X;
                        bi.BtnRect.Width = rec.Height;
                        bi.BtnRect.Height = rec.Width;
                    }
                    else
                    {
                        bi.BtnRect.X = rec.Y;
                        bi.BtnRect.Y = rec.X;
                        bi.BtnRect.Width = rec.Height;
                        bi.BtnRect.Height = rec.Width;
                    }
                }
                Size = new Size(szy, sz);
            }
            else
            {
                Size = new Size(sz, szy);
            }
            // The command box is laid over the clock, inset 2 px on both sides and centred
            // vertically. For a 48-tall clock and a 20-tall box, its top is 14 px below the
            // clock's top.
            CmdBox.Location = new Point(_ClockBtn.BtnRect.Left + 2, _ClockBtn.BtnRect.Top + (_ClockBtn.BtnRect.Height - CmdBox.Height) / 2);
            CmdBox.Width = _ClockBtn.BtnRect.Width - 4;
        }
        /// <summary>
        /// Converts a skin pixel size to screen pixels through the button icon scale and the DPI
        /// scale, cutting off any fraction. For instance, 25 at factors 1.5 and 1.25 gives 46.
        /// </summary>
        public int ToSkinModeSize(int sz)
        {
            return (int)(sz * CEnv.BTNICON_SCALE * Util.DPI_SCALE);
        }
        /// <summary>
        /// Returns the first shown button of the given type in list order, or null if there is
        /// none.
        /// </summary>
        public Item.BaseItem GetItem(int type)
        {
            foreach (CLaunch2.Item.BaseItem i in BtnList)
            {
                if (i.Btn && i.Type == type)
                {
                    return i;
                }
            }
            return null;
        }
        public Item.BaseItem GetItem(Point pt)
        {
            return GetItem(pt.X, pt.Y);
        }
        public Item.BaseItem GetItem(int x, int y)
        {
            // The search runs from the end of the list so that later, overlaid items win hit
            // tests. The generic Reverse call picks the LINQ copy, because List<T>.Reverse() is
            // void and would reverse BtnList in place.
            foreach (CLaunch2.Item.BaseItem i in BtnList.Reverse<Item.BaseItem>())
            {
                if (i.Btn && i.BtnRect.Contains(x, y))
                {
                    return i;
                }
            }
            return null;
        }
        private Item.BaseItem GetNextItem(Item.BaseItem itm)
        {
            return GetNextItem(itm, 1);
        }
        /// <summary>
        /// Moves add places through BtnList and wraps past either end to the opposite end rather
        /// than by the remainder. With 10 items, index 8 plus 3 lands on 0, and index 0 minus 1
        /// lands on 9. A null start goes straight to index 2, whatever add is. Entries marked
        /// IsTtlNotSel or IsSepBreak are skipped by stepping again in the same direction.
        /// </summary>
        private Item.BaseItem GetNextItem(Item.BaseItem itm, int add)
        {
            Item.BaseItem itm1 = null;
            if (itm == null)
            {
                // 時計以降
                itm1 = BtnList[2];
            }
            else
            {
                int indx = BtnList.IndexOf(itm) + add;
                if (indx < 0)
                {
                    indx = BtnList.Count - 1;
                }
                else if (indx >= BtnList.Count)
                {
                    indx = 0;
                }
                itm1 = BtnList[indx];
            }
            if (itm1.IsTtlNotSel || itm1.IsSepBreak)
            {
                return GetNextItem(itm1, add);
            }
            return itm1;
        }

        /// <summary>
        /// Shows DlgItem for tgtitm. OK copies the dialog values back into the item and, in insert
        /// mode, appends it to tgtitmlist. Abort removes it from that list and from CEnv. After
        /// either result the item list is saved to XML, the changed flag is cleared and the buttons
        /// are rebuilt. Cancel or any other result changes nothing. Every path returns false.
        /// </summary>
        public Boolean DlgEditItem(Item.BaseItem tgtitm, List<Item.BaseItem> tgtitmlist, Boolean insert_mode = false)
        {
            if (tgtitmlist == null)
            {
                return false;
            }
            DlgItem dlg = new DlgItem(true);
            dlg.SetEnv(tgtitm);
            DialogResult r = dlg.ShowDialog(this);

            if (r == DialogResult.OK || r == DialogResult.Abort)
            {
                if (r == DialogResult.OK)
                {
                    dlg.GetEnv(tgtitm);
                    if (insert_mode)
                        tgtitmlist.Add(tgtitm);
                }
                else if (r == DialogResult.Abort)
                {
                    CEnv.RemoveItm(tgtitm, tgtitmlist);
                    CEnv.RemoveItm(tgtitm);
                }
                CEnv.WriteXml_ItemList();
                ItemListChanged = false;
                InitBtnList(true);
            }
            return false;
        }

        public Boolean ExecTaskWnd(Item.FuncItem fi)
        {
            if (fi == null)
            {
                return false;
            }
            Item.FuncItem fi2;

            // For these types, the item whose window is acted on is held in fi.Tag, and fi.Type
            // alone picks the action. For the other types, fi is itself the target, and its Tag
            // holds the window handle.
            if (fi.Type == 452 || fi.Type == 453 || fi.Type == 454 ||
                fi.Type == 455 || fi.Type == 456 || fi.Type == 457)
            {
                fi2 = fi.Tag as Item.FuncItem;
            }
            else
            {
                fi2 = fi;
            }
            if (fi2 == null) return false;

            if (!fi2.IsEnable) return false; // 無効なら戻る
            // Before windows are moved, the owning popup menu is stamped with the current tick
            // count under _SkipDeactivateEventTickCount.
            if (fi2.PMenu != null)
            {
                fi2.PMenu._SkipDeactivateEventTickCount = Environment.TickCount;
            }
            Boolean reset = false;
            switch (fi.Type)
            {
                case 450:
                case 451:
                    Util.SetWindowPos((IntPtr)fi2.Tag, 5);
                    break;
                case 452:
                    Util.SetWindowPos((IntPtr)fi2.Tag, 6);
                    break;
                case 453:
                    Util.SetWindowPos((IntPtr)fi2.Tag, 1);
                    break;
                case 454:
                    Util.SetWindowPos((IntPtr)fi2.Tag, 3);
                    break;
                case 455:
                    Util.SetWindowPos((IntPtr)fi2.Tag, 0);
                    // After this action the entry is turned off, so later actions on it stop at
                    // the IsEnable check above.
                    fi2.IsEnable = false;
                    break; //最下位へ。他のウインドウをクリックすれば最下位に落ちる
                case 456:
                    TaskTrayIn(fi2);
                    reset = true;
                    break;
                case 457:
                case 458:
                    TaskTrayOut(fi2 as Item.TaskTrayItem);
                    reset = true;
                    break;

                #region OS11 ウィンドウ操作
                // 角丸
                case 460:
                // 角丸（小）
                case 461:
                // 角四角
                case 462:
                // 全ウインドウ デスクトップ内に表示
                case 465:
                // ディスプレイN内に表示
                case 466:
                    // These operations cover all windows. fi.Type is passed as lparam so
                    // EnumWindowCallBack performs the operation on each window instead of listing
                    // it. Prm gives the 1-based display number used by 466. They return early, so
                    // the open menu is not refreshed.
                    _EnumAllWnd = false;
                    _DisplayId = Util.ToInt(fi2.Prm);
                    Util.EnumWindows(EnumWindowCallBack, (IntPtr)fi.Type);
                    return false;
                case 463:
                // デスクトップに再配置
                case 464:
                    {
                        Util.InnerDesktop((IntPtr)fi2.Tag, true, Util.ToInt(fi2.Prm));
                        return false;
                    }
                #endregion
                default:
                    return false;
            }
            // Only single-window actions reach this point. Tray moves set reset so the menu's item
            // list is rebuilt, because the window is now in a different group.
            UpdateTaskWnd(fi.PMenu, reset);
            return false;
        }
        /// <summary>
        /// Returns false and does nothing when there is no menu or it is hidden. Otherwise it
        /// optionally rebuilds the items by enumerating windows again, repaints and recalculates
        /// the layout. The layout is anchored to the type 111 button at the menu's current
        /// location.
        /// </summary>
        public Boolean UpdateTaskWnd(CLaunchMenu tmenu, Boolean reset)
        {
            if (tmenu == null)
            {
                return false;
            }
            if (!tmenu.Visible)
            {
                return false;
            }
            if (reset)
            {
                tmenu.ItemList = GetTaskMenuItemList();
            }
            tmenu.Invalidate(false);
            tmenu.RecalcItem(GetItem(111), tmenu.Location, false);
            return true;
        }
        /// <summary>
        /// ウインドウを外しトレイに格納する
        /// </summary>
        public void TaskTrayIn(Item.FuncItem fi)
        {
            if (fi == null)
            {
                return;
            }
            // The window is hidden, not closed. Its handle stays in the TaskTrayItem, and
            // _TrayList is created on first use.
            Item.TaskTrayItem ti = new Item.TaskTrayItem(fi);
            Util.ShowWindow((IntPtr)fi.Tag, (int)ShowWindowFlags.SW_HIDE);
            if (_TrayList == null)
            {
                _TrayList = new List<Item.BaseItem>();
            }
            _TrayList.Add(ti);
        }
        public void TaskTrayIn(IntPtr hwnd)
        {
            string title = Util.GetWindowTitle(hwnd);
            // The "&1" prefix gives the entry the same mnemonic form as a listed task.
            Item.FuncItem fi = new Item.FuncItem(this, 450, "&1 " + title, "", "", "");
            fi.Path = Util.GetPathFromHwnd(hwnd);
            fi.Tag = hwnd;
            TaskTrayIn(fi);
        }
        /// <summary>
        /// トレイからウインドウを元に戻す
        /// </summary>
        public void TaskTrayOut(Item.TaskTrayItem ti)
        {
            if (ti == null)
            {
                return;
            }
            // The window is shown again only if it still exists and is hidden. Either way, the
            // tray icon and list entry are removed.
            if (Util.IsWindow((IntPtr)ti.Tag) != 0 &&
                !Util.IsWindowVisible((IntPtr)ti.Tag))
            {
                Util.ShowWindow((IntPtr)ti.Tag, (int)ShowWindowFlags.SW_SHOW);
            }
            ti.RemoveTrayIcon();
            _TrayList.Remove(ti);
        }
        /// <summary>
        /// トレイから全てのウインドウを元に戻す
        /// </summary>
        public void TaskTrayOutAll()
        {
            // Every window still present and hidden is shown again, then the list is emptied.
            if (_TrayList == null)
                return;
            foreach (Item.FuncItem fi in _TrayList)
            {
                if (Util.IsWindow((IntPtr)fi.Tag) != 0 &&
                    !Util.IsWindowVisible((IntPtr)fi.Tag))
                {
                    Util.ShowWindow((IntPtr)fi.Tag, (int)ShowWindowFlags.SW_SHOW);
                }
            }
            _TrayList.Clear();
        }
        public void OpenTaskMenu(Point pt, Rectangle rcBody)
        {
            OpenLMenu(pt, rcBody, GetTaskMenuItemList(), GetItem(111), CLaunchMenu.MenuType.Task);
        }
        /// <summary>
        /// Builds the task menu in this order: a type 54 header, visible windows, tray-hidden
        /// windows, a separator, the whole-window operations and a Task Manager entry. Windows 11
        /// gets the operations as a submenu with extra corner-style entries. Other versions list
        /// them flat. Per-display entries appear only with more than one screen, and each carries
        /// its 1-based display number as Prm.
        /// </summary>
        private List<Item.BaseItem> GetTaskMenuItemList()
        {
            List<Item.BaseItem> li = new List<Item.BaseItem>();
            li.Add(new Item.FuncItem(this, 54, "タスクリスト", "", "", ""));
            li.AddRange(EnumTaskList());
            if (_TrayList != null && _TrayList.Count > 0)
            {
                Boolean blsp = false; // セパレータ
                // Walking backwards lets entries be removed during the loop. An entry is dropped
                // when its window no longer exists or has become visible again. The remaining ones
                // are listed newest first.
                for (int i = _TrayList.Count - 1; i >= 0; i--)
                {
                    Item.FuncItem fi = _TrayList[i] as Item.FuncItem;

                    if (Util.IsWindow((IntPtr)fi.Tag) == 0 || Util.IsWindowVisible((IntPtr)fi.Tag))
                    {
                        _TrayList.RemoveAt(i);
                        continue;
                    }
                    // Exactly one separator goes before the tray group, and only when at least one
                    // listed task sits above it beyond the header.
                    if (li.Count > 1 && !blsp)
                    {
                        li.Add(new Item.FuncItem(this, 10, "───（区切り）───", "", "", ""));
                    }
                    li.Add(fi);
                    blsp = true; // セパレータ
                }
            }
            // li.Count > 1 means something besides the header is present.
            if (li.Count > 1) li.Add(new Item.FuncItem(this, 10, "───（区切り）───", "", "", ""));

            #region OS11 ウィンドウ操作
            if (Util.OS_VER == 11)
            {
                Item.FuncItem fiw = new Item.FuncItem(this, 53, "全ウインドウ操作", "", "", "");
                fiw.ItemList = new List<Item.BaseItem>();
                fiw.ItemList.Add(new Item.FuncItem(this, 462, "角四角（&S）", "", "", ""));
                fiw.ItemList.Add(new Item.FuncItem(this, 461, "角丸(小)（&M）", "", "", ""));
                fiw.ItemList.Add(new Item.FuncItem(this, 460, "角丸（&R）", "", "", ""));
                fiw.ItemList.Add(new Item.FuncItem(this, 10, "───（区切り）───", "", "", ""));
                fiw.ItemList.Add(new Item.FuncItem(this, 465, "デスクトップ内に表示（&D）", "", "", ""));
                if (Screen.AllScreens.Length > 1)
                {
                    for (int i = 0; i < Screen.AllScreens.Length; i++)
                    {
                        fiw.ItemList.Add(new Item.FuncItem(this, 466, "ディスプレイ &" + (i + 1) + " 内に表示", "", "", (i + 1) + ""));
                    }
                }
                li.Add(fiw);
            }
            else
            {
                li.Add(new Item.FuncItem(this, 465, "全ウインドウ デスクトップ内に表示", "", "", ""));
                if (Screen.AllScreens.Length > 1)
                {
                    for (int i = 0; i < Screen.AllScreens.Length; i++)
                    {
                        li.Add(new Item.FuncItem(this, 466, "全ウインドウ ディスプレイ &" + (i + 1) + " 内に表示", "", "", (i + 1) + ""));
                    }
                }
            }
            #endregion

            li.Add(new Item.FuncItem(this, 6, "タスクマネージャー", "%windir%\\system32\\taskmgr.exe", "", ""));
            return li;
        }
        /// <summary>
        /// Refills and returns the shared _TaskList. Each call clears what the previous call
        /// returned, so callers must copy the entries out, as AddRange does. A zero lparam puts the
        /// callback in listing mode.
        /// </summary>
        private List<Item.BaseItem> EnumTaskList(Boolean all_wnd = false)
        {
            if (_TaskList == null)
            {
                _TaskList = new List<Item.BaseItem>();
            }
            else
            {
                _TaskList.Clear();
            }
            _EnumAllWnd = all_wnd;
            Util.EnumWindows(EnumWindowCallBack, IntPtr.Zero);
            return _TaskList;
        }
        /// <summary>
        /// Called once for each top-level window. It always returns true, so enumeration never
        /// stops early. Windows that are invalid, invisible or excluded by style bits are skipped.
        /// Unless _EnumAllWnd is set, untitled windows, windows whose class name starts with
        /// "Progman" and tool windows are skipped as well. -16 is the Win32 GWL_STYLE index.
        /// </summary>
        private bool EnumWindowCallBack(IntPtr hWnd, IntPtr lparam)
        {
            if (Util.IsWindow(hWnd) == 0)
            {
                return true;
            }
            if (!Util.IsWindowVisible(hWnd))
            {
                return true;
            }
            uint wlng = Util.GetWindowLong(hWnd, -16);
            uint wlng2 = Util.GetWindowLong(hWnd, Util.GWL_EXSTYLE);

            if (!_EnumAllWnd)
            {
                if (Util.GetWindowTextLength(hWnd) == 0)
                {
                    return true;
                }
                if (Util.GetWindowClassName(hWnd).IndexOf("Progman") == 0)
                {
                    return true;
                }
                if ((wlng2 & Util.WS_EX_TOOLWINDOW) != 0)
                {
                    return true;
                }
            }
            if ((wlng2 & 0x200000u) != 0 && (wlng & 0x80000000u) != 0)
            {
                return true;
            }

            #region OS11 ウィンドウ操作
            // 角丸
            if ((int)lparam == 460 ||
            // 角丸（小）
                (int)lparam == 461 ||
            // 角四角
                (int)lparam == 462)
            {
                Util.SetRoundWindow(hWnd, (int)lparam == 462 ? false : true, (int)lparam == 461 ? true : false);
                return true;
            }
            else
            // 全ウインドウ デスクトップ内に表示
            if ((int)lparam == 465 ||
            // ディスプレイN内に表示
                (int)lparam == 466)
            {
                Util.InnerDesktop(hWnd, true, _DisplayId);
                return true;
            }
            #endregion

            // The mnemonic comes from how many entries are already listed: '1' through '9', then
            // 'A', 'B' and so on. Nine earlier entries give 'A', and ten give 'B'.
            string title = Util.GetWindowTitle(hWnd);
            char ch = '1';
            for (int i = 0; i < _TaskList.Count; i++)
            {
                if (ch == '9')
                {
                    ch = 'A';
                }
                else
                {
                    ch++;
                }
            }
            Item.FuncItem fi = new Item.FuncItem(this, 450, "&" + ch + " " + title, "", "", "");
            fi.Path = Util.GetPathFromHwnd(hWnd);
            fi.Tag = hWnd;
            // A window whose executable path could not be found is marked type 451 instead of 450.
            // ExecTaskWnd treats both types alike.
            if (fi.Path == null || fi.Path.Length == 0)
            {
                fi.Type = 451;
            }
            _TaskList.Add(fi);
            return true;
        }
    }
}
