/*
 * Represents clipboard history entries (text, or an image saved as a PNG under
 * CLaunchEnv.Path_Clip), snippet groups, and the control parts of the clipboard menu (tabs,
 * paging, pin, search and action entries), all told apart only by the integer Type. Lists persist
 * through the nested ClipData class: WriteClipList turns items into a ClipData tree,
 * XML-serializes it and writes it Rijndael-encrypted, and ReadClipList decrypts, deserializes and
 * rebuilds items through the ClipData constructor. The menu builds header and search rows with
 * CreatePart, then sizes and paints items with MeasureText, DrawPart and DrawMenuStr. Clicks
 * arrive at ExecL, ExecR and ExecM, which mostly forward to the owning CLaunchForm, often with the
 * target item carried in Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CLaunch2.Item {

    /// <summary>
    /// クリップ項目
    /// </summary>
    public class ClipItem : FuncItem {
        /// <summary>
        /// Each Paste*, GroupItem and Separator member repeats the number of an earlier member. The
        /// checks in this class compare the raw int Type with literal numbers and do not go through
        /// this enum.
        /// </summary>
        public enum Types {
            Text = 913,
            SpecialText1 = 914,
            SpecialText2 = 915,
            SpecialText3 = 916,
            Group = 921,
            Separate = 922,
            Break = 923,
            PasteFix = Text,
            PasteFixSp1 = SpecialText1,
            PasteFixSp2 = SpecialText2,
            PasteFixSp3 = SpecialText3,
            GroupItem = Group,
            Separator = Separate
        }

        /// <summary>
        /// Title has the same value, 913, as Types.Text.
        /// </summary>
        public enum ClipType {
            Snippet = 911,
            Title = 913
        }

        /// <summary>
        /// A locked item can always be dragged. Otherwise the base class decides.
        /// </summary>
        public override bool IsDragOkItm { get { if (Lock) return true; else return base.IsDragOkItm; } }

        /// <summary>
        /// The default '0' still produces a "&amp;0 " prefix in DispName. '-' removes the prefix,
        /// and GetDispItemList never renumbers an item that has it.
        /// </summary>
        public char KeyChar = '0';
        /// <summary>
        /// Holds the text of text-type items. An image item (912) keeps its file name in Path
        /// instead, and ClipData stores that Path in its own ClipTxt field.
        /// </summary>
        public string ClipTxt;
        /// <summary>
        /// Persisted through ClipData. While set, DrawMenuStr draws a lock icon in place of the
        /// side label, and IsDragOkItm returns true.
        /// </summary>
        public bool Lock;
        /// <summary>
        /// Nested child items. GetMenuItemList renumbers them and shows them as a submenu, and
        /// Clone and ClipData both copy them recursively.
        /// </summary>
        public List<ClipItem> ClipList;
        /// <summary>
        /// Lazily loaded image cache. DelItem and the finalizer dispose it.
        /// </summary>
        private Image _ClipImg;
        /// <summary>
        /// Caches the result of GetDispName. Only UpdateClipTxt clears it, so assigning ClipTxt
        /// directly leaves the cached text as it was.
        /// </summary>
        private string _DispName;
        public Image ClipImg {
            get {
                // Path is relative to the clip folder. If Util.GetImage returns null, nothing is
                // cached and the next access tries the load again.
                if (_ClipImg == null) _ClipImg = Util.GetImage(System.IO.Path.Combine(CLaunchEnv.Path_Clip, Path));
                return _ClipImg;
            }
        }
        public string DispName {
            get {
                StringBuilder bld = new StringBuilder();
                // With KeyChar '3' and Name "abc" the result is "&3 abc". The '&' prefix lets
                // WinForms text drawing underline the key character.
                if (KeyChar != '-') {
                    bld.Append("&");
                    bld.Append(KeyChar.ToString());
                    bld.Append(" ");
                }
                // A non-empty Name takes priority. Otherwise the text built by GetDispName is used
                // and cached on first use.
                if (Name != null && Name.Length > 0) {
                    bld.Append(Name);
                }
                else {
                    if (_DispName == null) _DispName = GetDispName();
                    bld.Append(_DispName);
                }
                return bld.ToString();
            }
        }

        /// <summary>
        /// 再選択保存用クリップリストアイテムにキー文字を設定して返す
        /// </summary>
        /// <param name="citmlist"></param>
        /// <returns></returns>
        public static List<ClipItem> GetDispItemList(List<ClipItem> citmlist) {
            // Changes KeyChar on the caller's items in place. The returned list is new, but it
            // holds the same instances.
            List<ClipItem> newlist = new List<ClipItem>();
            char k = '1';
            foreach (ClipItem itm in citmlist) {
                // Items where IsSepBreak is true, or whose KeyChar is '-', keep their value and
                // use up no number. Example: [a, separator, b('-'), c] gives a='1' and c='2'.
                if (!itm.IsSepBreak && itm.KeyChar != '-') {
                    itm.KeyChar = k;
                    // The sequence runs '1' to '9', then 'A' onward. After 'Z' the counter keeps
                    // going into the following character codes.
                    if (k == '9') k = 'A';
                    else k++;
                }
                newlist.Add(itm);
            }
            return newlist;
        }

        /// <summary>
        /// クリップリスト→CliDataListコンバート
        /// クリップリストに含まれなくていい項目を省いた再選択保存用CliDataListを返す
        /// </summary>
        /// <param name="citmlist"></param>
        /// <param name="savename">タイトルの保存有無</param>
        /// <returns></returns>
        public static List<ClipData> GetClipDataList(List<ClipItem> citmlist, bool savename) {
            // Always returns a list, empty for null or empty input, so callers never see null.
            List<ClipData> cdatlist = new List<ClipData>();
            if (citmlist == null || citmlist.Count == 0) return cdatlist;
            foreach (ClipItem citm in citmlist) {
                // Only content and group types (911–916, 921–923) are kept at the top level; menu
                // parts and action entries are dropped. Children reach the result through the
                // ClipData constructor, which copies them without this filter.
                if (citm.Type == 911 ||
                    citm.Type == 912 ||
                    citm.Type == 913 ||
                    citm.Type == 914 ||
                    citm.Type == 915 ||
                    citm.Type == 916 ||

                    citm.Type == 921 ||
                    citm.Type == 922 ||
                    citm.Type == 923
                    ) cdatlist.Add(new ClipData(citm, savename));
            }
            return cdatlist;
        }

        /// <summary>
        /// CliDataList→再選択保存用クリップリストコンバート
        /// CliDataListに含まれていない分は削除されている状態で返す
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="cdatlist"></param>
        /// <returns></returns>
        public static List<ClipItem> GetClipItemList(CLaunchForm cf, List<ClipData> cdatlist) {
            // Returns an empty list for null input. ReadClipList relies on this when the file is
            // missing or fails to load.
            List<ClipItem> citmlist = new List<ClipItem>();
            if (cdatlist == null || cdatlist.Count == 0) return citmlist;
            foreach (ClipData cdat in cdatlist)
                citmlist.Add(new ClipItem(cf, cdat));
            return citmlist;
        }

        /// <summary>
        /// 再選択保存用クリップリスト書き込み
        /// ClipDataList
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="cliplist"></param>
        /// <param name="savename">タイトルの保存設定</param>
        /// <returns></returns>
        public static bool WriteClipList(string filepath, List<ClipItem> cliplist, bool savename) {
            // Makes sure the clip folder exists. Image PNGs referenced by Path live in that
            // folder.
            if (!Directory.Exists(CLaunchEnv.Path_Clip)) Directory.CreateDirectory(CLaunchEnv.Path_Clip);
            List<ClipData> ldat = GetClipDataList(cliplist, savename);

            try {
                // An empty list deletes the file instead of writing it, so a later ReadClipList
                // returns an empty list. File.Delete does not throw when the file is already
                // absent.
                if (ldat != null && ldat.Count > 0) {
                    // XmlSerializer works on the public fields. The DataContract and DataMember
                    // attributes on ClipData have no effect on it.
                    XmlSerializer serializer = new XmlSerializer(typeof(List<ClipData>));
                    // Uses Util.BYTE_Key and Util.BYTE_IV with the algorithm's default mode and
                    // padding. ReadClipList must use the same pair, or the file cannot be read
                    // back.
                    using (SymmetricAlgorithm alg = new RijndaelManaged()) {
                        ICryptoTransform enc = alg.CreateEncryptor(Util.BYTE_Key, Util.BYTE_IV);
                        using (FileStream fs = new FileStream(filepath, FileMode.Create)) {
                            // Returning inside the using blocks still disposes the CryptoStream
                            // before the FileStream. That writes the final padded block before the
                            // file closes, and without it the file would be truncated.
                            using (CryptoStream cs = new CryptoStream(fs, enc, CryptoStreamMode.Write)) {
                                serializer.Serialize(cs, ldat);
                                return true;
                            }
                        }
                    }
                }
                else {
                    // Reached when the filtered list is empty, including when cliplist is null.
                    File.Delete(filepath);
                    return true;
                }
            }
            catch (Exception e) {
                // Any exception from folder, file, crypto or serialization work is logged under
                // "Class.Method" and the method returns false.
                Util.WriteErr(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name, e);
            }
            return false;
        }

        /// <summary>
        /// 再選択保存用クリップリスト読込→クリップリスト
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="cf"></param>
        /// <returns></returns>
        public static List<ClipItem> ReadClipList(string filepath, CLaunchForm cf) {
            // Stays null when the file is missing or any step fails. GetClipItemList then returns
            // an empty list, so this method always returns a list.
            List<ClipData> ldat = null;
            try {
                if (File.Exists(filepath)) {
                    object obj = null;
                    XmlSerializer serializer = new XmlSerializer(typeof(List<ClipData>));
                    using (SymmetricAlgorithm alg = new RijndaelManaged()) {
                        ICryptoTransform enc = alg.CreateDecryptor(Util.BYTE_Key, Util.BYTE_IV);
                        using (FileStream fs = new FileStream(filepath, FileMode.Open)) {
                            using (CryptoStream cs = new CryptoStream(fs, enc, CryptoStreamMode.Read)) {
                                // A wrong key, a damaged file or malformed XML throws here. The
                                // exception is caught below and logged.
                                obj = serializer.Deserialize(cs);
                            }
                        }
                    }
                    // A failed cast is caught by the same handler.
                    ldat = (List<ClipData>)obj;
                }
            }
            catch (Exception e) {
                Util.WriteErr(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name, e);
            }
            //再選択保存用CliDataList→クリップリスト
            return GetClipItemList(cf, ldat);
        }

        public ClipItem() {
        }
        /// <summary>
        /// When the object is collected, disposes the cached image if one was loaded.
        /// </summary>
        ~ClipItem() {
            ClipList = null;
            if (_ClipImg != null) {
                _ClipImg.Dispose();
                _ClipImg = null;
            }
        }

        /// <summary>
        /// Only image items do anything here: they delete their PNG from the clip folder and drop
        /// the cached image. Every other type is left unchanged.
        /// </summary>
        public void DelItem() {
            if (Type == 912) {
                System.IO.File.Delete(System.IO.Path.Combine(CLaunchEnv.Path_Clip, Path));
                if(_ClipImg != null) {
                    _ClipImg.Dispose();
                    _ClipImg = null;
                }
            }
        }

        /// <summary>
        /// クリップ項目を作る
        /// </summary>
        ///<param name="cf">フォーム</param>
        /// <param name="type">タイプ</param>
        /// <param name="name">表示名</param>
        /// <param name="keychar">ショートカットキー文字</param>
        /// <param name="cliplist">リスト</param>
        public ClipItem(CLaunchForm cf, int type, string name, char keychar = '0', List<ClipItem> cliplist = null) {
            // General constructor. KeyChar defaults to '0', and cliplist sets the child list
            // directly without copying it.
            CForm = cf;
            Type = type;
            Name = name;
            KeyChar = keychar;
            ClipList = cliplist;
        }
        /// <summary>
        /// クリップ項目を作る
        /// </summary>
        ///<param name="cf">フォーム</param>
        /// <param name="type">タイプ</param>
        /// <param name="name">表示名</param>
        /// <param name="keychar">ショートカットキー文字</param>
        /// <param name="obj"></param>
        public ClipItem(CLaunchForm cf, int type, string name, char keychar, object obj) {
            // Used for action entries whose Tag is the target ClipItem. ExecL and GetIconStr read
            // it back with "as ClipItem".
            CForm = cf;
            Type = type;
            Name = name;
            KeyChar = keychar;
            Tag = obj;
        }

        /// <summary>
        /// クリップ項目を作る
        /// </summary>
        ///<param name="cf">フォーム</param>
        /// <param name="type">タイプ</param>
        /// <param name="name">表示名</param>
        public ClipItem(CLaunchForm cf, int type, string name, string txt) {
            // KeyChar stays at '0' and Tag stays unset.
            CForm = cf;
            Type = type;
            Name = name;
            ClipTxt = txt;
        }

        /// <summary>
        /// クリップ項目を作る
        /// テキスト
        /// </summary>
        ///<param name="cf">フォーム</param>
        ///<param name="txt"></param>
        public ClipItem(CLaunchForm cf, string txt) {
            // Creates a text history item of type 911 with no Name, so DispName falls back to the
            // first 80 characters of txt.
            CForm = cf;
            Type = 911;
            ClipTxt = txt;
        }

        /// <summary>
        /// クリップ項目を作る
        /// 画像
        /// </summary>
        ///<param name="cf">フォーム</param>
        ///<param name="img"></param>
        public ClipItem(CLaunchForm cf, Image img) {
            CForm = cf;
            Type = 912;
            if (img != null) {
                // The file name is a local timestamp in the form yyyyMMdd_HHmmss_ followed by a
                // random file name and ".png". The random part keeps two captures within the same
                // second from colliding.
                Path = DateTime.Now.ToString("yyyyMMdd_HHmmss_") + System.IO.Path.GetRandomFileName() + ".png";
                if (!Directory.Exists(CLaunchEnv.Path_Clip)) Directory.CreateDirectory(CLaunchEnv.Path_Clip);
                using (FileStream fs = File.Create(System.IO.Path.Combine(CLaunchEnv.Path_Clip, Path)))
                    img.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                // This width/height label becomes the display text, because GetDispName returns
                // Name for type 912. ClipData also saves it even when titles are not being saved.
                Name = "幅[" + img.Width.ToString() + "] x 高さ[" + img.Height.ToString() + "]";
            }
        }

        /// <summary>
        /// 再選択保存用CLipDataからクリップ項目を作る
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="cdat"></param>
        public ClipItem(CLaunchForm cf, ClipData cdat) {
            CForm = cf;
            Type = cdat.Type;
            Lock = cdat.Lock;
            Name = cdat.Name;
            // For images, ClipData.ClipTxt holds the file name, which goes back into Path.
            if (Type == 912) Path = cdat.ClipTxt;
            else ClipTxt = cdat.ClipTxt.Replace("\n", "\r\n").Replace("\r\r", "\r");
            // KeyChar is not restored here. GetDispItemList assigns it when the list is shown.
            if (cdat.ClipList != null && cdat.ClipList.Count > 0) {
                ClipList = new List<ClipItem>();
                foreach (ClipData cc in cdat.ClipList)
                    ClipList.Add(new ClipItem(cf, cc));
            }
        }

        /// <summary>
        ///クリップ項目を別インスタンスへクローン
        /// </summary>
        /// <param name="cf"></param>
        /// <returns></returns>
        public override BaseItem Clone(CLaunchForm cf) {
            // Copies Type, Name, ClipTxt, Path, the cached image and the children recursively.
            // KeyChar, Lock and Tag are not carried over.
            ClipItem citm = new ClipItem(cf, Type, Name, ClipTxt);
            citm.Path = Path;
            // The clone shares the same Path, so calling DelItem on either instance deletes the
            // PNG that both refer to.
            if (_ClipImg != null) citm._ClipImg = (Image)_ClipImg.Clone();
            if (ClipList != null && ClipList.Count > 0) {
                citm.ClipList = new List<ClipItem>();
                foreach (ClipItem c in ClipList) {
                    citm.ClipList.Add((ClipItem)c.Clone(cf));
                }
            }
            return citm;
        }

        /// <summary>
        /// アイコン表示用文字列
        /// </summary>
        /// <returns></returns>
        public override string GetIconStr() {
            // Type 940 is the lock toggle. Its icon shows the unlock string when the target item
            // is already locked.
            if (Type == 940) {
                ClipItem itm = Tag as ClipItem;
                if (itm != null && itm.Lock) return Util.UIStr.Unlock;
                return Util.UIStr.Lock;
            }
            return base.GetIconStr();
        }

        /// <summary>
        /// アイコン返す
        /// </summary>
        public override Bitmap GetIcon(int iconsize) {
            Bitmap icon = null;
            // The Util.OS_VER value of 11 selects different shell32 icon resources for image and
            // text types. Group items take their icon from CLaunchEnv.EnvPath.
            switch (Type) {
                case 912:
                    if (Util.OS_VER == 11) icon = Util.GetIcon("shell32.dll|127", iconsize);
                    else icon = Util.GetIcon("shell32.dll|325", iconsize);
                    break;
                case 913:
                case 914:
                case 915:
                case 916:
                    if (Util.OS_VER == 11) icon = Util.GetIcon("shell32.dll|126", iconsize);
                    else icon = Util.GetIcon("shell32.dll|70", iconsize);
                    break;
                case 921:
                    icon = Util.GetIcon(CLaunchEnv.EnvPath, iconsize);
                    break;
                case 952:
                    icon = Util.GetIcon("shell32.dll|22", iconsize);
                    break;
                default:
                    if (Util.OS_VER == 11) icon = Util.GetIcon("shell32.dll|126", iconsize);
                    else icon = Util.GetIcon("shell32.dll|0", iconsize);
                    break;
            }
            return icon;
        }

        /// <summary>
        /// 表示名を作る
        /// </summary>
        /// <returns></returns>
        public string GetDispName() {
            string str = "";
            // Text types use up to 80 characters of ClipTxt, and image types return Name
            // unchanged. Any other type returns an empty string.
            switch (Type) {
                case 911:
                case 913:
                case 914:
                case 915:
                case 916:
                    if (ClipTxt == null) return "";
                    str = ClipTxt.Length > 80 ? ClipTxt.Substring(0, 80) : ClipTxt;
                    break;
                case 912:
                    return Name;
            }
            // Each tab, CR and LF becomes its own space, so "ab\r\ncd" becomes "ab  cd" with two
            // spaces.
            str = Regex.Replace(str, "\\t|\\n|\\r", " ");
            return str;
        }

        /// <summary>
        /// クリップ文字列更新
        /// </summary>
        /// <param name="txt"></param>
        public void UpdateClipTxt(string txt) {
            ClipTxt = txt;
            // Clears the cache so the next DispName call rebuilds its text from the new ClipTxt.
            _DispName = null;
        }

        /// <summary>
        /// メニュー項目リスト
        /// </summary>
        /// <returns></returns>
        public override List<BaseItem> GetMenuItemList() {
            List<BaseItem> itmlist = new List<BaseItem>();
            if (ClipList != null && ClipList.Count > 0) {
                // The children are renumbered every time the submenu is built, so key characters
                // follow the current order.
                itmlist.AddRange(GetDispItemList(ClipList));
            }
            return itmlist;
        }

        /// <summary>
        /// OR実行
        /// LAlt
        /// </summary>
        public override bool ExecL(Point pt) {
            // Most cases forward to CForm. Cases that reopen or keep a menu return false, and
            // cases that finish an action return true; the caller interprets the flag.
            switch (Type) {
                // Pastes this item itself. Image items (912) can be pasted here, unlike with a
                // middle click.
                case 911:    //クリップ貼付
                case 912:
                case 913:
                case 914:
                case 915:
                case 916:
                    CForm.PasteClipItem(this, false);
                    return true;
                case 933:
                    // Pastes the Tag target with the flag set to true, the same flag ExecM passes
                    // for a middle-click paste.
                    CForm.PasteClipItem(this.Tag as ClipItem, true);
                    return true;
                case 941:
                case 942:
                case 943:
                case 944:
                case 945:
                case 946:
                    // Passes the action Type on to PasteClipItem. The conversion each type
                    // performs is shown by its label in DrawMenuStr.
                    CForm.PasteClipItem(this.Tag as ClipItem, false, Type);
                    return true;
                case 939:
                    ClipItem citm = this.Tag as ClipItem;
                    if (citm == null) return true;
                    // For an image target, MemoAdd receives the loaded image; for any other target
                    // it receives the text. The memo opens at the current cursor position.
                    if (citm.Type == 912) CForm.MemoAdd(Cursor.Position, citm.ClipImg);
                    else CForm.MemoAdd(Cursor.Position, citm.ClipTxt);
                    return true;
                case 934:    //コピー
                    CForm.CopyClipItem(this.Tag as ClipItem);
                    return true;
                case 935: //クリップボードメニューへ移動
                    // When FixClipItem succeeds, the fixed-phrase menu opens at the same place.
                    // When it fails, the handler just reports completion.
                    if (CForm.FixClipItem(this.Tag as ClipItem)) {
                        CForm.OpenClipMenu(PMenu.Location, Rectangle.Empty, true, (int)CLaunchMenu.MenuType.ClipFix);
                        return false;
                    }
                    return true;
                case 96: //クリップボードメニュー環境設定
                    CForm.DlgCEnv("クリップボード");
                    return true;

                case 940:
                    ClipItem ci3 = this.Tag as ClipItem;
                    if (ci3 == null) return true;
                    // Flips the lock, lets the form update its list, and closes this menu's
                    // children. It then reactivates the target's menu and reopens the clip menu at
                    // that menu's location.
                    ci3.Lock = !ci3.Lock;
                    CForm.LockClipList(ci3);
                    if(PMenu != null) PMenu.CloseChildAll(true, false);
                    if (ci3.PMenu != null) ci3.PMenu.CMenuActive(true);
                    CForm.OpenClipMenu(ci3.PMenu.Location, Rectangle.Empty, false);
                    return false;
                case 936:
                    // Deletes the Tag target. This menu is passed in both menu parameters.
                    CForm.DelClipList(this.Tag as ClipItem, true, PMenu, PMenu);
                    return false;
                case 937:
                    citm = this.Tag as ClipItem;
                    if (citm != null) CForm.WebSearch(citm.ClipTxt);
                    return true;
                case 938:
                    citm = this.Tag as ClipItem;
                    if (citm == null) return false;
                    CForm.DisposeClipMenu();
                    FileInfo fi = Util.SaveFileDialog(CForm, "名前を付けて画像を保存", "画像ファイル (*.png)|*.png|画像ファイル (*.bmp)|*.bmp|画像ファイル (*.jpg)|*.jpg");
                    // A cancelled save dialog returns false, and no image is written.
                    if (fi == null) return false;
                    Util.SaveImg(fi.FullName, citm.ClipImg);
                    return true;

                case 931:
                    // Any answer other than Yes cancels, and the history stays as it is.
                    if (MsgBox.ShowDialog(PMenu, "クリップボード履歴を全て削除します。\r\nよろしいですか？", "クリップボード履歴削除", MsgBox.IconStat.Question) != DialogResult.Yes) return true;
                    CForm.ClsClipList();
                    return true;

                case 932:
                    CForm.DisposeClipMenu();
                    // The clip menu is disposed before the modal history dialog opens on the Tag
                    // item.
                    DlgClipHis dlg = new DlgClipHis(CForm, this.Tag as ClipItem);
                    dlg.ShowDialog(CForm);
                    return true;

                case 953:
                    // The tab entries switch the clip menu between history (menu type 0) and fixed
                    // phrases, keeping its position.
                    CForm.OpenClipMenu(PMenu.Location,Rectangle.Empty, true, 0);
                    return false;
                case 954:
                    CForm.OpenClipMenu(PMenu.Location, Rectangle.Empty, true, (int)CLaunchMenu.MenuType.ClipFix);
                    return false;
                case 956:
                    return false;
                case 955:
                    // PageNum counts from 1. Previous and next move only while the new page stays
                    // within 1..PageMax, so nothing happens on the first or last page.
                    if (PMenu.PageNum > 1) CForm.OpenClipMenu(PMenu.Location, Rectangle.Empty, true, -1, PMenu.PageNum - 1);
                    return false;
                case 957:
                    if (PMenu.PageNum < PMenu.PageMax) CForm.OpenClipMenu(PMenu.Location, Rectangle.Empty, true, -1, PMenu.PageNum + 1);
                    return false;
                case 958:
                    PMenu.ClsSearchTbx();
                    return false;

                case 959:
                    PMenu.ImageOnlyFilter();
                    return false;

                default:
                    return base.ExecL(pt);
            }
        }

        /// <summary>
        /// OR実行
        /// 右クリック
        /// </summary>
        public override bool ExecR(Point pt) {
            // Only content types open the right-click menu for this item. Every type returns
            // false.
            switch (Type) {
                case 911:
                case 912:
                case 913:
                case 914:
                case 915:
                case 916:
                    CForm.OpenRMenu(pt, Rectangle.Empty, this, false);
                    return false;
            }
            return false;
        }

        /// <summary>
        /// OR実行
        /// ホイールクリック
        /// </summary>
        public override bool ExecM(Point pt) {
            // A middle click pastes text-type items with the flag set to true. Image items are
            // excluded.
            switch (Type) {
                case 911:
                case 913:
                case 914:
                case 915:
                case 916:
                    CForm.PasteClipItem(this, true);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// クリップボードメニュー部品作成
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public override bool CreatePart(CLaunchMenu pm) {
            // Type 951 builds the header row. The two tab buttons are laid out left to right, each
            // as wide as its measured text plus two margins.
            if (Type == 951) {
                Graphics g = pm.CreateGraphics();
                PartList = new List<BaseItem>();

                TextFormatFlags tmflg = TextFormatFlags.VerticalCenter;

                int ix = MenuRect.Left;
                int iy = MenuRect.Top;
                Size tsz = TextRenderer.MeasureText(g, "クリップ履歴", CEnv.MenuFont, new Size(int.MaxValue, int.MaxValue), tmflg);
                ClipItem p1 = new ClipItem(CForm, 953, "クリップ履歴");
                // Every part is MenuRect.Height minus one margin tall, so the row leaves a margin
                // below the buttons.
                p1.MenuRect = new Rectangle(ix, iy, tsz.Width + pm._Margin * 2, MenuRect.Height - pm._Margin);
                p1.PMenu = pm;
                PartList.Add(p1);
                ix += tsz.Width + (pm._Margin * 2);
                tsz = TextRenderer.MeasureText(g, "定型文", CEnv.MenuFont, new Size(int.MaxValue, int.MaxValue), tmflg);
                p1 = new ClipItem(CForm, 954, "定型文");
                p1.MenuRect = new Rectangle(ix, iy, tsz.Width + pm._Margin * 2, MenuRect.Height - pm._Margin);
                p1.PMenu = pm;
                PartList.Add(p1);
                // Paging buttons exist only in the history menu. The fixed-phrase menu shows just
                // the tabs and the pin.
                if (pm.IsMenuType == CLaunchMenu.MenuType.Clip ) {
                    p1 = new ClipItem(CForm, 955, "前ページ");
                    // Buttons are anchored from the right edge. With MenuHeight 20 and Right 300:
                    // previous spans 200–220, page number 220–260, next 260–280, and the pin
                    // 280–300.
                    p1.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight * 5, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height - pm._Margin);
                    p1.PMenu = pm;
                    PartList.Add(p1);
                    p1 = new ClipItem(CForm, 956, "現ページ");
                    p1.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight * 4, MenuRect.Top, CEnv.MenuHeight * 2, MenuRect.Height - pm._Margin);
                    p1.PMenu = pm;
                    PartList.Add(p1);
                    p1 = new ClipItem(CForm, 957, "次ページ");
                    p1.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight * 2, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height - pm._Margin);
                    p1.PMenu = pm;
                    PartList.Add(p1);
                }
                //ピン留めアイコン
                FuncItem p3 = new FuncItem(CForm, pm, 144, "ピン留め", "", "", "", null);
                // The pin is a FuncItem of type 144 whose Tag points back to this header item.
                p3.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height - pm._Margin);
                p3.Tag = this;
                PartList.Add(p3);
                // The Graphics object is released here; it was needed only to measure the tab
                // texts.
                g.Dispose();
                return true;
            }else if (Type == 952) {
                // Type 952 shows the search box, then adds full-height clear and image-only
                // buttons at Right−2×MenuHeight and Right−MenuHeight.
                pm.ShowSearchTbx(this,false);
                PartList = new List<BaseItem>();
                //検索ワードクリア
                ClipItem p2 = new ClipItem(CForm, 958, "検索ワードクリア");
                p2.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight * 2, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height);
                p2.PMenu = pm;
                PartList.Add(p2);
                //画像のみ表示
                p2 = new ClipItem(CForm, 959, "画像のみ表示");
                p2.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height);
                p2.PMenu = pm;
                PartList.Add(p2);
                return true;
            }
            return false;
        }

        /// <summary>
        /// parts文字表示
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        public override Size MeasureText(Graphics g, Font ft) {
            // Measures DispName, then adds room for the side label that DrawMenuStr draws at the
            // right.
            TextFormatFlags flg = TextFormatFlags.VerticalCenter;
            Size tsz = TextRenderer.MeasureText(g, DispName, ft, new Size(int.MaxValue, int.MaxValue), flg);
            float plus = 0;
            switch (Type) {
                case 911:
                case 913:
                case 914:
                case 915:
                case 916:
                    // Text types get two font heights for the character count; with a font height
                    // of 16 that adds 32 pixels.
                    plus = CEnv.MenuFont.Height * 2;
                    break;
                case 933:
                case 941:
                case 942:
                case 943:
                case 944:
                case 945:
                case 946:
                    // Action entries get 3.5 font heights for their conversion or quote label.
                    plus = CEnv.MenuFont.Height * 3.5f;
                    break;
                case 951:
                    // The header reserves four menu heights for the paging and pin buttons, and
                    // adds the title margin to the height.
                    plus = CEnv.MenuHeight * 4;
                    tsz.Height += this.PMenu._TtlMargin;
                    break;
            }
            tsz.Width += (int)plus;
            return tsz;
        }

        /// <summary>
        /// parts描画
        /// </summary>
        public override void DrawPart(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0) {
            // While the image-only filter is on, its button is painted in the pressed state.
            if (Type == 959 && PMenu.ImageOnlyFlag) mstat = Util.MouseStat.Down;
            DrawMenuBack(g, mrect, mstat, itemmoveflg);

            Color col_txt = SelColorText(mstat, itemmoveflg);
            if (!IsEnable) col_txt = CEnv.ColorGrayText;

            switch (Type) {
                case 955:
                case 957:
                case 958:
                case 959:
                    DrawIconStr(g, GetIconStr(), CEnv.UIFontMenuM, mrect, col_txt);
                    break;
                case 956:
                    // Shows the page as "current/max", for example "2/5".
                    TextRenderer.DrawText(g, PMenu.PageNum.ToString() + "/" + PMenu.PageMax.ToString(), CEnv.MenuFont, mrect, col_txt, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    break;
                case 953:
                case 954:
                    // The tab for the active menu type is outlined on its top and sides only, with
                    // normal text. The other tab gets a full rectangle and gray text.
                    if ((Type == 953 && PMenu.IsMenuType == CLaunchMenu.MenuType.Clip) ||
                        (Type == 954 && PMenu.IsMenuType == CLaunchMenu.MenuType.ClipFix)
                        ) {
                        g.DrawLine(CEnv.PenBorder, mrect.Left, mrect.Top, mrect.Left, mrect.Bottom);
                        g.DrawLine(CEnv.PenBorder, mrect.Left, mrect.Top, mrect.Right, mrect.Top);
                        g.DrawLine(CEnv.PenBorder, mrect.Right, mrect.Top, mrect.Right, mrect.Bottom);
                        col_txt = CEnv.ColorText;
                    }
                    else {
                        g.DrawRectangle(CEnv.PenBorder, mrect);
                        col_txt = CEnv.ColorGrayText;
                    }
                    TextRenderer.DrawText(g, this.Name, CEnv.MenuFont, mrect, col_txt, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    break;
            }
        }

        /// <summary>
        /// メニュー描画 注釈
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush_text"></param>
        /// <param name="x"> 表示幅 開始位置</param>
        /// <param name="y"> 表示幅 開始位置</param>
        /// <param name="w"> 表示幅 </param>
        /// <param name="h"> 表示幅 </param>
        protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text,
                    Util.MouseStat mstat, int x, int y, int w, int h) {
            DrawIconStr(g, Util.UIStr.Clip, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
        }


        /// <summary>
        /// メニュー文字
        /// </summary>
        protected override void DrawMenuStr(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, 
            int x, int y, int w, int h) {
            // The default of 3.5 font heights is used by the action labels. Types with no label
            // set it to 0, so the name gets the full width.
            float subwidth = CEnv.MenuFont.Height * 3.5f;
            string icontxt = null;
            TextFormatFlags subflg = TextFormatFlags.VerticalCenter;
            switch (Type) {
                // The search row draws only the current search text in gray and returns early,
                // skipping the lock icon and the name.
                case 952:
                    TextRenderer.DrawText(g, PMenu.TbxSearchText,
                    CEnv.MenuFont, new Rectangle(x, y, w, h), CEnv.ColorGrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    return;
                case 911:
                case 913:
                case 914:
                case 915:
                case 916:
                    subwidth = CEnv.MenuFont.Height * 2.5f;
                    subflg = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    // The right-aligned count is ClipTxt.Length, so each CRLF counts as two
                    // characters.
                    icontxt = ClipTxt.Length.ToString();
                    break;
                case 933:
                    icontxt = CEnv.ClipQuotePaste;
                    break;
                case 941:
                    icontxt = "a→A";
                    break;
                case 942:
                    icontxt = "A→a";
                    break;
                case 943:
                    icontxt = "\\→全";
                    break;
                case 944:
                    icontxt = "全→\\";
                    break;
                case 945:
                    icontxt = "ア→あ";
                    break;
                case 946:
                    icontxt = "あ→ア";
                    break;
                default:
                    subwidth = 0;
                    break;
            }
            // Widens the area into the submenu icon column. Example: w 200 with MenuSubIconWidth
            // 16 becomes 216, and a text item with font height 16 puts its count in the last 40
            // pixels.
            w += CEnv.MenuSubIconWidth;

            // A locked item shows the lock icon in place of the side label, but the name width
            // below still leaves room for the label.
            if (Lock) {
                Bitmap locimg = Util.GetIcon("imageres.dll|54", CEnv.MenuIconSize);
                g.DrawImage(locimg,
                    x + w - (CEnv.MenuIconSize + CEnv.MenuItemMargin),
                    y + (h - CEnv.MenuIconSize) / 2,
                    CEnv.MenuIconSize, CEnv.MenuIconSize);
                // The icon bitmap is disposed after each draw.
                locimg.Dispose();
            }
            else if (icontxt != null) {
                TextRenderer.DrawText(g, icontxt,
                    CEnv.MenuFont, new Rectangle(x + (int)(w - subwidth), y, (int)subwidth, h), brush_text.Color, subflg);
            }
            // The name fills the width left after the side label and ends with an ellipsis when it
            // does not fit.
            TextRenderer.DrawText(g, DispName,
            CEnv.MenuFont, new Rectangle(x, y, (int)(w - subwidth), h), brush_text.Color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

        }
        protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text,
            Util.MouseStat mstat, int x, int y, int w, int h) {
            // Reading ClipImg loads the PNG on first use. If the load fails, the base icon is
            // drawn.
            if (Type == 912 && ClipImg != null) {
                //画像ならボタンの内側一杯に表示
                g.DrawImage(ClipImg, new Rectangle(x + 2, y + 1, w - 2, h - 2));
            }
            else {
                base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
            }
        }

        /// <summary> ツールチップ文字列 </summary>
        public override string TipString() {
            return TipString(Util.TipStat.Both);
        }

        /// <summary> ツールチップ文字列 指定 </summary>
        public override string TipString(Util.TipStat ts) {
            // A request for the title only returns an empty string. Other requests return key
            // hints for navigation parts, the name for plain buttons, or the clip text.
            if (ts != Util.TipStat.Title) {
                switch (Type) {
                    case 955:
                        return Name+ "\r\n(PageUp)(Fn+↑)";
                    case 957:
                        return Name+ "\r\n(PageDown)(Fn+↓)";
                    case 952:
                        return Name + "\r\n(Ctrl+F)";
                    case 953:
                    case 954:
                        return Name + "\r\n(Tab)(←)(→※項目未選択の時)";
                    case 96:
                    case 931:
                    case 936:
                    case 958:
                    case 959:
                        return Name;
                    case 912:
                        return DispName;
                    default:
                        if (ClipTxt != null) {
                            // Long text is cut to 512 characters, and tabs become full-width
                            // spaces in the tooltip.
                            if (ClipTxt.Length > 512) return ClipTxt.Substring(0, 512).Replace("\t", "　");
                            else return ClipTxt.Replace("\t", "　");
                        }
                        break;
                }
            }
            return "";
        }

        /// <summary>
        /// 再選択保存用クリップデータ
        /// </summary>
        [DataContract]
        public class ClipData {
            /// <summary>
            /// Type falls back to 911 when the serialized data omits it.
            /// </summary>
            [DataMember]
            public int Type = 911;
            [DataMember]
            public bool Lock;
            [DataMember]
            public string Name;
            [DataMember]
            public string ClipTxt;
            [DataMember]
            public List<ClipData> ClipList;
            public ClipData() {
            }
            public ClipData(ClipItem citm, bool savename) {
                Type = citm.Type;
                Lock = citm.Lock;
                // Titles are kept only when savename is true. Image items always keep Name,
                // because it holds their size label.
                if (savename || citm.Type == 912) Name = citm.Name;
                // An image's file name is stored in ClipTxt; the ClipItem(ClipData) constructor
                // moves it back into Path.
                if (citm.Type == 912) ClipTxt = citm.Path;
                else ClipTxt = citm.ClipTxt;
                // Children are copied recursively without the type filter used in GetClipDataList.
                if (citm.ClipList != null && citm.ClipList.Count > 0) {
                    ClipList = new List<ClipData>();
                    foreach (ClipItem c in citm.ClipList) {
                        ClipList.Add(new ClipData(c, savename));
                    }
                }
            }
        }

        /// <summary> クリップメニュー項目移動時 文字列保持タグ </summary>
        public class TabMoveClipData {
            public bool BEnter;
            public string[] PTexts;
            public int PIdx;
            public TabMoveClipData() {
            }
        }
    }
}
