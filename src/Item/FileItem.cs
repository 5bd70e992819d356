/*
 * Represents a file or directory as a menu item. It keeps the FileInfo or DirectoryInfo and the
 * lower-cased extension. The constructors fill Name, Path and Type from a FileInfo, a
 * DirectoryInfo or a raw path. The extension decides the music and image checks. A music file then
 * gets a play part in its menu row and a wider measured text width to fit it. Tooltips and
 * SizeString read the file size and modification time from Fi.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2.Item
{
	//
	//	ファイルアイテム
	//	拡張情報付き基本アイテムクラス
	//
	public class FileItem : BaseItem
	{
		/// <summary>
		/// Set for files; stays null for directories, for the parameterless constructors and when
		/// the path lookup fails.
		/// </summary>
		public FileInfo Fi;

		/// <summary>
		/// Set for directories; stays null for files.
		/// </summary>
		public DirectoryInfo Di;

        /// <summary>
        /// Null when no file information exists, which makes IsMusicFile and IsImageFile return
        /// false.
        /// </summary>
        protected string _lext;     //アイテム拡張子小文字保存

        //最終更新日時
        public override DateTime LastWriteTime
        {
            get
            {
                // With neither Fi nor Di set, the current time is returned.
                if (Fi != null)
                    return Fi.LastWriteTime;
                if (Di != null)
                    return Di.LastWriteTime;
                return DateTime.Now;
            }
        }

        //音楽ファイルかどうか
        public override bool IsMusicFile
        {
            get
            {
                if (_lext == null)
                    return false;

                // Extensions not listed here defer to the base class.
                if (_lext == ".wav" || _lext == ".mid" || _lext == ".wma" || _lext == ".wmv" || _lext == ".aac" || _lext == ".m4a" || _lext == ".mp3")
                    return true;

                return base.IsMusicFile;
            }
        }

        public override bool IsImageFile
        {
            get
            {
                if (_lext == null)
                    return false;

                if (_lext == ".bmp" || _lext == ".png" || _lext == ".jpg" || _lext == ".jpeg" || _lext == ".gif" || _lext == ".tif" || _lext == ".tiff")
                    return true;

                return base.IsImageFile;
            }
        }


        /// <summary>
        /// 引数なしコンストラクタ
        /// </summary>
        public FileItem()
        {
        }

        /// <summary>
        /// 空アイテム生成コンストラクタ
        /// </summary>
        /// <param name="cf"></param>
        public FileItem(CLaunchForm cf)
        {
            CForm = cf;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~FileItem()
        {
            // The finalizer only drops the two info references.
            Fi = null;
            Di = null;
        }

        /// <summary>
        /// ファイルアイテム生成コンストラクタ
        /// </summary>
        public FileItem(CLaunchForm cf, FileInfo fi)
        {
            CForm = cf;
            Type = 1;
            // The extension is lower-cased, so ".LNK" also matches.
            _lext = fi.Extension.ToLower();

            //拡張子は非表示
            if (_lext == ".lnk" || _lext == ".url")
            {
                // ".lnk" and ".url" are both four characters long, so "Tool.lnk" becomes "Tool".
                Name = fi.Name.Substring(0, fi.Name.Length - 4);
            }
            else
            {
                Name = fi.Name;
            }
            Path = fi.FullName;
            Fi = fi;
        }

        /// <summary>
        /// ドキュメントアイテム生成コンストラクタ
        /// </summary>
        public FileItem(CLaunchForm cf, int type, DirectoryInfo di)
        {
            CForm = cf;
            Type = type;
            Name = di.Name;
            Path = di.FullName;
            Di = di;
        }

        /// <summary>
        /// その他アイテム生成コンストラクタ
        /// </summary>
        public FileItem(CLaunchForm cf, int type, string name, string path, string prm = "")
        {
            CForm = cf;
            Type = type;
            Name = name;
            Path = path;
            Prm = prm;

            try
            {
                // File.GetAttributes throws for a missing path. The empty catch then leaves Fi, Di
                // and _lext null, but Name, Path and Prm stay set.
                if (File.GetAttributes(path).HasFlag(FileAttributes.Directory))
                {
                    Di = Util.GetDirectoryInfo(path);
                }
                else
                {
                    Fi = Util.GetFileInfo(path);
                    // The extension is recorded only when Util.GetFileInfo returns an object.
                    if ( Fi != null)
                        _lext = Fi.Extension.ToLower();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CompareTo()
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override int CompareTo(object obj)
        {
            FileItem b = obj as FileItem;
            // obj must be a FileItem. Higher Type sorts first, because this 3 against b 1 gives 1
            // - 3 = -2. Equal types then order by Name.
            int r = b.Type - this.Type;
            if (r == 0)
                r = this.Name.CompareTo(b.Name);
            return r;
        }

        /// <summary>
        /// メニュー重量化パーツ作成 : MenuList.AddItemList()からコールバックされる
        /// </summary>
        /// <param name="pm"></param>
        public override bool CreatePart(CLaunchMenu pm)
        {
            //曲再生アイコンを追加
            if (IsMusicFile)
            {
                // Music rows get a fresh part list holding one FuncItem with code 149. It sits in
                // a MenuHeight square at the right end of the row, and the base class's CreatePart
                // still runs afterwards.
                PartList = new List<BaseItem>();
                FuncItem fi = new FuncItem(CForm, pm,
                                 149, "再生", "", Util.UIStr.Play, "", this);
                fi.MenuRect = new Rectangle(MenuRect.Width - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, CEnv.MenuHeight);
                PartList.Add(fi);
            }

            return base.CreatePart(pm);
        }


        /// <summary>
        /// アイテム文字列のサイズを測る
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        public override Size MeasureText(Graphics g, Font ft)
        {
            Size sz = base.MeasureText(g, ft);
            if (IsMusicFile)
            {
                // The width grows by MenuHeight to leave room for the play square added in
                // CreatePart.
                sz.Width += (CEnv.MenuHeight);
            }
            return sz;
        }

        /// <summary>
        /// マウスガイド文字列の取得
        /// </summary>
        /// <returns></returns>
        public override string TipString()
        {
            return TipString(Util.TipStat.Both);
        }

        /// <summary>
        /// マウスガイド文字列の取得
        /// </summary>
        /// <returns></returns>
        public override string TipString(Util.TipStat ts)
        {
            //名前のみ
            if (ts == Util.TipStat.Title)
                return Name;

            //名前＋パスまたは詳細
            if (ts == Util.TipStat.Both || ts == Util.TipStat.NameDetail || ts == Util.TipStat.Detail)
            {
                StringBuilder sb = new StringBuilder();

                if (ts == Util.TipStat.Both)
                {
                    sb.Append(Name);
                }
                // Types 3 and 7 show the path. Other items with a FileInfo show size and
                // modification time. Directories show only the name, under Both.
                if (Type == 3 || Type == 7)
                {
                    if (sb.Length > 0)
                        sb.Append("\r\n");
                    sb.Append(Path);
                }
                else if (Fi != null)
                {
                    // The thresholds are decimal but the divisors are powers of 1024. For example,
                    // 1,500,000 bytes is over 1,000,000 and prints as 1500000/1048576 = "1.43 MB".
                    if (sb.Length > 0)
                        sb.Append("\r\n");

                    //ファイルサイズ
                    if (Fi.Length > (1000 * 1000 * 1000))
                        sb.Append("[サイズ] " + String.Format("{0:F2}", Fi.Length / (1024.0M * 1024.0M * 1024.0M)) + " GB");
                    else if (Fi.Length > (1000 * 1000))
                        sb.Append("[サイズ] " + String.Format("{0:F2}", Fi.Length / (1024.0M * 1024.0M)) + " MB");
                    else if (Fi.Length > 1000)
                        sb.Append("[サイズ] " + String.Format("{0:F2}", Fi.Length / 1024.0M) + " KB");
                    else
                        sb.Append("[サイズ] " + Fi.Length.ToString() + " byte");

                    // The size line was just appended, so this line break is always added.
                    if (sb.Length > 0)
                        sb.Append("\r\n");
                    //更新日付
                    sb.Append("[更新日時] " + Fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm"));
                }
                return sb.ToString();
            }

            // TipStat values not handled above fall back to the name alone.
            return Name;
        }

        /// <summary>
        /// ファイルサイズを文字列化
        /// </summary>
        public string SizeString()
        {
            // Uses the same scale as the tooltip without the label. For example, 999 gives "999
            // byte" and 2048 gives "2.00 KB". The result is empty when Fi is null.
            StringBuilder sb = new StringBuilder();

            if (Fi != null)
            {
                if (Fi.Length > (1000 * 1000 * 1000))
                    sb.Append(String.Format("{0:F2}", Fi.Length / (1024.0M * 1024.0M * 1024.0M)) + " GB");
                else if (Fi.Length > (1000 * 1000))
                    sb.Append(String.Format("{0:F2}", Fi.Length / (1024.0M * 1024.0M)) + " MB");
                else if (Fi.Length > 1000)
                    sb.Append(String.Format("{0:F2}", Fi.Length / 1024.0M) + " KB");
                else
                    sb.Append(Fi.Length.ToString() + " byte");
            }
            return sb.ToString();
        }

    } // FileItem

}
