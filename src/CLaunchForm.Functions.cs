/*
 * Keeps the main form's clipboard history and uses it to paste into other windows, and also routes
 * calls to its sticky memos and calendar. ClipboardUpdate reads each clipboard change through
 * UpdateClipList, which adds the new item to ClipList below the locked block and trims the list to
 * ClipHisCnt. Changes that come within a second of a ClipboardSetData call with clipcancel set are
 * ignored, so the form's own writes are not recorded again. OpenClipMenu rebuilds the history or
 * fixed-text menu with search filtering and paging. Pasting writes the clipboard and then runs a
 * chain of 50 ms timers that refocus _FocusWnd (set by UpdateFocusWnd) and send key commands. Most
 * memo and calendar members return early when _MemoBtn or _Calendar is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    public partial class CLaunchForm : BaseForm
    {
        #region Functions

        #region Clipboard

        /// <summary>
        /// Writes the clipboard. With clipcancel true it first stamps ClipCancelTickCount, so the
        /// change this write causes is ignored by ClipboardUpdate for the next 1000 ms and does not
        /// come back as a new history entry.
        /// </summary>
        public void ClipboardSetData(object data, bool clipcancel = true)
        {
            if (clipcancel)
            {
                ClipCancelTickCount = Environment.TickCount;
            }
            Util.ClipboardSetData(data); // 直接クリップボード操作
        }

        private void ClipboardUpdate()
        {
            // The subtraction is done on ints in C#'s default unchecked context, so the elapsed
            // time stays correct when Environment.TickCount wraps past int.MaxValue.
            if ((Environment.TickCount - ClipCancelTickCount) < 1000)
            {
                return;
            }

            // Retries while UpdateClipList returns false (clipboard unreadable, empty or failing).
            // lc runs 1..5, giving five attempts and a 150 ms sleep after each failure, about 750
            // ms before the error is logged.
            int lc = 1;
            do
            {
                if (UpdateClipList())
                {
                    // The history changed, so an open history menu is rebuilt in place on its
                    // current page. A fixed-text menu (ClipFix) is left alone.
                    if (CMenu != null && CMenu.Visible && CMenu.IsMenuType == CLaunchMenu.MenuType.Clip)
                    {
                        OpenClipMenu(CMenu.Location, Rectangle.Empty, false, -1, CMenu.PageNum);
                    }
                    return;
                }
                System.Threading.Thread.Sleep(150);
                lc++;
            } while (lc <= 5);

            Util.WriteLog(Util.LogStat.Error, GetType().Name + "."
                + System.Reflection.MethodBase.GetCurrentMethod().Name,
                "UpdateClipList（リトライ上限超過）");
        }

        /// <summary>
        /// Adds the current clipboard content to the history. It returns false only when it should
        /// be retried (no data object, empty payload or an exception). It returns true when it
        /// added an item, and also when it skipped the content on purpose: text too long, images or
        /// paths turned off, or an unhandled format.
        /// </summary>
        public bool UpdateClipList()
        {
            try
            {
                IDataObject objData = Clipboard.GetDataObject();
                if (objData == null)
                {
                    return false;
                }
                // Text wins over bitmap and file-drop formats when both are present. It is read as
                // UnicodeText even if only Text was reported, and a null result counts as
                // retryable.
                if (objData.GetDataPresent(DataFormats.Text) || objData.GetDataPresent(DataFormats.UnicodeText))
                {
                    string retstr = (string)objData.GetData(DataFormats.UnicodeText);
                    if (retstr == null || retstr.Length == 0)
                    {
                        return false;
                    }
                    // A ClipMaxLen of 0 means no limit. Otherwise text whose length is equal to or
                    // greater than the limit is dropped but reported as handled. For example, with
                    // a limit of 100, a 100-character string is not recorded.
                    if (CEnv.ClipMaxLen != 0 && CEnv.ClipMaxLen <= retstr.Length)
                    {
                        return true;
                    }

                    AddClipList(new ClipItem(this, retstr));
                }
                else
                {
                    if (objData.GetDataPresent(DataFormats.Bitmap))
                    {
                        if (CEnv.ClipImg)
                        {
                            using (Image img = (Image)objData.GetData(DataFormats.Bitmap))
                            {
                                if (img == null || img.Size == Size.Empty)
                                {
                                    return false;
                                }
                                // Drops a bitmap that has the same size as the last recorded image
                                // and arrives within 250 ms of it. The size and time are updated
                                // only after a bitmap is actually added.
                                if ((Environment.TickCount - _SkipClipImageTickCount) < 250
                                        && _SkipClipImageSize == img.Size)
                                {
                                    return true; // メモのリサイズで残っていたクリップを除外
                                }
                                AddClipList(new ClipItem(this, img));

                                _SkipClipImageSize = img.Size;
                                _SkipClipImageTickCount = Environment.TickCount;
                            }
                        }
                    }
                    else if (objData.GetDataPresent(DataFormats.FileDrop))
                    {
                        if (CEnv.ClipPath)
                        {
                            // Each dropped path becomes one line of a single text item, joined by
                            // CRLF with no trailing separator. For example, two files give
                            // "a\r\nb".
                            string[] retstr = (string[])objData.GetData(DataFormats.FileDrop);
                            if (retstr == null || retstr.Length == 0)
                            {
                                return false;
                            }
                            StringBuilder sbf = new StringBuilder();
                            foreach (string file in retstr)
                            {
                                if (sbf.Length > 0)
                                {
                                    sbf.Append("\r\n");
                                }
                                sbf.Append(file);
                            }
                            AddClipList(new ClipItem(this, sbf.ToString()));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "."
                               + System.Reflection.MethodBase.GetCurrentMethod().Name,
                               ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts a new item and enforces the history limit. A type 911 item whose ClipTxt matches
        /// an existing type 911 entry replaces it, so repeated copies of the same text move to the
        /// top instead of piling up.
        /// </summary>
        private void AddClipList(ClipItem newitm)
        {
            if (newitm.Type == 911)
            {
                foreach (ClipItem itm in ClipList)
                {
                    if (itm.Type == 911 && newitm.ClipTxt == itm.ClipTxt)
                    {
                        // Removes only the first match, and the loop breaks at once because
                        // ClipList was just changed under the foreach enumerator.
                        DelClipList(itm, false);
                        break;
                    }
                }
            }

            InsertClipList(newitm);

            // Trims from the end down to index ClipHisCnt and keeps locked items. For example,
            // with ClipHisCnt 3 and five items where index 4 is locked, index 4 is skipped and
            // index 3 is deleted, leaving four. Locked items can therefore keep the list above the
            // limit.
            if (ClipList.Count > CEnv.ClipHisCnt)
            {
                for (int i = ClipList.Count - 1; i >= CEnv.ClipHisCnt; i--)
                {
                    if (ClipList[i].Lock)
                    {
                        continue;
                    }
                    DelClipList(ClipList[i], false);
                }
            }
        }

        /// <summary>
        /// Puts the item just before the first unlocked entry, so locked items stay at the top in
        /// their own order. For example, [L, L, U] gets the new item at index 2. A list with no
        /// unlocked entry gets it appended. A null item is ignored.
        /// </summary>
        private void InsertClipList(ClipItem itm)
        {
            if (itm == null)
            {
                return;
            }

            int idx;
            for (idx = 0; idx < ClipList.Count; idx++)
            {
                if (!ClipList[idx].Lock)
                {
                    ClipList.Insert(idx, itm);
                    return;
                }
            }
            ClipList.Add(itm);
        }

        /// <summary>
        /// Re-places an item after its Lock flag has changed. A locked item goes to index 0, ahead
        /// of the other locked ones. An unlocked item goes just below the locked block.
        /// </summary>
        public void LockClipList(ClipItem itm)
        {
            if (itm == null)
            {
                return;
            }

            ClipList.Remove(itm);
            if (itm.Lock)
            {
                ClipList.Insert(0, itm);
            }
            else
            {
                InsertClipList(itm);
            }
        }

        /// <summary>
        /// Removes an item from the history and refreshes a visible history menu. With msg true it
        /// first asks for confirmation over pm and closes rm's child menus. If the user declines,
        /// it reactivates the item's menu and returns false.
        /// </summary>
        public bool DelClipList(ClipItem itm, bool msg = false, CLaunchMenu pm = null, CLaunchMenu rm = null)
        {
            if (itm == null)
            {
                return false;
            }

            int sidx = -1;
            if (msg)
            {
                DialogResult dr = MsgBox.ShowDialog(pm, "この項目を削除してもよろしいですか？",
                                       "クリップボード履歴削除", MsgBox.IconStat.Question, 0, 0);
                rm?.CloseChildAll(true, false);
                if (dr != DialogResult.Yes)
                {
                    itm.PMenu?.CMenuActive(true, -1);
                    return false;
                }
                // Records where the item sat in pm so the rebuilt menu can reselect that position.
                // Without the dialog, sidx stays -1.
                sidx = pm.ItemList.IndexOf(itm);
            }
            itm.DelItem();
            ClipList.Remove(itm);

            if (CMenu != null && CMenu.Visible && CMenu.IsMenuType == CLaunchMenu.MenuType.Clip)
            {
                OpenClipMenu(CMenu.Location, Rectangle.Empty, false, -1, CMenu.PageNum);
                CMenu.CMenuActive(true, sidx);
            }

            return true;
        }

        /// <summary>
        /// Clears the unlocked history and keeps locked entries. It walks backwards so each Remove
        /// does not shift the indices still to be visited. Type 912 entries also have their file
        /// under Path_Clip deleted.
        /// </summary>
        public void ClsClipList()
        {
            ClipItem itm;
            for (int i = ClipList.Count - 1; i >= 0; i--)
            {
                itm = ClipList[i];
                if (itm.Lock)
                {
                    continue;
                }

                if (itm.Type == 912)
                {
                    File.Delete(Path.Combine(CLaunchEnv.Path_Clip, itm.Path));
                }
                ClipList.Remove(itm);
            }
        }

        /// <summary>
        /// Captures the window that pastes should go back to. A pending _SkipUpdateFocusWnd is used
        /// once: it resets the flag, keeps the current _FocusWnd and returns the cursor position.
        /// If no focus window is found, it returns false and _FocusWnd keeps its old value.
        /// </summary>
        public bool UpdateFocusWnd(out Point pt)
        {
            if (_SkipUpdateFocusWnd)
            {
                _SkipUpdateFocusWnd = false;
                pt = Cursor.Position;
                return true;
            }
            IntPtr newwnd = Util.GetFocusWindow(out pt);
            if (newwnd == IntPtr.Zero)
            {
                return false;
            }
            if (_FocusWnd != newwnd)
            {
                _FocusWnd = newwnd;
            }

            return true;
        }

        #region ClipMenu

        /// <summary>
        /// Closes child menus before disposing, then clears the field so the next OpenClipMenu
        /// builds a fresh menu.
        /// </summary>
        public void DisposeClipMenu()
        {
            CMenu?.CloseChildAll(true, true);
            CMenu?.Dispose();
            CMenu = null;
        }

        /// <summary>
        /// Builds and shows the history menu or the fixed-text menu. opttype -1 keeps the menu's
        /// current type, 0 selects the history menu and any other value selects the fixed-text
        /// menu. The header item 951 comes first, and the search item 952 is added only for the
        /// history menu.
        /// </summary>
        public void OpenClipMenu(Point pt, Rectangle rcBody, bool updt_fwnd = true, int opttype = -1, int pageid = 1)
        {
            HideTtpMsg();

            if (CMenu == null)
            {
                CMenu = new CLaunchMenu(this);
                CMenu.IsMenuType = CLaunchMenu.MenuType.Clip;
            }
            else
            {
                CMenu.Invalidate();
            }

            if (opttype != -1)
            {
                CMenu.IsMenuType = (opttype == 0 ? CLaunchMenu.MenuType.Clip : CLaunchMenu.MenuType.ClipFix);
            }
            CMenu.Init();
            CMenu.ItemList.Add(new ClipItem(this, 951,
                               CMenu.IsMenuType == CLaunchMenu.MenuType.Clip ? "クリップ履歴" : "定型文",
                               '-'));
            if (CMenu.IsMenuType == CLaunchMenu.MenuType.Clip)
            {
                CMenu.ItemList.Add(new ClipItem(this, 952, "ワード検索", '-'));
            }

            if (CMenu.IsMenuType == CLaunchMenu.MenuType.Clip)
            {
                List<ClipItem> ilst = new List<ClipItem>();
                if (!CEnv.UseClipChk)
                {
                    ilst.Add(new ClipItem(this, 96, "クリップボードを監視していません", '-'));
                }
                else
                {
                    // Filters by the menu's search text and image-only flag. It can return
                    // ClipList itself rather than a copy, so the list is only read here.
                    List<ClipItem> filterlist = FilterClipList(ClipList, CMenu.TbxSearchText, CMenu.ImageOnlyFlag);
                    if (filterlist == null || filterlist.Count == 0)
                    {
                        CMenu.PageNum = 1;
                        CMenu.PageMax = 1;
                    }
                    else
                    {
                        // Items per page = screen height / MenuHeight - 5, clamped to 10..35. For
                        // example, 1080 / 24 - 5 = 40 gives 35 per page. With 50 matches, pmax = 1
                        // plus 1 for the remainder of 15, so 2 pages.
                        int maxcnt = Math.Min(Math.Max(Screen.FromPoint(Cursor.Position).Bounds.Height
                                                       / CEnv.MenuHeight - 5, 10), 35);
                        int pmax = filterlist.Count / maxcnt;
                        if (filterlist.Count % maxcnt > 0)
                        {
                            pmax++;
                        }
                        // Clamps the requested page into 1..pmax. For example, page 3 of 2 shows
                        // page 2, which starts at index 35 and holds the last 15 items.
                        if (pageid < 1)
                        {
                            pageid = 1;
                        }
                        else if (pageid > pmax)
                        {
                            pageid = pmax;
                        }

                        List<ClipItem> newitmlst = new List<ClipItem>();
                        int acnt = 0;
                        for (int i = maxcnt * (pageid - 1); i < filterlist.Count; i++)
                        {
                            newitmlst.Add(filterlist[i]);
                            acnt++;
                            if (acnt >= maxcnt)
                            {
                                break;
                            }
                        }
                        ilst.AddRange(ClipItem.GetDispItemList(newitmlst));
                        CMenu.PageNum = pageid;
                        CMenu.PageMax = pmax;
                    }

                    ilst.Add(new ClipItem(this, 10, "───（区切り）───", '0'));
                    ilst.Add(new ClipItem(this, 931, "&@ クリップ履歴をクリア", '-'));
                    ilst.Add(new ClipItem(this, 932, "&@ クリップ履歴を編集", '-'));
                }
                CMenu.ItemList.AddRange(ilst);
            }
            else
            {
                CMenu.HideSearchTbx(false, true);

                List<ClipItem> ilst = new List<ClipItem>();
                if (CEnv.ClipfixList != null && CEnv.ClipfixList.Count > 0)
                {
                    ilst.AddRange(ClipItem.GetDispItemList(CEnv.ClipfixList));
                }
                else
                {
                    ilst.Add(new ClipItem(this, 930, "定型文は空です", '-'));
                }
                ilst.Add(new ClipItem(this, 10, "───（区切り）───", '0'));
                ilst.Add(new ClipItem(this, 96, "&@ 定型文を編集", '-'));

                CMenu.ItemList.AddRange(ilst);
            }

            // Only a newly shown menu that is allowed to update the focus window moves to the
            // focused window's point. A menu already on screen keeps the supplied point and is
            // just repainted.
            if (updt_fwnd && !CMenu.Visible)
            {
                Point sppt;
                if (UpdateFocusWnd(out sppt))
                {
                    pt.X = sppt.X; pt.Y = sppt.Y; // Point構造体でmemberなのでコピー
                }
            }
            else
            {
                CMenu.Invalidate(false);
            }
            CMenu.RecalcItem(GetItem(110), pt, false);
            CMenu.ShowMenu(this, pt, rcBody, false, updt_fwnd ? false : true);
            if (CMenu.IsTbxSearchVisible)
            {
                CMenu.SelectOverItem(CMenu.GetItem(952));
            }
        }

        /// <summary>
        /// Returns cliplist unchanged when it is null or empty, or when there is no search word and
        /// imageonly is false. Image-only mode keeps only type 912 items and ignores the search
        /// word. A search word keeps only type 911 items whose ClipTxt contains it, ignoring case,
        /// so a text search hides images.
        /// </summary>
        private List<ClipItem> FilterClipList(List<ClipItem> cliplist, string searchword = null, bool imageonly = false)
        {
            if (cliplist == null || cliplist.Count == 0)
            {
                return cliplist;
            }
            if (!imageonly)
            {
                if (searchword == null || searchword.Length == 0)
                {
                    return cliplist;
                }
            }

            List<ClipItem> retlist = new List<ClipItem>();
            foreach (ClipItem itm in cliplist)
            {
                if (imageonly)
                {
                    if (itm.Type != 912)
                    {
                        continue;
                    }
                }
                else
                {
                    if (itm.Type != 911)
                    {
                        continue;
                    }
                    if (searchword != null && searchword.Length > 0)
                    {
                        if (itm.ClipTxt.IndexOf(searchword, StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            continue;
                        }
                    }
                }
                retlist.Add(itm);
            }
            return retlist;
        }

        /// <summary>
        /// Pastes with sppType 911, which matches no conversion case below and so pastes the text
        /// unchanged.
        /// </summary>
        public bool PasteClipItem(ClipItem citm, bool blQuote)
        {
            return PasteClipItem(citm, blQuote, 911);
        }

        /// <summary>
        /// Puts the item's content on the clipboard and starts a 50 ms timer that refocuses the
        /// target window and sends keys. It returns false if no target window is known, if the text
        /// is empty or the image is missing, or if an exception occurs. Types 915 and 916 match
        /// neither branch here and go straight to the timer, whose handler uses their ClipTxt.
        /// </summary>
        public bool PasteClipItem(ClipItem citm, bool blQuote, int sppType)
        {
            if (citm == null)
            {
                return false;
            }
            if (_FocusWnd == IntPtr.Zero)
            {
                return false;
            }
            try
            {
                if (citm.Type == 911 || citm.Type == 912)
                {
                    // A pasted history entry moves to just below the locked block, in the same way
                    // as a new copy.
                    int idx = ClipList.IndexOf(citm);
                    if (idx != -1)
                    {
                        ClipList.RemoveAt(idx);
                        InsertClipList(citm);
                    }
                }
                if (citm.Type == 911 || citm.Type == 913 || citm.Type == 914)
                {
                    if (citm.ClipTxt == null || citm.ClipTxt.Length == 0)
                    {
                        return false;
                    }
                    string pastestr = citm.ClipTxt;
                    bool clpcncl = true;
                    if (citm.Type == 913 || citm.Type == 914)
                    {
                        // With ClipFix on, fixed-text items are written without clipboard
                        // suppression, so the paste also enters the history through
                        // ClipboardUpdate.
                        if (CEnv.ClipFix)
                        {
                            clpcncl = false;
                        }
                    }
                    if (citm.Type == 914)
                    {
                        // The longer tokens must be replaced before their prefixes. @yyyy comes
                        // before @yy, @mm before @m and @dd before @d. If @yy ran first, "@yyyy"
                        // would become the two-digit year followed by "yy".
                        pastestr = pastestr.Replace("@hh", DateTime.Now.ToString("HH"));
                        pastestr = pastestr.Replace("@mi", DateTime.Now.ToString("mm"));
                        pastestr = pastestr.Replace("@ss", DateTime.Now.ToString("ss"));
                        pastestr = pastestr.Replace("@we", DateTime.Now.ToString("ddd"));
                        pastestr = pastestr.Replace("@yyyy", DateTime.Now.ToString("yyyy"));
                        pastestr = pastestr.Replace("@yy", DateTime.Now.ToString("yy"));
                        pastestr = pastestr.Replace("@mm", DateTime.Now.ToString("MM"));
                        pastestr = pastestr.Replace("@m", DateTime.Now.Month.ToString());
                        pastestr = pastestr.Replace("@dd", DateTime.Now.ToString("dd"));
                        pastestr = pastestr.Replace("@d", DateTime.Now.Day.ToString());

                    }
                    if (blQuote)
                    {
                        // Adds the quote prefix at the start and after every LF. For example,
                        // "a\r\nb" with "> " becomes "> a\r\n> b". In quote mode the sppType
                        // conversions are not applied.
                        ClipboardSetData(CEnv.ClipQuotePaste + pastestr.Replace("\n", "\n" + CEnv.ClipQuotePaste),
                                         clpcncl);
                    }
                    else
                    {
                        switch (sppType)
                        {
                            case 941:
                                ClipboardSetData(pastestr.ToUpper(), clpcncl);
                                break;
                            case 942:
                                ClipboardSetData(pastestr.ToLower(), clpcncl);
                                break;
                            case 943:
                                ClipboardSetData(Util.Han2Zen(pastestr), clpcncl);
                                break;
                            case 944:
                                ClipboardSetData(Util.Zen2Han(pastestr), clpcncl);
                                break;
                            case 945:
                                ClipboardSetData(Util.Kata2Hira(pastestr), clpcncl);
                                break;
                            case 946:
                                ClipboardSetData(Util.Hira2Kata(pastestr), clpcncl);
                                break;
                            default:
                                ClipboardSetData(pastestr, clpcncl);
                                break;
                        }
                    }
                }
                else if (citm.Type == 912)
                {
                    if (citm.ClipImg == null)
                    {
                        return false;
                    }
                    ClipboardSetData(citm.ClipImg);
                }

                // The paste keys are sent from a timer rather than inline, so this call returns
                // first and the follow-up work runs on a later UI tick.
                Timer tmClip = new Timer()
                {
                    Interval = 50,
                    Tag = citm,
                };
                tmClip.Tick += new EventHandler(TmClip_Tick);
                tmClip.Start();
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "."
                               + System.Reflection.MethodBase.GetCurrentMethod().Name,
                               ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A one-shot step: it stops its own timer, refocuses _FocusWnd and waits 50 ms. Type 915
        /// clears the clipboard, sends a key command and hands off to TmClipSp2_Tick. Type 916
        /// hands off to TmClipSp3_Tick. Every other type gets the single key command that completes
        /// a normal paste.
        /// </summary>
        private void TmClip_Tick(object sender, EventArgs e)
        {
            Timer tm = sender as Timer;
            if (tm == null)
            {
                return;
            }
            tm.Stop();

            ClipItem citm = tm.Tag as ClipItem;
            if (citm == null)
            {
                return;
            }

            Util.SetFocusWindow(_FocusWnd);
            System.Threading.Thread.Sleep(50);

            if (citm.Type == 915)
            {
                Clipboard.Clear();
                // Stamping the cancel time makes ClipboardUpdate ignore the clipboard changes
                // caused by the clear and the key command sent next.
                ClipCancelTickCount = Environment.TickCount;

                Util.SendKeyCmd(new byte[] { 17, 88 });

                Timer tmClip = new Timer()
                {
                    Interval = 50,
                    Tag = citm,
                };
                tmClip.Tick += new EventHandler(TmClipSp2_Tick);
                tmClip.Start();
            }
            else if (citm.Type == 916)
            {
                ClipItem.TabMoveClipData dat = new ClipItem.TabMoveClipData();

                string tabstr = citm.ClipTxt;
                // A trailing "<enter>" (7 characters) is stripped and recorded as BEnter. The rest
                // is split on "<tab>" with empty pieces kept. For example, "a<tab><tab>b<enter>"
                // gives ["a", "", "b"] with BEnter true.
                if (tabstr.EndsWith("<enter>"))
                {
                    tabstr = tabstr.Remove(tabstr.Length - 7);
                    dat.BEnter = true;
                }

                dat.PTexts = tabstr.Split(new string[] { "<tab>" }, StringSplitOptions.None);
                Timer tmClip = new Timer()
                {
                    Interval = 50,
                    Tag = dat,
                };
                tmClip.Tick += new EventHandler(TmClipSp3_Tick);
                tmClip.Start();
            }
            else
            {
                Util.SendKeyCmd(new byte[] { 17, 86 });
            }
        }

        /// <summary>
        /// Reads the text now on the clipboard and puts it into the template's "%s" spots. It
        /// writes the result (suppressed from history) and sends the same key command as the plain
        /// case. If the clipboard does not report both text formats, it stops without sending
        /// anything.
        /// </summary>
        private void TmClipSp2_Tick(object sender, EventArgs e)
        {
            Timer tm = sender as Timer;
            if (tm == null)
            {
                return;
            }
            tm.Stop();

            ClipItem citm = tm.Tag as ClipItem;
            if (citm == null)
            {
                return;
            }

            try
            {
                IDataObject objData = Clipboard.GetDataObject();
                if (objData == null)
                {
                    return;
                }
                if (!objData.GetDataPresent(DataFormats.Text))
                {
                    return;
                }
                if (!objData.GetDataPresent(DataFormats.UnicodeText))
                {
                    return;
                }

                string retstr = (string)objData.GetData(DataFormats.Text);
                retstr = citm.ClipTxt.Replace("%s", retstr);
                ClipboardSetData(retstr);
                System.Threading.Thread.Sleep(50);
                Util.SendKeyCmd(new byte[] { 17, 86 });
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "."
                               + System.Reflection.MethodBase.GetCurrentMethod().Name,
                               ex);
                return;
            }
        }

        /// <summary>
        /// Sends one piece per tick, using the TabMoveClipData in the timer's Tag as the position.
        /// Every piece after the first is preceded by a separate key command. After the last piece,
        /// one more tick sends a final key only if BEnter is set. For example, ["a", "b"] with
        /// BEnter takes three ticks.
        /// </summary>
        private void TmClipSp3_Tick(object sender, EventArgs e)
        {
            Timer tm = sender as Timer;
            if (tm == null)
            {
                return;
            }
            tm.Stop();

            ClipItem.TabMoveClipData dat = tm.Tag as ClipItem.TabMoveClipData;
            if (dat == null)
            {
                return;
            }
            if (dat.PTexts == null)
            {
                return;
            }
            if (dat.PTexts.Length == 0)
            {
                return;
            }

            if (dat.PIdx < dat.PTexts.Length)
            {
                if (dat.PIdx != 0)
                {
                    System.Threading.Thread.Sleep(50);
                    Util.SendKeyCmd(new byte[] { 9 });
                }
                ClipboardSetData(dat.PTexts[dat.PIdx]);
                System.Threading.Thread.Sleep(50);
                Util.SendKeyCmd(new byte[] { 17, 86 });

                dat.PIdx++;
                // Restarts the same timer so the next tick carries on from the advanced PIdx.
                tm.Start();
            }
            else if (dat.BEnter)
            {
                System.Threading.Thread.Sleep(50);
                Util.SendKeyCmd(new byte[] { 13 });
            }
        }
        #endregion

        #region ClipMenu-Calendar

        /// <summary>
        /// Copies the item to the clipboard without pasting. It moves the item to index 0, ahead of
        /// locked entries, unlike InsertClipList. Text-based types copy their raw ClipTxt, so 914
        /// placeholders and 915/916 markers are not expanded.
        /// </summary>
        public bool CopyClipItem(ClipItem citm)
        {
            if (citm == null)
            {
                return false;
            }

            int idx = ClipList.IndexOf(citm);
            if (idx != -1)
            {
                ClipList.RemoveAt(idx);
                ClipList.Insert(0, citm);
            }

            try
            {
                if (citm.Type == 911 || citm.Type == 913
                    || citm.Type == 914 || citm.Type == 915
                    || citm.Type == 916)
                {
                    if (citm.ClipTxt == null || citm.ClipTxt.Length == 0)
                    {
                        return false;
                    }
                    ClipboardSetData(citm.ClipTxt);
                }
                else if (citm.Type == 912)
                {
                    ClipboardSetData(citm.ClipImg);
                }
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "."
                               + System.Reflection.MethodBase.GetCurrentMethod().Name,
                               ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only type 911 items can be turned into fixed text. It adds a type 913 item with the same
        /// text and writes the whole ClipfixList back to DatPath_ClipFix at once.
        /// </summary>
        public bool FixClipItem(ClipItem citm)
        {
            if (citm == null || citm.Type != 911)
            {
                return false;
            }
            CEnv.ClipfixList.Add(new ClipItem(this, 913, "", citm.ClipTxt));
            ClipItem.WriteClipList(CLaunchEnv.DatPath_ClipFix, CEnv.ClipfixList, true);

            return true;
        }
        #endregion
        #endregion

        #region SystemInformation

        /// <summary>
        /// Starts a receive-list check only when mail checking is turned on and the mail button
        /// exists.
        /// </summary>
        public void MailChk()
        {
            if (CEnv.UseMailChk)
            {
                if (_MailChkBtn != null)
                {
                    _MailChkBtn.MailChk(MailChkItem.ChkMode.RcvList); // メール受信確認
                }
            }
        }

        /// <summary>
        /// Does the same as MailChk: a receive-list check, under the same two conditions.
        /// </summary>
        public void MainSoft()
        {
            if (CEnv.UseMailChk)
            {
                if (_MailChkBtn != null)
                {
                    _MailChkBtn.MailChk(MailChkItem.ChkMode.RcvList); // メール受信確認
                }
            }
        }
        #endregion

        #region CLaunchCalendar

        /// <summary>
        /// Closes any open menus on press, so the release handler below works with no menu open.
        /// </summary>
        private void NIcoCal_MouseDown(object sender, MouseEventArgs e)
        {
            CloseAllMenu(false);
        }

        private void NIcoCal_MouseUp(object sender, MouseEventArgs e)
        {
            if (_Calendar == null)
            {
                return;
            }

            // A right click opens the function menu through the shared action dispatcher. A left
            // click toggles the calendar and brings it to the front if it ends up visible.
            if (e.Button == MouseButtons.Right)
            {
                ExecKeyMouAction((int)ActType.FuncMenu, "", "5");
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                CalChgShowHideWnd();
                if (_Calendar.Visible)
                {
                    CFormActive();
                    Util.SetFormActive(_Calendar, 0, 0);
                }
            }
        }

        /// <summary>
        /// Opens the calendar's menu items at the button, passing the button rectangle in screen
        /// coordinates.
        /// </summary>
        public void CalBtnMenu(FuncItem calBtn)
        {
            if (calBtn != null && _Calendar != null)
            {
                calBtn.OpenFuncMenu(calBtn.MenuOpenPoint, RectangleToScreen(calBtn.BtnRect),
                          _Calendar.GetMenuItemList(), CLaunchMenu.MenuType.Normal);
            }
        }

        /// <summary>
        /// Returns an empty string when there is no calendar window.
        /// </summary>
        public string CalGetMemo(DateTime dtm)
        {
            if (_Calendar != null)
            {
                return _Calendar.GetCalMemoStr(dtm);
            }
            return "";
        }

        public void CalEditMemo(CLaunchCal.CalDat cd)
        {
            if (_Calendar != null)
            {
                _Calendar.EditMemo(cd);
            }
        }

        public void CalGetGglCal()
        {
            if (_Calendar != null)
            {
                _Calendar.GetGglCal();
            }
        }

        public void CalGetGglHoliday()
        {
            if (_Calendar != null)
            {
                _Calendar.GetGglHoliday();
            }
        }

        /// <summary>
        /// Toggles the calendar window and keeps CEnv.CalHideWnd in step with it. Showing restores
        /// the position saved at the last hide and keeps the window inside the desktop. Hiding
        /// saves the current position first. The tray icon is updated unless CalAlwaysTray keeps it
        /// shown.
        /// </summary>
        public void CalChgShowHideWnd()
        {
            if (CEnv.CalHideWnd)
            {
                CEnv.CalHideWnd = false;
                _Calendar.Location = new Point(CEnv.CalXpos, CEnv.CalYpos);
                Util.InnerDesktop(_Calendar);
                _Calendar.Visible = true;
            }
            else
            {
                CEnv.CalHideWnd = true;
                CEnv.CalXpos = _Calendar.Location.X;
                CEnv.CalYpos = _Calendar.Location.Y;
                _Calendar.Visible = false;
            }

            if (!CEnv.CalAlwaysTray)
            {
                OnCalendarNIco(CEnv.CalHideWnd);
            }
        }

        #endregion

        #region Memo

        /// <summary>
        /// Stores the two settings that need live updates before the dialog opens. After OK it
        /// applies only the ones that changed.
        /// </summary>
        public void MemoEnv()
        {
            bool tbarflg = CEnv.MemoShowTaskbar;
            int sideact = CEnv.MemoSideAct;

            DlgMemoEnv dlg = new DlgMemoEnv(this, null, CEnv);
            dlg.SetEnv(null, CEnv);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                dlg.GetEnv(null, CEnv);

                if (tbarflg != CEnv.MemoShowTaskbar)
                {
                    MemoShowTaskbar(CEnv.MemoShowTaskbar);
                }

                if (sideact != CEnv.MemoSideAct)
                {
                    // Memos are brought to the front and un-hidden before the new side-hide action
                    // is applied to them.
                    MemoAllFront();
                    MemoAllSideHide(CEnv.MemoSideAct);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no memo button and an empty list when there are no memos.
        /// Otherwise it lists every memo except cur_cm, followed by the fixed commands. The
        /// commands appear even if cur_cm was the only memo.
        /// </summary>
        public List<BaseItem> MemoGetMemosMenuItemList(CLaunchMemo cur_cm = null)
        {
            if (_MemoBtn == null)
            {
                return null;
            }

            List<BaseItem> itmlst = new List<BaseItem>();
            if (_MemoBtn.MemoList != null && _MemoBtn.MemoList.Count > 0)
            {
                foreach (CLaunchMemo cm in _MemoBtn.MemoList)
                {
                    if (cm == cur_cm)
                    {
                        continue;
                    }
                    itmlst.Add(new MemoItem(this, cm, 210, cm.CurTitle));
                }

                itmlst.Add(new FuncItem(this, 10, "───（区切り）───", "", "", ""));
                itmlst.Add(new MemoItem(this, null, 206, "全て前面へ"));
                itmlst.Add(new MemoItem(this, null, 207, "全て背面へ"));
                itmlst.Add(new FuncItem(this, 10, "───（区切り）───", "", "", ""));
                itmlst.Add(new MemoItem(this, null, 205, "付箋メモ設定"));
            }

            return itmlst;
        }

        /// <summary>
        /// Creates, shows and registers a new memo at pt, turning memo support on first if it was
        /// off. An Image becomes a cloned image memo, a string becomes its text, and anything else
        /// opens an empty memo in edit mode.
        /// </summary>
        public CLaunchMemo MemoAdd(Point pt, object objdata = null)
        {
            if (!CEnv.UseMemo)
            {
                CEnv.UseMemo = true;
                OnMemo(CEnv.UseMemo, true);
            }

            CLaunchMemo cm = new CLaunchMemo(this);
            cm.Init(CEnv.MemoDesigns[0]);

            if (objdata is Image)
            {
                Image img = objdata as Image;

                // Shifts the window by the margin so the image itself starts at pt, and sizes the
                // window to the image plus a margin on each side. For example, a 300x200 image
                // with margin 5 gives 310x210.
                cm.Location = new Point(pt.X - cm._Margin, pt.Y - cm._Margin);
                cm.DropImg((Bitmap)img.Clone());
                cm.Size = new Size(img.Width + cm._Margin * 2, img.Height + cm._Margin * 2);

                cm.MemoDt.ImgFit = true; // 画像サイズで表示
                Rectangle clnt = Util.PtToScreen(Cursor.Position, true);
                // Only when the memo is both wider and taller than the cursor's screen area is it
                // shown at 0.6 zoom and centred on the cursor. Exceeding just one of the two sizes
                // leaves it at full size.
                if (cm.Width >= clnt.Width && cm.Height >= clnt.Height)
                {
                    cm.MemoDt.MemoZoom = 0.6f; // 画面に収まらない場合0.6倍で表示
                    cm.ZoomInOut(false);
                    Util.CenterForm(cm, Cursor.Position);
                }
            }
            else if (objdata is string)
            {
                cm.Location = pt;
                cm.MemoDt.Text = (string)objdata;
                cm.RecalcParts();
            }
            else
            {
                cm.Location = pt;
                cm.ChgEditMode(true);
            }

            cm.Show();
            cm.Invalidate(true);
            cm.SetActiveFocus();
            // After the memo is shown, it is kept within the bounds of the screen that contains
            // its location.
            Util.InnerBounds(cm, Screen.FromPoint(cm.Location).Bounds);

            MemoAdd(cm);

            return cm;
        }

        /// <summary>
        /// Adds an existing memo to the button's list. It returns false without adding when the
        /// memo or the button is null.
        /// </summary>
        public bool MemoAdd(CLaunchMemo cm)
        {
            if (cm == null)
            {
                return false;
            }
            if (_MemoBtn == null)
            {
                return false;
            }

            _MemoBtn.MemoList.Add(cm);

            return true;
        }

        /// <summary>
        /// Drops the memo from the list only when its own DelMemo reports success, so a cancelled
        /// or failed delete keeps it registered.
        /// </summary>
        public void MemoDel(CLaunchMemo cm, bool dispmsg = true)
        {
            if (cm == null)
            {
                return;
            }
            if (_MemoBtn == null)
            {
                return;
            }

            if (cm.DelMemo(dispmsg))
            {
                _MemoBtn.MemoList.Remove(cm);
            }
        }

        /// <summary>
        /// Linear search of the memo list by window handle. It returns null when no memo matches.
        /// </summary>
        public CLaunchMemo MemoGet(IntPtr hwnd)
        {
            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                if (hwnd == cm.Handle)
                {
                    return cm;
                }
            }
            return null;
        }

        public void MemoCloseRMenu()
        {
            if (_MemoBtn == null)
            {
                return;
            }

            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                cm.CloseRMenu();
            }
        }

        public void MemoAllFront()
        {
            if (_MemoBtn == null)
            {
                return;
            }

            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                // The existing note covers why WinPos 6 memos are repositioned first. After that,
                // every memo is activated, given its saved opacity, taken out of side-hidden state
                // and kept inside the desktop.
                if (cm.WinPos == 6) // NOTE:背面でも前面へ移動
                {
                    Util.SetWindowPos(cm.Handle, 1);
                }
                Util.SetFormActive(cm, 0, 0);

                cm.SetOpacityWnd(cm.MemoDt.OpacityWnd, 1d); // 不透明度再設定
                cm.SetSideHide(false); // サイド表示解除
                Util.InnerDesktop(cm);
            }
        }

        public void MemoAllBack()
        {
            if (_MemoBtn == null)
            {
                return;
            }

            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                Util.SetFormDeactive(cm);
            }
        }

        public void MemoAllNoScrCap(bool noscr)
        {
            if (_MemoBtn == null)
            {
                return;
            }

            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                cm.SetNoScrCap(noscr);
            }
        }

        /// <summary>
        /// Stores the new side action on every memo but side-hides only those not in edit mode.
        /// </summary>
        public void MemoAllSideHide(int sideact)
        {
            if (_MemoBtn == null)
            {
                return;
            }

            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                cm._SideAct = sideact;
                if (cm.EditMode)
                {
                    continue;
                }
                cm.SetSideHide(true);
            }
        }

        /// <summary>
        /// Applies the taskbar setting to every memo and re-activates each one when it is being
        /// shown.
        /// </summary>
        public void MemoShowTaskbar(bool showtbar)
        {
            if (_MemoBtn == null)
            {
                return;
            }

            foreach (CLaunchMemo cm in _MemoBtn.MemoList)
            {
                cm.ShowInTaskbar = showtbar;
                if (showtbar)
                {
                    Util.SetFormActive(cm, 0, 0);
                }
            }
        }

        /// <summary>
        /// Loads one memo for each *.xml in Path_Memo, skipping files with the System attribute. An
        /// exception stops the scan and is logged. Memos loaded before it stay shown and
        /// registered.
        /// </summary>
        public void MemoReadList()
        {
            if (_MemoBtn == null)
            {
                return;
            }

            try
            {
                CLaunchMemo cm;
                DirectoryInfo dInfo = Util.GetDirectoryInfo(CLaunchEnv.Path_Memo);
                if (dInfo == null || !dInfo.Exists)
                {
                    return;
                }
                foreach (FileInfo fInfo in dInfo.GetFiles("*.xml"))
                {
                    if ((fInfo.Attributes & FileAttributes.System) == FileAttributes.System)
                    {
                        continue;
                    }

                    cm = new CLaunchMemo(this);
                    cm.Init(fInfo.Name);

                    cm.Show();
                    MemoAdd(cm);
                }
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "."
                               + System.Reflection.MethodBase.GetCurrentMethod().Name,
                               ex);
                return;
            }
        }

        /// <summary>
        /// Saves each memo with ChkSave, then closes those not yet disposed, with IsClosing set
        /// before Close. It runs from the last memo to the first.
        /// </summary>
        public void MemoWriteList()
        {
            if (_MemoBtn == null)
            {
                return;
            }

            CLaunchMemo cm;
            for (int i = _MemoBtn.MemoList.Count - 1; i >= 0; i--)
            {
                cm = _MemoBtn.MemoList[i];
                cm.ChkSave();
                if (!cm.IsDisposed)
                {
                    cm.IsClosing = true;
                    cm.Close();
                }
            }
        }

        /// <summary>
        /// True while a memo drag image exists, that is, while _MemoDragImage is not null.
        /// </summary>
        public bool IsMemoDraging
        {
            get
            {
                if (_MemoDragImage == null)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion
        #endregion

    }
}
