/*
 * Handles the launcher's typed-command box and the drag preview for memo parts. CmdItemList builds
 * its lists lazily and keeps them cached. It merges registered launcher items (flattened through
 * groups by CmdGetItemList), the fixed ":" commands and, when CEnv.CmdAutoReg is on, a table of
 * system programs and shell folders. It sorts and de-duplicates them, then appends entries read
 * from the Recent folder. CmdGetItem looks up an exact command, while CmdFilterItemList does
 * substring matching and, for an existing folder path ending in a backslash, adds that folder's
 * entries from DirFolder. MemoDragStart and MemoDragEnd share _MemoDragImage and _MemoDragTarget,
 * so each drag must be ended before another can start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CLaunch2.Item;

/// <summary>
/// CLaunchForm.cs
/// コマンド処理
/// </summary>
namespace CLaunch2
{
    public partial class CLaunchForm : BaseForm
    {
        //プロパティ
        public CLaunchMemo MemoDragTarget
        {
            // Holds the memo whose part is being dragged; it is null outside a drag because
            // MemoDragEnd clears it.
            get { return _MemoDragTarget; }
        }


        /// <summary>
        /// DragImage作成
        /// </summary>
        /// <param name="cm"></param>
        /// <param name="mp"></param>
        public void MemoDragStart(CLaunchMemo cm, CLaunchMemo.MemoParts mp)
        {
            // Only one drag image can exist at a time. A call made while one is showing does
            // nothing, and it does not change the target either.
            if (_MemoDragImage == null)
            {
                _MemoDragTarget = cm;
                // The width is the part's width plus cm._Margin, so text shifted right by the
                // margin still fits. For example, a 100x20 part with a margin of 4 gives a 104x20
                // bitmap.
                Bitmap bmp = new Bitmap(mp.Rect.Width + cm._Margin, mp.Rect.Height, PixelFormat.Format32bppArgb);
                using (Graphics gr = Graphics.FromImage(bmp))
                {
                    Rectangle r = new Rectangle(0, 0, mp.Rect.Width + cm._Margin, mp.Rect.Height);
                    // Gives the part's top-left corner on screen, moved down by _AcTabMargin. The
                    // next two lines subtract the cursor position to turn it into an offset from
                    // the cursor. For example, a part at (300,200) with the cursor at (320,210)
                    // gives (-20,-10).
                    Point ps = cm.PointToScreen(new Point(mp.Rect.X, mp.Rect.Y + cm._AcTabMargin));
                    ps.X -= Cursor.Position.X;
                    ps.Y -= Cursor.Position.Y;
                    //背景
                    gr.FillRectangle(cm.MemoDt.BrBack, r);
                    //テキスト表示
                    StringFormat sf = new StringFormat();
                    // Text is aligned left, centred vertically and kept on one line, so a long
                    // part name is cut off instead of wrapping inside the fixed-height image.
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    // The text box starts at _Margin - 1 and keeps the part's own width and
                    // height. The extra bitmap width from the margin therefore sits to the left of
                    // the text.
                    gr.DrawString(mp.Name, cm.MemoDt.MemoHedFont, cm.MemoDt.BrText, new Rectangle(cm._Margin - 1, 0, mp.Rect.Width, mp.Rect.Height), sf);
                    // The StringFormat is disposed as soon as the text has been drawn, because it
                    // is not used again.
                    sf.Dispose();
                    //枠取
                    gr.DrawRectangle(cm.MemoDt.PenBorder, new Rectangle(0, 0, r.Width - 3, r.Height - 3));
                    // The bitmap is not disposed here; it stays in use inside the DragImage. The
                    // cursor-relative offset ps places the preview where the part appeared under
                    // the pointer.
                    _MemoDragImage = new DragImage(bmp, ps, new Point(0, 0));
                    _MemoDragImage.Show();      //表示
                }
            }
        }


        /// <summary>
        /// Ends a drag started by MemoDragStart. Clearing both fields lets the next MemoDragStart
        /// create a new image.
        /// </summary>
        public void MemoDragEnd()
        {
            // The null-conditional call means that calling this with no drag in progress only
            // clears the fields.
            _MemoDragImage?.DragEnd();  //DragImageを閉じる
            _MemoDragImage = null;      //DragImageの参照を無効に
            _MemoDragTarget = null;     //DragImage表示のターゲット参照を無効に
        }

        /// <summary>
        /// Each read returns a new list that joins the cached command list and the cached recent
        /// list. Adding to or removing from the result leaves the caches unchanged, but the CmdItem
        /// objects are shared, so changing one (as CmdFilterItemList does with FindPos) affects
        /// them everywhere.
        /// </summary>
        public List<CmdItem> CmdItemList
        {
            get
            {
                // The command list is built once. Later reads reuse it as long as the field stays
                // non-null.
                if (_CmdItemList == null)
                {
                    _CmdItemList = CmdCreateItemList();     //コマンドリストを作る
                    // The duplicate removal below only compares neighbours. It removes a repeated
                    // Command only where this sort places equal Commands next to each other.
                    _CmdItemList.Sort();                    //コマンドを並び替え
                                                            //同じコマンドを削除
                    CmdItem prev = null;
                    CmdItem next = null;
                    // The loop walks backwards so that RemoveAt(i) shifts only entries already
                    // visited. prev always holds the last kept item. For example, with [a, b1, b2,
                    // c] where b1 and b2 share the Command "b": c is kept, b2 is kept, b1 is
                    // removed and a is kept.
                    for (int i = _CmdItemList.Count - 1; i >= 0; i--)
                    {
                        next = _CmdItemList[i];
                        if (prev != null && prev.Command == next.Command)
                        {
                            _CmdItemList.RemoveAt(i);
                        }
                        else
                        {
                            prev = next;
                        }
                    }
                }
                //最近使った項目リスト
                if (CEnv.CmdRecentReg && _CmdRecentList == null)
                {
                    _CmdRecentList = new List<CmdItem>();
                    string rpath = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                    bool isroot = false;
                    // Marks a folder path that ends in a backslash, such as a drive root, so that
                    // no second separator is added when paths are joined below.
                    if (rpath.Substring(rpath.Length - 1, 1) == @"\")
                    {
                        isroot = true;
                    }
                    IntPtr handle = IntPtr.Zero;
                    Util.WIN32_FIND_DATA wfd;
                    string fname;
                    string lowfname;
                    string frimg;
                    try
                    {
                        // Lists every entry in the Recent folder. The do/while loop handles the
                        // first entry found and then continues with FindNextFile until it returns
                        // false.
                        handle = Util.FindFirstFile(rpath + @"\*", out wfd);
                        if (handle != IntPtr.Zero)
                        {
                            do
                            {
                                // System and hidden entries are skipped, and so are the "." and
                                // ".." directory entries.
                                if (!wfd.dwFileAttributes.HasFlag(FileAttributes.System) &&
                                    !wfd.dwFileAttributes.HasFlag(FileAttributes.Hidden) &&
                                    wfd.cFileName != "." && wfd.cFileName != "..")
                                {
                                    frimg = rpath + (isroot ? "" : @"\") + wfd.cFileName;
                                    fname = wfd.cFileName;
                                    //.lnkか？
                                    if (fname.Length > 4)
                                    {
                                        lowfname = fname.Substring(fname.Length - 4, 4).ToLower();
                                        if (lowfname == ".lnk")
                                        {
                                            // The display name loses its extension, so
                                            // "report.docx.lnk" becomes "report.docx". The
                                            // shortcut is then resolved to the path it points to.
                                            fname = fname.Substring(0, fname.Length - 4);
                                            string target = Util.GetLinktargetPath(frimg);
                                            // A shortcut is dropped when it has no target, when
                                            // its target starts with a UNC prefix, or when its
                                            // target file does not exist. Inside a do/while,
                                            // continue jumps to the loop condition, so
                                            // FindNextFile still moves on to the next entry.
                                            if (target == null || target.IndexOf(@"\\") == 0 || !File.Exists(target))
                                            {
                                                continue;
                                            }
                                            // For a shortcut, the stored path becomes the resolved
                                            // target instead of the .lnk file. Entries that are
                                            // not shortcuts keep their full path inside the Recent
                                            // folder.
                                            frimg = target;
                                        }
                                    }
                                    // Every recent entry gets the _ITEM type. Its description
                                    // shows the path it will open in brackets.
                                    _CmdRecentList.Add(new CmdItem(this, CmdItem._ITEM, fname, "最近使った項目（" + frimg + "）", frimg, "", ""));
                                }
                            }
                            while (Util.FindNextFile(handle, out wfd));
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure is logged with the class and accessor name. Entries
                        // collected before the failure stay in the list and are still sorted.
                        Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
                    }
                    finally
                    {
                        // The search handle is closed in finally, so it is released even when the
                        // loop throws.
                        Util.FindClose(handle);
                    }
                    _CmdRecentList.Sort();
                }
                // Registered and built-in commands come first and recent entries after them. An
                // exact lookup through CmdGetItem therefore finds a command entry before a recent
                // entry that has the same command text.
                List<CmdItem> cilist = new List<CmdItem>();
                if (_CmdItemList != null)
                {
                    cilist.AddRange(_CmdItemList);
                }
                if (_CmdRecentList != null)
                {
                    cilist.AddRange(_CmdRecentList);
                }
                return cilist;
            }
        }

        public bool IsCmdBoxFocused
        {
            get
            {
                // Mirrors CmdBox.Focused directly.
                return CmdBox.Focused == false ? false : true;
            }
        }
        public bool IsCmdListVisible
        {
            get
            {
                // Returns false when the command list window has not been created yet, and does
                // not create it.
                return _CmdList == null ? false : _CmdList.Visible;
            }
        }
        public bool IsCmdListFocused
        {
            get
            {
                // Returns false until the command list window exists; after that, its own
                // IsFocused decides.
                return _CmdList == null ? false : _CmdList.IsFocused;
            }
        }
        /// <summary>
        /// コマンドテキストから実行アイテム取得（完全一致）
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <returns></returns>
        private CmdItem CmdGetItem(string cmdtext)
        {
            // Null or empty text never matches anything.
            if (cmdtext == null || cmdtext.Length == 0) return null;
            // Only the typed text is lower-cased. It is compared with == against ci.Command as
            // CmdItem stores it, and the first match in list order is returned.
            string text = cmdtext.ToLower();
            foreach (CmdItem ci in CmdItemList)
            {
                // Each call reads CmdItemList, which builds a new merged list every time. A lookup
                // therefore costs a full copy of the list as well as the scan.
                if (ci.Command == text) return ci;
            }
            return null;
        }

        /// <summary>
        /// コマンドリストからコマンドテキストにマッチする項目を抽出したリストを取得
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <returns></returns>
        private List<CmdItem> CmdFilterItemList(string cmdtext)
        {
            // Empty input returns the complete merged list unfiltered. FindPos is left unchanged
            // on every item.
            if (cmdtext == null || cmdtext.Length == 0) return CmdItemList;
            List<CmdItem> lst = new List<CmdItem>();
            string text = cmdtext.ToLower();
            foreach (CmdItem ci in CmdItemList)
            {
                // Records where the lower-cased text occurs inside each command. For example,
                // typing "pad" against "notepad" sets FindPos to 4. Items that do not contain the
                // text get -1 and are left out.
                ci.FindPos = ci.Command.IndexOf(text);
                if (ci.FindPos != -1)
                {
                    lst.Add(ci);
                }
            }
            // The matches are sorted with CmdItem's own ordering before any folder entries are
            // appended.
            lst.Sort();
            //フォルダ
            if (cmdtext[cmdtext.Length - 1] == '\\' && Directory.Exists(cmdtext))
            {
                List<CmdItem> cilist = DirFolder(cmdtext);
                // DirFolder returns null when the folder is missing and an empty list when nothing
                // qualifies, so both cases add nothing. Folder entries always follow the command
                // matches.
                if (cilist != null && cilist.Count > 0)
                {
                    cilist.Sort();
                    lst.AddRange(cilist);
                }
            }
            return lst;
        }

        /// <summary>
        /// Lists one folder's non-hidden, non-system entries as _FOLDER and _FILE commands. A
        /// folder's command and path both end in a backslash. This is the form CmdFilterItemList
        /// needs in order to list that folder in turn.
        /// </summary>
        private List<CmdItem> DirFolder(string path)
        {
            DirectoryInfo di = Util.GetDirectoryInfo(path);
            // Returns null when the path cannot be resolved to a directory or does not exist.
            if (di == null || !di.Exists) return null;
            IntPtr handle = IntPtr.Zero;
            // 50 is only the starting capacity; the list grows as needed.
            List<CmdItem> lst = new List<CmdItem>(50);
            bool isroot = false;
            string cmdname = "";
            string fpath = "";
            // Called from CmdFilterItemList, the path always ends with a backslash, so this is
            // true there. For example, "C:\Tools\" plus "bin" gives "C:\Tools\bin\".
            if (path.Substring(path.Length - 1, 1) == @"\")
            {
                isroot = true;
            }
            try
            {
                Util.WIN32_FIND_DATA wfd;
                handle = Util.FindFirstFile(path + @"\*", out wfd);
                if (handle != IntPtr.Zero)
                {
                    do
                    {
                        if (!wfd.dwFileAttributes.HasFlag(FileAttributes.System) &&
                            !wfd.dwFileAttributes.HasFlag(FileAttributes.Hidden))
                        {
                            if (wfd.dwFileAttributes.HasFlag(FileAttributes.Directory))
                            {
                                //フォルダ
                                fpath = path + (isroot ? "" : @"\") + wfd.cFileName + @"\";
                                cmdname = wfd.cFileName + @"\";
                                // The full path and name are built for "." and ".." too, but those
                                // two are never added to the list.
                                if (wfd.cFileName != "." && wfd.cFileName != "..")
                                {
                                    lst.Add(new CmdItem(this, CmdItem._FOLDER, cmdname, cmdname, fpath, "", ""));
                                }
                            }
                            else
                            {
                                //ファイル
                                fpath = path + (isroot ? "" : @"\") + wfd.cFileName;
                                // File entries use the bare file name as both command and
                                // description, and the joined full path as their path.
                                cmdname = wfd.cFileName;
                                lst.Add(new CmdItem(this, CmdItem._FILE, cmdname, cmdname, fpath, "", ""));
                            }
                        }
                    }
                    while (Util.FindNextFile(handle, out wfd));
                }
            }
            catch (Exception e)
            {
                // A failure is logged, and whatever was collected before it is still sorted and
                // returned.
                Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
            }
            finally
            {
                // The search handle is released in finally, whether the loop ends normally or
                // throws.
                Util.FindClose(handle);
            }
            lst.Sort();
            return lst;
        }

        /// <summary>
        /// ランチャー実行可能なアイテム一覧
        /// </summary>
        /// <returns></returns>
        private List<CmdItem> CmdCreateItemList()
        {
            // Builds the full command set in a fixed order: registered launcher items first, then
            // the ":" commands, then, if enabled, the system programs and shell folders.
            // Duplicates are removed later, by CmdItemList.
            List<CmdItem> cilist = new List<CmdItem>();
            //アイテムリスト
            List<CmdItem> citem = CmdGetItemList(CEnv.ItemList);
            // CmdGetItemList returns null when there are no registered items, so only the built-in
            // entries remain.
            if (citem != null)
            {
                cilist.AddRange(citem);
            }
            //ランチャー
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":new", "ランチャーアイテム追加", "", "", ""));          //アイテム登録
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":setup", "環境設定", "", "", ""));                     //環境設定
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":about", "バージョン情報", "", "", ""));               //バージョン情報
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":logoff", "ログオフ", "", "", ""));                    //ログオフ
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":reboot", "再起動", "", "", ""));                      //再起動
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":shutdown", "シャットダウン", "", "", ""));            //シャットダウン
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":sleep", "スリープ", "", "", ""));                     //スリープ
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":pause", "休止状態", "", "", ""));                     //休止状態
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":lmenu", "ランチャメニュー", "", "", ""));             //ランチャーメニュー
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":rmenu", "設定メニュー", "", "", ""));                 //メインメニュー
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":exit", "終了", "", "", ""));                          //終了
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":openfile", "ファイルを開く", "", "", ""));            //ファイルを開く
            cilist.Add(new CmdItem(this, CmdItem._LAUNCHER, ":openfolder", "フォルダを開く", "", "", ""));          //フォルダを開く
            // With automatic registration off, the list stops here. Only registered items and the
            // ":" commands are then available.
            if (!CEnv.CmdAutoReg) return cilist;
            //プログラム
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "explorer", "エクスプローラー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "regedit", "レジストリエディター", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "regedit.exe")));
            // This entry picks one of two resource strings, depending on whether Util.OS_VER
            // equals 11.
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "powershell", "Powershell", "", "", Util.OS_VER == 11 ? "imageres.dll|312" : "imageres.dll|311"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "calc", "電卓", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "calc.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "cmd", "コマンドプロンプト", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cmd.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "dxdiag", "DirectX診断ツール", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "dxdiag.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "ftp", "ftpクライアント", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "ftp.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "magnify", "拡大鏡", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "magnify.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "osk", "スクリーンキーボード", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "osk.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "notepad", "メモ帳", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "notepad.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "write", "ワードパッド ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "write.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "charmap", "文字コード表", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "charmap.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "eudcedit", "外字エディター", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "eudcedit.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "cleanmgr", "ディスククリーンアップ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cleanmgr.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "control", "コントロールパネル", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "control.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "dfrgui", "ドライブのデフラグと最適化", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "dfrgui.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "eventvwr", "イベントビューア", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "eventvwr.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "msconfig", "システム構成ユーティリティ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msconfig.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "msinfo32", "システム情報", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msinfo32.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "mstsc", "リモートデスクトップ接続", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "mstsc.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "netstat", "ネットワーク接続の有効状態を表示", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "netstat.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "nslookup", "ドメインのIPアドレスを取得", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "nslookup.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shrpubw", "共有フォルダーの作成", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "shrpubw.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "sigverif", "ファイルの署名と確認", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "sigverif.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "taskmgr", "タスクマネージャー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "taskmgr.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "utilman", "ユーティリティマネージャー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "utilman.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "verifier", "ドライバの検証ツールマネージャー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "verifier.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "winver", "Windowsのバージョン情報", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "winver.exe")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "wmimgmt.msc", "WMIコントロール", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "wmimgmt.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "certmgr.msc", "証明書", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "certmgr.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "compmgmt.msc", "コンピューターの管理", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "compmgmt.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "devmgmt.msc", "デバイスマネージャー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "devmgmt.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "diskmgmt.msc", "ドライブの管理（ディスクの管理）", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "diskmgmt.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "fsmgmt.msc", "共有フォルダー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "fsmgmt.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "gpedit.msc", "グループポリシーエディター", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "gpedit.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "lusrmgr.msc", "ローカルユーザーとグループ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "lusrmgr.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "perfmon.msc", "パフォーマンスモニター", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "perfmon.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "rsop.msc", "ポリシーの結果セット", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "rsop.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "secpol.msc", "ローカルセキュリティポリシー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "secpol.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "services.msc", "サービス", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "services.msc")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "joy.cpl", "ゲームコントローラー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "joy.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "firewall.cpl", "Windows Firewall", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "firewall.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "appwiz.cpl", "プログラムの追加と削除", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "appwiz.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "desk.cpl", "ディスプレイのカスタマイズ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "desk.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "hdwwiz.cpl", "デバイスマネージャー", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "hdwwiz.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "inetcpl.cpl", "インターネットオプション", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetcpl.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "intl.cpl", "地域と言語のオプション", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "intl.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "main.cpl", "マウスのプロパティ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "main.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "mmsys.cpl", "サウンドとオーディオデバイスのプロパティ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "mmsys.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "ncpa.cpl", "ネットワーク接続", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "ncpa.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "powercfg.cpl", "電源オプション", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "powercfg.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "sysdm.cpl", "システムのプロパティ", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "sysdm.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "timedate.cpl", "日付と時刻", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "timedate.cpl")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "logoff", "ログオフしてサインイン画面", "", "", "shell32.dll|44"));
            // This entry and the next are the only two that pass the shutdown program and an
            // argument string. "/s" shuts down and "/r" restarts, and "/t 0" sets no delay.
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shutdown", "パソコンのシャットダウン", "shutdown", "/s /t 0", "shell32.dll|27"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "reboot", "パソコンの再起動", "shutdown", "/r /t 0", "shell32.dll|176"));
            // This entry puts the Fonts folder in the fifth argument position and leaves the last
            // one empty, which differs from the "shell:Fonts" entry.
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "fonts", "フォントフォルダー", Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "", ""));
            //shellコマンド
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:AppData", "C:\\Users\\ユーザー名\\AppData\\Roaming", "", "", Application.StartupPath));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:AppUpdatesFolder", "インストールされた更新プログラム", "", "", "shell32.dll|162"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:ChangeRemoveProgramsFolder", "プログラムと機能", "", "", "shell32.dll|162"));
            // Some "shell:" entries repeat their command in the fifth argument position, while
            // most leave it empty.
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Common AppData", "C:\\ProgramData", "shell:Common AppData", "", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:ControlPanelFolder", "すべてのコントロールパネル項目", "", "", "shell32.dll|21"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Desktop", "デスクトップ", "", "", Environment.GetFolderPath(Environment.SpecialFolder.Desktop)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Downloads", "ダウンロード", "", "", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads")));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Fonts", "フォントフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.Fonts)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Personal", "マイドキュメント", "", "", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:My Music", "マイミュージック", "shell:My Music", "", Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:My Pictures", "マイピクチャー", "shell:My Pictures", "", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:My Video", "マイビデオ", "shell:My Video", "", Environment.GetFolderPath(Environment.SpecialFolder.MyVideos)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:MyComputerFolder", "PC", "", "", "shell32.dll|15"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:NetworkPlacesFolder", "ネットワーク", "", "", "shell32.dll|17"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:PrintersFolder", "プリンター", "", "", "shell32.dll|58"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Profile", "ユーザーフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:ProgramFiles", "プログラムのインストールフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Recent", "最近使った項目", "", "", Environment.GetFolderPath(Environment.SpecialFolder.Recent)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:RecycleBinFolder", "ごみ箱", "", "", "shell32.dll|32"));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:SendTo", "送るフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.SendTo)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Startup", "スタートアップフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.System)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:System", "システムフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.System)));
            cilist.Add(new CmdItem(this, CmdItem._PROGRAM, "shell:Windows", "Windowsフォルダー", "", "", Environment.GetFolderPath(Environment.SpecialFolder.Windows)));
            return cilist;
        }

        /// <summary>
        /// アイテムリストからコマンド用アイテムリストを返す
        /// </summary>
        /// <param name="itemlist"></param>
        /// <returns></returns>
        private List<CmdItem> CmdGetItemList(List<BaseItem> itemlist)
        {
            // Returns null for a null or empty list. When items exist but none qualify, it returns
            // an empty list instead.
            if (itemlist == null || itemlist.Count == 0) return null;
            List<CmdItem> lst = new List<CmdItem>();
            foreach (BaseItem li in itemlist)
            {
                // Only file, folder, program and shell launcher items become commands. Groups are
                // searched recursively, and every other type is skipped.
                if (li.Type == LauncherItem._FILE || li.Type == LauncherItem._FOLDER ||
                    li.Type == LauncherItem._PROGRAM || li.Type == LauncherItem._SHELL)
                {
                    //ファイル、フォルダ、プログラム、shell
                    if (li.Name != null && li.Name.Length > 0 && li.Path != null && li.Path.Length > 0 &&
                        (CEnv.CmdAutoReg || (li.Command != null && li.Command.Length > 0)))
                    {
                        lst.Add(new CmdItem(this, CmdItem._ITEM, li));
                    }
                }
                else if (li.IsGrp)
                {
                    //グループ
                    List<CmdItem> sublst = CmdGetItemList(li.ItemList);
                    if (sublst != null)
                    {
                        lst.AddRange(sublst);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        ///TextBoxを表示
        /// テキストクリア
        /// </summary>
        public void CmdShowTbox()
        {
            // If the box is already visible, the method returns at once, so text the user is
            // typing is not cleared.
            if (CmdBox.Visible) return;
            CmdBox.Text = "";
            CmdBox.Visible = true;
            CmdBox.Focus();
            // The IME is switched off after the box gets focus, so typing starts in direct input.
            CmdBox.ImeMode = ImeMode.Off;
        }

        /// <summary>
        /// コマンドボックスフォーカスセット
        /// </summary>
        public void CmdFocusTbox(CmdItem ci = null)
        {
            // Runs on every call, whether or not an item was passed.
            CFormActive(false, false);
            if (ci != null)
            {
                // _IsCmdSetup stays true while the text is replaced by code below, and it is reset
                // once the selection has been set.
                _IsCmdSetup = true;
                int pos = 0;
                // pos marks where the user's own input ends. It is the start of the current
                // selection if there is one, otherwise the end of the text.
                if (CmdBox.SelectionLength > 0)
                {
                    pos = CmdBox.SelectionStart;        //選択中のテキスト始点
                }
                else
                {
                    pos = CmdBox.Text.Length;
                }
                //フォルダ
                if (ci.Type == CmdItem._FOLDER || ci.Type == CmdItem._FILE)
                {
                    CmdBox.Text = ci.Path;
                }
                else
                {
                    CmdBox.Text = ci.Command;
                }
                CmdBoxResize();
                // Selects from pos to the end, so the completed part is highlighted. For example,
                // after typing "no" and picking "notepad", the text becomes "notepad" and "tepad"
                // is selected.
                CmdBox.Select(pos, CmdBox.Text.Length - pos);
                _IsCmdSetup = false;
            }
            // Focus returns to the box in every case, including when no item was passed.
            CmdBox.Focus();
        }
    }
}
