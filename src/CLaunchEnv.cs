/*
 * Holds the launcher's whole configuration as one mutable object, along with static helpers for
 * data-folder paths and a shared private font collection. Fields start at their initializer
 * defaults. ReadXml then overwrites them from the settings XML, the item-list XML and the clip
 * data file. Init turns the raw values into the fonts, theme colors, brushes and pens that drawing
 * code reads. Clone copies the persisted settings into a new instance for editing, and WriteXml
 * saves them in the same element layout the reader parses. Launcher items form a tree of BaseItem
 * lists, and the remaining methods search, insert, move, remove and serialize within that tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CLaunch2
{
	/// <summary>
	/// Instance state is tied to the CLaunchForm passed to the constructor. Items built by the XML
	/// and INI readers are created against CForm, and Clone re-creates items against the form it is
	/// given, so a copy made for another form does not share item objects with this one.
	/// </summary>
	public class CLaunchEnv
	{
		/// <summary>
		/// Members start at 1, so the int field MenuShadow at its default of 0 matches neither
		/// member.
		/// </summary>
		public enum MenuShadowEnvList
		{
			DropShadow = 1,
			WndShadow = 2,
		}

		/// <summary>
		/// Like the enum above, this has no zero member, so an int setting left at 0 matches
		/// neither TopMost nor BottomMost.
		/// </summary>
		public enum WndModeList
		{
			TopMost = 1,
			BottomMost = 2,
		}

		/// <summary>
		/// The only member is Hide with value 2; an int setting at its default of 0 does not equal
		/// it.
		/// </summary>
		public enum SideActList
		{
			Hide = 2,
		}

		/// <summary>
		/// Static, so every instance shares it. It stays null until PrivateFontInit runs, and each
		/// call to that method replaces it with a new collection rather than adding to the old one.
		/// </summary>
		private static PrivateFontCollection Pfc = null;
		public static bool IsPrivateFont
		{
			get
			{
				// All three checks are needed: before PrivateFontInit runs the collection is null,
				// and when the font folder holds no usable files the collection exists but its
				// Families array is empty.
				if(Pfc != null && Pfc.Families != null && Pfc.Families.Length > 0)
					return true;
				return false;
			}
		}
		public static FontFamily[] PrivateFontFamilies
		{
			get
			{
				// Returns null, not an empty array, when nothing is loaded, so callers must
				// null-check before iterating.
				if(Pfc != null && Pfc.Families != null && Pfc.Families.Length > 0)
					return Pfc.Families;
				return null;
			}
		}
		/// <summary>
		/// Linear search with a case-sensitive comparison on FontFamily.Name; returns null when no
		/// private fonts are loaded or none has that name. FontPrm.CreateFont passes the result
		/// straight to the Font constructor when Cstm is set, so a name that does not match ends up
		/// in that method's catch path.
		/// </summary>
		public static FontFamily GetFontFamily(string familyName)
		{
			if(Pfc != null && Pfc.Families != null && Pfc.Families.Length > 0){
				foreach(FontFamily ff in Pfc.Families){
					if(ff.Name == familyName)
						return ff;
				}
			}
			return null;
		}
		/// <summary>
		/// Loads every file in FontFolder itself, without subfolders, whose extension is in the
		/// accepted list. It has to run before any FontPrm with Cstm set creates a font, because
		/// such fonts are resolved only through Pfc.
		/// </summary>
		public static void PrivateFontInit()
		{
			try{
				DirectoryInfo dInfo = Util.GetDirectoryInfo(FontFolder);
				// The collection is created before the folder check, so when the folder is missing
				// Pfc ends up non-null but empty and IsPrivateFont reports false.
				Pfc = new PrivateFontCollection();
				if(dInfo != null && dInfo.Exists){
					FileInfo[] fInfos = dInfo.GetFiles("*.*");
					string ext;
					foreach(FileInfo fInfo in fInfos){
						// The extension is lowercased first, so "FONT.TTF" and "font.ttf" are both
						// accepted.
						ext = fInfo.Extension.ToLower();
						if(ext == ".ttf" || ext == ".otf" || ext == ".ttc" || ext == ".otc" ||
							ext == ".eot" || ext == ".woff" || ext == ".woff2")
							Pfc.AddFontFile(fInfo.FullName);
					}
				}
			}
			catch(Exception e){
				// Any exception, for example from AddFontFile rejecting a file, ends the loop and
				// is logged here. Fonts added before the failure stay in Pfc, and the remaining
				// files are not tried.
				Util.WriteErr(
					"CLaunchEnv." + System.Reflection.MethodBase.GetCurrentMethod().Name,
					e
				);
			}
		}

		/// <summary>
		/// Fixed to the startup folder and, unlike the paths below, does not follow changes to
		/// EnvPath.
		/// </summary>
		public static string GlobalEnvPath = Application.StartupPath + @"\globalsetting.xml";

		/// <summary>
		/// Root for most data paths below. Those properties concatenate on every read, so
		/// reassigning this static moves all of them at once. FontFolder, SkinFolder and
		/// NaviMouseImgFolder use Application.StartupPath directly and do not follow it.
		/// </summary>
		public static string EnvPath = Application.StartupPath;
		/// <summary>
		/// Uses BackupFld when it is non-empty, otherwise EnvPath plus "\backup". It creates the
		/// folder on every read, so merely reading the property touches the file system, and
		/// Directory.CreateDirectory can throw from inside the getter.
		/// </summary>
		public string BackupPath
		{
			get
			{
				string detpath;
				if(BackupFld != null && BackupFld.Length > 0)
					detpath = BackupFld;
				else
					detpath = EnvPath + @"\backup";
				if(!Directory.Exists(detpath))
					Directory.CreateDirectory(detpath);
				return detpath;
			}
		}
		/// <summary>
		/// Unlike BackupPath and CapturePath, this getter does not create the folder.
		/// </summary>
		public static string LogPath
		{
			get
			{
				return EnvPath + @"\log";
			}
		}
		/// <summary>
		/// Only the file name; it carries no folder part.
		/// </summary>
		public static string LogFilenm = "claunch2.log";
		public static string FontFolder
		{
			get
			{
				return Path.Combine(Application.StartupPath, "font");
			}
		}
		public static string SkinFolder
		{
			get
			{
				return Path.Combine(Application.StartupPath, "skin");
			}
		}
		public static string NaviMouseImgFolder
		{
			get
			{
				return Path.Combine(Application.StartupPath, "navimouse");
			}
		}
		/// <summary>
		/// Same pattern as BackupPath: ColPicImgFld wins when non-empty, otherwise EnvPath plus
		/// "\capture". The folder is created on demand each time the property is read.
		/// </summary>
		public string CapturePath
		{
			get
			{
				string detpath;
				if(ColPicImgFld != null && ColPicImgFld.Length > 0)
					detpath = ColPicImgFld;
				else
					detpath = EnvPath + @"\capture";
				if(!Directory.Exists(detpath))
					Directory.CreateDirectory(detpath);
				return detpath;
			}
		}
		/// <summary>
		/// Base for the four clip file paths that follow, all recomputed from EnvPath on each read.
		/// </summary>
		public static string Path_Clip
		{
			get
			{
				return EnvPath + @"\clip";
			}
		}
		public static string XmlPath_ClipHist
		{
			get
			{
				return Path_Clip + @"\cliphist.xml";
			}
		}
		public static string XmlPath_ClipFix
		{
			get
			{
				return Path_Clip + @"\clipfix.xml";
			}
		}
		/// <summary>
		/// ReadXml and WriteXml use only the fix-list data file of these four; the XML paths and
		/// the history data path are not used in this class.
		/// </summary>
		public static string DatPath_ClipHist
		{
			get
			{
				return Path_Clip + @"\cliphist.dat";
			}
		}
		/// <summary>
		/// Read by ReadXml through Item.ClipItem.ReadClipList and written by WriteXml when bClip is
		/// true.
		/// </summary>
		public static string DatPath_ClipFix
		{
			get
			{
				return Path_Clip + @"\clipfix.dat";
			}
		}
		public static string Path_Cal
		{
			get
			{
				return EnvPath + @"\cal";
			}
		}
		/// <summary>
		/// Relative folder names with a trailing backslash, so a file name can be appended
		/// directly; they carry no base folder of their own.
		/// </summary>
		public static string CalGoogleFld = @"google\";
		public static string CalHolidayFld = @"holiday\";
		public static string Path_Memo
		{
			get
			{
				return EnvPath + @"\memo";
			}
		}
		/// <summary>
		/// Nested under Path_Memo, so it moves along with EnvPath too.
		/// </summary>
		public static string Path_MemoRecycle
		{
			get
			{
				return Path_Memo + @"\recycle";
			}
		}
		/// <summary>
		/// Main settings file. WriteXml_CLaunchEnv rewrites it whole, ReadXml_CLaunchEnv parses it,
		/// and BackupXml copies it.
		/// </summary>
		public static string XmlPath_CLaunch
		{
			get
			{
				return EnvPath + @"\claunch.xml";
			}
		}
		/// <summary>
		/// INI-format item list; ReadIni_ItemList takes its path as an argument instead of reading
		/// this property.
		/// </summary>
		public static string IniPath_ItemList
		{
			get
			{
				return EnvPath + @"\itemlist.ini";
			}
		}
		/// <summary>
		/// Item tree file, written by WriteXml_ItemList and read by ReadXml_ItemList, both through
		/// their parameterless overloads.
		/// </summary>
		public static string XmlPath_ItemList
		{
			get
			{
				return EnvPath + @"\itemlist.xml";
			}
		}
		public static string XmlPath_HoldList
		{
			get
			{
				return EnvPath + @"\holdlist.xml";
			}
		}
		public static string XmlPath_HistList
		{
			get
			{
				return EnvPath + @"\histlist.xml";
			}
		}

		/// <summary>
		/// Ratio of the configured button icon size to a 16-pixel base: BtnIconSize 32 gives 2.0,
		/// and 24 gives 1.5.
		/// </summary>
		public float BTNICON_SCALE
		{
			get
			{
				return BtnIconSize / 16f;
			}
		}
		public int MenuFontHeight
		{
			get
			{
				// Falls back to 8 while MenuFont is still null, which is the case before Init has
				// created it.
				if(MenuFont == null)
					return 8;
				return MenuFont.Height;
			}
		}
		public int MenuIconSize
		{
			get
			{
				// Rounds the menu font height down to a multiple of 4 with integer division, then
				// enforces 16 as a minimum. Height 23 gives 23 / 4 = 5, times 4 = 20. Height 15
				// gives 12, which is raised to 16.
				return Math.Max(MenuFontHeight / 4 * 4, 16);
			}
		}
		public int MenuHeight
		{
			get
			{
				// The taller of text and icon, plus one margin. With font height 18 the icon is
				// 16, so max(18, 16) + 4 = 22 with the default MenuItemMargin of 4.
				return Math.Max(MenuFontHeight, MenuIconSize) + MenuItemMargin;
			}
		}
		/// <summary>
		/// Icon column width for one item. With font height 18 and margin 4, an item that shows its
		/// icon gets 18 + 8 = 26; one that hides it gets only the two margins, 8.
		/// </summary>
		public int MenuMainIconWidth(Item.BaseItem itm)
		{
			return (itm.IsDispMenuIcon ? MenuFontHeight : 0) + MenuItemMargin * 2;
		}
		/// <summary>
		/// Unlike MenuMainIconWidth, this always reserves the font height, whatever the item's icon
		/// setting.
		/// </summary>
		public int MenuSubIconWidth
		{
			get
			{
				return MenuFontHeight + MenuItemMargin * 2;
			}
		}

		/// <summary>
		/// The form handed to every BaseItem the readers create and to item clones; set only by the
		/// constructor.
		/// </summary>
		public CLaunchForm CForm;
		/// <summary>
		/// Rectangle.Empty means no saved position. The writer then skips the four coordinates, and
		/// the reader maps an all-zero rectangle back to Empty, so the "not set" state survives a
		/// save and load.
		/// </summary>
		public Rectangle EnvDlgExRect = Rectangle.Empty;
		public string EnvPageName;

		/// <summary>
		/// Root of the launcher item tree; groups hold their children in their own ItemList, and
		/// the recursive helpers below walk from here.
		/// </summary>
		public List<Item.BaseItem> ItemList = new List<Item.BaseItem>();

		public int SkinMode = 0;
		public string SkinPath = "";
		public bool SkinDrawFont = true;

		/// <summary>
		/// Row index into ThemaColors for values 0 to 4, or 90 to use the CustColor* set. Init
		/// leaves the effective Color* fields unchanged for any other value.
		/// </summary>
		public int ThemaColor = 0;
		/// <summary>
		/// Effective theme colors. Init overwrites them from a ThemaColors row or the custom
		/// colors, and the brushes and pen below are built from them. They are neither saved nor
		/// copied by Clone.
		/// </summary>
		public Color ColorBack = Color.White;
		public Color ColorText = Color.White;
		public Color ColorBorder = Color.White;
		public Color ColorGrayText = Color.White;
		public Color ColorOverBack = Color.White;
		public Color ColorOverText = Color.White;
		public Color ColorDownBack = Color.White;
		public Color ColorDownText = Color.White;
		/// <summary>
		/// Five rows selected by ThemaColor and eight columns in the order of the header comment:
		/// Init copies column 0 to ColorBack through column 7 to ColorDownText. Adding a theme
		/// needs both a new row and a new case label in Init's switch, or the row is never reached.
		/// </summary>
		public static readonly Color[,] ThemaColors = new Color[,]{
			// Window,			WindowText,			ActiveBorder,		Gray-Text,			Control-Light,		Over-Text,			Down-Back,			Down-Text
			{
				SystemColors.Window,
				SystemColors.WindowText,
				SystemColors.ActiveBorder,
				Color.FromArgb(175, 175, 175),
				SystemColors.ControlLight,
				SystemColors.WindowText,
				SystemColors.Highlight,
				SystemColors.HighlightText
			},
			{
				Color.FromArgb(45, 45, 45),		// Black Back
				Color.White,
				Color.FromArgb(90, 90, 90),
				Color.FromArgb(125, 125, 125),
				Color.FromArgb(90, 90, 90),
				Color.White,
				Color.FromArgb(150, 150, 150),
				Color.White
			},
			{
				Color.FromArgb(245, 245, 245),	// White Back
				Color.Black,
				SystemColors.ActiveBorder,
				Color.FromArgb(165, 165, 165),
				Color.FromArgb(205, 205, 205),
				Color.Black,
				Color.FromArgb(75, 75, 75),
				Color.White,
			},
			{
				Color.FromArgb(45, 45, 45),		// Dark Mode
				Color.White,
				Color.FromArgb(90, 90, 90),
				Color.FromArgb(125, 125, 125),
				Color.FromArgb(90, 90, 90),
				Color.White,
				Color.FromArgb(150, 150, 150),
				Color.White
			},
			{
				Color.Black,
				Color.White,
				Color.FromArgb(55, 55, 55),
				Color.FromArgb(125, 125, 125),
				Color.FromArgb(25, 25, 25),
				Color.White,
				Color.FromArgb(55, 55, 55),
				Color.White
			}
		};
		/// <summary>
		/// User-chosen theme colors, applied only when ThemaColor is 90. They are saved under
		/// themacolor whatever the current theme, so they survive switching to a built-in theme and
		/// back.
		/// </summary>
		public Color CustColorBack = Color.White;
		public Color CustColorText = Color.Black;
		public Color CustColorBorder = Color.Gray;
		public Color CustColorGrayText = Color.Gray;
		public Color CustColorOverBack = Color.LightGray;
		public Color CustColorOverText = Color.Black;
		public Color CustColorDownBack = Color.Black;
		public Color CustColorDownText = Color.White;
		/// <summary>
		/// All null until Init. Every Init call builds new brush and pen objects, and Clone does
		/// not copy them, so a cloned instance cannot draw with them until Init runs on it.
		/// </summary>
		public SolidBrush BrBack = null;
		/// <summary>
		/// Brush with alpha 20 out of 255 over the RGB of the color that Util.BGxFG returns for
		/// ColorBack.
		/// </summary>
		public SolidBrush BrBackBlend = null;
		public SolidBrush BrText = null;
		public SolidBrush BrBorder = null;
		public SolidBrush BrGrayText = null;
		public SolidBrush BrOverBack = null;
		public SolidBrush BrOverText = null;
		public SolidBrush BrDownBack = null;
		public SolidBrush BrDownText = null;
		public Pen PenBorder = null;

		/// <summary>
		/// Main window position. Both default to 10 here and when the winpos attributes are missing
		/// on read.
		/// </summary>
		public int Xpos = 10;
		public int Ypos = 10;
		public bool TopMost = true;
		public bool HideWnd = false;
		public bool Vertical = false;
		public int SideAct = 0;
		public bool AlwaysTray = true;
		public bool OpacityWnd = false;
		public double OpacityVal = 1.0;

		/// <summary>
		/// An int rather than a bool; the writer and reader both use 1 as its default.
		/// </summary>
		public int DispToolTip = 1;

		/// <summary>
		/// Serializable description of a font: family name, size, style flags and Cstm, which
		/// selects a family from the private collection instead of an installed font. Font objects
		/// are made on demand through the CreateFont methods, so the description can be cloned and
		/// saved without holding any Font.
		/// </summary>
		public class FontPrm
		{
			public string Name = "";
			public float Size;
			public bool Bold;
			public bool Italic;
			public bool Cstm;
			/// <summary>
			/// Starts from Regular and ORs in each flag, so setting both Bold and Italic yields
			/// Bold | Italic.
			/// </summary>
			public FontStyle Style
			{
				get
				{
					FontStyle fs = FontStyle.Regular;
					if(Bold)
						fs |= FontStyle.Bold;
					if(Italic)
						fs |= FontStyle.Italic;
					return fs;
				}
			}

			public FontPrm()
			{
			}
			public FontPrm(string name, float size)
			{
				Name = name;
				Size = size;
			}
			/// <summary>
			/// Copies each field one by one. All fields are strings or value types, so the copy
			/// shares no mutable state with the source.
			/// </summary>
			public FontPrm Clone()
			{
				FontPrm ret = new FontPrm();
				ret.Name = Name;
				ret.Size = Size;
				ret.Bold = Bold;
				ret.Italic = Italic;
				ret.Cstm = Cstm;
				return ret;
			}
			/// <summary>
			/// Returns only the family name, so size and style do not appear in the text.
			/// </summary>
			public override string ToString()
			{
				return this.Name;
			}
			public Font CreateFont()
			{
				return CreateFont(Size, Style);
			}
			public Font CreateFont(float size)
			{
				return CreateFont(size, Style);
			}
			/// <summary>
			/// With Cstm set, the family comes from GetFontFamily and the private collection;
			/// otherwise the Font constructor resolves the name among installed fonts. Any
			/// exception is logged and Util.DLG_FONT is returned, so callers get a usable font
			/// instead of an exception.
			/// </summary>
			public Font CreateFont(float size, FontStyle style)
			{
				try{
					if(Cstm)
						return new Font(GetFontFamily(Name), size, style);
					return new Font(Name, size, style);
				}
				catch(Exception e){
					Util.WriteErr(
						GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name,
						e
					);
				}
				return Util.DLG_FONT;
			}
			/// <summary>
			/// Same lookup and fallback as CreateFont, but the size is in pixels
			/// (GraphicsUnit.Pixel) rather than points, and the style always comes from the Bold
			/// and Italic flags.
			/// </summary>
			public Font CreateFontFmPixcel(float size_pixel)
			{
				try{
					if(Cstm)
						return new Font(GetFontFamily(Name), size_pixel, Style, GraphicsUnit.Pixel);
					return new Font(Name, size_pixel, Style, GraphicsUnit.Pixel);
				}
				catch(Exception e){
					Util.WriteErr(
						GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name,
						e
					);
				}
				return Util.DLG_FONT;
			}

			/// <summary>
			/// Writes name, size, bold, italic and cstm onto the element the caller supplies.
			/// Callers then add their own attributes to that same element, so those attribute names
			/// must not reuse these five.
			/// </summary>
			public void WriteXml(XmlDocEx doc, XmlElement el)
			{
				doc.SetAttributeStr(el, "name", Name);
				doc.SetAttributeFlo(el, "size", Size);
				doc.SetAttributeBol(el, "bold", Bold, false);
				doc.SetAttributeBol(el, "italic", Italic, false);
				doc.SetAttributeBol(el, "cstm", Cstm, false);
			}
			/// <summary>
			/// Missing attributes fall back to Control.DefaultFont's name, size 12 and no styles,
			/// regardless of the values the object held before the call.
			/// </summary>
			public void ReadXml(XmlDocEx doc, XmlNode nd)
			{
				Name = doc.GetAttributeStr(nd, "name", Control.DefaultFont.Name);
				Size = doc.GetAttributeFlo(nd, "size", 12f);
				Bold = doc.GetAttributeBol(nd, "bold", false);
				Italic = doc.GetAttributeBol(nd, "italic", false);
				Cstm = doc.GetAttributeBol(nd, "cstm", false);
			}
		}
		/// <summary>
		/// The clock's font description, starting as the system menu font at 12; Init derives
		/// ClockFont and ClockSecFont from it.
		/// </summary>
		public FontPrm ClockFontPrm = new FontPrm(
			SystemFonts.MenuFont.Name,
			12.0f
		);
		public Font ClockFont = null;
		/// <summary>
		/// Built by Init at 75% of the clock size, so 12 gives 9.
		/// </summary>
		public Font ClockSecFont = null;
		public int ClockDispSec = 0;
		public bool ClockSplitHM = false;
		public int ClockOffsetY = 0;
		public int ClockSecOffsetY = 0;
		public string ClockIconPath = "";

		/// <summary>
		/// The menu font description starts at size 10; MenuFont and its pixel-sized variants are
		/// derived from it.
		/// </summary>
		public FontPrm MenuFontPrm = new FontPrm(
			SystemFonts.MenuFont.Name,
			10.0f
		);
		public Font MenuFont = null;
		/// <summary>
		/// Pixel-sized variants of the menu family at 16, 12 and 10, each scaled by Util.ToDpiInt.
		/// Clone does not copy them.
		/// </summary>
		public Font MenuFont16 = null;
		public Font MenuFont12 = null;
		public Font MenuFont10 = null;
		/// <summary>
		/// Pixels added once to each menu row height and twice to the icon column widths.
		/// </summary>
		public int MenuItemMargin = 4;

		public int MenuWidthMax = 400;
		public int DispMenuIcon = 1;
		public bool DispTitleBar = true;
		public int TitleBarIcon = 1;
		public int MenuShadow = 0;
		public bool OnMouseMenu = false;
		public bool NotDDSwap = false;

		/// <summary>
		/// Base for BTNICON_SCALE and for the button glyph font sizes in Init.
		/// </summary>
		public int BtnIconSize = 16;
		public int BtnIconBreak = 0;

		/// <summary>
		/// 0 selects Util.W10UI_FONT_NAME; any other value selects Util.W11UI_FONT_NAME.
		/// </summary>
		public int UIFontId = 0;
		/// <summary>
		/// Glyph fonts built by Init in pixel units; all null until then and not copied by Clone.
		/// </summary>
		public Font UIFont18 = null;
		public Font UIFont14 = null;
		public Font UIFontBtn = null;
		public Font UIFontBtnM = null;
		public Font UIFontBtnS = null;
		public Font UIFontMenu = null;
		public Font UIFontMenuM = null;
		public Font UIFontMenuS = null;

		public bool UseKMHook = false;
		/// <summary>
		/// Each KeyMouAct is saved as its own element through KeyMouAct.WriteXml and cloned
		/// separately in Clone, so edits to a clone leave these objects untouched.
		/// </summary>
		public KeyMouAct DtpDClickAct = new KeyMouAct();
		public KeyMouAct TbarDClickAct = new KeyMouAct();
		public KeyMouAct DtpWheelAct = new KeyMouAct();
		public KeyMouAct TbarWheelAct = new KeyMouAct();
		public KeyMouAct DtpMClickAct = new KeyMouAct();
		public KeyMouAct TbarMClickAct = new KeyMouAct();
		public KeyMouAct TtlMClickAct = new KeyMouAct();
		public bool DtpMClickNoDtp = false;
		public KeyMouAct LRClickAct = new KeyMouAct();
		public KeyMouAct RDClickAct = new KeyMouAct();
		public int ExpDClickType = 0;
		public int ExpMClickType = 0;
		public bool InnerDtpType = false;
		public int InnerDtpOpt = 15;
		public bool RClickTrayIn = false;
		public KeyMouAct CtrlDDAct = new KeyMouAct();
		public KeyMouAct ShiftDDAct = new KeyMouAct();
		public KeyMouAct AltDDAct = new KeyMouAct();
		/// <summary>
		/// Saved as mgesture children of the mousehook element. On read the list is replaced only
		/// when that element has children; otherwise this instance's list is kept.
		/// </summary>
		public List<Item.GestureItem> GestureList = new List<Item.GestureItem>();

		public bool UseHotkey = false;
		/// <summary>
		/// ReadXml_CLaunchEnv appends to this list instead of replacing it, and it also receives
		/// items built from the hky* elements.
		/// </summary>
		public List<Item.ActionItem> HotkeyList = new List<Item.ActionItem>();

		public bool DispMouPos = false;

		public bool NgPgInvisi = false;
		/// <summary>
		/// Written only when non-null, together with the invisi flag; on read it is replaced when
		/// ngpglist has children.
		/// </summary>
		public List<Item.NgPgItem> NgPgList = new List<Item.NgPgItem>();

		public bool UseNaviMouse = false;
		public bool NaviCursorClick = false;
		public bool NaviCursor = true;
		public int NaviCursorSize = 50;
		public Color NaviCursorColor = Color.FromArgb(132, 255, 255);
		public double NaviCursorOpacityVal = 0.35f;
		public bool NaviMouseImg = true;
		/// <summary>
		/// Starts as the startup-relative navimouse folder; the reader also uses that folder when
		/// imgpath is missing.
		/// </summary>
		public string NaviMouseImgPath = NaviMouseImgFolder;
		public double NaviMouseOpacityVal = 0.75;
		public bool NaviMouseTracking = true;
		public bool NaviKeyboard = true;
		/// <summary>
		/// Unlike the other FontPrm fields, this one is saved as separate ft* attributes on
		/// navikeyboard rather than through FontPrm.WriteXml, and read back the same way.
		/// </summary>
		public FontPrm NaviKeyFontPrm = new FontPrm(
			SystemFonts.MenuFont.Name,
			24.0f
		);
		public Font NaviKeyFont = null;
		public double NaviKeyOpacityVal = 0.75;
		public int NaviKeyDispPos = 1;
		public int NaviKeyDispTgt = 0;
		public int NaviKeyDispOfs = 50;
		public Color NaviKeyColorFg = Color.White;
		public Color NaviKeyColorBg = Color.Black;

		public bool UseClipChk = false;
		public bool BtnClipChk = false;
		/// <summary>
		/// Both defaults, 100 and 1000, are repeated as the reader's fallbacks for hiscnt and
		/// maxlen.
		/// </summary>
		public int ClipHisCnt = 100;
		public int ClipMaxLen = 1000;
		public string ClipQuotePaste = "> ";
		public bool ClipImg = false;
		public bool ClipFix = false;
		public bool ClipHisSave = false;
		public bool ClipPath = false;

		/// <summary>
		/// Stored in the separate clip data file rather than in the settings XML; ReadXml replaces
		/// this list with what ReadClipList returns.
		/// </summary>
		public List<Item.ClipItem> ClipfixList = new List<Item.ClipItem>();

		public bool UseAlarm = false;
		public bool BtnAlarm = true;
		public List<Item.AlarmItem.Alarm> AlarmList = new List<Item.AlarmItem.Alarm>();
		/// <summary>
		/// A single alarm saved under cdtimer. Null means none, and the writer then omits the
		/// element entirely.
		/// </summary>
		public Item.AlarmItem.Alarm AlmCdt = null;

		public bool UseMailChk = false;
		public bool BtnMailChk = true;
		public int MailChkMin = 10;
		public int MailAlertType = 0;
		public string MailAlertPath = "";
		public string MailSoft = "";
		public string MailWndStat = "";
		/// <summary>
		/// Account and password go through Util.Encrypt when written. The reader also accepts plain
		/// acc and pwd attributes when the encrypted ones are absent.
		/// </summary>
		public List<Item.MailChkItem.MailAcc> MailAccList = new List<Item.MailChkItem.MailAcc>();

		public bool UseCalendar = false;
		public bool BtnCalendar = true;
		/// <summary>
		/// Same scheme as ThemaColor: 0 to 4 index CalThemaColors, 90 selects the CalCust* colors,
		/// and InitCal ignores other values.
		/// </summary>
		public int CalThemaColor = 0;
		/// <summary>
		/// Five rows by ten columns; InitCal copies column 0 to CalColorHedBack through column 9 to
		/// CalColorNowBack in header order.
		/// </summary>
		public static readonly Color[,] CalThemaColors = new Color[,]{
			// 00: HeaderBack,									01: HeaderText,					02: Border,						03: Normal-Back,	04: Normal-Text,	05: Sat-Back,	06: Sat-Text,	07: Sun-Back,	08: Sun-Text,	09: Now-Back
			{	Color.FromArgb(224, 224, 224), Color.Black,		Color.FromArgb(66, 66, 66),		Color.White,		Color.FromArgb(0, 0, 0),		Color.FromArgb(225, 245, 254),	Color.FromArgb(0, 95, 255),		Color.FromArgb(255, 235, 238),	Color.FromArgb(255, 67, 54),	Color.FromArgb(255, 255, 141)},
			{	Color.FromArgb(66, 66, 66),	Color.White,		Color.FromArgb(125, 125, 125),	Color.FromArgb(45, 45, 45),	Color.White,	Color.FromArgb(45, 45, 65),		Color.FromArgb(122, 193, 255),	Color.FromArgb(60, 45, 45),		Color.FromArgb(245, 110, 110),	Color.FromArgb(115, 115, 115)},
			{	Color.FromArgb(224, 224, 224), Color.Black,		Color.FromArgb(66, 66, 66),		Color.FromArgb(245, 245, 245),	Color.FromArgb(0, 0, 0),		Color.FromArgb(225, 245, 254),	Color.FromArgb(0, 95, 255),		Color.FromArgb(255, 235, 238),	Color.FromArgb(255, 67, 54),	Color.FromArgb(255, 255, 141)},
			{	Color.FromArgb(66, 66, 66),	Color.White,		Color.FromArgb(125, 125, 125),	Color.FromArgb(45, 45, 45),	Color.White,	Color.FromArgb(45, 45, 65),		Color.FromArgb(122, 193, 255),	Color.FromArgb(60, 45, 45),		Color.FromArgb(245, 110, 110),	Color.FromArgb(115, 115, 115)},
			{	Color.FromArgb(25, 25, 25),	Color.White,		Color.FromArgb(55, 55, 55),		Color.Black,		Color.White,		Color.FromArgb(0, 0, 25),		Color.FromArgb(100, 181, 246),	Color.FromArgb(25, 0, 0),	  	Color.FromArgb(255, 82, 82),	Color.FromArgb(75, 75, 75)},
		};
		/// <summary>
		/// Custom calendar colors, used when CalThemaColor is 90 and saved on the calendar element
		/// whatever the mode.
		/// </summary>
		public Color CalCustColorHedBack = Color.LightGray;
		public Color CalCustColorHedText = Color.Black;
		public Color CalCustColorBorder = Color.Gray;
		public Color CalCustColorNmlBack = Color.White;
		public Color CalCustColorNmlText = Color.Black;
		public Color CalCustColorSatBack = Color.WhiteSmoke;
		public Color CalCustColorSatText = Color.Blue;
		public Color CalCustColorSunBack = Color.WhiteSmoke;
		public Color CalCustColorSunText = Color.Red;
		public Color CalCustColorNowBack = Color.LightGray;
		/// <summary>
		/// Effective calendar colors. They hold system-color defaults until InitCal overwrites them
		/// and are not saved.
		/// </summary>
		public Color CalColorHedBack = SystemColors.ActiveBorder;
		public Color CalColorHedText = SystemColors.WindowText;
		public Color CalColorBorder = SystemColors.ActiveBorder;
		public Color CalColorNmlBack = SystemColors.Window;
		public Color CalColorNmlText = SystemColors.WindowText;
		public Color CalColorSatBack = SystemColors.Window;
		public Color CalColorSatText = Color.Blue;
		public Color CalColorSunBack = SystemColors.Window;
		public Color CalColorSunText = Color.Red;
		public Color CalColorNowBack = Color.LightYellow;
		/// <summary>
		/// All null until InitCal; rebuilt by every InitCal call.
		/// </summary>
		public SolidBrush CalBrHedBack = null;
		public SolidBrush CalBrHedText = null;
		public SolidBrush CalBrBorder = null;
		public SolidBrush CalBrNmlBack = null;
		public SolidBrush CalBrNmlText = null;
		public SolidBrush CalBrSatBack = null;
		public SolidBrush CalBrSatText = null;
		public SolidBrush CalBrSunBack = null;
		public SolidBrush CalBrSunText = null;
		public SolidBrush CalBrNowBack = null;
		public Pen CalPenBorder = null;

		public FontPrm CalFontPrm = new FontPrm(
			SystemFonts.MenuFont.Name,
			12.0f
		);
		public Font CalFont = null;
		public int CalXpos = 10;
		public int CalYpos = 10;
		public int CalMarginX = 5;
		public int CalMarginY = 5;
		public int CalDispType = 0;
		public int CalWndMode = 0;
		public int CalSideAct = 0;
		public bool CalAlwaysTray = true;
		public bool CalHideWnd = false;
		public int CalDispWeek = 1;
		public int CalFirstWeek = 0;
		public bool CalOpacityWnd = false;
		public double CalOpacityVal = 1.0;
		public bool CalRoundWnd = false;
		public bool CalDrawBorder = false;
		public int CalMultiMonth = 1;
		public int CalMultiMonthBreak = 0;
		/// <summary>
		/// The three URLs and the holiday value are written only when non-empty, each through
		/// Util.Encrypt, and passed through Util.Decrypt when read.
		/// </summary>
		public string CalGglUrl = "";
		public string CalGglUrl2 = "";
		public string CalGglUrl3 = "";
		/// <summary>
		/// DateTime.MinValue is both the initial value and the default passed to the writer and
		/// reader for dtmggl.
		/// </summary>
		public DateTime CalDtmGgl = DateTime.MinValue;
		public string CalGglHoliday = "";
		public DateTime CalDtmHoliday = DateTime.MinValue;

		public bool DispCmdIcon = true;
		public bool CmdAutoReg = true;
		public bool CmdRecentReg = false;
		public bool CmdGglSearch = true;
		/// <summary>
		/// Contains a %s placeholder; the reader falls back to the same string when searchurl is
		/// missing.
		/// </summary>
		public string CmdSearchUrl = "https://www.google.com/search?q=%s";

		public bool UseVolCtrl = false;
		public bool BtnVolCtrl = true;

		public bool UseMemo = false;
		public bool BtnMemo = true;
		public int MemoSideAct = 0;
		public bool MemoAutoSize = false;
		public bool MemoShowTaskbar = false;
		/// <summary>
		/// Exactly six entries, one per style. Clone copies indices 0 to 5 explicitly and the
		/// reader fills entries in child order, so changing the length needs a matching change in
		/// Clone.
		/// </summary>
		public CLaunchMemo.MemoDat[] MemoDesigns = new CLaunchMemo.MemoDat[]{
			new CLaunchMemo.MemoDat(CLaunchMemo.MemoDat.Style.Flt),
			new CLaunchMemo.MemoDat(CLaunchMemo.MemoDat.Style.Sta),
			new CLaunchMemo.MemoDat(CLaunchMemo.MemoDat.Style.Clp),
			new CLaunchMemo.MemoDat(CLaunchMemo.MemoDat.Style.Ndt),
			new CLaunchMemo.MemoDat(CLaunchMemo.MemoDat.Style.Rul),
			new CLaunchMemo.MemoDat(CLaunchMemo.MemoDat.Style.Bak)
		};
		public string MemoGatherDir = "";
		public int MemoArrangeType = 0;
		public int MemoArrangeUnit = 0;
		public int MemoGlidUnit = 0;
		public int MemoGlidOffsetZero = 0;
		/// <summary>
		/// Set when the instance is created; it is neither saved nor copied by Clone.
		/// </summary>
		public DateTime MemoMonoDT = DateTime.Now;
		public int MemoMuteState = 0;
		public bool MemoCapture = false;
		public bool MemoCaptureMpDraw = false;
		public float MemoOpacityVal = 1.0f;

		public bool UseTaskList = false;
		public bool BtnTaskList = true;

		public bool UseResMon = false;
		public bool BtnResMon = true;

		public bool UseColPic = false;
		public bool BtnColPic = true;
		public bool ColPicDrawmp = false;
		public string ColPicSoft = "mspaint.exe";
		/// <summary>
		/// The reader appends colors to this list rather than replacing it.
		/// </summary>
		public List<Color> ColPicList = new List<Color>();
		/// <summary>
		/// When non-empty, CapturePath uses it instead of the default capture folder.
		/// </summary>
		public string ColPicImgFld = "";

		public bool AutoBackup = true;
		/// <summary>
		/// When non-empty, BackupPath uses it instead of EnvPath plus "\backup".
		/// </summary>
		public string BackupFld = "";

		public bool ChkNewVer = true;

		public bool NoScrCap = false;

		/// <summary>
		/// Builds every derived drawing object from the current settings and replaces all fonts,
		/// brushes and pens held here, so it must run after ReadXml and again after settings
		/// change. MenuFont has to be created before the UIFontMenu lines, because MenuIconSize
		/// reads MenuFont's height.
		/// </summary>
		public void Init()
		{
			ClockFont = ClockFontPrm.CreateFont();
			// The seconds font is three quarters of the clock size, e.g. 12 becomes 9.
			ClockSecFont = ClockFontPrm.CreateFont(ClockFontPrm.Size * 0.75f);
			MenuFont = MenuFontPrm.CreateFont();
			// Pixel-unit variants, each size passed through Util.ToDpiInt before the font is
			// created.
			MenuFont16 = MenuFontPrm.CreateFontFmPixcel(Util.ToDpiInt(16));
			MenuFont12 = MenuFontPrm.CreateFontFmPixcel(Util.ToDpiInt(12));
			MenuFont10 = MenuFontPrm.CreateFontFmPixcel(Util.ToDpiInt(10));

			string UI_FONT_NAME = UIFontId == 0 ? Util.W10UI_FONT_NAME : Util.W11UI_FONT_NAME;
			// Button glyph fonts at 95%, 70% and 50% of the scaled button icon size. If
			// ToDpiInt(16) returns 16, that gives 15.2, 11.2 and 8 pixels.
			UIFontBtn = new Font(UI_FONT_NAME, ((float)Util.ToDpiInt(BtnIconSize)) * 0.95f, GraphicsUnit.Pixel);
			UIFontBtnM = new Font(UI_FONT_NAME, ((float)Util.ToDpiInt(BtnIconSize)) * 0.70f, GraphicsUnit.Pixel);
			UIFontBtnS = new Font(UI_FONT_NAME, ((float)Util.ToDpiInt(BtnIconSize)) * 0.50f, GraphicsUnit.Pixel);
			// Sized from MenuIconSize, so this depends on MenuFont created above. A 16-pixel menu
			// icon gives 15.2, 11.2 and 8 pixels.
			UIFontMenu = new Font(UI_FONT_NAME, ((float)MenuIconSize) * 0.95f, GraphicsUnit.Pixel);
			UIFontMenuM = new Font(UI_FONT_NAME, ((float)MenuIconSize) * 0.70f, GraphicsUnit.Pixel);
			UIFontMenuS = new Font(UI_FONT_NAME, ((float)MenuIconSize) * 0.50f, GraphicsUnit.Pixel);
			UIFont18 = new Font(UI_FONT_NAME, Util.ToDpiInt(18), GraphicsUnit.Pixel);
			UIFont14 = new Font(UI_FONT_NAME, Util.ToDpiInt(14), GraphicsUnit.Pixel);

			// Values 0 to 4 copy a ThemaColors row and 90 copies the custom colors. Any other
			// value leaves the Color* fields as they were from the constructor or a previous Init.
			switch(ThemaColor){
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
					ColorBack = ThemaColors[ThemaColor, 0];
					ColorText = ThemaColors[ThemaColor, 1];
					ColorBorder = ThemaColors[ThemaColor, 2];
					ColorGrayText = ThemaColors[ThemaColor, 3];
					ColorOverBack = ThemaColors[ThemaColor, 4];
					ColorOverText = ThemaColors[ThemaColor, 5];
					ColorDownBack = ThemaColors[ThemaColor, 6];
					ColorDownText = ThemaColors[ThemaColor, 7];
					break;
				case 90:
					ColorBack = CustColorBack;
					ColorText = CustColorText;
					ColorBorder = CustColorBorder;
					ColorGrayText = CustColorGrayText;
					ColorOverBack = CustColorOverBack;
					ColorOverText = CustColorOverText;
					ColorDownBack = CustColorDownBack;
					ColorDownText = CustColorDownText;
					break;
			}
			// A Color.Empty value is replaced by White before the brush is built, so every brush
			// gets a concrete color.
			BrBack = new SolidBrush((ColorBack != Color.Empty) ? ColorBack : Color.White);
			BrText = new SolidBrush((ColorText != Color.Empty) ? ColorText : Color.White);
			BrGrayText = new SolidBrush((ColorGrayText != Color.Empty) ? ColorGrayText : Color.White);
			BrOverBack = new SolidBrush((ColorOverBack != Color.Empty) ? ColorOverBack : Color.White);
			BrOverText = new SolidBrush((ColorOverText != Color.Empty) ? ColorOverText : Color.White);
			BrDownBack = new SolidBrush((ColorDownBack != Color.Empty) ? ColorDownBack : Color.White);
			BrDownText = new SolidBrush((ColorDownText != Color.Empty) ? ColorDownText : Color.White);
			BrBorder = new SolidBrush((ColorBorder != Color.Empty) ? ColorBorder : Color.White);
			PenBorder = new Pen((ColorBorder != Color.Empty) ? ColorBorder : Color.White);
			// BrBackBlend takes only R, G and B from BGxFG's result and forces alpha to 20.
			Color bgc = Util.BGxFG(ColorBack);
			BrBackBlend = new SolidBrush(Color.FromArgb(20, bgc.R, bgc.G, bgc.B));

			// Clears cached icons through the whole item tree.
			InitIcon(ItemList);

			NaviKeyFont = NaviKeyFontPrm.CreateFont();
			// Runs last, so the calendar objects are rebuilt on every full Init as well as when
			// InitCal is called alone.
			InitCal();
		}
		/// <summary>
		/// Rebuilds only the calendar font, colors, brushes and pen, so the calendar can be
		/// restyled without redoing the whole Init.
		/// </summary>
		public void InitCal()
		{
			CalFont = CalFontPrm.CreateFont();
			switch(CalThemaColor){
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
					CalColorHedBack = CalThemaColors[CalThemaColor, 0];
					CalColorHedText = CalThemaColors[CalThemaColor, 1];
					CalColorBorder = CalThemaColors[CalThemaColor, 2];
					CalColorNmlBack = CalThemaColors[CalThemaColor, 3];
					CalColorNmlText = CalThemaColors[CalThemaColor, 4];
					CalColorSatBack = CalThemaColors[CalThemaColor, 5];
					CalColorSatText = CalThemaColors[CalThemaColor, 6];
					CalColorSunBack = CalThemaColors[CalThemaColor, 7];
					CalColorSunText = CalThemaColors[CalThemaColor, 8];
					CalColorNowBack = CalThemaColors[CalThemaColor, 9];
					break;
				// In the custom case, Empty colors are already replaced by White at this point,
				// before the brushes are built.
				case 90:
					CalColorHedBack = (CalCustColorHedBack != Color.Empty) ? CalCustColorHedBack : Color.White;
					CalColorHedText = (CalCustColorHedText != Color.Empty) ? CalCustColorHedText : Color.White;
					CalColorBorder = (CalCustColorBorder != Color.Empty) ? CalCustColorBorder : Color.White;
					CalColorNmlBack = (CalCustColorNmlBack != Color.Empty) ? CalCustColorNmlBack : Color.White;
					CalColorNmlText = (CalCustColorNmlText != Color.Empty) ? CalCustColorNmlText : Color.White;
					CalColorSatBack = (CalCustColorSatBack != Color.Empty) ? CalCustColorSatBack : Color.White;
					CalColorSatText = (CalCustColorSatText != Color.Empty) ? CalCustColorSatText : Color.White;
					CalColorSunBack = (CalCustColorSunBack != Color.Empty) ? CalCustColorSunBack : Color.White;
					CalColorSunText = (CalCustColorSunText != Color.Empty) ? CalCustColorSunText : Color.White;
					CalColorNowBack = (CalCustColorNowBack != Color.Empty) ? CalCustColorNowBack : Color.White;
					break;
			}
			// New brushes and a new pen on each call; the Empty guard repeats for the values
			// copied from the theme rows.
			CalBrHedBack = new SolidBrush((CalColorHedBack != Color.Empty) ? CalColorHedBack : Color.White);
			CalBrHedText = new SolidBrush((CalColorHedText != Color.Empty) ? CalColorHedText : Color.White);
			CalBrBorder = new SolidBrush((CalColorBorder != Color.Empty) ? CalColorBorder : Color.White);
			CalBrNmlBack = new SolidBrush((CalColorNmlBack != Color.Empty) ? CalColorNmlBack : Color.White);
			CalBrNmlText = new SolidBrush((CalColorNmlText != Color.Empty) ? CalColorNmlText : Color.White);
			CalBrSatBack = new SolidBrush((CalColorSatBack != Color.Empty) ? CalColorSatBack : Color.White);
			CalBrSatText = new SolidBrush((CalColorSatText != Color.Empty) ? CalColorSatText : Color.White);
			CalBrSunBack = new SolidBrush((CalColorSunBack != Color.Empty) ? CalColorSunBack : Color.White);
			CalBrSunText = new SolidBrush((CalColorSunText != Color.Empty) ? CalColorSunText : Color.White);
			CalBrNowBack = new SolidBrush((CalColorNowBack != Color.Empty) ? CalColorNowBack : Color.White);
			CalPenBorder = new Pen((CalColorBorder != Color.Empty) ? CalColorBorder : Color.White);
		}
		/// <summary>
		/// Sets BtnIcon and MenuIcon to null on every item and recurses only into items whose IsGrp
		/// is true. A null list returns at once.
		/// </summary>
		private void InitIcon(List<Item.BaseItem> itmlist)
		{
			if(itmlist == null){
				return;
			}
			foreach(Item.BaseItem itm in itmlist){
				itm.BtnIcon = null;
				itm.MenuIcon = null;
				if(itm.IsGrp){
					InitIcon(itm.ItemList);
				}
			}
		}

		/// <summary>
		/// Only stores the form. Settings keep their field defaults until ReadXml, and fonts and
		/// brushes stay null until Init.
		/// </summary>
		public CLaunchEnv(CLaunchForm cf)
		{
			CForm = cf;
		}

		/// <summary>
		/// Copies the persisted settings into a new instance bound to cf. Item, gesture, hotkey,
		/// clip, alarm and mail lists get per-element clones, and FontPrm and KeyMouAct objects are
		/// cloned. ClockFont, MenuFont, NaviKeyFont and CalFont are copied as references, while the
		/// brushes, pens, the other derived fonts and the effective Color* and CalColor* fields
		/// keep their defaults until Init runs on the copy.
		/// </summary>
		public CLaunchEnv Clone(CLaunchForm cf)
		{
			CLaunchEnv retenv = new CLaunchEnv(cf);
			retenv.EnvPageName = this.EnvPageName;
			retenv.EnvDlgExRect = this.EnvDlgExRect;
			retenv.Xpos = this.Xpos;
			retenv.Ypos = this.Ypos;
			retenv.HideWnd = this.HideWnd;
			retenv.TopMost = this.TopMost;
			retenv.Vertical = this.Vertical;
			retenv.SideAct = this.SideAct;
			retenv.AlwaysTray = this.AlwaysTray;
			retenv.OpacityWnd = this.OpacityWnd;
			retenv.OpacityVal = this.OpacityVal;
			retenv.DispToolTip = this.DispToolTip;
			// Each item is cloned against cf, so the copy's items belong to the form passed in.
			foreach(Item.BaseItem iItem in this.ItemList){
				retenv.ItemList.Add(iItem.Clone(cf));
			}

			retenv.SkinMode = this.SkinMode;
			retenv.SkinPath = this.SkinPath;
			retenv.SkinDrawFont = this.SkinDrawFont;

			retenv.ThemaColor = this.ThemaColor;
			retenv.CustColorBack = this.CustColorBack;
			retenv.CustColorText = this.CustColorText;
			retenv.CustColorBorder = this.CustColorBorder;
			retenv.CustColorGrayText = this.CustColorGrayText;
			retenv.CustColorOverBack = this.CustColorOverBack;
			retenv.CustColorOverText = this.CustColorOverText;
			retenv.CustColorDownBack = this.CustColorDownBack;
			retenv.CustColorDownText = this.CustColorDownText;

			// The Font object itself is shared between both instances; only the FontPrm
			// description is cloned.
			retenv.ClockFont = ClockFont;
			retenv.ClockFontPrm = ClockFontPrm.Clone();
			retenv.ClockDispSec = this.ClockDispSec;
			retenv.ClockSplitHM = this.ClockSplitHM;
			retenv.ClockOffsetY = this.ClockOffsetY;
			retenv.ClockSecOffsetY = this.ClockSecOffsetY;
			retenv.ClockIconPath = this.ClockIconPath;
			retenv.MenuFont = MenuFont;
			retenv.MenuFontPrm = MenuFontPrm.Clone();
			retenv.MenuItemMargin = this.MenuItemMargin;
			retenv.MenuWidthMax = this.MenuWidthMax;
			retenv.DispMenuIcon = this.DispMenuIcon;
			retenv.DispTitleBar = this.DispTitleBar;
			retenv.TitleBarIcon = this.TitleBarIcon;
			retenv.MenuShadow = this.MenuShadow;
			retenv.OnMouseMenu = this.OnMouseMenu;
			retenv.NotDDSwap = this.NotDDSwap;
			retenv.BtnIconSize = this.BtnIconSize;
			retenv.BtnIconBreak = this.BtnIconBreak;
			retenv.UIFontId = this.UIFontId;

			retenv.UseKMHook = this.UseKMHook;
			retenv.DtpDClickAct = this.DtpDClickAct.Clone();
			retenv.TbarDClickAct = this.TbarDClickAct.Clone();
			retenv.DtpWheelAct = this.DtpWheelAct.Clone();
			retenv.TbarWheelAct = this.TbarWheelAct.Clone();
			retenv.DtpMClickAct = this.DtpMClickAct.Clone();
			retenv.TbarMClickAct = this.TbarMClickAct.Clone();
			retenv.TtlMClickAct = this.TtlMClickAct.Clone();
			retenv.DtpMClickNoDtp = this.DtpMClickNoDtp;
			retenv.LRClickAct = this.LRClickAct.Clone();
			retenv.RDClickAct = this.RDClickAct.Clone();
			retenv.ExpDClickType = this.ExpDClickType;
			retenv.ExpMClickType = this.ExpMClickType;
			retenv.InnerDtpType = this.InnerDtpType;
			retenv.InnerDtpOpt = this.InnerDtpOpt;
			retenv.RClickTrayIn = this.RClickTrayIn;
			retenv.CtrlDDAct = this.CtrlDDAct.Clone();
			retenv.ShiftDDAct = this.ShiftDDAct.Clone();
			retenv.AltDDAct = this.AltDDAct.Clone();
			// The source list is checked for null, and the target list is always the fresh empty
			// one from the field initializer.
			if(GestureList != null){
				foreach(Item.GestureItem iGst in this.GestureList){
					retenv.GestureList.Add(iGst.Clone());
				}
			}

			retenv.UseHotkey = this.UseHotkey;
			if(HotkeyList != null){
				foreach(Item.ActionItem iHkey in this.HotkeyList){
					retenv.HotkeyList.Add(iHkey.Clone());
				}
			}

			retenv.DispMouPos = this.DispMouPos;

			retenv.NgPgInvisi = this.NgPgInvisi;
			if(NgPgList != null){
				foreach(Item.NgPgItem iNgpg in this.NgPgList){
					retenv.NgPgList.Add(iNgpg.Clone());
				}
			}

			retenv.UseNaviMouse = this.UseNaviMouse;
			retenv.NaviCursor = this.NaviCursor;
			retenv.NaviCursorClick = this.NaviCursorClick;
			retenv.NaviCursorSize = this.NaviCursorSize;
			retenv.NaviCursorColor = this.NaviCursorColor;
			retenv.NaviCursorOpacityVal = this.NaviCursorOpacityVal;
			retenv.NaviMouseImg = this.NaviMouseImg;
			retenv.NaviMouseImgPath = this.NaviMouseImgPath;
			retenv.NaviMouseOpacityVal = this.NaviMouseOpacityVal;
			retenv.NaviMouseTracking = this.NaviMouseTracking;
			retenv.NaviKeyboard = this.NaviKeyboard;
			retenv.NaviKeyFont = this.NaviKeyFont;
			retenv.NaviKeyFontPrm = this.NaviKeyFontPrm.Clone();
			retenv.NaviKeyOpacityVal = this.NaviKeyOpacityVal;
			retenv.NaviKeyDispPos = this.NaviKeyDispPos;
			retenv.NaviKeyDispTgt = this.NaviKeyDispTgt;
			retenv.NaviKeyDispOfs = this.NaviKeyDispOfs;
			retenv.NaviKeyColorFg = this.NaviKeyColorFg;
			retenv.NaviKeyColorBg = this.NaviKeyColorBg;

			retenv.UseClipChk = this.UseClipChk;
			retenv.BtnClipChk = this.BtnClipChk;
			retenv.ClipHisCnt = this.ClipHisCnt;
			retenv.ClipMaxLen = this.ClipMaxLen;
			retenv.ClipQuotePaste = this.ClipQuotePaste;
			retenv.ClipImg = this.ClipImg;
			retenv.ClipFix = this.ClipFix;
			retenv.ClipHisSave = this.ClipHisSave;
			retenv.ClipPath = this.ClipPath;
			if(ClipfixList != null){
				foreach(Item.ClipItem iClip in this.ClipfixList){
					retenv.ClipfixList.Add((Item.ClipItem)iClip.Clone(cf));
				}
			}

			retenv.UseAlarm = this.UseAlarm;
			retenv.BtnAlarm = this.BtnAlarm;
			// A null countdown alarm stays null in the copy.
			if(AlmCdt != null){
				retenv.AlmCdt = AlmCdt.Clone();
			}
			else{
				retenv.AlmCdt = null;
			}
			if(AlarmList != null){
				foreach(Item.AlarmItem.Alarm iAlmItem in this.AlarmList){
					retenv.AlarmList.Add(iAlmItem.Clone());
				}
			}

			retenv.UseMailChk = this.UseMailChk;
			retenv.BtnMailChk = this.BtnMailChk;
			retenv.MailChkMin = this.MailChkMin;
			retenv.MailAlertType = this.MailAlertType;
			retenv.MailAlertPath = this.MailAlertPath;
			retenv.MailSoft = this.MailSoft;
			retenv.MailWndStat = this.MailWndStat;
			if(MailAccList != null){
				foreach(Item.MailChkItem.MailAcc iAcc in this.MailAccList){
					retenv.MailAccList.Add(iAcc.Clone());
				}
			}

			retenv.UseCalendar = this.UseCalendar;
			retenv.BtnCalendar = this.BtnCalendar;
			retenv.CalThemaColor = this.CalThemaColor;
			retenv.CalCustColorHedBack = this.CalCustColorHedBack;
			retenv.CalCustColorHedText = this.CalCustColorHedText;
			retenv.CalCustColorBorder = this.CalCustColorBorder;
			retenv.CalCustColorNmlBack = this.CalCustColorNmlBack;
			retenv.CalCustColorNmlText = this.CalCustColorNmlText;
			retenv.CalCustColorSatBack = this.CalCustColorSatBack;
			retenv.CalCustColorSatText = this.CalCustColorSatText;
			retenv.CalCustColorSunBack = this.CalCustColorSunBack;
			retenv.CalCustColorSunText = this.CalCustColorSunText;
			retenv.CalCustColorNowBack = this.CalCustColorNowBack;
			retenv.CalFont = this.CalFont;
			retenv.CalFontPrm = this.CalFontPrm.Clone();
			retenv.CalXpos = this.CalXpos;
			retenv.CalYpos = this.CalYpos;
			retenv.CalMarginX = this.CalMarginX;
			retenv.CalMarginY = this.CalMarginY;
			retenv.CalDispType = this.CalDispType;
			retenv.CalWndMode = this.CalWndMode;
			retenv.CalSideAct = this.CalSideAct;
			retenv.CalAlwaysTray = this.CalAlwaysTray;
			retenv.CalHideWnd = this.CalHideWnd;
			retenv.CalDispWeek = this.CalDispWeek;
			retenv.CalFirstWeek = this.CalFirstWeek;
			retenv.CalOpacityWnd = this.CalOpacityWnd;
			retenv.CalOpacityVal = this.CalOpacityVal;
			retenv.CalRoundWnd = this.CalRoundWnd;
			retenv.CalDrawBorder = this.CalDrawBorder;
			retenv.CalMultiMonth = this.CalMultiMonth;
			retenv.CalMultiMonthBreak = this.CalMultiMonthBreak;
			retenv.CalGglUrl = this.CalGglUrl;
			retenv.CalGglUrl2 = this.CalGglUrl2;
			retenv.CalGglUrl3 = this.CalGglUrl3;
			retenv.CalDtmGgl = this.CalDtmGgl;
			retenv.CalGglHoliday = this.CalGglHoliday;
			retenv.CalDtmHoliday = this.CalDtmHoliday;

			retenv.DispCmdIcon = this.DispCmdIcon;
			retenv.CmdAutoReg = this.CmdAutoReg;
			retenv.CmdRecentReg = this.CmdRecentReg;
			retenv.CmdGglSearch = this.CmdGglSearch;
			retenv.CmdSearchUrl = this.CmdSearchUrl;

			retenv.UseVolCtrl = this.UseVolCtrl;
			retenv.BtnVolCtrl = this.BtnVolCtrl;

			retenv.UseMemo = this.UseMemo;
			retenv.BtnMemo = this.BtnMemo;
			retenv.MemoSideAct = this.MemoSideAct;
			retenv.MemoAutoSize = this.MemoAutoSize;
			retenv.MemoShowTaskbar = this.MemoShowTaskbar;
			// Indices 0 to 5 are written out, so the source array must hold at least six entries.
			retenv.MemoDesigns = new CLaunchMemo.MemoDat[]{
				this.MemoDesigns[0].Clone(null, true),
				this.MemoDesigns[1].Clone(null, true),
				this.MemoDesigns[2].Clone(null, true),
				this.MemoDesigns[3].Clone(null, true),
				this.MemoDesigns[4].Clone(null, true),
				this.MemoDesigns[5].Clone(null, true)
			};

			retenv.UseTaskList = this.UseTaskList;
			retenv.BtnTaskList = this.BtnTaskList;

			retenv.UseResMon = this.UseResMon;
			retenv.BtnResMon = this.BtnResMon;

			retenv.UseColPic = this.UseColPic;
			retenv.BtnColPic = this.BtnColPic;
			retenv.ColPicDrawmp = this.ColPicDrawmp;
			retenv.ColPicSoft = this.ColPicSoft;
			// Color is a struct, so AddRange copies the values and the two lists are independent.
			retenv.ColPicList.AddRange(this.ColPicList);
			retenv.ColPicImgFld = this.ColPicImgFld;

			retenv.AutoBackup = this.AutoBackup;
			retenv.BackupFld = this.BackupFld;

			retenv.ChkNewVer = this.ChkNewVer;

			retenv.NoScrCap = this.NoScrCap;

			return retenv;
		}

		/// <summary>
		/// Inserts insitm next to tgtitm in the same list: before it when moveflg is negative,
		/// after it otherwise. With [A, B] and tgtitm B, moveflg -1 gives [A, X, B] and moveflg 1
		/// gives [A, B, X]. Any null argument makes the call do nothing.
		/// </summary>
		public void InsertItem(List<Item.BaseItem> envitmlist, Item.BaseItem tgtitm, int moveflg, Item.BaseItem insitm)
		{
			if(envitmlist == null){
				return;
			}
			if(tgtitm == null){
				return;
			}
			if(insitm == null){
				return;
			}
			int idx_at = envitmlist.IndexOf(tgtitm);
			if(moveflg < 0){
				envitmlist.Insert(idx_at, insitm);
			}else{
				envitmlist.Insert(idx_at + 1, insitm);
			}
		}
		/// <summary>
		/// Moves itm1 next to itm2: before it when moveflg is negative, after it otherwise. With
		/// [A, B, C], moving A after C gives [B, C, A], and moving A before C gives [B, A, C]. Null
		/// arguments or itm1 == itm2 make the call do nothing.
		/// </summary>
		public void SwapItem(List<Item.BaseItem> envitmlist, Item.BaseItem itm1, Item.BaseItem itm2, int moveflg)
		{
			if(envitmlist == null){
				return;
			}
			if(itm1 == null){
				return;
			}
			if(itm2 == null){
				return;
			}
			if(itm1 == itm2){
				return;
			}
			// itm1 is removed before itm2's index is looked up, so the index already accounts for
			// the shift. In the example above C is at index 1 after removal, not 2.
			envitmlist.Remove(itm1);

			int idx_at = envitmlist.IndexOf(itm2);
			if(moveflg < 0){
				envitmlist.Insert(idx_at, itm1);
			}else{
				envitmlist.Insert(idx_at + 1, itm1);
			}
		}
		/// <summary>
		/// ClipItem overload with the same remove-then-insert logic and the same moveflg meaning as
		/// the BaseItem version.
		/// </summary>
		public void SwapItem(List<Item.ClipItem> envitmlist, Item.ClipItem itm1, Item.ClipItem itm2, int moveflg)
		{
			if(envitmlist == null){
				return;
			}
			if(itm1 == null){
				return;
			}
			if(itm2 == null){
				return;
			}
			if(itm1 == itm2){
				return;
			}
			envitmlist.Remove(itm1);

			int idx_at = envitmlist.IndexOf(itm2);
			if(moveflg < 0){
				envitmlist.Insert(idx_at, itm1);
			}else{
				envitmlist.Insert(idx_at + 1, itm1);
			}
		}

		/// <summary>
		/// Returns the list that directly contains curitm, searching group children depth-first, or
		/// null when curitm is not in the tree. The match is by reference, not by name.
		/// </summary>
		public List<Item.BaseItem> GetItemList(List<Item.BaseItem> envitmlist, Item.BaseItem curitm)
		{
			if(envitmlist == null){
				return null;
			}
			foreach(Item.BaseItem itm in envitmlist){
				if(itm == curitm){
					return envitmlist;
				}else if(itm.IsGrp && itm.IsGrp){
					List<Item.BaseItem> retitmlist = GetItemList(itm.ItemList, curitm);
					if(retitmlist != null){
						return retitmlist;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Collects every group in pre-order, each group before its nested groups: [G1[G2], x, G3]
		/// gives G1, G2, G3. Non-group items are skipped, and a tree with no groups yields an empty
		/// list rather than null.
		/// </summary>
		public List<Item.BaseItem> GetGrpItems(List<Item.BaseItem> envitmlist)
		{
			if(envitmlist == null){
				return null;
			}
			List<Item.BaseItem> retitmlist = new List<Item.BaseItem>();
			foreach(Item.BaseItem itm in envitmlist){
				if(itm.IsGrp){
					retitmlist.Add(itm);
					List<Item.BaseItem> inner_list = GetGrpItems(itm.ItemList);
					if(inner_list != null && inner_list.Count > 0){
						retitmlist.AddRange(inner_list);
					}
				}
			}
			return retitmlist;
		}
		/// <summary>
		/// Depth-first search that checks a group's name before descending into it and returns the
		/// first match. Only groups are compared and descended into. Names are compared exactly.
		/// </summary>
		public Item.BaseItem GetGrpItemFmName(List<Item.BaseItem> envitmlist, string name)
		{
			if(envitmlist == null){
				return null;
			}
			foreach(Item.BaseItem itm in envitmlist){
				if(itm.IsGrp){
					if(itm.Name == name){
						return itm;
					}
					Item.BaseItem ret = GetGrpItemFmName(itm.ItemList, name);
					if(ret != null){
						return ret;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Starts a fresh result list from the root ItemList.
		/// </summary>
		public List<Item.BaseItem> GetAllItemList()
		{
			return GetAllItemList(
				new List<Item.BaseItem>(),
				ItemList
			);
		}
		/// <summary>
		/// Flattens the tree with each group's children added before the group itself, skipping
		/// IsSubMenu and IsSepBreak items. [G[a, b], c] gives a, b, G, c when none of them are
		/// excluded. Results are appended to retitmlist, so passing a list that already holds items
		/// keeps those items.
		/// </summary>
		public List<Item.BaseItem> GetAllItemList(List<Item.BaseItem> retitmlist, List<Item.BaseItem> envitmlist)
		{
			if(retitmlist == null){
				return null;
			}
			if(envitmlist == null){
				return null;
			}
			foreach(Item.BaseItem itm in envitmlist){
				if(itm.IsGrp){
					GetAllItemList(retitmlist, itm.ItemList);
				}
				if(!itm.IsSubMenu && !itm.IsSepBreak){
					retitmlist.Add(itm);
				}
			}
			return retitmlist;
		}

		/// <summary>
		/// Loads settings, then items, then the clip fix list. Fonts and brushes are not rebuilt
		/// here; Init does that from the loaded values.
		/// </summary>
		public void ReadXml()
		{
			ReadXml_CLaunchEnv();
			ReadXml_ItemList();
			ClipfixList = Item.ClipItem.ReadClipList(CLaunchEnv.DatPath_ClipFix, CForm);
			ChgClipfixType(ClipfixList);
		}
		/// <summary>
		/// Converts every Snippet-type clip to Title type, recursing through each clip's own
		/// ClipList. Null or empty lists are a no-op.
		/// </summary>
		private void ChgClipfixType(List<Item.ClipItem> cliplist)
		{
			if(cliplist == null || cliplist.Count == 0){
				return;
			}
			foreach(Item.ClipItem litm in cliplist){
				if(litm.Type == (int)Item.ClipItem.ClipType.Snippet){
					litm.Type = (int)Item.ClipItem.ClipType.Title;
				}
				ChgClipfixType(litm.ClipList);
			}
		}

		/// <summary>
		/// Copies the settings file and the item-list file into BackupPath under names carrying a
		/// timestamp to the second. It returns false after logging any exception.
		/// </summary>
		public bool BackupXml(bool showmsg)
		{
			try{
				// Both names use the same "_yyyyMMdd_HHmm_ss" pattern inserted before the
				// extension.
				string alm = Path.Combine(BackupPath, "claunch" + DateTime.Now.ToString("_yyyyMMdd_HHmm_ss") + ".xml");
				string ilm = Path.Combine(BackupPath, "itemlist" + DateTime.Now.ToString("_yyyyMMdd_HHmm_ss") + ".xml");

				// File.Copy here does not overwrite, so a second backup within the same second
				// throws and the method returns false. If the first copy succeeds and the second
				// fails, the first backup file remains.
				File.Copy(CLaunchEnv.XmlPath_CLaunch, alm);
				File.Copy(CLaunchEnv.XmlPath_ItemList, ilm);

				if(showmsg)
					TipWnd.ShowTipWnd(
						"ランチャーアイテム設定と環境設定ファイルを下記ファイルにバックアップしました。" + "\r\n" +
						alm + "\r\n" +
						ilm,
						3000, null, null
					);
			}
			catch(Exception e){
				Util.WriteErr(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, e, null, true);
				return false;
			}
			return true;
		}
		/// <summary>
		/// The settings file is always written; item list, clip data and backup are each optional.
		/// </summary>
		public void WriteXml(bool bItem, bool bClip, bool bBkup)
		{
			WriteXml_CLaunchEnv();
			if(bItem)
				WriteXml_ItemList();
			if(bClip)
				Item.ClipItem.WriteClipList(CLaunchEnv.DatPath_ClipFix, this.ClipfixList, true);
			// The backup runs after the writes, so it copies the files as just saved.
			if(bBkup)
				BackupXml(false);
		}
		/// <summary>
		/// Builds a new document from scratch with one child element per setting group and writes
		/// it over XmlPath_CLaunch. Exceptions are logged and swallowed, so the caller gets no
		/// signal that saving failed.
		/// </summary>
		private void WriteXml_CLaunchEnv()
		{
			try{
				XmlDocEx doc = new XmlDocEx();
				doc.LoadXml(@"<EnvData></EnvData>");

				XmlElement el = doc.AddElt(doc.DocumentElement, "winpos");
				doc.SetAttributeInt(el, "xpos", this.Xpos);
				doc.SetAttributeInt(el, "ypos", this.Ypos);
				doc.SetAttributeBol(el, "hidewnd", this.HideWnd, false);
				doc.SetAttributeBol(el, "topmost", this.TopMost, true);
				doc.SetAttributeBol(el, "vertical", this.Vertical, false);
				doc.SetAttributeInt(el, "sideact", this.SideAct, 0);
				doc.SetAttributeBol(el, "atray", this.AlwaysTray, true);
				doc.SetAttributeBol(el, "opacitywnd", this.OpacityWnd, false);
				doc.SetAttributeDbl(el, "opacityval", this.OpacityVal, 1.0d);
				doc.SetAttributeInt(el, "tooltip", this.DispToolTip, 1);

				// The rectangle is written only when set, but epname is written either way.
				el = doc.AddElt(doc.DocumentElement, "edlgpos");
				if(EnvDlgExRect != Rectangle.Empty){
					doc.SetAttributeInt(el, "xpos", EnvDlgExRect.X);
					doc.SetAttributeInt(el, "ypos", EnvDlgExRect.Y);
					doc.SetAttributeInt(el, "w", EnvDlgExRect.Width);
					doc.SetAttributeInt(el, "h", EnvDlgExRect.Height);
				}
				doc.SetAttributeStr(el, "epname", EnvPageName);

				el = doc.AddElt(doc.DocumentElement, "skinmode");
				doc.SetAttributeInt(el, "mode", this.SkinMode);
				doc.SetAttributeStr(el, "path", this.SkinPath);
				doc.SetAttributeBol(el, "drawfont", this.SkinDrawFont);

				// The custom colors are always written, even when a built-in theme is active.
				el = doc.AddElt(doc.DocumentElement, "themacolor");
				doc.SetAttributeInt(el, "mode", this.ThemaColor);
				doc.SetAttributeCol(el, "cbak", CustColorBack);
				doc.SetAttributeCol(el, "ctxt", CustColorText);
				doc.SetAttributeCol(el, "cbdr", CustColorBorder);
				doc.SetAttributeCol(el, "cgtxt", CustColorGrayText);
				doc.SetAttributeCol(el, "cobak", CustColorOverBack);
				doc.SetAttributeCol(el, "cotxt", CustColorOverText);
				doc.SetAttributeCol(el, "cdbak", CustColorDownBack);
				doc.SetAttributeCol(el, "cdtxt", CustColorDownText);

				// Clock-specific attributes share the element with the FontPrm attributes, so
				// their names must stay distinct from name, size, bold, italic and cstm.
				el = doc.AddElt(doc.DocumentElement, "clockfont");
				ClockFontPrm.WriteXml(doc, el);
				doc.SetAttributeInt(el, "dsec", this.ClockDispSec);
				doc.SetAttributeBol(el, "split", this.ClockSplitHM);
				doc.SetAttributeInt(el, "offsety", this.ClockOffsetY);
				doc.SetAttributeInt(el, "offsecy", this.ClockSecOffsetY);
				doc.SetAttributeStr(el, "ipath", this.ClockIconPath);

				el = doc.AddElt(doc.DocumentElement, "menufont");
				MenuFontPrm.WriteXml(doc, el);
				doc.SetAttributeInt(el, "margin", this.MenuItemMargin);
				doc.SetAttributeInt(el, "widthmax", this.MenuWidthMax);
				doc.SetAttributeInt(el, "dispicon", this.DispMenuIcon);
				doc.SetAttributeBol(el, "disptbar", this.DispTitleBar);
				doc.SetAttributeInt(el, "tbaricon", this.TitleBarIcon);
				doc.SetAttributeInt(el, "mshadow", this.MenuShadow);
				doc.SetAttributeBol(el, "onmouse", this.OnMouseMenu);
				doc.SetAttributeBol(el, "nddswap", this.NotDDSwap);

				el = doc.AddElt(doc.DocumentElement, "iconsize");
				doc.SetAttributeInt(el, "btn", this.BtnIconSize);
				doc.SetAttributeInt(el, "break", this.BtnIconBreak, 0);

				el = doc.AddElt(doc.DocumentElement, "uifont");
				doc.SetAttributeInt(el, "id", this.UIFontId);

				// Gestures are nested as mgesture children of this element; the reader treats
				// every child of mousehook as a gesture.
				el = doc.AddElt(doc.DocumentElement, "mousehook");
				doc.SetAttributeBol(el, "onoff", this.UseKMHook);

				XmlElement cel;
				if(GestureList != null){
					foreach(Item.GestureItem itm in GestureList){
						cel = doc.AddElt(el, "mgesture");
						doc.SetAttributeBol(cel, "chk", itm.Chk);
						doc.SetAttributeBol(cel, "rbtn", itm.RbtnClick, false);
						doc.SetAttributeStr(cel, "ges", itm.Gesture, "");
						doc.SetAttributeInt(cel, "whel", itm.Wheel, 0);
						doc.SetAttributeInt(cel, "cnr", itm.Corner, 0);
						doc.SetAttributeInt(cel, "type", itm.ActType);
						doc.SetAttributeStr(cel, "path", itm.ActPath, "");
						doc.SetAttributeStr(cel, "opt", itm.OptType, "");
					}
				}

				el = doc.AddElt(doc.DocumentElement, "dtpdclick");
				DtpDClickAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "tbardclick");
				TbarDClickAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "dtpwheel");
				DtpWheelAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "tbarwheel");
				TbarWheelAct.WriteXml(doc, el);
				// dtpmclick also carries the ndtp flag next to the KeyMouAct attributes.
				el = doc.AddElt(doc.DocumentElement, "dtpmclick");
				DtpMClickAct.WriteXml(doc, el);
				doc.SetAttributeBol(el, "ndtp", DtpMClickNoDtp);
				el = doc.AddElt(doc.DocumentElement, "tbarmclick");
				TbarMClickAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "ttlmclick");
				TtlMClickAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "lrclick");
				LRClickAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "rdclick");
				RDClickAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "expdclick");
				doc.SetAttributeInt(el, "type", ExpDClickType);
				el = doc.AddElt(doc.DocumentElement, "expmclick");
				doc.SetAttributeInt(el, "type", ExpMClickType);
				el = doc.AddElt(doc.DocumentElement, "innerdtp");
				doc.SetAttributeBol(el, "type", this.InnerDtpType);
				doc.SetAttributeInt(el, "opt", this.InnerDtpOpt);
				el = doc.AddElt(doc.DocumentElement, "rctrayin");
				doc.SetAttributeBol(el, "type", this.RClickTrayIn);
				el = doc.AddElt(doc.DocumentElement, "ctrlddn");
				CtrlDDAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "shiftddn");
				ShiftDDAct.WriteXml(doc, el);
				el = doc.AddElt(doc.DocumentElement, "altddn");
				AltDDAct.WriteXml(doc, el);
				// Hotkeys become hkitm children of the hotkey element.
				el = doc.AddElt(doc.DocumentElement, "hotkey");
				doc.SetAttributeBol(el, "onoff", this.UseHotkey);
				if(HotkeyList != null){
					foreach(Item.ActionItem itm in HotkeyList){
						cel = doc.AddElt(el, "hkitm");
						doc.SetAttributeBol(cel, "chk", itm.Chk);
						doc.SetAttributeInt(cel, "mod", itm.HkMod);
						doc.SetAttributeInt(cel, "key", itm.HkKey);
						doc.SetAttributeInt(cel, "type", itm.ActType);
						doc.SetAttributeStr(cel, "path", itm.ActPath, "");
						doc.SetAttributeStr(cel, "opt", itm.OptType, "");
					}
				}
				el = doc.AddElt(doc.DocumentElement, "dispmpos");
				doc.SetAttributeBol(el, "onoff", this.DispMouPos);

				// The ngpglist element is omitted entirely when the list is null.
				if(NgPgList != null){
					el = doc.AddElt(doc.DocumentElement, "ngpglist");
					doc.SetAttributeBol(el, "invisi", NgPgInvisi);
					foreach(Item.NgPgItem itm in NgPgList){
						cel = doc.AddElt(el, "ngpg");
						doc.SetAttributeBol(cel, "chk", itm.Chk);
						doc.SetAttributeStr(cel, "path", itm.Path);
						doc.SetAttributeBol(cel, "onac", itm.OnlyActive, false);
					}
				}

				el = doc.AddElt(doc.DocumentElement, "navimouse");
				doc.SetAttributeBol(el, "onoff", this.UseNaviMouse);
				el = doc.AddElt(doc.DocumentElement, "navicursor");
				doc.SetAttributeBol(el, "onoff", NaviCursor);
				doc.SetAttributeBol(el, "click", this.NaviCursorClick);
				doc.SetAttributeInt(el, "size", this.NaviCursorSize);
				doc.SetAttributeCol(el, "color", this.NaviCursorColor);
				doc.SetAttributeDbl(el, "optval", NaviCursorOpacityVal);
				el = doc.AddElt(doc.DocumentElement, "navimouseimg");
				doc.SetAttributeBol(el, "onoff", this.NaviMouseImg);
				doc.SetAttributeStr(el, "imgpath", this.NaviMouseImgPath);
				doc.SetAttributeDbl(el, "optval", this.NaviMouseOpacityVal);
				doc.SetAttributeBol(el, "tracking", this.NaviMouseTracking);
				el = doc.AddElt(doc.DocumentElement, "navikeyboard");
				doc.SetAttributeBol(el, "onoff", NaviKeyboard);
				// Attribute names here must match the ft* names the reader uses for navikeyboard.
				doc.SetAttributeStr(el, "ftname", this.NaviKeyFontPrm.Name);
				doc.SetAttributeFlo(el, "ftsize", this.NaviKeyFontPrm.Size);
				doc.SetAttributeBol(el, "ftbold", this.NaviKeyFontPrm.Bold, false);
				doc.SetAttributeBol(el, "ftitalic", this.NaviKeyFontPrm.Italic, false);
				doc.SetAttributeBol(el, "ftcstm", this.NaviKeyFontPrm.Cstm, false);
				doc.SetAttributeDbl(el, "optval", this.NaviKeyOpacityVal);
				doc.SetAttributeInt(el, "dsppos", this.NaviKeyDispPos);
				doc.SetAttributeInt(el, "dsptgt", this.NaviKeyDispTgt);
				doc.SetAttributeInt(el, "dspofs", this.NaviKeyDispOfs);
				doc.SetAttributeCol(el, "colfg", this.NaviKeyColorFg);
				doc.SetAttributeCol(el, "colbg", this.NaviKeyColorBg);

				el = doc.AddElt(doc.DocumentElement, "clipchk");
				doc.SetAttributeBol(el, "onoff", this.UseClipChk);
				doc.SetAttributeBol(el, "btn", this.BtnClipChk);
				doc.SetAttributeInt(el, "hiscnt", this.ClipHisCnt);
				doc.SetAttributeInt(el, "maxlen", this.ClipMaxLen);
				doc.SetAttributeStr(el, "qpaste", this.ClipQuotePaste);
				doc.SetAttributeBol(el, "img", ClipImg);
				doc.SetAttributeBol(el, "fix", ClipFix);
				doc.SetAttributeBol(el, "hissave", ClipHisSave);
				doc.SetAttributeBol(el, "clippath", ClipPath);

				el = doc.AddElt(doc.DocumentElement, "alarm");
				doc.SetAttributeBol(el, "onoff", this.UseAlarm);
				doc.SetAttributeBol(el, "btn", this.BtnAlarm);

				if(AlarmList != null){
					foreach(Item.AlarmItem.Alarm itm in AlarmList){
						cel = doc.AddElt(el, "alm");
						doc.SetAttributeBol(cel, "chk", itm.Chk);
						doc.SetAttributeInt(cel, "dayid", itm.DayId);
						// Packs the seven day flags into bits, Weeks[0] as 64 down to Weeks[6] as
						// 1. Weeks[0] and Weeks[6] set gives 64 + 1 = 65; the reader unpacks with
						// the same masks.
						int wks = (itm.Weeks[0] ? 64 : 0) |
									(itm.Weeks[1] ? 32 : 0) |
									(itm.Weeks[2] ? 16 : 0) |
									(itm.Weeks[3] ? 8 : 0) |
									(itm.Weeks[4] ? 4 : 0) |
									(itm.Weeks[5] ? 2 : 0) |
									(itm.Weeks[6] ? 1 : 0);
						doc.SetAttributeInt(cel, "weeks", wks);
						doc.SetAttributeDtm(cel, "date", itm.Date);
						doc.SetAttributeInt(cel, "timeid", itm.TimeId);
						doc.SetAttributeInt(cel, "hour", itm.Hour);
						doc.SetAttributeInt(cel, "min", itm.Min);
						doc.SetAttributeInt(cel, "actid", itm.ActId);
						doc.SetAttributeStr(cel, "actpath", itm.ActPath);
					}
				}

				// The countdown alarm is saved as a single alm child; only date, timeid, min,
				// actid and actpath are written for it.
				if(AlmCdt != null){
					el = doc.AddElt(doc.DocumentElement, "cdtimer");
					cel = doc.AddElt(el, "alm");
					doc.SetAttributeDtm(cel, "date", AlmCdt.Date);
					doc.SetAttributeInt(cel, "timeid", AlmCdt.TimeId);
					doc.SetAttributeInt(cel, "min", AlmCdt.Min);
					doc.SetAttributeInt(cel, "actid", AlmCdt.ActId);
					doc.SetAttributeStr(cel, "actpath", AlmCdt.ActPath, "");
				}

				el = doc.AddElt(doc.DocumentElement, "mailchk");
				doc.SetAttributeBol(el, "onoff", this.UseMailChk);
				doc.SetAttributeBol(el, "btn", this.BtnMailChk);
				doc.SetAttributeInt(el, "chkmin", this.MailChkMin);
				doc.SetAttributeInt(el, "alttype", this.MailAlertType, 0);
				doc.SetAttributeStr(el, "altpath", this.MailAlertPath, "");
				doc.SetAttributeStr(el, "soft", this.MailSoft, "");
				doc.SetAttributeStr(el, "mailwnd", this.MailWndStat);

				if(MailAccList != null){
					foreach(Item.MailChkItem.MailAcc itm in MailAccList){
						cel = doc.AddElt(el, "mailacc");
						doc.SetAttributeBol(cel, "chk", itm.Chk);
						doc.SetAttributeInt(cel, "prt", itm.Prt);
						doc.SetAttributeStr(cel, "srv", itm.Srv);
						// Credentials are passed through Util.Encrypt only when non-empty; empty
						// ones produce no attribute at all.
						if(itm.Acc != null && itm.Acc.Length > 0)
							doc.SetAttributeStr(cel, "pacc", Util.Encrypt(itm.Acc, Util.STR_IV, Util.STR_Key));
						if(itm.Pwd != null && itm.Pwd.Length > 0)
							doc.SetAttributeStr(cel, "ppwd", Util.Encrypt(itm.Pwd, Util.STR_IV, Util.STR_Key));
						doc.SetAttributeInt(cel, "port", itm.Port);
						doc.SetAttributeBol(cel, "apop", itm.Apop);
						doc.SetAttributeBol(cel, "ssl", itm.Ssl);
					}
				}

				el = doc.AddElt(doc.DocumentElement, "calendar");
				doc.SetAttributeBol(el, "onoff", this.UseCalendar);
				doc.SetAttributeBol(el, "btn", this.BtnCalendar);
				doc.SetAttributeInt(el, "mode", this.CalThemaColor);
				doc.SetAttributeCol(el, "hedbak", this.CalCustColorHedBack);
				doc.SetAttributeCol(el, "hedtxt", this.CalCustColorHedText);
				doc.SetAttributeCol(el, "calbdr", this.CalCustColorBorder);
				doc.SetAttributeCol(el, "nmlbak", this.CalCustColorNmlBack);
				doc.SetAttributeCol(el, "nmltxt", this.CalCustColorNmlText);
				doc.SetAttributeCol(el, "satbak", this.CalCustColorSatBack);
				doc.SetAttributeCol(el, "sattxt", this.CalCustColorSatText);
				doc.SetAttributeCol(el, "sunbak", this.CalCustColorSunBack);
				doc.SetAttributeCol(el, "suntxt", this.CalCustColorSunText);
				doc.SetAttributeCol(el, "nowbak", this.CalCustColorNowBack);
				el = doc.AddElt(doc.DocumentElement, "caldesign");
				CalFontPrm.WriteXml(doc, el);
				doc.SetAttributeInt(el, "xpos", this.CalXpos);
				doc.SetAttributeInt(el, "ypos", this.CalYpos);
				doc.SetAttributeInt(el, "mginx", this.CalMarginX);
				doc.SetAttributeInt(el, "mginy", this.CalMarginY);
				doc.SetAttributeInt(el, "type", this.CalDispType);
				doc.SetAttributeInt(el, "wmode", this.CalWndMode, 0);
				doc.SetAttributeInt(el, "sideact", this.CalSideAct, 0);
				doc.SetAttributeBol(el, "atray", this.CalAlwaysTray, false);
				doc.SetAttributeBol(el, "hidewnd", this.CalHideWnd, false);
				doc.SetAttributeInt(el, "dweek", this.CalDispWeek);
				doc.SetAttributeInt(el, "fweek", this.CalFirstWeek);
				doc.SetAttributeBol(el, "opacitywnd", this.CalOpacityWnd, false);
				doc.SetAttributeDbl(el, "opacityval", this.CalOpacityVal, 1d);
				doc.SetAttributeBol(el, "roundwnd", this.CalRoundWnd, false);
				doc.SetAttributeBol(el, "drawbdr", this.CalDrawBorder, false);
				doc.SetAttributeInt(el, "mmonth", this.CalMultiMonth, 1);
				doc.SetAttributeInt(el, "mmbreak", this.CalMultiMonthBreak, 0);

				el = doc.AddElt(doc.DocumentElement, "callnk");
				if(CalGglUrl != null && CalGglUrl.Length > 0)
					doc.SetAttributeStr(el, "gglurl", Util.Encrypt(CalGglUrl, Util.STR_IV, Util.STR_Key));
				if(CalGglUrl2 != null && CalGglUrl2.Length > 0)
					doc.SetAttributeStr(el, "gglurl2", Util.Encrypt(CalGglUrl2, Util.STR_IV, Util.STR_Key));
				if(CalGglUrl3 != null && CalGglUrl3.Length > 0)
					doc.SetAttributeStr(el, "gglurl3", Util.Encrypt(CalGglUrl3, Util.STR_IV, Util.STR_Key));
				// DateTime.MinValue is passed as the default, matching the reader's fallback.
				doc.SetAttributeDtm(el, "dtmggl", CalDtmGgl, DateTime.MinValue);
				if(CalGglHoliday != null && CalGglHoliday.Length > 0)
					doc.SetAttributeStr(el, "gglholiday", Util.Encrypt(CalGglHoliday, Util.STR_IV, Util.STR_Key));
				doc.SetAttributeDtm(el, "dtmholiday", CalDtmHoliday, DateTime.MinValue);

				el = doc.AddElt(doc.DocumentElement, "cmdopt");
				doc.SetAttributeBol(el, "dispicon", this.DispCmdIcon);
				doc.SetAttributeBol(el, "autoreg", this.CmdAutoReg);
				doc.SetAttributeBol(el, "recentreg", this.CmdRecentReg);
				doc.SetAttributeBol(el, "gglsearch", this.CmdGglSearch);
				doc.SetAttributeStr(el, "searchurl", this.CmdSearchUrl);

				el = doc.AddElt(doc.DocumentElement, "volctrl");
				doc.SetAttributeBol(el, "onoff", this.UseVolCtrl);
				doc.SetAttributeBol(el, "btn", this.BtnVolCtrl);

				el = doc.AddElt(doc.DocumentElement, "fusenmemo");
				doc.SetAttributeBol(el, "onoff", this.UseMemo);
				doc.SetAttributeBol(el, "btn", this.BtnMemo);
				doc.SetAttributeInt(el, "sact", this.MemoSideAct);
				doc.SetAttributeBol(el, "atsz", this.MemoAutoSize);
				doc.SetAttributeBol(el, "showtbar", this.MemoShowTaskbar);
				// These pen and marker values are statics of CLaunchMemo, so they are shared
				// across instances rather than per configuration.
				doc.SetAttributeInt(el, "pensz", CLaunchMemo._PenSize);
				doc.SetAttributeCol(el, "pencol", CLaunchMemo._PenColor);
				doc.SetAttributeInt(el, "penlin", CLaunchMemo._PenLine);
				doc.SetAttributeInt(el, "markersz", CLaunchMemo._MarkerSize);
				doc.SetAttributeCol(el, "markercol", CLaunchMemo._MarkerColor);
				doc.SetAttributeInt(el, "markerlin", CLaunchMemo._MarkerLine);
				// Each design becomes a design child in array order; the reader fills MemoDesigns
				// in that same order.
				for(int i = 0; i < MemoDesigns.Length; i++)
				{
						cel = doc.AddElt(el, "design");
						MemoDesigns[i].WriteXml_Disign(doc, cel);
				}

				el = doc.AddElt(doc.DocumentElement, "tasklist");
				doc.SetAttributeBol(el, "onoff", this.UseTaskList);
				doc.SetAttributeBol(el, "btn", this.BtnTaskList);

				el = doc.AddElt(doc.DocumentElement, "resmon");
				doc.SetAttributeBol(el, "onoff", this.UseResMon);
				doc.SetAttributeBol(el, "btn", this.BtnResMon);

				el = doc.AddElt(doc.DocumentElement, "colpic");
				doc.SetAttributeBol(el, "onoff", this.UseColPic);
				doc.SetAttributeBol(el, "btn", this.BtnColPic);
				doc.SetAttributeBol(el, "drawmp", this.ColPicDrawmp);
				// Zoom, pen, marker and ruler values come from statics on ColPicLoupe, ColPicItem
				// and ColPicRuler, not from this instance.
				doc.SetAttributeInt(el, "zoom", ColPicLoupe.Zoom);
				doc.SetAttributeStr(el, "soft", this.ColPicSoft);
				doc.SetAttributeInt(el, "pensz", CLaunch2.Item.ColPicItem._PenSize);
				doc.SetAttributeCol(el, "pencol", CLaunch2.Item.ColPicItem._PenColor);
				doc.SetAttributeInt(el, "penlin", CLaunch2.Item.ColPicItem._PenLine);
				doc.SetAttributeInt(el, "markersz", CLaunch2.Item.ColPicItem._MarkerSize);
				doc.SetAttributeCol(el, "markercol", CLaunch2.Item.ColPicItem._MarkerColor);
				doc.SetAttributeInt(el, "markerlin", CLaunch2.Item.ColPicItem._MarkerLine);
				doc.SetAttributeStr(el, "imgfld", ColPicImgFld);
				doc.SetAttributeInt(el, "rulercol", ColPicRuler.RulerColor);
				doc.SetAttributeBol(el, "rulervert", ColPicRuler.RulerVertical);
				doc.SetAttributeInt(el, "rulergrid", ColPicRuler.RulerGlid);
				doc.SetAttributeFlo(el, "rulerzoom", ColPicRuler.RulerZoom);
				// Each picked color becomes a col child with a hex attribute.
				if(ColPicList != null){
					foreach(Color itm in ColPicList){
						cel = doc.AddElt(el, "col");
						doc.SetAttributeCol(cel, "hex", itm);
					}
				}

				el = doc.AddElt(doc.DocumentElement, "bkup");
				doc.SetAttributeBol(el, "onoff", this.AutoBackup);
				doc.SetAttributeStr(el, "bkupfld", this.BackupFld);

				el = doc.AddElt(doc.DocumentElement, "verchk");
				doc.SetAttributeBol(el, "onoff", this.ChkNewVer);

				el = doc.AddElt(doc.DocumentElement, "noscrcap");
				doc.SetAttributeBol(el, "onoff", this.NoScrCap);

				doc.WriteXml(CLaunchEnv.XmlPath_CLaunch);
			}
			catch(Exception e){
				Util.WriteErr(
					GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name,
					e
				);
			}
		}
		/// <summary>
		/// Returns without changes when the file is missing, keeping the defaults. Otherwise it
		/// dispatches on each child element's name, so element order does not matter, unknown
		/// elements are ignored, and settings whose element is absent keep their current values.
		/// </summary>
		public void ReadXml_CLaunchEnv()
		{
			try{
				if(!File.Exists(CLaunchEnv.XmlPath_CLaunch)){
					return;
				}
				XmlDocEx doc = new XmlDocEx();
				doc.ReadXml(CLaunchEnv.XmlPath_CLaunch);

				foreach(XmlNode nd in doc.DocumentElement.ChildNodes){
					if(nd.Name == "winpos"){
						this.Xpos = doc.GetAttributeInt(nd, "xpos", 10);
						this.Ypos = doc.GetAttributeInt(nd, "ypos", 10);
						this.HideWnd = doc.GetAttributeBol(nd, "hidewnd", false);
						this.TopMost = doc.GetAttributeBol(nd, "topmost", true);
						this.Vertical = doc.GetAttributeBol(nd, "vertical", false);
						this.SideAct = doc.GetAttributeInt(nd, "sideact", 0);
						this.AlwaysTray = doc.GetAttributeBol(nd, "atray", true);
						this.OpacityWnd = doc.GetAttributeBol(nd, "opacitywnd", false);
						this.OpacityVal = doc.GetAttributeDbl(nd, "opacityval", 1.0d);
						this.DispToolTip = doc.GetAttributeInt(nd, "tooltip", 1);
					}else if(nd.Name == "edlgpos"){
						// EnvDlgExRect is a field, so its members can be assigned in place.
						this.EnvDlgExRect.X = doc.GetAttributeInt(nd, "xpos", 0);
						this.EnvDlgExRect.Y = doc.GetAttributeInt(nd, "ypos", 0);
						this.EnvDlgExRect.Width = doc.GetAttributeInt(nd, "w", 0);
						this.EnvDlgExRect.Height = doc.GetAttributeInt(nd, "h", 0);
						// An all-zero rectangle is treated as "not set" and turned back into
						// Empty.
						if(EnvDlgExRect.X == 0 && EnvDlgExRect.Y == 0 && EnvDlgExRect.Width == 0 && EnvDlgExRect.Height == 0){
							EnvDlgExRect = Rectangle.Empty;
						}
						this.EnvPageName = doc.GetAttributeStr(nd, "epname");
					}else if(nd.Name == "skinmode"){
						SkinMode = doc.GetAttributeInt(nd, "mode");
						SkinPath = doc.GetAttributeStr(nd, "path");
						SkinDrawFont = doc.GetAttributeBol(nd, "drawfont");
					}else if(nd.Name == "themacolor"){
						ThemaColor = doc.GetAttributeInt(nd, "mode");
						CustColorBack = doc.GetAttributeCol(nd, "cbak");
						CustColorText = doc.GetAttributeCol(nd, "ctxt");
						CustColorBorder = doc.GetAttributeCol(nd, "cbdr");
						CustColorGrayText = doc.GetAttributeCol(nd, "cgtxt");
						CustColorOverBack = doc.GetAttributeCol(nd, "cobak");
						CustColorOverText = doc.GetAttributeCol(nd, "cotxt");
						CustColorDownBack = doc.GetAttributeCol(nd, "cdbak");
						CustColorDownText = doc.GetAttributeCol(nd, "cdtxt");
					}else if(nd.Name == "clockfont"){
						ClockFontPrm.ReadXml(doc, nd);
						this.ClockDispSec = doc.GetAttributeInt(nd, "dsec", 0);
						this.ClockSplitHM = doc.GetAttributeBol(nd, "split", false);
						this.ClockOffsetY = doc.GetAttributeInt(nd, "offsety", 0);
						this.ClockSecOffsetY = doc.GetAttributeInt(nd, "offsecy", 0);
						this.ClockIconPath = doc.GetAttributeStr(nd, "ipath");
					}else if(nd.Name == "menufont"){
						MenuFontPrm.ReadXml(doc, nd);
						this.MenuItemMargin = doc.GetAttributeInt(nd, "margin", 4);
						this.MenuWidthMax = doc.GetAttributeInt(nd, "widthmax", 400);
						this.DispMenuIcon = doc.GetAttributeInt(nd, "dispicon", 1);
						this.DispTitleBar = doc.GetAttributeBol(nd, "disptbar", true);
						this.TitleBarIcon = doc.GetAttributeInt(nd, "tbaricon", 1);
						this.MenuShadow = doc.GetAttributeInt(nd, "mshadow");
						this.OnMouseMenu = doc.GetAttributeBol(nd, "onmouse", false);
						this.NotDDSwap = doc.GetAttributeBol(nd, "nddswap", false);
					}else if(nd.Name == "iconsize"){
						this.BtnIconSize = doc.GetAttributeInt(nd, "btn", 16);
						this.BtnIconBreak = doc.GetAttributeInt(nd, "break", 0);
					}else if(nd.Name == "uifont"){
						UIFontId = doc.GetAttributeInt(nd, "id");
					}else if(nd.Name == "mousehook"){
						this.UseKMHook = doc.GetAttributeBol(nd, "onoff");
						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							// The gesture list is replaced only when mousehook has children; each
							// new item runs TypeConvert after its attributes are read.
							GestureList = new List<Item.GestureItem>();
							Item.GestureItem itm;
							foreach(XmlNode nd2 in nd.ChildNodes){
								itm = new Item.GestureItem(false);
								itm.Chk = doc.GetAttributeBol(nd2, "chk");
								itm.RbtnClick = doc.GetAttributeBol(nd2, "rbtn");
								itm.Gesture = doc.GetAttributeStr(nd2, "ges");
								itm.Wheel = doc.GetAttributeInt(nd2, "whel");
								itm.Corner = doc.GetAttributeInt(nd2, "cnr");
								itm.ActType = doc.GetAttributeInt(nd2, "type", 0);
								itm.ActPath = doc.GetAttributeStr(nd2, "path");
								itm.OptType = doc.GetAttributeStr(nd2, "opt");
								itm.TypeConvert();
								this.GestureList.Add(itm);
							}
						}
					}else if(nd.Name == "dtpdclick"){
						this.DtpDClickAct.ReadXml(doc, nd);
					}else if(nd.Name == "tbardclick"){
						this.TbarDClickAct.ReadXml(doc, nd);
					}else if(nd.Name == "dtpwheel"){
						this.DtpWheelAct.ReadXml(doc, nd);
					}else if(nd.Name == "tbarwheel"){
						this.TbarWheelAct.ReadXml(doc, nd);
					}else if(nd.Name == "dtpmclick"){
						this.DtpMClickAct.ReadXml(doc, nd);
						this.DtpMClickNoDtp = doc.GetAttributeBol(nd, "ndtp", false);
					}else if(nd.Name == "tbarmclick"){
						this.TbarMClickAct.ReadXml(doc, nd);
					}else if(nd.Name == "ttlmclick"){
						this.TtlMClickAct.ReadXml(doc, nd);
					}else if(nd.Name == "lrclick"){
						this.LRClickAct.ReadXml(doc, nd);
					}else if(nd.Name == "rdclick"){
						this.RDClickAct.ReadXml(doc, nd);
					}else if(nd.Name == "expdclick"){
						this.ExpDClickType = doc.GetAttributeInt(nd, "type", 0);
					}else if(nd.Name == "expmclick"){
						this.ExpMClickType = doc.GetAttributeInt(nd, "type", 0);
					}else if(nd.Name == "innerdtp"){
						this.InnerDtpType = doc.GetAttributeBol(nd, "type", false);
						this.InnerDtpOpt = doc.GetAttributeInt(nd, "opt", 15);
					}else if(nd.Name == "rctrayin"){
						this.RClickTrayIn = doc.GetAttributeBol(nd, "type", false);
					}else if(nd.Name == "ctrlddn"){
						this.CtrlDDAct.ReadXml(doc, nd);
					}else if(nd.Name == "shiftddn"){
						this.ShiftDDAct.ReadXml(doc, nd);
					}else if(nd.Name == "altddn"){
						this.AltDDAct.ReadXml(doc, nd);
					}else if(nd.Name == "hotkey"){
						this.UseHotkey = doc.GetAttributeBol(nd, "onoff");
						// Hotkey items are appended to the existing HotkeyList, not swapped for a
						// new list.
						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							foreach(XmlNode nd2 in nd.ChildNodes){
								Item.ActionItem itm = new Item.ActionItem();
								itm.Chk = doc.GetAttributeBol(nd2, "chk");
								itm.HkMod = doc.GetAttributeInt(nd2, "mod");
								itm.HkKey = doc.GetAttributeInt(nd2, "key");
								itm.ActType = doc.GetAttributeInt(nd2, "type");
								itm.ActPath = doc.GetAttributeStr(nd2, "path");
								itm.OptType = doc.GetAttributeStr(nd2, "opt");
								itm.TypeConvert();
								this.HotkeyList.Add(itm);
							}
						}
					}else if(nd.Name == "hkyactive"){
						// Single-purpose hotkey elements each bind one fixed EnvSet action. The
						// writer never produces them, and each is added only when HkMod is
						// non-zero, so a stored modifier of 0 drops the hotkey.
						Item.ActionItem itm = new Item.ActionItem(true, (int)CLaunchForm.EnvSet.Active, "", "");
						itm.HkMod = doc.GetAttributeInt(nd, "mod");
						itm.HkKey = doc.GetAttributeInt(nd, "key");
						if(itm.HkMod != 0){
							HotkeyList.Add(itm);
						}
					}else if(nd.Name == "hkycmdrun"){
						Item.ActionItem itm = new Item.ActionItem(true, (int)CLaunchForm.EnvSet.CmdRun, "", "");
						itm.HkMod = doc.GetAttributeInt(nd, "mod");
						itm.HkKey = doc.GetAttributeInt(nd, "key");
						if(itm.HkMod != 0){
							HotkeyList.Add(itm);
						}
					}else if(nd.Name == "hkyswhw"){
						Item.ActionItem itm = new Item.ActionItem(true, (int)CLaunchForm.EnvSet.SwitchWin, "", "");
						itm.HkMod = doc.GetAttributeInt(nd, "mod");
						itm.HkKey = doc.GetAttributeInt(nd, "key");
						if(itm.HkMod != 0){
							HotkeyList.Add(itm);
						}
					}else if(nd.Name == "hkylmenu"){
						Item.ActionItem itm = new Item.ActionItem(true, (int)CLaunchForm.EnvSet.ListMenu, "", "");
						itm.HkMod = doc.GetAttributeInt(nd, "mod");
						itm.HkKey = doc.GetAttributeInt(nd, "key");
						if(itm.HkMod != 0){
							HotkeyList.Add(itm);
						}
					}else if(nd.Name == "hkyclip"){
						Item.ActionItem itm = new Item.ActionItem(true, (int)CLaunchForm.EnvSet.ClipHist, "", "");
						itm.HkMod = doc.GetAttributeInt(nd, "mod");
						itm.HkKey = doc.GetAttributeInt(nd, "key");
						if(itm.HkMod != 0){
							HotkeyList.Add(itm);
						}
					}else if(nd.Name == "dispmpos"){
						this.DispMouPos= doc.GetAttributeBol(nd, "onoff");
					}else if(nd.Name == "ngpglist"){
						NgPgInvisi = doc.GetAttributeBol(nd, "invisi");
						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							// The list is replaced only when the element has children; otherwise
							// NgPgList keeps its current contents.
							NgPgList = new List<Item.NgPgItem>();
							foreach(XmlNode nd2 in nd.ChildNodes){
								Item.NgPgItem itm = new Item.NgPgItem();
								itm.Chk = doc.GetAttributeBol(nd2, "chk");
								itm.Path = doc.GetAttributeStr(nd2, "path");
								itm.OnlyActive = doc.GetAttributeBol(nd2, "onac", false);
								NgPgList.Add(itm);
							}
						}
					}else if(nd.Name == "navimouse"){
						UseNaviMouse = doc.GetAttributeBol(nd, "onoff", false);
					}else if(nd.Name == "navicursor"){
						NaviCursor = doc.GetAttributeBol(nd, "onoff", false);
						NaviCursorClick = doc.GetAttributeBol(nd, "click");
						NaviCursorSize = doc.GetAttributeInt(nd, "size");
						NaviCursorColor = doc.GetAttributeCol(nd, "color");
						NaviCursorOpacityVal = doc.GetAttributeDbl(nd, "optval", 0.35f);
					}else if(nd.Name == "navimouseimg"){
						NaviMouseImg = doc.GetAttributeBol(nd, "onoff", false);
						NaviMouseImgPath = doc.GetAttributeStr(nd, "imgpath", CLaunchEnv.NaviMouseImgFolder);
						NaviMouseOpacityVal = doc.GetAttributeDbl(nd, "optval", 0.75);
						NaviMouseTracking = doc.GetAttributeBol(nd, "tracking");
					}else if(nd.Name == "navikeyboard"){
						NaviKeyboard = doc.GetAttributeBol(nd, "onoff", false);
						NaviKeyFontPrm.Name = doc.GetAttributeStr(nd, "ftname", SystemFonts.MenuFont.Name);
						NaviKeyFontPrm.Size = doc.GetAttributeFlo(nd, "ftsize", 24.0f);
						NaviKeyFontPrm.Bold = doc.GetAttributeBol(nd, "ftbold", false);
						NaviKeyFontPrm.Italic = doc.GetAttributeBol(nd, "ftitalic", false);
						NaviKeyFontPrm.Cstm = doc.GetAttributeBol(nd, "ftcstm", false);
						NaviKeyOpacityVal = doc.GetAttributeDbl(nd, "optval", 0.75);
						NaviKeyDispPos = doc.GetAttributeInt(nd, "dsppos", 1);
						NaviKeyDispTgt = doc.GetAttributeInt(nd, "dsptgt");
						NaviKeyDispOfs = doc.GetAttributeInt(nd, "dspofs", 50);
						NaviKeyColorFg = doc.GetAttributeCol(nd, "colfg", Color.White);
						NaviKeyColorBg = doc.GetAttributeCol(nd, "colbg", Color.Black);
					}else if(nd.Name == "clipchk"){
						this.UseClipChk = doc.GetAttributeBol(nd, "onoff");
						this.BtnClipChk = doc.GetAttributeBol(nd, "btn");
						this.ClipHisCnt = doc.GetAttributeInt(nd, "hiscnt", 100);
						this.ClipMaxLen = doc.GetAttributeInt(nd, "maxlen", 1000);
						this.ClipQuotePaste = doc.GetAttributeStr(nd, "qpaste", "> ");
						this.ClipImg = doc.GetAttributeBol(nd, "img");
						this.ClipFix = doc.GetAttributeBol(nd, "fix");
						this.ClipHisSave = doc.GetAttributeBol(nd, "hissave");
						this.ClipPath = doc.GetAttributeBol(nd, "clippath");
					}else if(nd.Name == "alarm"){
						this.UseAlarm = doc.GetAttributeBol(nd, "onoff");
						this.BtnAlarm = doc.GetAttributeBol(nd, "btn");

						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							// AlarmList is replaced only when alarm has children.
							AlarmList = new List<Item.AlarmItem.Alarm>();
							foreach(XmlNode nd2 in nd.ChildNodes){
								Item.AlarmItem.Alarm itm = new Item.AlarmItem.Alarm();
								itm.Chk = doc.GetAttributeBol(nd2, "chk");
								itm.DayId = doc.GetAttributeInt(nd2, "dayid");
								// Unpacks the bit mask written by WriteXml_CLaunchEnv: 65 sets
								// Weeks[0] (64) and Weeks[6] (1) and clears the rest.
								int wks = doc.GetAttributeInt(nd2, "weeks");
								itm.Weeks[0] = (((wks & 64) > 0) ? true : false);
								itm.Weeks[1] = (((wks & 32) > 0) ? true : false);
								itm.Weeks[2] = (((wks & 16) > 0) ? true : false);
								itm.Weeks[3] = (((wks & 8) > 0) ? true : false);
								itm.Weeks[4] = (((wks & 4) > 0) ? true : false);
								itm.Weeks[5] = (((wks & 2) > 0) ? true : false);
								itm.Weeks[6] = (((wks & 1) > 0) ? true : false);
								itm.Date = doc.GetAttributeDtm(nd2, "date");
								itm.TimeId = doc.GetAttributeInt(nd2, "timeid");
								itm.Hour = doc.GetAttributeInt(nd2, "hour");
								itm.Min = doc.GetAttributeInt(nd2, "min");
								itm.ActId = doc.GetAttributeInt(nd2, "actid");
								itm.ActPath = doc.GetAttributeStr(nd2, "actpath");
								AlarmList.Add(itm);
							}
						}
					}else if(nd.Name == "cdtimer"){
						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							// Only the first child is read, and Chk is forced to false whatever
							// the file holds.
							XmlNode nd2 = nd.ChildNodes[0];
							AlmCdt = new Item.AlarmItem.Alarm();
							AlmCdt.Chk = false;
							AlmCdt.DayId = doc.GetAttributeInt(nd2, "dayid");
							AlmCdt.Date = doc.GetAttributeDtm(nd2, "date");
							AlmCdt.TimeId = doc.GetAttributeInt(nd2, "timeid");
							AlmCdt.Hour = doc.GetAttributeInt(nd2, "hour");
							AlmCdt.Min = doc.GetAttributeInt(nd2, "min");
							AlmCdt.ActId = doc.GetAttributeInt(nd2, "actid");
							AlmCdt.ActPath = doc.GetAttributeStr(nd2, "actpath");
						}
					}else if(nd.Name == "mailchk"){
						this.UseMailChk = doc.GetAttributeBol(nd, "onoff");
						this.BtnMailChk = doc.GetAttributeBol(nd, "btn", true);
						this.MailChkMin = doc.GetAttributeInt(nd, "chkmin", 10);
						this.MailAlertType = doc.GetAttributeInt(nd, "alttype", 0);
						this.MailAlertPath = doc.GetAttributeStr(nd, "altpath");
						this.MailSoft = doc.GetAttributeStr(nd, "soft");
						this.MailWndStat = doc.GetAttributeStr(nd, "mailwnd");

						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							// MailAccList is replaced only when mailchk has children.
							MailAccList = new List<Item.MailChkItem.MailAcc>();
							foreach(XmlNode nd2 in nd.ChildNodes){
								Item.MailChkItem.MailAcc itm = new Item.MailChkItem.MailAcc();
								itm.Chk = doc.GetAttributeBol(nd2, "chk");
								itm.Prt = doc.GetAttributeInt(nd2, "prt", 0);
								itm.Srv = doc.GetAttributeStr(nd2, "srv");

								string pacc, ppwd;
								pacc = doc.GetAttributeStr(nd2, "pacc");
								// The encrypted pacc attribute is preferred; the plain acc
								// attribute is read only when pacc is missing or empty. ppwd and
								// pwd follow the same rule.
								if(pacc != null && pacc.Length > 0){
									itm.Acc = Util.Decrypt(pacc, Util.STR_IV, Util.STR_Key);
								}else{
									itm.Acc = doc.GetAttributeStr(nd2, "acc");
								}
								ppwd = doc.GetAttributeStr(nd2, "ppwd");
								if(ppwd != null && ppwd.Length > 0){
									itm.Pwd = Util.Decrypt(ppwd, Util.STR_IV, Util.STR_Key);
								}else{
									itm.Pwd = doc.GetAttributeStr(nd2, "pwd");
								}

								itm.Port = doc.GetAttributeInt(nd2, "port");
								itm.Apop = doc.GetAttributeBol(nd2, "apop");
								itm.Ssl = doc.GetAttributeBol(nd2, "ssl");
								this.MailAccList.Add(itm);
							}
						}
					}else if(nd.Name == "calendar"){
						this.UseCalendar = doc.GetAttributeBol(nd, "onoff");
						this.BtnCalendar = doc.GetAttributeBol(nd, "btn");
						this.CalThemaColor = doc.GetAttributeInt(nd, "mode");
						this.CalCustColorHedBack = doc.GetAttributeCol(nd, "hedbak");
						this.CalCustColorHedText = doc.GetAttributeCol(nd, "hedtxt");
						this.CalCustColorBorder = doc.GetAttributeCol(nd, "calbdr");
						this.CalCustColorNmlBack = doc.GetAttributeCol(nd, "nmlbak");
						this.CalCustColorNmlText = doc.GetAttributeCol(nd, "nmltxt");
						this.CalCustColorSatBack = doc.GetAttributeCol(nd, "satbak");
						this.CalCustColorSatText = doc.GetAttributeCol(nd, "sattxt");
						this.CalCustColorSunBack = doc.GetAttributeCol(nd, "sunbak");
						this.CalCustColorSunText = doc.GetAttributeCol(nd, "suntxt");
						this.CalCustColorNowBack = doc.GetAttributeCol(nd, "nowbak");
					}else if(nd.Name == "caldesign"){
						CalFontPrm.ReadXml(doc, nd);
						this.CalXpos = doc.GetAttributeInt(nd, "xpos");
						this.CalYpos = doc.GetAttributeInt(nd, "ypos");
						this.CalMarginX = doc.GetAttributeInt(nd, "mginx", 5);
						this.CalMarginY = doc.GetAttributeInt(nd, "mginy", 5);
						this.CalDispType = doc.GetAttributeInt(nd, "type");
						this.CalWndMode = doc.GetAttributeInt(nd, "wmode", 0);
						this.CalSideAct = doc.GetAttributeInt(nd, "sideact", 0);
						this.CalAlwaysTray = doc.GetAttributeBol(nd, "atray", false);
						this.CalHideWnd = doc.GetAttributeBol(nd, "hidewnd", false);
						this.CalDispWeek = doc.GetAttributeInt(nd, "dweek", 1);
						this.CalFirstWeek = doc.GetAttributeInt(nd, "fweek");
						this.CalOpacityWnd = doc.GetAttributeBol(nd, "opacitywnd", false);
						this.CalOpacityVal = doc.GetAttributeDbl(nd, "opacityval", 1.0d);
						this.CalRoundWnd = doc.GetAttributeBol(nd, "roundwnd", false);
						this.CalDrawBorder = doc.GetAttributeBol(nd, "drawbdr", false);
						this.CalMultiMonth = doc.GetAttributeInt(nd, "mmonth", 1);
						this.CalMultiMonthBreak = doc.GetAttributeInt(nd, "mmbreak", 0);
					}else if(nd.Name == "callnk"){
						// Each value goes through Util.Decrypt as read, including when the
						// attribute is absent.
						this.CalGglUrl = Util.Decrypt(doc.GetAttributeStr(nd, "gglurl"), Util.STR_IV, Util.STR_Key);
						this.CalGglUrl2 = Util.Decrypt(doc.GetAttributeStr(nd, "gglurl2"), Util.STR_IV, Util.STR_Key);
						this.CalGglUrl3 = Util.Decrypt(doc.GetAttributeStr(nd, "gglurl3"), Util.STR_IV, Util.STR_Key);
						this.CalDtmGgl = doc.GetAttributeDtm(nd, "dtmggl", DateTime.MinValue);
						this.CalGglHoliday = Util.Decrypt(doc.GetAttributeStr(nd, "gglholiday"), Util.STR_IV, Util.STR_Key);
						this.CalDtmHoliday = doc.GetAttributeDtm(nd, "dtmholiday", DateTime.MinValue);
					}else if(nd.Name == "cmdopt"){
						this.DispCmdIcon = doc.GetAttributeBol(nd, "dispicon", true);
						this.CmdAutoReg = doc.GetAttributeBol(nd, "autoreg", true);
						this.CmdRecentReg = doc.GetAttributeBol(nd, "recentreg", false);
						this.CmdGglSearch = doc.GetAttributeBol(nd, "gglsearch", true);
						this.CmdSearchUrl = doc.GetAttributeStr(nd, "searchurl", "https://www.google.com/search?q=%s");
					}else if(nd.Name == "volctrl"){
						this.UseVolCtrl = doc.GetAttributeBol(nd, "onoff");
						this.BtnVolCtrl = doc.GetAttributeBol(nd, "btn", true);
					}else if(nd.Name == "fusenmemo"){
						this.UseMemo = doc.GetAttributeBol(nd, "onoff");
						this.BtnMemo = doc.GetAttributeBol(nd, "btn", true);
						this.MemoSideAct = doc.GetAttributeInt(nd, "sact", 0);
						this.MemoAutoSize = doc.GetAttributeBol(nd, "atsz");
						this.MemoShowTaskbar = doc.GetAttributeBol(nd, "showtbar");
						// These statics on CLaunchMemo are set from the file with their own
						// fallback defaults, such as pen size 3 and red.
						CLaunchMemo._PenSize = doc.GetAttributeInt(nd, "pensz", 3);
						CLaunchMemo._PenColor = doc.GetAttributeCol(nd, "pencol", Color.Red);
						CLaunchMemo._PenLine = doc.GetAttributeInt(nd, "penlin", 0);
						CLaunchMemo._MarkerSize = doc.GetAttributeInt(nd, "markersz", 10);
						CLaunchMemo._MarkerColor = doc.GetAttributeCol(nd, "markercol", Color.Yellow);
						CLaunchMemo._MarkerLine = doc.GetAttributeInt(nd, "markerlin", 0);

						// Design children fill MemoDesigns in order, and any beyond the array
						// length are ignored by the break. Each filled design gets InitDesignPrm
						// and starts again at page 0.
						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							int cnt = 0;
							foreach(XmlNode nd2 in nd.ChildNodes){
								this.MemoDesigns[cnt].ReadXml_Disign(doc, nd2);
								this.MemoDesigns[cnt].InitDesignPrm();
								this.MemoDesigns[cnt].CurPageId = 0;
								if(++cnt >= this.MemoDesigns.Length){
									break;
								}
							}
						}
					}else if(nd.Name == "tasklist"){
						this.UseTaskList = doc.GetAttributeBol(nd, "onoff");
						this.BtnTaskList = doc.GetAttributeBol(nd, "btn", true);
					}else if(nd.Name == "resmon"){
						this.UseResMon = doc.GetAttributeBol(nd, "onoff");
						this.BtnResMon = doc.GetAttributeBol(nd, "btn", true);
					}else if(nd.Name == "colpic"){
						this.UseColPic = doc.GetAttributeBol(nd, "onoff");
						this.BtnColPic = doc.GetAttributeBol(nd, "btn", true);
						this.ColPicDrawmp = doc.GetAttributeBol(nd, "drawmp", false);
						// ColPicLoupe, ColPicItem and ColPicRuler statics are restored here
						// alongside this instance's fields.
						ColPicLoupe.Zoom = doc.GetAttributeInt(nd, "zoom", 3);
						this.ColPicSoft = doc.GetAttributeStr(nd, "soft", "mspaint.exe");
						CLaunch2.Item.ColPicItem._PenSize = doc.GetAttributeInt(nd, "pensz", 3);
						CLaunch2.Item.ColPicItem._PenColor = doc.GetAttributeCol(nd, "pencol", Color.Red);
						CLaunch2.Item.ColPicItem._PenLine = doc.GetAttributeInt(nd, "penlin", 0);
						CLaunch2.Item.ColPicItem._MarkerSize = doc.GetAttributeInt(nd, "markersz", 10);
						CLaunch2.Item.ColPicItem._MarkerColor = doc.GetAttributeCol(nd, "markercol", Color.Yellow);
						CLaunch2.Item.ColPicItem._MarkerLine = doc.GetAttributeInt(nd, "markerlin", 0);
						ColPicImgFld = doc.GetAttributeStr(nd, "imgfld", "");
						ColPicRuler.RulerColor = doc.GetAttributeInt(nd, "rulercol");
						ColPicRuler.RulerVertical = doc.GetAttributeBol(nd, "rulervert");
						ColPicRuler.RulerGlid = doc.GetAttributeInt(nd, "rulergrid");
						ColPicRuler.RulerZoom = doc.GetAttributeFlo(nd, "rulerzoom", 1.0f);
						// Colors are appended to whatever ColPicList already holds.
						if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
							foreach(XmlNode nd2 in nd.ChildNodes){
								this.ColPicList.Add(doc.GetAttributeCol(nd2, "hex"));
							}
						}
					}else if(nd.Name == "bkup"){
						this.AutoBackup = doc.GetAttributeBol(nd, "onoff", true);
						this.BackupFld = doc.GetAttributeStr(nd, "bkupfld", "");
					}else if(nd.Name == "verchk"){
						this.ChkNewVer = doc.GetAttributeBol(nd, "onoff", true);
					}else if(nd.Name == "noscrcap"){
						this.NoScrCap = doc.GetAttributeBol(nd, "onoff", false);
					}
				}
			}
			catch(Exception e){
				// On a parse failure the file is copied into LogPath under a timestamped name
				// before the error is logged. Fields assigned before the failure keep their new
				// values.
				string detpath = Path.Combine(CLaunchEnv.LogPath,
					Path.GetFileNameWithoutExtension(CLaunchEnv.XmlPath_CLaunch)
					+ DateTime.Now.ToString("_yyyyMMdd_HHmm_ss")
					+ Path.GetExtension(CLaunchEnv.XmlPath_CLaunch)
				);
				File.Copy(CLaunchEnv.XmlPath_CLaunch, detpath);
				Util.WriteErr(
					GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name,
					e
				);
			}
		}
		/// <summary>
		/// Removes itm from anywhere in the root tree.
		/// </summary>
		public void RemoveItm(Item.BaseItem itm)
		{
			RemoveItm(itm, ItemList);
		}
		/// <summary>
		/// Walks the list from the end and recurses into every child list before comparing, so
		/// nested copies are searched too. At each level only the last matching entry is removed,
		/// after which that level returns.
		/// </summary>
		public void RemoveItm(Item.BaseItem itm, List<Item.BaseItem> itemlist)
		{
			if(itemlist == null || itemlist.Count == 0){
				return;
			}
			for(int j = (itemlist.Count - 1); j >= 0; j--){
				Item.BaseItem tmpitm = itemlist[j];
				if(tmpitm.ItemList != null){
					RemoveItm(itm, tmpitm.ItemList);
				}
				if(tmpitm == itm){
					itemlist.Remove(tmpitm);
					return;
				}
			}
		}
		/// <summary>
		/// Saves the root ItemList to the default item-list path.
		/// </summary>
		public void WriteXml_ItemList()
		{
			WriteXml_ItemList(CLaunchEnv.XmlPath_ItemList, this.ItemList);
		}
		/// <summary>
		/// Wraps the items in an ItemList root and writes the file; exceptions are logged and not
		/// rethrown.
		/// </summary>
		public void WriteXml_ItemList(string filepath, List<Item.BaseItem> itemlist)
		{
			try{
				XmlDocEx doc = new XmlDocEx();
				doc.LoadXml(@"<ItemList></ItemList>");

				WriteXml_ItemList(doc, doc.DocumentElement, itemlist);
				doc.WriteXml(filepath);
			}
			catch(Exception e){
				Util.WriteErr(
					GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name,
					e
				);
			}
		}

		/// <summary>
		/// Each item becomes an item element holding its attributes, with its children nested
		/// inside it recursively. Items with an empty or null ItemList get no child elements.
		/// </summary>
		public void WriteXml_ItemList(XmlDocEx doc, XmlElement p_el, List<Item.BaseItem> itemlist)
		{
			XmlElement el;
			foreach(Item.BaseItem itm in itemlist){
				el = doc.AddElt(p_el, "item");
				itm.WriteXml(doc, el);
				if(itm.ItemList != null && itm.ItemList.Count > 0){
					WriteXml_ItemList(doc, el, itm.ItemList);
				}
			}
		}
		/// <summary>
		/// Appends what it reads to ItemList; it does not clear the list first.
		/// </summary>
		public void ReadXml_ItemList()
		{
			ReadXml_ItemList(CLaunchEnv.XmlPath_ItemList, ItemList);
		}
		/// <summary>
		/// A missing file leaves itemlist unchanged. On a parse error XmlPath_ItemList is copied
		/// into LogPath with a timestamp, and the error is logged.
		/// </summary>
		public void ReadXml_ItemList(string filepath, List<Item.BaseItem> itemlist)
		{
			try{
				if(!File.Exists(filepath)){
					return;
				}
				XmlDocEx doc = new XmlDocEx();
				doc.ReadXml(filepath);

				ReadXml_ItemList(doc, doc.DocumentElement.ChildNodes, itemlist);
			}
			catch(Exception e){
				string detpath = Path.Combine(CLaunchEnv.LogPath,
					Path.GetFileNameWithoutExtension(CLaunchEnv.XmlPath_ItemList)
					+ DateTime.Now.ToString("_yyyyMMdd_HHmm_ss")
					+ Path.GetExtension(CLaunchEnv.XmlPath_ItemList)
				);
				File.Copy(CLaunchEnv.XmlPath_ItemList, detpath);
				Util.WriteErr(
					GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name,
					e
				);
			}
		}

		/// <summary>
		/// Only elements named item become BaseItems. A node with children gets a new ItemList
		/// filled by recursion; a node without children keeps whatever ItemList the BaseItem
		/// constructor and ReadXml left.
		/// </summary>
		public void ReadXml_ItemList(XmlDocEx doc, XmlNodeList nodes, List<Item.BaseItem> itemlist)
		{
			Item.BaseItem itm;
			foreach(XmlNode nd in nodes){
				if(nd.Name == "item"){
					itm = new Item.BaseItem(CForm);
					itm.ReadXml(doc, nd);
					itemlist.Add(itm);
					if(nd.ChildNodes != null && nd.ChildNodes.Count > 0){
						itm.ItemList = new List<Item.BaseItem>();
						ReadXml_ItemList(doc, nd.ChildNodes, itm.ItemList);
					}
				}
			}
		}

		/// <summary>
		/// Reads numbered keys type001, name001, path001, icon001 and so on from the INI section
		/// key_name, building one item per index until a type key is missing. Group and menu items
		/// read their children from a section named after the item itself.
		/// </summary>
		public void ReadIni_ItemList(List<Item.BaseItem> itemlist, string key_name, string inipath)
		{
			StringBuilder retSB;
			StringBuilder pathSB;
			StringBuilder iconSB;
			StringBuilder nameSB;
			Item.BaseItem itm;
			string[] typearr;
			int itmtype;
			string[] splitstr;

			int idx = 1;
			while(true){
				retSB = new StringBuilder(32);
				// "0,0,0,0" is both the default and the stop signal, so a missing typeNNN key ends
				// the list. A gap in the numbering ends it early, and a key whose value is
				// literally "0,0,0,0" stops it too.
				Util.GetPrivateProfileString(key_name, String.Format("type{0:000}", idx), "0,0,0,0", retSB, (uint)retSB.Capacity, inipath);
				if(retSB.ToString() == "0,0,0,0"){
					break;
				}
				pathSB = new StringBuilder(1024);
				iconSB = new StringBuilder(1024);
				nameSB = new StringBuilder(256);
				Util.GetPrivateProfileString(key_name, String.Format("name{0:000}", idx), "", nameSB, (uint)nameSB.Capacity, inipath);
				Util.GetPrivateProfileString(key_name, String.Format("path{0:000}", idx), "", pathSB, (uint)pathSB.Capacity, inipath);
				Util.GetPrivateProfileString(key_name, String.Format("icon{0:000}", idx), "", iconSB, (uint)iconSB.Capacity, inipath);

				// The first comma field is the item type, parsed with int.Parse; the second, when
				// it is "1", marks the item as a button.
				typearr = retSB.ToString().Split(',');
				itmtype = int.Parse(typearr[0]);

				itm = new Item.BaseItem(CForm);
				itm.Type = itmtype;
				itm.Name = nameSB.ToString();
				if(pathSB.Length > 0)
				{
					// The path value is split on '|': "app.exe|-x" gives Path "app.exe" and Prm
					// "-x". Anything after a second '|' is ignored.
					splitstr = pathSB.ToString().Split('|');
					if(splitstr.Length >= 1){
						itm.Path = splitstr[0];
					}
					if(splitstr.Length >= 2){
						itm.Prm = splitstr[1];
					}
				}
				itm.IPath = iconSB.ToString();
				itm.Btn = (typearr[1] == "1") ? true : false;
				// Group and Menu items recurse into the section named by their own Name, so two
				// containers with the same name read the same children.
				if((itm.Type == (int)CLaunchForm.ItemType.Group) ||
					(itm.Type == (int)CLaunchForm.ItemType.Menu))
				{
					itm.ItemList = new List<Item.BaseItem>();
					ReadIni_ItemList(itm.ItemList, itm.Name, inipath);
				}

				// Each migrated item is logged to migration.log as the section name, type and
				// name.
				Util.WriteLog(Util.LogStat.Notice, "migration",
					"[" + key_name + "]"
					+ itm.Type.ToString() + ":"
					+ itm.Name,
					"", "migration.log"
				);

				if(itm != null)
					itemlist.Add(itm);
				// Moves to the next three-digit key: 1 becomes "001", then "002".
				idx++;
			}
		}
	}
}
