/*
 * Models one launcher entry whose integer Type decides how it behaves. Each entry stores a name,
 * path, parameters, a hotkey, a use count and a timestamp. Items are built from a filesystem path,
 * from explicit fields, by Clone or by ReadXml, and WriteXml saves the same fields back. Clicks
 * come in through BtnExec or MenuExec, which route to ExecL, ExecR or ExecM. ExecL counts the use
 * and then opens a menu, runs a shell action or starts the process at Path. DrawBtn and DrawMenu
 * paint lazily cached bitmap icons or, when none exists, a font glyph from GetIconStr, taking
 * colours and sizes from the owning form's CEnv, so CForm must be set before drawing or executing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace CLaunch2.Item
{
	/// <summary>
	/// BaseItemクラス IComparable
	/// </summary>
	public class BaseItem : IComparable
	{
		/// <summary>
		/// Equals the separator Type 10 that IsSeparator tests and that GetMenuItemList inserts
		/// between its fixed first entry and the folder entries.
		/// </summary>
		public const int TP_SEP = 10;
		/// <summary>
		/// 106 appears in both IsSubMenu and IsNotPin, so an item of this Type opens a submenu and
		/// is excluded from pinning.
		/// </summary>
		public const int TP_VOLMUTE = 106;

		/// <summary>
		/// Names for some Type values; the rest of the class compares Type against raw integers, so
		/// these numbers must stay equal to those case labels, e.g. MENU_POPUP = 50 is the group
		/// that ExecL opens as a popup.
		/// </summary>
		public enum ECOMTYPE
		{
			EXECUTE_FILE = 1,
			EXECUTE_KNOWNDIR = 2,
			EXECUTE_SHELLFOLDER = 3,
			SEPARATOR = 10,
			WINFUNC_FILERUN = 11,
			WINFUNC_LOCKSCREEN = 15,
			WINFUNC_SCREENSEVER = 16,
			CONTROL_ENV_FORM = 17,
			WINFUNC_EMPTYRECYCLEBIN = 24,
			WINFUNC_CLEARRECENT = 25,
			WINFUNC_CLIPSEARCH = 28,
			MENU_POPUP = 50,
			WINFUNC_OPTIMIZE = 51,
			WINFUNC_SHUTDOWN = 121,
			WINFUNC_REBOOT = 122,
			WINFUNC_LOGOFF = 123,
			WINFUNC_SLEEP = 124,
			WINFUNC_HIBERNATE = 125,
			CONTROL_COLORPICKER_FORM = 271,
			CONTROL_TRIMMING_FORM = 272,
			CONTROL_PAINTTOOLS_FORM = 276,
			CONTROL_RULER_FORM = 291
		}

		public enum CmdType
		{
			Clip = 911
		}

		/// <summary>
		/// フォーム
		/// </summary>
		public CLaunchForm CForm = null;

		/// <summary>
		/// 親メニュー
		/// </summary>
		public CLaunchMenu PMenu = null;

		/// <summary>
		/// 親メニューの親メニュー
		/// </summary>
		public CLaunchMenu GPMenu
		{
			// Null when there is no parent menu or the parent has no parent of its own; GetIconStr
			// cases 61 to 64 then show no check mark.
			get { return PMenu?.ParentMenu; }
		}

		/// <summary>
		/// アイテムタイプ
		/// </summary>
		public int Type = 0;

		/// <summary>
		/// ボタン表示フラグ
		/// </summary>
		public bool Btn = false;

		/// <summary>
		/// 管理者権限フラグ
		/// </summary>
		public bool Adm = false;

		/// <summary>
		/// 名前
		/// </summary>
		public string Name = "";

		/// <summary>
		/// ファイルパス
		/// </summary>
		public string Path = "";

		/// <summary>
		/// アイコンファイルパス
		/// </summary>
		public string IPath = "";

		/// <summary>
		/// 日時
		/// </summary>
		public DateTime Dtm = DateTime.MinValue;

		/// <summary>
		/// プロセスに渡す引数（Exeパスは入らない）
		/// </summary>
		public string Prm = "";

		/// <summary>
		/// コマンド
		/// </summary>
		public string Command = "";

		/// <summary>
		/// ホットキー
		/// </summary>
		public int HkKey = 0;

		/// <summary>
		/// ホットキー
		/// </summary>
		public int HkMod = 0;

		/// <summary>
		/// ユーズカウント
		/// </summary>
		public int Cnt = 0;

		/// <summary>
		/// タグ
		/// </summary>
		public Object Tag = null;

		/// <summary>
		/// 指定したタイプのアイコンを取得する
		/// </summary>
		public static Bitmap GetIconS(int type, string path, string ipath, int iconsize)
		{
			// An explicit icon path wins over Type and Path; a null or empty IPath falls through
			// to the Type defaults below.
			if(ipath != null && ipath.Length > 0)
			{
				return Util.GetIcon(ipath, iconsize);
			}

			// Types 50, 51, 24 and 25 get fixed icons whatever their Path holds, so a group's Path
			// never affects its icon.
			switch(type)
			{
			case 50:
				return Util.GetIcon("shell32.dll|19", iconsize);

			case 51:
				return Util.GetIcon("imageres.dll|157", iconsize);

			case 24:
				// ごみ箱
				return Util.GetIcon("shell32.dll|31", iconsize);

			case 25:
				// 最近開いたファイル
				return Util.GetIcon(Environment.GetFolderPath(Environment.SpecialFolder.Recent), iconsize);
			}

			// Known shell-folder paths map to system folder icons, ms-settings: URIs get a shell32
			// resource icon, and any other path is looked up as a file.
			if(path != null && path.Length > 0)
			{
				if(path == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}")
				{
					// コンピュータ
					return Util.GetSpIcon(Util.CSIDL.CSIDL_DRIVES, iconsize);
				}
				if(path == "::{645FF040-5081-101B-9F08-00AA002F954E}")
				{
					// ごみ箱
					return Util.GetSpIcon(Util.CSIDL.CSIDL_BITBUCKET, iconsize);
				}
				if(path == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}")
				{
					// コントロールパネル
					return Util.GetSpIcon(Util.CSIDL.CSIDL_CONTROLS, iconsize);
				}
				if(path == "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{2227A280-3AEA-1069-A2DE-08002B30309D}")
				{
					// プリンタと FAX
					return Util.GetSpIcon(Util.CSIDL.CSIDL_PRINTERS, iconsize);
				}
				if(path.StartsWith("ms-settings:"))
				{
					// An OS_VER of exactly 11 picks a different resource index than every other
					// value.
					if(Util.OS_VER == 11)
					{
						// ms-settings:
						return Util.GetIcon("shell32.dll|314", iconsize);
					}
					else
					{
						// ms-settings:
						return Util.GetIcon("shell32.dll|316", iconsize);
					}
				}
				else
				{
					return Util.GetIcon(path, iconsize);
				}
			}
			// Reached with no IPath, no fixed Type icon and a null or empty Path; DrawBtnIcon and
			// DrawMenuIcon then fall back to the glyph from GetIconStr.
			return null;
		}

		/// <summary>
		/// Music音楽
		/// </summary>
		public virtual bool IsMusicFile
		{
			// Base items are never music or image files; subclasses may override these.
			get { return false; }
		}
		/// <summary>
		/// 画像ファイル
		/// </summary>
		public virtual bool IsImageFile
		{
			get { return false; }
		}

		/// <summary>
		/// OWN getIconが必要か
		/// </summary>
		public virtual bool IsOwngetIcon
		{
			// MenuIcon only loads a bitmap when this is true; for other items it returns whatever
			// the setter or ForceMenuIcon already cached. True for separators and breaks, shell
			// paths starting with '::', and .msc, .sln and .url files.
			get
			{
				// セパレータ
				if(IsSepBreak) return true;

				if(Path == null) return false;

				// コントロールパネル
				if(Path.StartsWith("::", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				// 管理ツール
				if(Path.EndsWith(".msc", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				if(Path.EndsWith(".sln", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				if(Path.EndsWith(".url", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// lnk
		/// </summary>
		public bool IsLnk
		{
			get
			{
				if(Path == null) return false;
				// Case-insensitive; when true, DrawBtnIcon and DrawMenuIcon overlay a full-size
				// shortcut icon.
				if(Path.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// メニューアイコンを表示する
		/// </summary>
		public bool IsDispMenuIcon
		{
			get
			{
				// Any non-zero DispMenuIcon setting shows icons for every item; otherwise only
				// FuncItem instances whose Type is not 52 get one.
				if(CEnv.DispMenuIcon != 0) return true;
				if(((this is FuncItem) == true) && (Type != 52)) return true;

				return false;
			}
		}
		/// <summary>
		/// Title rows are Type 7 plus every Type in IsTtlNotSel; DrawMenu, MeasureText, CreatePart
		/// and the Sel* colour helpers treat all of them as title bars.
		/// </summary>
		public bool IsTtl
		{
			get
			{
				if(Type == 7) return true;
				if(IsTtlNotSel) return true;
				return false;
			}
		}
		public bool IsTtlNotSel
		{
			get
			{
				switch(Type)
				{
				case 43:
				case 52:
				case 54:
				case 101:
				case 286:
				case 951:
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Tab Types 44, 45, 953 and 954 pair with the menu types Normal, Setting, Clip and ClipFix
		/// in DrawMenuBack, which paints the tab matching the parent menu as active.
		/// </summary>
		public bool IsTab
		{
			get
			{
				switch(Type)
				{
				case 44:
				case 45:
				case 953:
				case 954:
					return true;
				}
				return false;
			}
		}
		public bool IsDragOkTtl
		{
			get
			{
				// タイトル
				if(IsTtl) return true;

				// タブ（タイトルの亜種）
				if(IsTab) return true;

				return false;
			}
		}
		public virtual bool IsDragOkItm
		{
			// Exact type test, so a subclass reports false unless it overrides this.
			get { return (this.GetType() == typeof(BaseItem)); }
		}

		/// <summary>
		/// ドロップ考慮
		/// </summary>
		public bool IsDropOk
		{
			get
			{
				// This list covers folders (2, 4) as well as groups, while DragDrop itself acts
				// only on Type 1, Type 148 and IsGrp Types.
				switch(Type)
				{
				case 1:
				case 2:
				case 4:
				case 50:
				case 51:
				case 53:
				case 102:
				case 148:
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// グループ
		/// </summary>
		public bool IsGrp
		{
			get
			{
				switch(Type)
				{
				// アイテムグループ
				case 50:
				case 51:
				case 52:
				case 53:
				case 54:
				case 102:
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// サブメニュー付きアイテム
		/// </summary>
		public bool IsSubMenu
		{
			get
			{
				switch(Type)
				{
				case 2:
				case 4:
				case 8:
				case 50:
				case 53:
				case 102:
				case 103:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 111:
				case 112:
				case 113:
				case 131:
				case 133:
				case 137:
				case 171:
				case 174:
				case 233:
				case 242:
				case 244:
				case 427:
				case 431:
				case 433:
				case 921:
					return true;
				}

				return false;
			}
		}

		public bool IsBtmMenu
		{
			get
			{
				switch(Type)
				{
				case 8:
				case 233:
				case 242:
				case 244:
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// ピン留め対象外
		/// </summary>
		public bool IsNotPin
		{
			get
			{
				switch(Type)
				{
				case 8:
				case 53:
				case 103:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 131:
				case 133:
				case 137:
				case 171:
				case 174:
				case 427:
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// セパレータ
		/// </summary>
		public bool IsSeparator
		{
			get
			{
				switch(Type)
				{
				case 10:
				case 922:
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 改行
		/// </summary>
		public bool IsBreak
		{
			get
			{
				switch(Type)
				{
				case 14:
				case 250:
				case 923:
					return true;
				}
				return false;
			}
		}

		public bool IsSepBreak
		{
			// Shared test for both the horizontal separator and the column break; DrawBtn draws
			// the same vertical line for either.
			get { return (IsSeparator || IsBreak); }
		}

		public string DtmStr
		{
			get
			{
				// DateTime.MinValue means the item has never run and renders as an empty string;
				// ReadXml uses the same value as its default.
				if(Dtm == DateTime.MinValue) return "";
				return Dtm.ToString("yyyy/MM/dd HH:mm:ss");
			}
		}

		public string PrmStr
		{
			get
			{
				// For folder Types 2 and 4, Prm holds a sort code; for Type 272 it holds a delay
				// code. An unknown or empty code shows the first option, just as ExecL's Type 272
				// branch treats anything other than "1", "2" or "3" as an immediate run.
				if((Type == 2) || (Type == 4))
				{
					switch(Prm)
					{
					case "0": return "名前：昇順";
					case "1": return "名前：降順";
					case "2": return "更新日時：昇順";
					case "3": return "更新日時：降順";
					}
					return "名前：昇順";
				}
				else if(Type == 272)
				{
					switch(Prm)
					{
					case "0": return "すぐに実行";
					case "1": return "3秒後に実行";
					case "2": return "5秒後に実行";
					case "3": return "10秒後に実行";
					}
					return "すぐに実行";
				}

				return Prm;
			}
		}

		/// <summary>
		/// パスの環境変数を展開
		/// </summary>
		public string EnvexpPath
		{
			get { return Util.GetEnvexpPath(Path); }
		}

		public virtual DateTime LastWriteTime
		{
			// Base items report MinValue, so ItemComparer's SORT_DATE falls through to name order
			// among them.
			get { return DateTime.MinValue; }
		}

		/// <summary>
		/// メニューを開く場所
		/// </summary>
		public virtual Point MenuOpenPoint
		{
			get
			{
				// Vertical bars open menus at the button's right edge and horizontal bars below
				// it; CForm must be non-null to convert the client rectangle to screen
				// coordinates.
				if(CEnv.Vertical)
				{
					return CForm.PointToScreen(new Point(BtnRect.Right, BtnRect.Top));
				}
				else
				{
					return CForm.PointToScreen(new Point(BtnRect.Left, BtnRect.Bottom));
				}
			}
		}

		/// <summary>
		/// ホットキーの文字列表記
		/// </summary>
		public string HotkeyStr
		{
			get { return Util.HotkeyStr(HkMod, HkKey, ""); }
		}

		/// <summary>
		/// ボタン位置
		/// </summary>
		public Rectangle BtnRect;

		/// <summary>
		/// メニュー位置
		/// </summary>
		public Rectangle MenuRect;

		/// <summary>
		/// アイテムリスト（アイテム情報のリストも保持できる）
		/// </summary>
		public List<BaseItem>	ItemList = null;

		/// <summary>
		/// ディレクトリキャッシュ
		/// </summary>
		public List<BaseItem>	FileList = null;

		/// <summary>
		/// 部品
		/// </summary>
		public List<BaseItem>	PartList = null;

		// 各アイテム用のボタンアイコン・メニューアイコン
		protected Bitmap _BtnIcon = null;
		protected Bitmap _MenuIcon = null;
		public bool ReadItemListMenuIcon = false;
		public bool IsOpenMenu = false;
		protected bool _ReadBtnIcon = false;
		public bool _ReadMenuIcon = false;

		public virtual Bitmap BtnIcon
		{
			get
			{
				// A Command whose first character is ':' suppresses the button bitmap, so
				// DrawBtnIcon draws the glyph from GetIconStr instead.
				if(Command != null && Command.IndexOf(":")==0)
				{
					return null;
				}

				if(_BtnIcon == null)
				{
					// _ReadBtnIcon remembers a first lookup even when GetIcon returned null, so
					// later reads return null without calling GetIcon again.
					if(_ReadBtnIcon == false)
					{
						// CmdItem buttons always use a 16-pixel icon scaled for DPI instead of the
						// configured BtnIconSize.
						if(this is CmdItem)
						{
							// コマンドのときは常に表示（DPIは反映）
							_BtnIcon = GetIcon(Util.ToDpiInt(16));
						}
						else
						{
							// ボタンアイコンを取得
							_BtnIcon = GetIcon(Util.ToDpiInt(CEnv.BtnIconSize));
						}
						_ReadBtnIcon = true;
					}
				}
				return _BtnIcon;
			}
			set
			{
				// The setter disposes the previous bitmap, so the item takes ownership of the
				// assigned one; assigning null clears the read flag and lets the getter load again
				// on its next use.
				if(_BtnIcon != null) _BtnIcon.Dispose();
				_BtnIcon = value;
				_ReadBtnIcon = (value != null) ? true : false;
			}
		}
		public virtual Bitmap MenuIcon
		{
			get
			{
				// Lazy loading happens only for IsOwngetIcon items; for others, the getter returns
				// the cached field untouched.
				if(IsOwngetIcon == true)
				{
					if(_MenuIcon == null)
					{
						if(_ReadMenuIcon == false)
						{
							// メニューアイコンを取得
							_MenuIcon = GetIcon(CEnv.MenuIconSize);
							_ReadMenuIcon = true;
						}
					}
				}
				return _MenuIcon;
			}
			set
			{
				if(_MenuIcon != null) _MenuIcon.Dispose();
				_MenuIcon = value;
				_ReadMenuIcon = (value != null) ? true : false;
			}
		}
		/// <summary>
		/// Same lazy load as MenuIcon but without the IsOwngetIcon gate; it shares the cache and
		/// flag, so once this has loaded a bitmap, MenuIcon returns it too.
		/// </summary>
		public virtual Bitmap ForceMenuIcon
		{
			get
			{
				if(_MenuIcon == null)
				{
					if(_ReadMenuIcon == false)
					{
						// メニューアイコンを取得
						_MenuIcon = GetIcon(CEnv.MenuIconSize);
						_ReadMenuIcon = true;
					}
				}
				return _MenuIcon;
			}
		}

		public CLaunchMenu LMenu
		{
			get { return ((CForm == null) ? null : CForm.LMenu); }
		}
		public CLaunchMenu RMenu
		{
			get { return ((CForm == null) ? null : CForm.RMenu); }
		}
		public CLaunchEnv CEnv
		{
			// Null whenever CForm is null, yet drawing code such as DrawBtn and DrawMenu
			// dereferences it directly.
			get { return ((CForm == null) ? null : CForm.CEnv); }
		}

		/// <summary>
		/// 削除
		/// </summary>
		~BaseItem()
		{
			// Finalizer that disposes the two cached icon bitmaps; the other assignments only drop
			// references.
			CForm = null;

			PMenu = null;
			Tag = null;

			if(_BtnIcon!=null)		_BtnIcon.Dispose();		_BtnIcon = null;
			if(_MenuIcon!=null)		_MenuIcon.Dispose();	_MenuIcon = null;

			ItemList = null;
			FileList = null;
			PartList = null;
		}

		/// <summary>
		/// コンストラクタ１
		/// </summary>
		public BaseItem()
		{
		}

		/// <summary>
		/// コンストラクタ１
		/// </summary>
		public BaseItem(CLaunchForm cf)
		{
			CForm = cf;
		}

		/// <summary>
		/// コンストラクタ２
		/// </summary>
		public BaseItem(CLaunchForm cf, string path)
		{
			CForm = cf;
			Path = path;

			// Any exception from the attribute or info lookup, such as for a missing path, is
			// swallowed, leaving Type 0, an empty Name and Path as given.
			try
			{
				// ディレクトリ
				if(System.IO.File.GetAttributes(path).HasFlag(System.IO.FileAttributes.Directory))
				{
					DirectoryInfo di = Util.GetDirectoryInfo(path);

					Type = 2;
					Name = di.Name;
					Path = di.FullName;
				}
				else
				{
					FileInfo fi = new FileInfo(path);

					Type = 1;

					// 拡張子を削除
					string cmpext = fi.Extension.ToLower();
					// Only .lnk, .url and .exe lose their extension, e.g. 'Notepad.lnk' becomes
					// 'Notepad' while 'readme.txt' stays whole; cutting 4 characters works because
					// each of the three is four characters long with its dot.
					if((cmpext == ".lnk") || (cmpext == ".url") || (cmpext == ".exe"))
					{
						Name = fi.Name.Substring(0, fi.Name.Length-4);
					}
					else
					{
						Name = fi.Name;
					}
					Path = fi.FullName;
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// コンストラクタ３
		/// </summary>
		public BaseItem(CLaunchForm cf, int type, string name="", string path="", string ipath="", string prm="")
		{
			CForm = cf;

			Type = type;
			Name = name;
			Path = path;
			IPath = ipath;
			Prm = prm;
		}

		/// <summary>
		/// CompareTo実装
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			// Compares Name only, with a culture-sensitive string comparison, ignoring Type;
			// DirFolder's Sort uses this for BaseItem instances.
			BaseItem b = obj as BaseItem;
			return Name.CompareTo(b.Name);
		}

		/// <summary>
		/// Clone実装
		/// </summary>
		public virtual BaseItem Clone(CLaunchForm cf)
		{
			// ItemList is cloned recursively against the new form. FileList, PartList, Tag, PMenu
			// and the cached icons are not carried over, so the clone loads its icons again on
			// first use.
			BaseItem itm = new BaseItem(cf);
			itm.Btn = Btn;
			itm.Adm = Adm;
			itm.Type = Type;
			itm.Name = Name;
			itm.Path = Path;
			itm.IPath = IPath;
			itm.Prm = Prm;
			itm.Command = Command;
			itm.HkKey = HkKey;
			itm.HkMod = HkMod;
			itm.Cnt = Cnt;
			itm.Dtm = Dtm;

			if(ItemList != null)
			{
				itm.ItemList = new List<BaseItem>();
				foreach(BaseItem i in ItemList)
				{
					itm.ItemList.Add(i.Clone(cf));
				}
			}

			itm.BtnRect = BtnRect;
			itm.MenuRect = MenuRect;

			return itm;
		}

		/// <summary>
		/// XmlElements書出し
		/// </summary>
		public void WriteXml(XmlDocEx doc, XmlElement el)
		{
			// Attribute names must match ReadXml exactly, including 'khmod' and 'khkey'; the
			// defaults given for btn, adm, khmod, khkey, cnt and dtm are the same ones ReadXml
			// uses.
			doc.SetAttributeInt(el, "type", Type);
			doc.SetAttributeStr(el, "name", Name);
			doc.SetAttributeStr(el, "path", Path, "");
			doc.SetAttributeStr(el, "prm", Prm, "");
			doc.SetAttributeStr(el, "ipath", IPath, "");
			doc.SetAttributeBol(el, "btn", Btn, false);
			doc.SetAttributeBol(el, "adm", Adm, false);
			doc.SetAttributeStr(el, "cmd", Command, "");
			doc.SetAttributeInt(el, "khmod", HkMod, 0);
			doc.SetAttributeInt(el, "khkey", HkKey, 0);
			doc.SetAttributeInt(el, "cnt", Cnt, 0);
			doc.SetAttributeDtm(el, "dtm", Dtm, DateTime.MinValue);
		}

		/// <summary>
		/// XmlNoder読込み
		/// </summary>
		public void ReadXml(XmlDocEx doc, XmlNode nd)
		{
			// Overwrites each of the twelve fields WriteXml stores; ItemList, BtnRect and MenuRect
			// are not read here.
			Type = doc.GetAttributeInt(nd, "type", 0);
			Name = doc.GetAttributeStr(nd, "name");
			Path = doc.GetAttributeStr(nd, "path");
			Prm = doc.GetAttributeStr(nd, "prm");
			IPath = doc.GetAttributeStr(nd, "ipath");
			Btn = doc.GetAttributeBol(nd, "btn", false);
			Adm = doc.GetAttributeBol(nd, "adm", false);
			Command = doc.GetAttributeStr(nd, "cmd");
			HkMod = doc.GetAttributeInt(nd, "khmod", 0);
			HkKey = doc.GetAttributeInt(nd, "khkey", 0);
			Cnt = doc.GetAttributeInt(nd, "cnt", 0);
			Dtm = doc.GetAttributeDtm(nd, "dtm", DateTime.MinValue);
		}

		/// <summary>
		/// A left click on a bar button ignores pt and opens at MenuOpenPoint so menus align with
		/// the button edge; right and middle clicks use the mouse point.
		/// </summary>
		public virtual bool BtnExec(MouseButtons mb, Point pt)
		{
			switch(mb)
			{
			case MouseButtons.Left:
				return ExecL(MenuOpenPoint);
			case MouseButtons.Right:
				return ExecR(pt);
			case MouseButtons.Middle:
				return ExecM(pt);
			}
			return false;
		}
		public virtual bool MenuExec(MouseButtons mb, Point pt)
		{
			switch(mb)
			{
			case MouseButtons.Left:
				// A left click on a submenu item returns false without running ExecL.
				if(IsSubMenu == true)
				{
					return false;
				}
				return ExecL(pt);
			case MouseButtons.Right:
				return ExecR(pt);
			case MouseButtons.Middle:
				return ExecM(pt);
			}
			return false;
		}
		/// <summary>
		/// Every left execution, including those that only open menus, increments Cnt and stamps
		/// Dtm before the Type switch; when ExecHistry reports a change, the form is flagged with
		/// ItemListChanged.
		/// </summary>
		public virtual bool ExecL(Point pt)
		{
			// 使用数カウント
			Cnt++;
			Dtm = DateTime.Now;
			if((CForm != null) && (CForm.ExecHistry(this) == true))
			{
				CForm.ItemListChanged = true;
			}

			switch(Type)
			{
			case 50:
				// Opens the group's own ItemList as a popup anchored to the button rectangle,
				// converted to screen coordinates.
				CForm.OpenLMenu(pt, CForm.RectangleToScreen(BtnRect), ItemList, this, CLaunchMenu.MenuType.Normal);
				return true;

			case 51:
				// Runs each child in order with a 150 ms pause on the calling thread, so five
				// children block for about 750 ms; ItemList must be non-null here.
				foreach(BaseItem i in ItemList)
				{
					i.ExecL(pt);
					Thread.Sleep(150);
				}
				return true;

			// フォルダ
			case 2:
			case 4:
				// Folder contents are read again on each click and cached in FileList, which the
				// popup then shows.
				FileList = DirFolder(Path, Type);
				CForm.OpenLMenu(pt, CForm.RectangleToScreen(BtnRect), FileList, this, CLaunchMenu.MenuType.Normal);
				return true;

			case 3:
				if((Prm != null) && (Prm.Length > 0))
				{
					// With Prm set, Explorer opens with that file selected; otherwise it opens
					// Path.
					return Util.ProcessStart("explorer.exe", "/select,\""+Prm+"\"", false);
				}
				return Util.ProcessStart("explorer.exe", Path, false);

			case 5:
				// Type 5 reopens content at PMenu's location, so PMenu must be set.
				CForm.OpenMenu(PMenu, PMenu.Location, Rectangle.Empty, GetMenuItemList(), this, CLaunchMenu.MenuType.Normal);
				return false;

			// シャットダウン
			case 121:
			case 122:
			case 123:
			case 124:
			case 125:
				// AppExit receives the Type itself; per ECOMTYPE, 121 to 125 are shutdown, reboot,
				// logoff, sleep and hibernate.
				CForm.AppExit(Type, true);
				return true;

			// ファイル名を指定して実行
			case 11:
				Util.SendKeyCmd(new byte[] { 91, 82 });
				return true;

			// ロック
			case 15:
				Util.ProcessStart("%windir%\\system32\\rundll32.exe", "user32.dll,LockWorkStation", false);
				return true;

			// スクリーンセーバー
			case 16:
				// Posted from a worker task after a 300 ms delay, to the desktop window.
				Task.Run(new Action(() =>
					{
						Thread.Sleep(300);

						Util.PostMessage(Util.GetDesktopWindow(), 274, (IntPtr)61760, IntPtr.Zero);
					})
				);
				return true;

			case 132:
				// Type 132 applies the skin file at Path and 134 clears the skin; both rebuild the
				// button list so buttons are recreated with the new look.
				CForm.SetSkin(1, Path);
				CForm.InitBtnList(true);
				return false;

			case 134:
				CForm.SetSkin(0, "");
				CForm.InitBtnList(true);
				return false;

			case 271:
			case 276:
				CForm.CloseAllMenu(false, false, false);
				// When ColPicBtn is null, no tool window opens, but menus are still closed and
				// true is returned.
				CForm.ColPicBtn?.SetCupWnd(Type, 0, false);
				return true;

			// トリミング
			case 272:
				CForm.CloseAllMenu(false, false, false);

				// Prm selects the second argument: "1" gives 3, "2" gives 5, "3" gives 10, and
				// anything else, empty included, gives 0, matching the labels in PrmStr.
				if(Prm == "3")
				{
					CForm.ColPicBtn?.SetCupWnd(272, 10, false);
				}
				else if(Prm == "2")
				{
					CForm.ColPicBtn?.SetCupWnd(272, 5, false);
				}
				else if(Prm == "1")
				{
					CForm.ColPicBtn?.SetCupWnd(272, 3, false);
				}
				else
				{
					CForm.ColPicBtn?.SetCupWnd(272, 0, false);
				}
				return true;

			// スケール調整
			case 291:
				CForm.CloseAllMenu(false, false, false);
				CForm.ColPicBtn?.SetRulerWnd(Point.Empty);
				return true;

			// ルーペ
			case 292:
				CForm.CloseAllMenu(false, false, false);
				CForm.ColPicBtn?.SetLoupeWnd(Point.Empty);
				return true;

			case 17:
				CForm.DlgCEnv(null);
				return true;

			// ごみ箱を空にする
			case 24:
				// The wait cursor lasts only the 100 ms sleep; the method returns without waiting
				// for the worker task to finish.
				Cursor.Current = Cursors.WaitCursor;
				Task.Run(new Action(() =>
					{
						Util.SHEmptyRecycleBin(CForm.Handle, "", 1u);
					})
				);
				Thread.Sleep(100);
				Cursor.Current = Cursors.Default;
				return true;

			// 最近開いたファイルをクリア
			case 25:
				Cursor.Current = Cursors.WaitCursor;
				Task.Run(new Action(() =>
					{
						Util.SHAddToRecentDocs(1u, IntPtr.Zero);
						Util.ClearRecentDocs();
					})
				);
				Thread.Sleep(100);
				Cursor.Current = Cursors.Default;
				return true;

			// Webキーワード検索
			case 28:
				{
					// A null clipboard result skips the search but still returns true.
					string s = Util.ClipboardGetText(500);
					if(s != null)
					{
						CForm.WebSearch(s);
					}
					return true;
				}
			}

			// FileDropされていたら
			if(CForm.DropFilePaths != null)
			{
				return DragDrop(CForm.DropFilePaths);
			}

			// Default launch: start Path with Prm, passing the Adm flag.
			return Util.ProcessStart(Path, Prm, Adm);
		}
		public virtual bool ExecR(Point pt)
		{
			// File items show the shell context menu for their file or directory and return its
			// result; other items that are not separators or breaks open the application's own
			// right-click menu and return false.
			if(this is FileItem)
			{
				FileItem itm = (this as FileItem);

				bool b = false;
				if(itm.Fi != null)
				{
					b = Util.ShowContextMenu(CForm.Handle, itm.Fi.FullName);
				}
				else if(itm.Di != null)
				{
					b = Util.ShowContextMenu(CForm.Handle, itm.Di.FullName);
				}
				return b;
			}
			else if(IsSepBreak == false)
			{
				CForm.OpenRMenu(pt, Rectangle.Empty, this, false);
			}
			return false;
		}
		public virtual bool ExecM(Point pt)
		{
			// Middle click reveals the item in Explorer for Types 1 to 4, 6 and 7, after expanding
			// environment variables in Path. It returns false for other Types, an empty Path, or a
			// path with no directory name such as a drive root.
			switch(Type)
			{
			case 1:
			case 2:
			case 3:
			case 4:
			case 6:
			case 7:
				if(((Path != null) && (Path.Length > 0)))
				{
					FileInfo fi = Util.GetFileInfo(EnvexpPath);
					if((fi != null) && (fi.DirectoryName != null))
					{
						return Util.ProcessStart("explorer.exe", "/select,\""+fi.FullName+"\"", false);
					}
				}
				break;
			}
			return false;
		}

		public virtual void OpenFuncMenu(Point pt, Rectangle rcBody, List<BaseItem> itmlist, CLaunchMenu.MenuType mtype = CLaunchMenu.MenuType.Normal)
		{
			// Invalidates this item's area first so it is repainted, then opens the menu.
			CForm.InvalidateRect(this);
			CForm.OpenLMenu(pt, rcBody, itmlist, this, mtype);
		}

		/// <summary>
		/// メニュー用LMenuリスト取得
		/// </summary>
		public virtual List<BaseItem> GetMenuItemList()
		{
			// Subfolders that DirFolder creates inside non-Type-2 folders get Type 5, so nested
			// folders resolve through this same branch.
			switch(Type)
			{
			case 2:
			case 4:
			case 5:
				FileList = DirFolder(Path, Type);
				return FileList;

			// Skin list: a 'スキン解除' entry always comes first, and the separator is added only when
			// real entries exist. With three skin files the list is the entry, a separator, then
			// the three sorted items; an empty or missing folder gives just the one entry.
			case 133:
				FileList = DirFolder(Path, 132);
				if(FileList == null) FileList = new List<BaseItem>();
				FileList.Insert(0, new FuncItem(CForm, 134, "スキン解除"));
				if(FileList.Count > 1)
				{
					FileList.Insert(1, new FuncItem(CForm, 10, "───（区切り）───"));
				}
				return FileList;

			// Cursor-image list built the same way, with a default-image entry pointing at
			// NaviMouseImgFolder; DirFolder returns only folders here, each as Type 429.
			case 427:
				FileList = DirFolder(Path, 427);
				if(FileList == null) FileList = new List<BaseItem>();
				FileList.Insert(0, new FuncItem(CForm, 428, "デフォルト画像", CLaunchEnv.NaviMouseImgFolder ));
				if(FileList.Count > 1)
				{
					FileList.Insert(1, new FuncItem(CForm, 10, "───（区切り）───"));
				}
				return FileList;
			}

			// Other Types return ItemList, which may be null.
			return ItemList;
		}

		/// <summary>
		/// マウスホイールイベントを処理する
		/// </summary>
		public virtual bool MouseWheel(object sender, MouseEventArgs e)
		{
			// Overridable hook; the base implementation handles nothing and returns false, like
			// the three mouse hooks below.
			return false;
		}

		/// <summary>
		/// マウスダウンイベントを処理する
		/// </summary>
		public virtual bool MouseDown(int x, int y)
		{
			return false;
		}

		/// <summary>
		/// マウス移動イベントを処理する
		/// </summary>
		public virtual bool MouseMove(int x, int y, int mv_x, int mv_y)
		{
			return false;
		}

		/// <summary>
		/// マウスアップイベントを処理する
		/// </summary>
		public virtual bool MouseUp(int x, int y)
		{
			return false;
		}

		/// <summary>
		/// 指定したフォルダ内のアイテム一覧を取得
		/// </summary>
		public List<BaseItem> DirFolder(string path, int dir_type)
		{
			// Returns null rather than an empty list when the folder is missing; GetMenuItemList
			// replaces that null for the skin and cursor lists but not for plain folders.
			DirectoryInfo tdi = Util.GetDirectoryInfo(path);
			if((tdi == null) || (tdi.Exists == false)) return null;

			IntPtr hFind = IntPtr.Zero;
			List<BaseItem> items1 = new List<BaseItem>(100);
			List<BaseItem> items2 = new List<BaseItem>(50);

			bool yenflg = false;
			int cnt = 0;

			// A trailing backslash, e.g. 'C:\', suppresses the added separator so a child becomes
			// 'C:\Windows'.
			if(path.Substring(path.Length-1, 1) == "\\") yenflg = true;

			try
			{
				Util.WIN32_FIND_DATA data;
				// The find handle is closed in finally, so it is released even when an exception
				// is logged.
				hFind = Util.FindFirstFile(path + "\\*", out data);
				if(hFind != IntPtr.Zero)
				{
					do
					{
						//隠属性、システム属性は処理しない
						if(!data.dwFileAttributes.HasFlag(System.IO.FileAttributes.System) &&
							!data.dwFileAttributes.HasFlag(System.IO.FileAttributes.Hidden))
						{
							//フルパスを作成
							string cmppath = path + (yenflg ? "" : "\\") + data.cFileName;

							//作成したフルパスがディレクトリかどうかチェック
							if(data.dwFileAttributes.HasFlag(System.IO.FileAttributes.Directory))
							{
								if((data.cFileName != ".") && (data.cFileName != ".."))
								{
									// Subfolders become Type 133 in skin mode, 429 in cursor mode,
									// 2 inside a Type 2 folder and 5 otherwise.
									switch(dir_type)
									{
									case 132:
										items1.Add(new FileItem(CForm, 133, data.cFileName, cmppath));
										break;

									case 427:
										items1.Add(new FuncItem(CForm, 429, data.cFileName, cmppath));
										break;

									default:
										items1.Add(new FileItem(CForm, (dir_type == 2) ? 2 : 5, data.cFileName, cmppath));
										break;
									}
									cnt++;
								}
							}
							else
							{
								// Cursor mode lists folders only; continue jumps straight to the
								// FindNextFile test.
								if(dir_type == 427) continue;

								string name2 = data.cFileName;
								// Extension handling applies only to names longer than four
								// characters, e.g. 'x.lnk' becomes 'x'.
								if(name2.Length > 4)
								{
									String tmpext = (name2.Substring(name2.Length-4, 4)).ToLower();
									if((tmpext == ".lnk") || (tmpext == ".url"))
									{
										name2 = name2.Substring(0, name2.Length-4);
									}

									// Skin mode keeps only .bmp and .png files, as Type 132
									// entries.
									if((dir_type == 132) && ((tmpext != ".bmp") && (tmpext != ".png"))) continue;
								}

								items2.Add(new FileItem(CForm, (dir_type == 132) ? 132 : 1, name2, cmppath));
								cnt++;
							}
						}
						// Caps the listing at 1000 counted folders and files.
						if(cnt >= 1000) break;
					} while(Util.FindNextFile(hFind, out data));
				}
			}
			catch(Exception ec)
			{
				Util.WriteErr(this.GetType().Name+"."+MethodBase.GetCurrentMethod().Name, ec, null, false);
			}
			finally
			{
				Util.FindClose(hFind);
			}

			// Folders are gathered first and files appended, then Sort reorders the whole list
			// through each item's CompareTo, which in BaseItem compares Name only.
			if(items2.Count > 0) items1.AddRange(items2);

			items1.Sort();
			return items1;
		}

		/// <summary>
		/// Pairwise exchange sort done in place in O(n²): higher Type first, then names ascending,
		/// so a Type 2 folder sorts before a Type 1 file.
		/// </summary>
		private void FileItemSort(List<BaseItem> files)
		{
			int cyc, cyc2, res;
			BaseItem itm1, itm2;

			for(cyc2=0; cyc2<files.Count-1; cyc2++)
			{
				for(cyc=cyc2+1; cyc<files.Count; cyc++)
				{
					itm1 = files[cyc2];
					itm2 = files[cyc];

					res = itm2.Type - itm1.Type;
					if(res==0) res = itm1.Name.CompareTo(itm2.Name);

					if(res > 0)
					{
						files[cyc2] = itm2;
						files[cyc]  = itm1;
					}
				}
			}
		}

		/// <summary>
		/// ドロップ実行
		/// </summary>
		public bool DragDrop(IDataObject dropdata)
		{
			// File drops take precedence over URLs; for a URL drop, the Text format is what gets
			// passed on.
			if(dropdata == null) return false;

			// ファイルパス
			if(dropdata.GetDataPresent(DataFormats.FileDrop) == true)
			{
				return DragDrop((string[])dropdata.GetData(DataFormats.FileDrop, false));
			}
			// URL
			if(dropdata.GetDataPresent("UniformResourceLocator") == true)
			{
				return DragDrop((dropdata.GetData(DataFormats.Text)).ToString());
			}
			return false;
		}
		public bool DragDrop(string[] files)
		{
			if(files == null) return false;

			// For a Type 1 item, each dropped path is quoted and appended after the existing Prm;
			// Prm '-n' with a.txt and b.txt gives '-n "a.txt" "b.txt"'.
			if(Type == 1)
			{
				StringBuilder sb = new StringBuilder();
				if((Prm != null) && (Prm.Length > 0))
				{
					sb.Append(Prm);
				}
				foreach(string s in files)
				{
					if(sb.Length > 0) sb.Append(" ");
					sb.Append("\""+s+"\"");
				}
				Util.ProcessStart(Path, sb.ToString(), false);
				return true;
			}
			else if((Type == 148) || (IsGrp == true))
			{
				CForm.DropFilePaths = files;
				return ExecL(MenuOpenPoint);
			}
			return false;
		}
		public bool DragDrop(string text)
		{
			if(text == null) return false;

			// Same argument building as the file-list overload, with the whole text quoted as one
			// argument.
			if(Type == 1)
			{
				StringBuilder sb = new StringBuilder();
				if((Prm != null) && (Prm.Length > 0))
				{
					sb.Append(Prm);
				}
				if(sb.Length > 0) sb.Append(" ");
				sb.Append("\"" + text + "\"");

				Util.ProcessStart(Path, sb.ToString(), false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// アイコン取得
		/// </summary>
		public virtual Bitmap GetIcon(int iconsize)
		{
			return GetIconS(Type, Path, IPath, iconsize);
		}

		/// <summary>
		/// アイコンマークからビットマップのアイコンを取得
		/// </summary>
		public Bitmap GetlviIcon(int iconsize)
		{
			if(CForm == null) return null;
			if(CForm.CEnv == null) return null;

			// A UIFontId of 0 selects the W10 glyph font name and any other value the W11 one;
			// Types without a glyph yield null.
			String id_str = (CForm.CEnv.UIFontId == 0) ? Util.W10UI_FONT_NAME : Util.W11UI_FONT_NAME;
			String font_str = GetIconStr();
			
			if(font_str != null)
			{
				return Util.GetIconFmIconStr(font_str, id_str, iconsize);
			}
			return null;
		}

		/// <summary>
		/// メニューフォントを取得
		/// </summary>
		public Font UIFontMenu
		{
			get
			{
				// The window-control Types 452 to 455 use UIFontMenuM; every other Type uses
				// UIFontMenu.
				switch(Type)
				{
				case 452:
				case 453:
				case 454:
				case 455:
					return CEnv.UIFontMenuM;
				default:
					return CEnv.UIFontMenu;
				}
			}
		}

		/// <summary>
		/// アイコンマーク取得
		/// </summary>
		public virtual string GetIconStr()
		{
			// Glyph drawn when no bitmap icon exists. Radio-style entries return CheckMark only
			// while their setting matches and null otherwise, e.g. Type 140 shows a check only
			// while ThemaColor is 2.
			switch(Type)
			{
			case 17: return Util.UIStr.Env;

			case 96:
			case 97:
			case 98:
			case 99:
			case 131:
			case 169:
				return Util.UIStr.Setting;

			case 133: return Util.UIStr.Skin;
			case 134: return Util.UIStr.Face;
			case 40: return Util.UIStr.Info;
			case 41: return Util.UIStr.File;
			case 42: return Util.UIStr.Help;
			case 135: return Util.UIStr.Exit;

			// 隠す・再表示
			case 136:
				// Shows the hide glyph while the window is visible and the show glyph while it is
				// hidden.
				if(CEnv.HideWnd == false)
				{
					return Util.UIStr.WinHide;
				}
				return Util.UIStr.WinShow;

			case 150: return Util.UIStr.IsPlay;

			case 121: return Util.UIStr.Shutdown;
			case 122: return Util.UIStr.Reboot;
			case 123: return Util.UIStr.Logoff;
			case 124: return Util.UIStr.Sleep;
			case 125: return Util.UIStr.Pause;

			case 137:
			case 174:
				return Util.UIStr.Palette;

			case 138: if(CEnv.ThemaColor != 0) return null; return Util.UIStr.CheckMark;
			case 139: if(CEnv.ThemaColor != 1) return null; return Util.UIStr.CheckMark;
			case 140: if(CEnv.ThemaColor != 2) return null; return Util.UIStr.CheckMark;
			case 141: if(CEnv.ThemaColor != 3) return null; return Util.UIStr.CheckMark;
			case 142: if(CEnv.ThemaColor != 4) return null; return Util.UIStr.CheckMark;
			case 143: if(CEnv.ThemaColor != 90) return null; return Util.UIStr.CheckMark;

			case 66: return Util.UIStr.Recycle;

			// カレンダー
			case 175: if(CEnv.CalThemaColor != 0) return null; return Util.UIStr.CheckMark;
			case 176: if(CEnv.CalThemaColor != 1) return null; return Util.UIStr.CheckMark;
			case 177: if(CEnv.CalThemaColor != 2) return null; return Util.UIStr.CheckMark;
			case 178: if(CEnv.CalThemaColor != 3) return null; return Util.UIStr.CheckMark;
			case 179: if(CEnv.CalThemaColor != 4) return null; return Util.UIStr.CheckMark;
			case 180: if(CEnv.CalThemaColor != 90) return null; return Util.UIStr.CheckMark;

			case 109: return Util.UIStr.Calendar;
			case 110: return Util.UIStr.Clip;
			case 111: return Util.UIStr.Task;

			// 切り替え
			case 91: return Util.UIStrCheckOnOff(CEnv.UseClipChk);
			case 92: return Util.UIStrCheckOnOff(CEnv.UseHotkey);
			case 93: return Util.UIStrCheckOnOff(CEnv.UseKMHook);
			case 94: return Util.UIStrCheckOnOff(CEnv.UseNaviMouse);
			case 71: return Util.UIStrCheckOnOff(CEnv.UseMailChk);
			case 72: return Util.UIStrCheckOnOff(CEnv.UseVolCtrl);
			case 73: return Util.UIStrCheckOnOff(CEnv.UseMemo);
			case 74: return Util.UIStrCheckOnOff(CEnv.UseAlarm);
			case 75: return Util.UIStrCheckOnOff(CEnv.UseCalendar);
			case 76: return Util.UIStrCheckOnOff(CEnv.UseTaskList);
			case 77: return Util.UIStrCheckOnOff(CEnv.UseResMon);
			case 78: return Util.UIStrCheckOnOff(CEnv.UseColPic);

			case 81: return Util.UIStrToggleOnOff(CEnv.BtnMailChk);
			case 82: return Util.UIStrToggleOnOff(CEnv.BtnVolCtrl);
			case 83: return Util.UIStrToggleOnOff(CEnv.BtnMemo);
			case 84: return Util.UIStrToggleOnOff(CEnv.BtnAlarm);
			case 85: return Util.UIStrToggleOnOff(CEnv.BtnCalendar);
			case 86: return Util.UIStrToggleOnOff(CEnv.BtnTaskList);
			case 87: return Util.UIStrToggleOnOff(CEnv.BtnResMon);
			case 88: return Util.UIStrToggleOnOff(CEnv.BtnColPic);

			// ウィンドウ
			case 452: return Util.UIStr.WinMin;
			case 453: return Util.UIStr.WinNormal;
			case 454: return Util.UIStr.WinMax;
			case 455: return Util.UIStr.WinExit;

			case 451: return Util.UIStr.Admin;

			// デスクトップを表示
			case 463:
			case 465:
				return Util.UIStr.Desktop;
			case 466: return Util.UIStr.Monitor;

			case 8: return Util.UIStr.Sort;

			// 並び順
			case 61: if((GPMenu == null) || (GPMenu.SortMode != 0) || (GPMenu.SortOrder == false)) return null; return Util.UIStr.CheckMark;
			case 62: if((GPMenu == null) || (GPMenu.SortMode != 0) || (GPMenu.SortOrder == true)) return null; return Util.UIStr.CheckMark;
			case 63: if((GPMenu == null) || (GPMenu.SortMode != 1) || (GPMenu.SortOrder == false)) return null; return Util.UIStr.CheckMark;
			case 64: if((GPMenu == null) || (GPMenu.SortMode != 1) || (GPMenu.SortOrder == true)) return null; return Util.UIStr.CheckMark;

			// タイトルバーのアイコン
			case 67: if(CEnv.TitleBarIcon != 0) return null; return Util.UIStr.CheckMark;
			case 68: if(CEnv.TitleBarIcon != 1) return null; return Util.UIStr.CheckMark;
			case 69: if(CEnv.TitleBarIcon != 2) return null; return Util.UIStr.CheckMark;

			// カレンダー
			case 165:
			case 167:
			case 168:
			case 171:
				return Util.UIStr.Calendar;

			case 170:
				if(CEnv.CalHideWnd == false)
				{
					return Util.UIStr.WinHide;
				}
				return Util.UIStr.WinShow;

			case 421:
				return Util.UIStr.Setting;

			case 422:
				return Util.UIStr.Exit;

			case 423:
				if(CEnv.NaviCursor == false)
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 424:
				if(CEnv.NaviCursorClick == false)
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 425:
				if(CEnv.NaviMouseImg == false)
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 426:
				if(CEnv.NaviMouseTracking == false)
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 430:
				if(CEnv.NaviKeyboard == false)
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 432:
				// Prm holds the option number to compare with the setting, e.g. Prm '2' is checked
				// only while NaviKeyDispTgt is 2.
				if(CEnv.NaviKeyDispTgt != Util.ToInt(Prm))
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 434:
				if(CEnv.NaviKeyDispPos != Util.ToInt(Prm))
				{
					return null;
				}
				return Util.UIStr.CheckMark;

			case 959: return Util.UIStr.Image;
			case 958: return Util.UIStr.Erase;

			// 戻る・進む
			case 955: return Util.UIStr.Prev;
			case 957: return Util.UIStr.Next;

			case 937: return Util.UIStr.Search;
			case 939: return Util.UIStr.Memo;
			case 934: return Util.UIStr.Clip;
			case 938: return Util.UIStr.MemoSave;
			case 935: return Util.UIStr.Env;
			case 932: return Util.UIStr.Setting;

			case 931:
			case 936:
				return Util.UIStr.Recycle;

			case 940: return Util.UIStr.Lock;

			// カラーピッカ
			case 276: return Util.UIStr.FreeHand;
			case 271: return Util.UIStr.Spuit;

			// トリミング
			case 272: return Util.UIStr.Trim;

			case 291: return Util.UIStr.Ruler;

			// ルーペ
			case 292: return Util.UIStr.Loupe;

			case 280: return Util.UIStr.Recycle;

			case 427: return Util.UIStr.Skin;
			case 428: return Util.UIStr.Face;
			case 429: return Util.UIStr.Mouse;

			case 195: return Util.UIStr.Edit;
			case 196: return Util.UIStr.Play;
			}
			return null;
		}

		/// <summary>
		/// ボタン部品描画
		/// </summary>
		public virtual void DrawBtn(Graphics g, Util.MouseStat mstat)
		{
			// Separators and breaks draw one vertical line centred in the button, inset by 2
			// DPI-scaled pixels at the top and 3 at the bottom.
			if(IsSepBreak)
			{
				g.DrawLine(CEnv.PenBorder, BtnRect.X+(BtnRect.Width/2), BtnRect.Y+Util.ToDpiInt(2), BtnRect.X+(BtnRect.Width/2), BtnRect.Bottom-Util.ToDpiInt(3));
				return;
			}

			// 背景
			SolidBrush brush_text = CEnv.BrText;
			switch(mstat)
			{
			case Util.MouseStat.Over:
				// With a skin active, the hover and pressed background is left to the skin and
				// only the text brush changes.
				if(CEnv.SkinMode == 0)
				{
					g.FillRectangle(CEnv.BrOverBack, Rectangle.Inflate(BtnRect, -Util.ToDpiInt(2), -Util.ToDpiInt(2)));
				}
				brush_text = CEnv.BrOverText;
				break;
			case Util.MouseStat.Down:
				if(CEnv.SkinMode == 0)
				{
					g.FillRectangle(CEnv.BrDownBack, Rectangle.Inflate(BtnRect, -Util.ToDpiInt(2), -Util.ToDpiInt(2)));
				}
				brush_text = CEnv.BrDownText;
				break;
			case Util.MouseStat.None:
				break;
			}

			// Pressed buttons shift the icon one DPI-scaled pixel right and down; a 40-pixel-wide
			// button with a 24-pixel icon at 100% puts the icon at X+8, or X+9 when pressed.
			int so = (mstat == Util.MouseStat.Down) ? Util.ToDpiInt(1) : 0;
			DrawBtnIcon(g, brush_text, mstat,
				BtnRect.X+((BtnRect.Width-Util.ToDpiInt(CEnv.BtnIconSize))/2)+so,
				BtnRect.Y+((BtnRect.Height-Util.ToDpiInt(CEnv.BtnIconSize))/2)+so,
				Util.ToDpiInt(CEnv.BtnIconSize), Util.ToDpiInt(CEnv.BtnIconSize));
		}
		/// <summary>
		/// メニュー部品描画
		/// </summary>
		public virtual void DrawMenu(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
		{
			// Separators draw a horizontal line across the row's middle and breaks a vertical line
			// down its centre; neither draws anything else.
			if(IsSeparator)
			{
				g.DrawLine(CEnv.PenBorder, mrect.Left, mrect.Top+(mrect.Height/2), mrect.Right, mrect.Top+(mrect.Height/2));
				return;
			}
			else if(IsBreak)
			{
				g.DrawLine(CEnv.PenBorder, mrect.Left+(mrect.Width/2), mrect.Top, mrect.Left+(mrect.Width/2), mrect.Bottom);
				return;
			}

			if(IsTtl)
			{
				// Title rows paint a band from x 0 across the row plus both margins and rule its
				// bottom edge; Types 43 and 951 stop after the band.
				Rectangle r2 = new Rectangle(0, 0, mrect.Width+(PMenu._Margin*2), mrect.Height);
				g.FillRectangle(CEnv.BrBack, r2);
				g.FillRectangle(CEnv.BrBackBlend, r2);

				g.DrawLine(CEnv.PenBorder, r2.Left, r2.Bottom, r2.Right, r2.Bottom);

				if((Type == 43) || (Type == 951)) return;
			}

			DrawMenuBack(g, mrect, mstat, itemmoveflg);

			SolidBrush brush_text = SelBrushText(mstat, itemmoveflg);

			int tmpimgw = CEnv.MenuMainIconWidth(this);
			int tmpimgs = CEnv.MenuIconSize;
			// Titles centre their icon and text in a height reduced by PMenu._Margin.
			if(IsTtl) mrect.Height -= PMenu._Margin;

			if(IsDispMenuIcon != false)
			{
				// Type 912 draws its icon as a square as tall as the row at the left edge; other
				// items centre it in the icon column, e.g. a 32-pixel column with a 16-pixel icon
				// gives an offset of 8.
				if(Type == 912)
				{
					DrawMenuIcon(g, brush_text, mstat, mrect.Left, mrect.Top, mrect.Height, mrect.Height);
				}
				else
				{
					DrawMenuIcon(g, brush_text, mstat, mrect.Left+((tmpimgw-tmpimgs)/2), mrect.Top+((mrect.Height-tmpimgs)/2), tmpimgs, tmpimgs);
				}
			}
			// Text fills the space between the icon column and the submenu-arrow column.
			DrawMenuStr(g, brush_text, mstat, mrect.Left+tmpimgw, mrect.Top, mrect.Width-(tmpimgw+CEnv.MenuSubIconWidth), mrect.Height);

			// サブメニューの描画
			if(IsSubMenu == true)
			{
				Util.DrawSubMenuTriangle(g, mrect, brush_text);
			}

			// ドラッグ移動中
			if((mstat == Util.MouseStat.Over) && (itemmoveflg != 0))
			{
				Pen pen = new Pen(CEnv.ColorText, 2);

				if(itemmoveflg < 0)
				{
					g.DrawLine(pen, mrect.Left, mrect.Top, mrect.Right, mrect.Top);
				}
				else if(itemmoveflg > 0)
				{
					g.DrawLine(pen, mrect.Left, mrect.Bottom, mrect.Right, mrect.Bottom);
				}
				pen.Dispose();
			}
		}
		public virtual void DrawPart(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
		{
		}

		// brush
		protected SolidBrush SelBrushText(Util.MouseStat mstat, int itemmoveflg = 0)
		{
			// Titles always use the normal text brush, and hovering during a drag keeps normal
			// colours so only the insertion line stands out.
			if(IsTtl) return CEnv.BrText;

			switch(mstat)
			{
			case Util.MouseStat.Over:
				if(itemmoveflg == 0) return CEnv.BrOverText;
				break;
			case Util.MouseStat.Down: return CEnv.BrDownText;
			}
			return CEnv.BrText;
		}

		// Color
		protected Color SelColorText(Util.MouseStat mstat, int itemmoveflg = 0)
		{
			// Same selection rules as SelBrushText, returning a Color value instead of a brush.
			if(IsTtl) return CEnv.ColorText;

			switch(mstat)
			{
			case Util.MouseStat.Over:
				if(itemmoveflg == 0) return CEnv.ColorOverText;
				break;
			case Util.MouseStat.Down: return CEnv.ColorDownText;
			}
			return CEnv.ColorText;
		}

		// Color
		protected Color SelColorBack(Util.MouseStat mstat, int itemmoveflg = 0)
		{
			if(IsTtl) return CEnv.ColorBack;

			switch(mstat)
			{
			case Util.MouseStat.Over:
				if(itemmoveflg == 0) return CEnv.ColorOverBack;
				break;
			case Util.MouseStat.Down: return CEnv.ColorDownBack;
			}
			return CEnv.ColorBack;
		}

		// RectangleBack
		protected void DrawMenuBack(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
		{
			// Titles are painted by DrawMenu itself, so no hover or pressed background is drawn
			// for them here.
			if(IsTtl) return;

			// 基本背景
			switch(mstat)
			{
			case Util.MouseStat.Over:
				if(itemmoveflg == 0) g.FillRectangle(CEnv.BrOverBack, mrect);
				break;
			case Util.MouseStat.Down: g.FillRectangle(CEnv.BrDownBack, mrect); break;
			case Util.MouseStat.None:
				break;
			}

			// 特殊パーツの背景
			switch(Type)
			{
			// スキン画像
			case 132:
				// Skin previews draw the top-left 125 pixels of the image, at most 25 pixels tall,
				// at the row's right edge; MeasureText widens the row for this.
				using(Image pp2 = Util.GetImage(Path))
				{
					int pp3 = Math.Min(25, mrect.Height);
					g.DrawImage(pp2, new Rectangle(mrect.Right-125, mrect.Y, 125, pp3), new Rectangle(0, 0, 125, pp3), GraphicsUnit.Pixel);
				}
				break;
	
			// カーソルパターン
			case 428:
			case 429:
				// Cursor entries draw the folder's mouse.png as a square as tall as the row, at
				// its right edge.
				using(Image pp4 = Util.GetImage(Path+"\\mouse.png"))
				{
					int pp5 = mrect.Height;
					g.DrawImage(pp4, new Rectangle(mrect.Right - pp5, mrect.Y, pp5, pp5));
				}
				break;

			// フォーカス表示
			case 8:
			case 44:
			case 45:
			case 65:
			case 144:
			case 145:
			case 953:
			case 954:
			case 955:
			case 956:
			case 957:
				// The tab matching the parent menu's type is drawn as active with the plain
				// background, one pixel taller; other focus parts get the blend only while hovered
				// or pressed.
				if(((Type == 44) && (PMenu.IsMenuType == CLaunchMenu.MenuType.Normal)) ||
					((Type == 45) && (PMenu.IsMenuType == CLaunchMenu.MenuType.Setting)) ||
					((Type == 953) && (PMenu.IsMenuType == CLaunchMenu.MenuType.Clip)) ||
					((Type == 954) && (PMenu.IsMenuType == CLaunchMenu.MenuType.ClipFix)))
				{
					g.FillRectangle(CEnv.BrBack, mrect.X, mrect.Y, mrect.Width, mrect.Height+1);
					break;
				}
				if(mstat != Util.MouseStat.None)
				{
					g.FillRectangle(CEnv.BrBackBlend, mrect);
				}
				break;
			}
		}

		/// <summary>
		/// 部品作成
		/// </summary>
		public virtual bool CreatePart(CLaunchMenu pm)
		{
			// Titles get a pin part in the rightmost square cell, its height reduced by the menu
			// margin; Type 7 also gets a sort part one cell further left holding the four sort
			// choices. With MenuHeight 24 and a right edge at 300, the pin sits at X 276 and the
			// sort part at 252; each part's Tag points back to this title.
			if(IsTtl)
			{
				PartList = new List<BaseItem>();

				// ピン留めボタン
				FuncItem f = new FuncItem(CForm, pm, 144, "ピン留め");
				f.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height - pm._Margin);
				f.Tag = this;
				PartList.Add(f);

				// 表示順
				if(Type == 7)
				{
					f = new FuncItem(CForm, pm, 8, "並び");
					f.MenuRect = new Rectangle(MenuRect.Right - CEnv.MenuHeight*2, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height - pm._Margin);
					f.ItemList = new List<BaseItem>();
					f.ItemList.Add(new FuncItem(CForm, 61, "名前：昇順"));
					f.ItemList.Add(new FuncItem(CForm, 62, "名前：降順"));
					f.ItemList.Add(new FuncItem(CForm, 63, "更新日時：昇順"));
					f.ItemList.Add(new FuncItem(CForm, 64, "更新日時：降順"));
					f.Tag = this;
					PartList.Add(f);
				}
				return true;
			}
			return false;
		}
		public void HoldMenu(CLaunchMenu pm, bool hold)
		{
			// Called on a part whose Tag is its title. When holding, every part except the pin,
			// tab and Type 65 parts moves one cell left, and a stay-on-top part is inserted at
			// index 1, just after the pin, placed one cell left of this part.
			if(hold == false) return;

			BaseItem btn = Tag as BaseItem;
			if(btn == null) return;
			if(btn.PartList == null) return;
			if(btn.PartList.Count == 0) return;

			foreach(BaseItem itm in btn.PartList)
			{
				switch(itm.Type)
				{
				case 144:
				case 953:
				case 954:
				case 44:
				case 45:
				case 65:
					continue;
				}
				itm.MenuRect.X -= CEnv.MenuHeight;
			}

			// 表示固定ボタン
			FuncItem f = new FuncItem(CForm, pm, 145, "常に手前に表示");
			f.MenuRect = new Rectangle(MenuRect.Left-CEnv.MenuHeight, MenuRect.Top, CEnv.MenuHeight, MenuRect.Height);
			f.Tag = btn;
			btn.PartList.Insert(1, f);
		}

		/// <summary>
		/// テキストサイズを取得
		/// </summary>
		public virtual Size MeasureText(Graphics g, Font ft)
		{
			// Measures Name with no size limit; titles add two cells for the pin and sort parts
			// plus PMenu._TtlMargin, and skin items add room for the 125-pixel preview minus the
			// submenu column already reserved.
			Size sz = TextRenderer.MeasureText(g, Name, ft, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.VerticalCenter);
			if(IsTtl)
			{
				sz.Width += CEnv.MenuHeight*2;
				sz.Height += PMenu._TtlMargin;
			}
			else if(Type == 132)
			{
				sz.Width += 125 - CEnv.MenuSubIconWidth;
			}
			return sz;
		}

		// 文字列描画
		protected virtual void DrawMenuStr(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			// Long names are cut with an ellipsis instead of wrapping.
			TextFormatFlags tf = TextFormatFlags.EndEllipsis|TextFormatFlags.VerticalCenter;
			TextRenderer.DrawText(g, Name, CEnv.MenuFont, new Rectangle(x, y, w, h), brush_text.Color, tf);
		}

		// ボタンアイコン描画
		protected virtual void DrawBtnIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			if(BtnIcon != null)
			{
				g.DrawImage(BtnIcon, new Rectangle(x, y, w, h));

				// Adm adds a half-size overlay in the bottom-right quarter, e.g. a 16-pixel
				// overlay at x+16, y+16 on a 32-pixel icon; shortcuts get a full-size overlay.
				// Both bitmaps are disposed right after drawing.
				if(Adm == true)
				{
					int ai2 = w/2;
					int ai3 = h/2;

					Bitmap ai = Util.GetIcon("imageres.dll|73", ai2);
					g.DrawImage(ai, new Rectangle(x+ai2, y+ai3, ai2, ai3));
					ai.Dispose();
				}
				if(IsLnk == true)
				{
					Bitmap ai = Util.GetIcon("shell32.dll|29", w);
					g.DrawImage(ai, new Rectangle(x, y, w, h));
					ai.Dispose();
				}
			}
			else
			{
				Color c = brush_text.Color;
				// Colour-picker tool Types draw greyed when the form has no ColPicBtn, matching
				// ExecL, where those Types open nothing without it.
				if((Type == 276) || (Type == 271) || (Type == 272) || (Type == 291) || (Type == 292))
				{
					c = (CForm.ColPicBtn == null) ? CEnv.ColorGrayText : brush_text.Color;
				}

				String str = GetIconStr();
				if(str != null)
				{
					DrawIconStr(g, str, CEnv.UIFontBtn, x, y, w, h, c);
				}
			}
		}
		protected virtual void DrawMenuIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			if(MenuIcon != null)
			{
				g.DrawImage(MenuIcon, new Rectangle(x, y, w, h));

				// Same overlays as DrawBtnIcon, except that Type 147 never shows the Adm badge.
				if((Adm == true) && (Type != 147))
				{
					int ai2 = w/2;
					int ai3 = h/2;

					Bitmap ai = Util.GetIcon("imageres.dll|73", ai2);
					g.DrawImage(ai, new Rectangle(x+ai2, y+ai3, ai2, ai3));
					ai.Dispose();
				}
				if(IsLnk == true)
				{
					Bitmap ai = Util.GetIcon("shell32.dll|29", w);
					g.DrawImage(ai, new Rectangle(x, y, w, h));
					ai.Dispose();
				}
			}
			else
			{
				Color c = brush_text.Color;
				if((Type == 276) || (Type == 271) || (Type == 272) || (Type == 291) || (Type == 292))
				{
					c = (CForm.ColPicBtn == null) ? CEnv.ColorGrayText : brush_text.Color;
				}

				String str = GetIconStr();
				if(str != null)
				{
					DrawIconStr(g, str, CEnv.UIFontMenu, x, y, w, h, c);
				}
			}
		}
		protected void DrawIconStr(Graphics g, string str, Font ft, int x, int y, int w, int h, Color col)
		{
			DrawIconStr(g, str, ft, new Rectangle(x, y, w, h), col);
		}
		protected void DrawIconStr(Graphics g, string str, Font ft, Rectangle rect, Color col)
		{
			// A null glyph draws nothing, so the Types that return null from GetIconStr leave the
			// icon area empty.
			if(str == null) return;
			TextRenderer.DrawText(g, str, ft, rect, col, Util.TextFormatVHCenter);
		}

		/// <summary>
		/// 文字列化オーバーライド
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// ツールチップ文字列の生成
		/// </summary>
		public virtual string TipString()
		{
			return TipString(Util.TipStat.Both);
		}

		/// <summary>
		/// ツールチップ文字列の生成
		/// </summary>
		public virtual string TipString(Util.TipStat ts)
		{
			// Title returns only Name, as does any state other than Msg or Both; Msg leaves out
			// the name line. A file item under Both reads 'Name', then its Path, then its Prm, on
			// separate lines.
			if(ts == Util.TipStat.Title) return Name;
			if((ts != Util.TipStat.Msg) && (ts != Util.TipStat.Both)) return Name;

			StringBuilder sb = new StringBuilder();

			// 表示名
			if(ts == Util.TipStat.Both)
			{
				sb.Append(Name);
			}

			// パス
			if(Type == 51)
			{
				if(ItemList != null)
				{
					int cnt = 1;
					foreach(BaseItem itm in ItemList)
					{
						if(sb.Length > 0) sb.Append("\r\n");
						sb.Append("["+cnt.ToString()+"] ");
						sb.Append(itm.Name);
						cnt++;
					}
				}
			}
			else if(Type == 28)
			{
				string s = Util.ClipboardGetText(500);
				if(s != null)
				{
					if(sb.Length > 0) sb.Append("\r\n");
					sb.Append("「"+s+"」を検索");
				}
			}
			else if((Path != null) && (Path.Length > 0))
			{
				if(sb.Length > 0) sb.Append("\r\n");
				sb.Append(Path);

				// プロセスパラメータ
				if((Type != 2) && (Type != 3) && (Type != 4))
				{
					if((Prm != null) && (Prm.Length > 0))
					{
						if(sb.Length > 0) sb.Append("\r\n");
						sb.Append(Prm);
					}
				}
			}

			// ホットキー
			if(HkKey > 0)
			{
				if(sb.Length > 0) sb.Append("\r\n");
				sb.Append("[ホットキー] " + HotkeyStr);
			}

			// コマンド
			if(Command.Length > 0)
			{
				if(sb.Length > 0) sb.Append("\r\n");
				sb.Append("[コマンド] " + Command);
			}

			return sb.ToString();
		}

		/// <summary>
		/// アイテムの整合性チェックをして必要なら自動昇格
		/// </summary>
		public int TypeChk()
		{
			// Returns the corrected Type without assigning it, so callers must store the result. A
			// Type 1 path that is now a directory gives 2; a Type 2 to 4 path that is not a
			// directory, including a missing path, gives 1; an exception keeps the current Type.
			switch(Type)
			{
			case 1:
			case 2:
			case 3:
			case 4:
				// ファイル存在チェック（フォルダかファイルか確定するので毎回チェックする）
				try
				{
					// フォルダ
					if(Directory.Exists(Path) && File.GetAttributes(Path).HasFlag(System.IO.FileAttributes.Directory))
					{
						if(Type == 1)
						{
							return 2;
						}
					}
					else
					{
						if(Type != 1)
						{
							return 1;
						}
					}
				}
				catch(Exception)
				{
				}
				break;
			}
			return Type;
		}

		/// <summary>
		/// BaseItemの順序比較
		/// </summary>
		public class ItemComparer : IComparer<BaseItem>
		{
			/// <summary>
			/// SORT_NAME puts higher Types first, then names ascending; SORT_DATE does the same
			/// with LastWriteTime before the name; SORT_OFTEN puts the least-used items first, then
			/// names. A folder (2) beats a file (1) because 1 - 2 is negative.
			/// </summary>
			public const int SORT_NAME = 0;
			public const int SORT_DATE = 1;
			public const int SORT_OFTEN = 2;

			private int _SortMode = 0;
			private bool _SortOrder = true;

			public ItemComparer(int sm, bool so)
			{
				_SortMode = sm;
				_SortOrder = so;
			}

			public int Compare(BaseItem itm1, BaseItem itm2)
			{
				int ret = 0;
				switch(_SortMode)
				{
				case SORT_NAME:
					ret = itm2.Type - itm1.Type;
					if(ret == 0) ret = itm1.Name.CompareTo(itm2.Name);
					break;

				case SORT_DATE:
					ret = itm2.Type - itm1.Type;
					if(ret == 0) ret = itm1.LastWriteTime.CompareTo(itm2.LastWriteTime);
					if(ret == 0) ret = itm1.Name.CompareTo(itm2.Name);
					break;

				case SORT_OFTEN:
					ret = itm1.Cnt - itm2.Cnt;
					if(ret == 0) ret = itm1.Name.CompareTo(itm2.Name);
					break;
				}

				// Negation reverses every key, the Type grouping included, so a descending name
				// sort also lists files before folders.
				if(_SortOrder == false) return ret*-1;
				return ret;
			}
		}
	}
}
