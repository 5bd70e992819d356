/*
 * Implements a floating sticky-note window that shows one or more pages of text, each with an
 * optional picture that can be drawn on. MemoDat holds the note's pages (MemoText) and its design,
 * reads and writes them as XML plus PNG files, and forwards every per-page property to
 * Memos[CurPageId]. RecalcParts lays out the clickable areas as MemoParts and calls CalcMemo to
 * measure each character into _ListMemoChar. Paint and the mouse handlers both work from these two
 * lists, so RecalcParts must run after any change to text, size, zoom, page or mode. Editing swaps
 * the painted text for the TbxMemo text box; leaving edit mode copies the text back, bakes
 * drawings into the picture and saves. Paint-tool settings are static, so every note window shares
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;
using CLaunch2.Item;
using static CLaunch2.Item.DrawItem;

namespace CLaunch2 {

	// ******************************************************************************
	//
	//	CLaunch メモ付箋クラス
	//
	// ==============================================================================
	public class CLaunchMemo : BaseForm, IfPaintCtrl {
		/// <summary>
		/// Action codes used both as MemoParts.Type for the areas built in RecalcParts and as the
		/// action of right-click menu items. GetParts, DrawParts and the mouse handlers switch on
		/// these values, so a new code needs a case in each place that should react to it.
		/// </summary>
		public enum MemoActType {
			フォント指定 = 200,
			新規付箋 = 201,
			アイコン編集切替 = 202,
			起動 = 203,
			アイコン削除 = 204,
			開く = 205,
			クリア = 208,
			削除 = 209,
			リンク = 211,
			テキスト下 = 212,
			タブ = 213,
			タブクローズ = 214,
			タブ移動前 = 215,
			タブ移動後 = 216,
			プレビュー = 217,
			テキスト貼付 = 218,
			リセット = 219,
			テキスト保存 = 220,
			枠フィット = 221,
			プレビュー位置 = 222,
			アイコン最小化 = 225,
			新規タブ = 226,
			しおり = 227,
			位置 = 228,
			外観 = 229,
			描画 = 230,
		}

		/// <summary>
		/// Ids 10 to 15 select slots 0 to 5 of CEnv.MemoDesigns in the design submenus. They stay
		/// apart from 0 and 1, which the apply submenu passes to pick SystemDesigns.
		/// </summary>
		public enum MemoDesignType {
			デフォルト = 10,
			設定1 = 11,
			設定2 = 12,
			設定3 = 13,
			設定4 = 14,
			設定5 = 15,
		}

		/// <summary>
		/// Item styles passed to FuncItem when the right-click menu is built: separator rows and
		/// submenu containers.
		/// </summary>
		public enum FuncStyl {
			区切り = 10,
			サブメニュー登録 = 53,
		}

		public enum FileOpt {
			ファイル起動 = 1,
		}

		/// <summary>
		/// Colour-type code for ChgSelColor: PenColor sets the pen colour, and any other value sets
		/// the marker colour.
		/// </summary>
		public enum EnvMemoRecols {
			PenColor = 258,
		}

		// ******************************************************************************
		// public 変数

		// 描画中の親ウインドウ
		public CLaunchForm CForm = null;

		// ペイント用情報
		public static int _DrawMode = (int)DrawItem.DrawMode.無し;             // 描画モード
		/// <summary>
		/// These paint-tool settings are static, so a tool, size or colour picked in one note
		/// applies to every note window. The instance properties further down only wrap them.
		/// </summary>
		public static int _DrawTool = (int)DrawItem.DrawTool.ペン;             // 描画ツール
		public static int _LineTool = (int)DrawItem.LineTool.直線;             // 直線ツール
		public static int _PenSize = 3;                                         // 太さ
		public static int _MarkerSize = 10;                                     // 太さ
		public static Color _PenColor = Color.Red;								// 描画色
		public static Color _MarkerColor = Color.Yellow;						// 描画色
		/// <summary>
		/// The PenLine and MarkerLine properties and StartDrawing read ColPicItem._PenLine and
		/// ColPicItem._MarkerLine rather than these two fields.
		/// </summary>
		public static int _PenLine = 0;                                         // 線の種類
		public static int _MarkerLine = 0;                                      // 線の種類

		// システム標準デザイン（ライト・ダーク）
		public static MemoDat[] SystemDesigns = new MemoDat[] { new MemoDat(0), new MemoDat(1) };

		// メモ・画像データクラス
		public class MemoText {
			/// <summary>
			/// Explicit title; when it is empty, the Title getter derives one from the text.
			/// </summary>
			private string _Title = "";									// タイトル
			private string _Text = "";                                  // メモテキスト本体
			public Bitmap Bmp = null;                                   // 画像
			/// <summary>
			/// GetDrawingBmp paints drawings in list order, so the last entry is on top.
			/// GetImgDrawing searches from the end for the same reason.
			/// </summary>
			public List<ImgDrawing> Drawings = null;					// デザインリスト（表示順）
			/// <summary>
			/// Stack used by redo: undo, delete and clear push onto its end, and RedoDrawing pops
			/// from its end.
			/// </summary>
			public List<ImgDrawing> Redoings = null;					// デザインリスト（戻した）
			/// <summary>
			/// Set when Bmp is new or changed, so WriteXml writes it as PNG. Images loaded from a
			/// file keep it false, so their PNG is not rewritten.
			/// </summary>
			public bool IsImgSave = false;								// 画像を保存するかどうか
			public bool ImgFit = false;                                 // 画像をフィットするかどうか
			public int ImgPos = 0;                                  // 画像の位置（0：上、1：左）
			/// <summary>
			/// Recomputed by the Text setter; CalcMemo walks these matches to mark link characters.
			/// </summary>
			public MatchCollection Matches = null;						// Regex リンク判定

			// コンストラクタ
			public MemoText() {
			}
			// デストラクタ
			~MemoText() {
				// The finalizer releases the bitmap and all drawing objects that are still held.
				if (Bmp != null) {
					Bmp.Dispose();
					Bmp = null;
				}
				ClearDrawings();
			}

			// 文字列化
			public override string ToString() {
				return Title;
			}
			/// <summary>
			/// True only when at least one drawing exists. An empty list counts as no drawing, so
			/// callers can use the plain Bmp.
			/// </summary>
			public bool IsDrawing {
				get {
					if (Drawings == null || Drawings.Count == 0) {
						return false;
					}
					return true;
				}
			}
			/// <summary>
			/// Disposes every drawing in both the done and undone lists and drops both lists, so
			/// undo and redo history are lost as well.
			/// </summary>
			public void ClearDrawings() {
				if (Drawings != null) {
					foreach (ImgDrawing id in Drawings) {
						id.Dispose();
					}
					Drawings = null;
				}
				if (Redoings != null) {
					foreach (ImgDrawing id in Redoings) {
						id.Dispose();
					}
					Redoings = null;
				}
			}
			/// <summary>
			/// Builds a new bitmap in layers: the base image, each drawing in order, the drawing in
			/// progress (curid), then selection handles for selid at point selidptidx. Returns null
			/// when there is no base image; otherwise the caller owns the result and must dispose
			/// it.
			/// </summary>
			public Bitmap GetDrawingBmp(ImgDrawing curid = null, ImgDrawing selid = null, int selidptidx = -1, bool draging = false) {
				if (Bmp == null) {
					return null;
				}
				Bitmap bmpDraw = new Bitmap(Bmp.Width, Bmp.Height);
				using (Graphics g = Graphics.FromImage(bmpDraw)) {
					g.DrawImage(Bmp, 0, 0, Bmp.Width, Bmp.Height);
					if (IsDrawing == true) {
						foreach (ImgDrawing id in Drawings) {
							// The selected drawing gets different flags, with draging passed
							// through so it can render while it is being moved.
							if (selid == id) {
								id.DrawingBmp(g, bmpDraw, false, draging);
							} else {
								id.DrawingBmp(g, bmpDraw);
							}
						}
					}
					if (curid != null) {
						// The drawing still being made is painted last, so it shows above every
						// finished one.
						curid.DrawingBmp(g, bmpDraw, false, true);
					}
					if (selid != null) {
						selid.DrawingPoints(g, selidptidx);
					}
				}
				return bmpDraw;
			}
			/// <summary>
			/// Deletes the image's PNG file, named by Bmp.Tag, from the memo folder, then disposes
			/// the bitmap and forgets its drawings. A failed file delete is logged, and the
			/// in-memory image is still removed.
			/// </summary>
			public void DelBmp() {
				if (Bmp == null) {
					return;
				}
				string pngnm = Bmp.Tag as string;
				if (pngnm != null && pngnm.Length > 0) {
					try {
						File.Delete(Path.Combine(CLaunchEnv.Path_Memo, pngnm));
					} catch (Exception e) {
						Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, e);
					}
				}
				if (Bmp != null) {
					Bmp.Dispose();
					Bmp = null;
				}
				Drawings = null;
				Redoings = null;
				IsImgSave = false;
			}

			// クローン生成
			public MemoText Clone() {
				// Copies title, text and image settings. The copy's image is the composite with
				// drawings baked in. Its Tag is cleared so WriteXml picks a fresh PNG name, and
				// IsImgSave is set so that file gets written. Drawing and undo lists are not
				// carried over.
				MemoText mt = new MemoText();
				mt.Title = _Title;
				mt.Text = _Text;
				if (Bmp != null) {
					mt.Bmp = GetDrawingBmp();
					mt.Bmp.Tag = null;
					mt.IsImgSave = true;
				}
				mt.ImgFit = ImgFit;
				mt.ImgPos = ImgPos;
				return mt;
			}

			// アクセサ
			public string Title {
				// With no explicit title, the first 10 characters of the text are used, with tabs
				// and line breaks turned into spaces. For example, text "ab\tcd\r\nefghij" gives
				// "ab cd  efg".
				get {
					if (_Title != null && _Title.Length > 0) {
						return _Title;
					}
					string title;
					if (_Text.Length > 10) {
						title = _Text.Substring(0, 10);
					} else {
						title = _Text;
					}
					return Regex.Replace(title, "\\t|\\n|\\r", " ");
				}
				set {
					_Title = value;
				}
			}
			public string Text {
				get {
					return _Text;
				}
				set {
					// Setting the text also rescans it for link targets: http or https URLs,
					// drive-letter paths and paths starting with two backslashes. Each may be
					// wrapped in double quotes; an unquoted path runs until whitespace. Null or
					// empty text clears Matches.
					_Text = value;
					if (value != null && value.Length > 0) {
						string pattern = "https?://[\\w!\\?/\\+\\-_~=;\\.,\\*&@#\\$%\\(\\)'\\[\\]]+";
						pattern += "|([a-zA-Z]:\\\\[\\S]*|\"[a-zA-Z]:\\\\[\\S].*\")";
						pattern += "|(\\\\\\\\[\\S]*|\"\\\\\\\\[\\S].*\")";
						Matches = System.Text.RegularExpressions.Regex.Matches(value, pattern);
					} else {
						Matches = null;
					}
				}
			}
		}

		// テキスト・フォントデータクラス
		public class MemoDat {
			/// <summary>
			/// Owning window. It is null for instances used only as design templates, such as
			/// SystemDesigns, and CopyDesign then skips the window refresh.
			/// </summary>
			public CLaunchMemo CMemo = null;							// メモ付箋ウインドウ

			/// <summary>
			/// Window mode handed to SetWndMode in InitDesign and saved as the wmode attribute.
			/// </summary>
			public int WndMode = 0;                                     // モード
			/// <summary>
			/// Dirty flag. Edits, moves, resizes, zoom and page changes set it, and ChkSave writes
			/// XML only while it is set.
			/// </summary>
			public bool SaveFlag = false;								// 保存しているかどうか

			/// <summary>
			/// Pages of the note. Both constructors start the list with one blank page. The
			/// per-page properties below index it with CurPageId, so it must not be empty while
			/// they are used.
			/// </summary>
			public List<MemoText> Memos = new List<MemoText>();			// ページリスト
			/// <summary>
			/// Index of the shown page; every per-page property of this class forwards to
			/// Memos[CurPageId].
			/// </summary>
			public int CurPageId = 0;                                   // 表示中のページインデックス

			// 以下２つは背景色から計算してます
			public Brush BrBackBlendBg = null;							// 背景青ずみ
			/// <summary>
			/// InitDesignPrm rebuilds both blend brushes from ColorBack. Draw fills the tab strip
			/// with the Bg brush and inactive tabs with the Tb brush.
			/// </summary>
			public Brush BrBackBlendTb = null;							// 背景青ずみ

			//---------------------------
			// デザインパラメータ
			//---------------------------
			public Font MemoFont = SystemFonts.MenuFont;				// メモフォント
			public Font MemoHedFont = SystemFonts.MenuFont;				// タイトルフォント
			/// <summary>
			/// The stored font settings; InitDesignPrm recreates MemoFont and MemoHedFont from
			/// them, and RecalcParts makes a zoomed copy from them for the window.
			/// </summary>
			public CLaunchEnv.FontPrm MemoFontPrm = new CLaunchEnv.FontPrm(SystemFonts.MenuFont.Name, SystemFonts.MenuFont.Size);  // メモフォント情報

			public Color ColorText = SystemColors.ControlText;			// 文字色
			public Color ColorBack = SystemColors.Window;               // 背景色
			public Color ColorBorder = SystemColors.WindowFrame;        // 枠色
			public Color ColorLink = SystemColors.ControlText;			// リンク色
			public Brush BrText = SystemBrushes.ControlText;			// ブラシ
			public Brush BrBack = SystemBrushes.Window;                 // ブラシ
			public Brush BrBorder = SystemBrushes.WindowFrame;          // ブラシ
			public Pen PenText = SystemPens.ControlText;                // ペン
			public Pen PenBack = SystemPens.Window;                     // ペン
			public Pen PenBorder = SystemPens.WindowFrame;              // ペン

			public bool DrawBorder;                                     // 枠を書くかどうか
			/// <summary>
			/// Opacity applied when the note is not the foreground window and OpacityWnd is on.
			/// </summary>
			public double OpacityVal = 1.0f;                          // 透かし倍率

			// 位置ウインドウ関連ー
			public Rectangle Bounds = Rectangle.Empty;					// 表示位置
			public float MemoZoom = 1.0f;								// 表示時ズーム
			/// <summary>
			/// Size at zoom 1, from which zoom steps resize the window. OrgSize 300x200 at zoom 1.5
			/// gives a 450x300 window.
			/// </summary>
			public SizeF OrgSize = new SizeF(0, 0);						// オリジナルサイズ
			/// <summary>
			/// Scale used while ImgFit is on. RecalcParts computes it, and the client/image
			/// coordinate mapping uses it instead of MemoZoom.
			/// </summary>
			public float ImgZoom = 1.0f;								// 画像ｽﾞｰﾑ
			public bool OpacityWnd = false;                             // 透かすかどうか
			/// <summary>
			/// Name of the XML file in the memo folder. It stays empty until the first WriteXml,
			/// which makes one.
			/// </summary>
			public string Filenm = "";                                  // 元ファイル名

			public MemoText CurMemoText {
				get {
					return Memos[CurPageId];
				}
			}
			public int CurPageCount {
				get {
					return Memos.Count;
				}
			}
			public string Title {
				get {
					return Memos[CurPageId].Title;
				}
				set {
					Memos[CurPageId].Title = value;
				}
			}
			public string Text {
				get {
					return Memos[CurPageId].Text;
				}
				set {
					Memos[CurPageId].Text = value;
				}
			}
			public Bitmap Bmp {
				get {
					return Memos[CurPageId].Bmp;
				}
				set {
					Memos[CurPageId].Bmp = value;
				}
			}
			public bool IsDrawing {
				get {
					return Memos[CurPageId].IsDrawing;
				}
			}
			public Bitmap GetDrawingBmp(ImgDrawing curid = null, ImgDrawing selid = null, int selidptidx = -1, bool draging = false) {
				return Memos[CurPageId].GetDrawingBmp(curid, selid, selidptidx, draging);
			}
			public void ClearDrawings() {
				Memos[CurPageId].ClearDrawings();
			}
			public List<ImgDrawing> Drawings {
				get {
					return Memos[CurPageId].Drawings;
				}
				set {
					Memos[CurPageId].Drawings = value;
				}
			}
			public List<ImgDrawing> Redoings {
				get {
					return Memos[CurPageId].Redoings;
				}
				set {
					Memos[CurPageId].Redoings = value;
				}
			}
			public bool IsImgSave {
				get {
					return Memos[CurPageId].IsImgSave;
				}
				set {
					Memos[CurPageId].IsImgSave = value;
				}
			}
			public bool ImgFit {
				get {
					return Memos[CurPageId].ImgFit;
				}
				set {
					Memos[CurPageId].ImgFit = value;
				}
			}
			public int ImgPos {
				get {
					return Memos[CurPageId].ImgPos;
				}
				set {
					Memos[CurPageId].ImgPos = value;
				}
			}
			public MatchCollection Matches {
				get {
					return Memos[CurPageId].Matches;
				}
				set {
					Memos[CurPageId].Matches = value;
				}
			}

			// コンストラクタ
			public MemoDat(CLaunchMemo cm) {
				// Window constructor: one blank page and the field defaults for the design. Init,
				// or the caller, fills in the rest.
				CMemo = cm;
				Memos.Add(new MemoText());
			}
			/// <summary>
			/// Named design ids. Each value selects the matching case in the int constructor; for
			/// example, Sta is 2 and gets background (192,255,255).
			/// </summary>
			public enum Style {
				Flt = 0,
				Sta = 2,
				Clp = 3,
				Ndt = 4,
				Rul = 5,
				Bak = 6,
			}

			public MemoDat(Style s) : this((int)s) { }
			/// <summary>
			/// Template constructor. It resets the design to 300x200 bounds, the menu font, black
			/// text, a gray border and DodgerBlue links, then picks colours by id; an id with no
			/// case falls to the yellow default. InitDesignPrm then builds the brushes and pens.
			/// </summary>
			public MemoDat(int design_id) {
				Memos.Add(new MemoText());

				// デザインパラメータ初期値
				MemoFont = SystemFonts.MenuFont;
				MemoHedFont = SystemFonts.MenuFont;
				MemoFontPrm.Name = SystemFonts.MenuFont.Name;
				MemoFontPrm.Size = SystemFonts.MenuFont.Size;
				Bounds = new Rectangle(0, 0, 300, 200);
				MemoZoom = 1.0f;
				ColorText = Color.Black;
				ColorBorder = Color.Gray;
				ColorLink = Color.DodgerBlue;
				DrawBorder = true;

				switch (design_id) {
				case 0://yellow
				default:
					ColorBack = Color.FromArgb(255, 255, 192);
					break;
				// The dark design is the only one that also changes the text, border and link
				// colours.
				case 1://dark
					ColorText = Color.White;
					ColorBack = Color.FromArgb(45, 45, 45);
					ColorBorder = Color.FromArgb(90, 90, 90);
					ColorLink = Color.Orange;
					break;
				case 2://shinbun
					ColorBack = Color.FromArgb(192, 255, 255);
					break;
				case 3://green
					ColorBack = Color.FromArgb(192, 255, 192);
					break;
				case 4://orenge
					ColorBack = Color.FromArgb(255, 224, 192);
					break;
				case 5://pink
					ColorBack = Color.FromArgb(255, 192, 255);
					break;
				case 6://gray
					ColorBack = Color.FromArgb(224, 224, 224);
					break;
				}
				InitDesignPrm();
			}

			// フォント情報文字列化
			public string ToEnvString() {
				// Builds the font label shown in the design menus: font name, ", ", then the size
				// with up to two decimals and "pt". Size 10.5 gives "10.5pt" and size 9 gives
				// "9pt". The label is appended once for each entry in Memos.
				StringBuilder sb = new StringBuilder();
				foreach (MemoText mt in Memos) {
					sb.Append(MemoFontPrm.Name);
					sb.Append(", ");
					sb.Append(MemoFontPrm.Size.ToString("#.##") + "pt");
				}
				return sb.ToString();
			}

			// 文字列化
			public override string ToString() {
				// Each page becomes a title line and a body line, and pages are separated by an
				// extra CRLF.
				StringBuilder sb = new StringBuilder();
				foreach (MemoText mt in Memos) {
					if (sb.Length > 0) {
						sb.Append("\r\n");
					}
					sb.Append("【タイトル】 ");
					sb.Append(mt.Title);
					sb.Append("\r\n");
					sb.Append("【メモ】 ");
					sb.Append(mt.Text);
					sb.Append("\r\n");
				}
				return sb.ToString();
			}

			// クローン生成
			public MemoDat Clone(CLaunchMemo cm = null, bool designOnly = true) {
				// new MemoDat(cm) already holds one blank page. With designOnly true, the copy
				// keeps that empty page plus the design. With designOnly false, that page is
				// replaced by clones of every page, and the shown index is kept. InitDesignPrm
				// gives the copy its own font, brush and pen objects.
				MemoDat mt = new MemoDat(cm);
				if (designOnly == false) {
					mt.Memos.Clear();
					foreach (MemoText m in Memos) {
						mt.Memos.Add(m.Clone());
					}
					mt.CurPageId = CurPageId;
				}
				mt.MemoFontPrm = MemoFontPrm.Clone();
				mt.ColorText = ColorText;
				mt.ColorBack = ColorBack;
				mt.ColorBorder = ColorBorder;
				mt.ColorLink = ColorLink;
				mt.DrawBorder = DrawBorder;
				mt.WndMode = WndMode;
				mt.Bounds = Bounds;
				mt.MemoZoom = MemoZoom;
				mt.OrgSize = OrgSize;
				mt.OpacityWnd = OpacityWnd;
				mt.OpacityVal = OpacityVal;
				mt.InitDesignPrm();
				return mt;
			}
			// 設定コピー
			public void CopyDesign(MemoDat src) {
				// Copies design and placement but no pages. If a window owns this data, it then
				// reapplies the design, lays out again with a new font and repaints. The data is
				// marked for saving either way.
				MemoFontPrm = src.MemoFontPrm.Clone();
				ColorText = src.ColorText;
				ColorBack = src.ColorBack;
				ColorBorder = src.ColorBorder;
				ColorLink = src.ColorLink;
				DrawBorder = src.DrawBorder;
				WndMode = src.WndMode;
				Bounds = src.Bounds;
				MemoZoom = src.MemoZoom;
				OrgSize = src.OrgSize;
				OpacityWnd = src.OpacityWnd;
				OpacityVal = src.OpacityVal;
				if (CMemo != null) {
					CMemo.InitDesign();
					CMemo.RecalcParts(true);
					CMemo.Invalidate();
				}
				SaveFlag = true;
			}

			// デザインパラメータからフォント・ブラシ・ペンを作成
			public void InitDesignPrm() {
				// Each call creates new GDI objects. The header font is sized in pixels from a
				// DPI-scaled 12.
				MemoFont = MemoFontPrm.CreateFont();
				MemoHedFont = MemoFontPrm.CreateFontFmPixcel(Util.ToDpiInt(12));
				BrText = new SolidBrush(ColorText);
				BrBack = new SolidBrush(ColorBack);
				BrBorder = new SolidBrush(ColorBorder);
				PenText = new Pen(ColorText);
				PenBack = new Pen(ColorBack);
				PenBorder = new Pen(ColorBorder);
				// A background with every channel below 25 gets lighter blends; any other gets
				// darker ones. Yellow (255,255,192) gives (205,205,142) for the strip and
				// (230,230,167) for inactive tabs. The dark design's (45,45,45) is not below 25,
				// so it is darkened to (0,0,0) and (20,20,20).
				if (ColorBack.R < 25 && ColorBack.G < 25 && ColorBack.B < 25) {
					// 暗い背景は明るくする
					BrBackBlendBg = new SolidBrush(Color.FromArgb(Math.Min(255, ColorBack.R + 50), Math.Min(255, ColorBack.G + 50), Math.Min(255, ColorBack.B + 50)));
					BrBackBlendTb = new SolidBrush(Color.FromArgb(Math.Min(255, ColorBack.R + 25), Math.Min(255, ColorBack.G + 25), Math.Min(255, ColorBack.B + 25)));
				} else {
					// 明るい背景は暗くする
					BrBackBlendBg = new SolidBrush(Color.FromArgb(Math.Max(0, ColorBack.R - 50), Math.Max(0, ColorBack.G - 50), Math.Max(0, ColorBack.B - 50)));
					BrBackBlendTb = new SolidBrush(Color.FromArgb(Math.Max(0, ColorBack.R - 25), Math.Max(0, ColorBack.G - 25), Math.Max(0, ColorBack.B - 25)));
				}
			}

			// ごみ箱へ書き出し
			public bool WriteRecycle(bool textEmpty, int delpage = -1) {
				// Copies the note, or with delpage only that page, into the recycle folder under a
				// timestamp-prefixed name. For the whole note (delpage -1), the original XML in
				// the memo folder is deleted. With textEmpty true nothing is written and false is
				// returned, but that deletion still happens.
				string filenm;
				if (Filenm == null || Filenm.Length == 0) {
					// A note that was never saved has no name, so the timestamp is used twice to
					// form one.
					filenm = DateTime.Now.ToString("yyyyMMdd_HHmmss_yyyyMMdd_HHmmss") + ".xml";
				} else {
					filenm = DateTime.Now.ToString("yyyyMMdd_HHmmss_") + Filenm;
					if (delpage == -1) {
						// 元ファイルを削除
						try {
							File.Delete(Path.Combine(CLaunchEnv.Path_Memo, Filenm));
						} catch (Exception e) {
							Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, e);
						}
					}
				}
				return textEmpty == false && WriteXml(CLaunchEnv.Path_MemoRecycle, filenm, delpage);
			}

			// XML書き出し
			public bool WriteXml() {
				// A new note is named after the current second. If that file already exists, the
				// code waits one second and takes the next timestamp, so two notes saved in the
				// same second do not collide.
				if (Filenm == null || Filenm.Length == 0) {
					Filenm = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
					if (File.Exists(Path.Combine(CLaunchEnv.Path_Memo, Filenm))) {
						// 同名ファイルがあれば時刻をずらす
						System.Threading.Thread.Sleep(1000);
						Filenm = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
					}
				}
				return WriteXml(CLaunchEnv.Path_Memo, Filenm);
			}
			public bool WriteXml(string folder, string filenm, int delpage = -1) {
				// Writes a Memo root element with one design element and one memo element per page
				// (or only page delpage), with each page's text as element text. The target folder
				// is created if missing. Any exception is logged and returns false.
				string path = Path.Combine(folder, filenm);
				if (Directory.Exists(Path.GetDirectoryName(path)) == false) {
					Directory.CreateDirectory(Path.GetDirectoryName(path));
				}
				try {
					XmlDocEx doc = new XmlDocEx();
					doc.LoadXml("<Memo></Memo>");
					XmlElement el = doc.AddElt(doc.DocumentElement, "design");
					WriteXml_Disign(doc, el);
					for (int ii = 0; ii < Memos.Count; ii++) {
						if (delpage != -1 && ii != delpage) {
							continue;
						}
						MemoText mt = Memos[ii];
						el = doc.AddElt(doc.DocumentElement, "memo");
						doc.SetAttributeStr(el, "title", mt.Title);
						if (mt.Bmp != null) {
							string pngnm = mt.Bmp.Tag as string;
							if (pngnm == null || pngnm.Length == 0) {
								// A page image with no file yet is named from the note's XML name:
								// "name.xml" becomes "name_" plus a random file name plus ".png".
								pngnm = Filenm.Replace(".xml", "_" + Path.GetRandomFileName() + ".png");
							}
							// Only images flagged for saving are written; Tag then records the
							// file name, so later saves and DelBmp find it. An unchanged image
							// only keeps its img attribute.
							if (mt.IsImgSave) {
								string pngpath = Path.Combine(folder, pngnm);
								using (FileStream fs = File.Create(pngpath)) {
									mt.Bmp.Save(fs, ImageFormat.Png);
								}
								mt.Bmp.Tag = pngnm;
							}
							doc.SetAttributeStr(el, "img", pngnm);
						}
						doc.SetAttributeBol(el, "imgfit", mt.ImgFit);
						doc.SetAttributeInt(el, "imgpos", mt.ImgPos);
						doc.SetAttributeStr(el, "title", mt.Title);
						el.InnerText = mt.Text;
					}
					doc.WriteXml(path);
				} catch (Exception e) {
					Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, e);
					return false;
				}
				return true;
			}
			/// <summary>
			/// Stores font, colours, border, window mode, opacity, bounds, zoom and shown page as
			/// attributes of the design element. ReadXml_Disign reads the same names back.
			/// </summary>
			public void WriteXml_Disign(XmlDocEx doc, XmlElement el) {
				doc.SetAttributeStr(el, "ftnm", MemoFontPrm.Name);
				doc.SetAttributeFlo(el, "ftsz", MemoFontPrm.Size);
				doc.SetAttributeBol(el, "ftbold", MemoFontPrm.Bold, false);
				doc.SetAttributeBol(el, "ftitalic", MemoFontPrm.Italic, false);
				doc.SetAttributeBol(el, "ftcstm", MemoFontPrm.Cstm, false);
				doc.SetAttributeCol(el, "cbak", ColorBack);
				doc.SetAttributeCol(el, "ctxt", ColorText);
				doc.SetAttributeCol(el, "cbdr", ColorBorder);
				doc.SetAttributeCol(el, "clnk", ColorLink);
				doc.SetAttributeBol(el, "dbdr", DrawBorder, false);
				doc.SetAttributeInt(el, "wmode", WndMode, 0);
				doc.SetAttributeBol(el, "ownd", OpacityWnd, false);
				doc.SetAttributeDbl(el, "oval", OpacityVal, 1.0);
				doc.SetAttributeInt(el, "x", Bounds.X);
				doc.SetAttributeInt(el, "y", Bounds.Y);
				doc.SetAttributeInt(el, "w", Bounds.Width);
				doc.SetAttributeInt(el, "h", Bounds.Height);
				doc.SetAttributeFlo(el, "zoom", MemoZoom, 1.0f);
				doc.SetAttributeInt(el, "curid", CurPageId, 0);
			}

			// XML読み込み
			public bool ReadXml(string filenm) {
				return ReadXml(CLaunchEnv.Path_Memo, filenm);
			}
			/// <summary>
			/// Returns false if the file is missing or reading fails; failures are logged. The
			/// pages are replaced by the file's memo elements. Images load from the same folder
			/// with Tag set to their file name, so unchanged images are not rewritten on save.
			/// </summary>
			public bool ReadXml(string folder, string filenm) {
				try {
					string path = Path.Combine(folder, filenm);
					if (File.Exists(path) == false) {
						return false;
					}
					XmlDocEx doc = new XmlDocEx();
					doc.ReadXml(path);
					Memos.Clear();
					foreach (XmlNode nd in doc.DocumentElement.ChildNodes) {
						if (nd.Name == "design") {
							ReadXml_Disign(doc, nd);
						} else if (nd.Name == "memo") {
							MemoText mt = new MemoText();
							mt.Title = doc.GetAttributeStr(nd, "title");
							string pngnm = doc.GetAttributeStr(nd, "img");
							if (pngnm != null && pngnm.Length > 0) {
								mt.Bmp = (Bitmap)Util.GetImage(Path.Combine(folder, pngnm));
								if (mt.Bmp != null) {
									mt.Bmp.Tag = pngnm;
								}
							}
							mt.ImgFit = doc.GetAttributeBol(nd, "imgfit", false);
							mt.ImgPos = doc.GetAttributeInt(nd, "imgpos", 0);
							mt.Text = nd.InnerText;
							Memos.Add(mt);
						}
					}
					// Keeps a stored curid that is beyond the loaded page count from being used as
					// an index.
					if (CurPageId >= Memos.Count) {
						CurPageId = 0;
					}
				} catch (Exception e) {
					Util.WriteErr(GetType().Name + "." + MethodInfo.GetCurrentMethod().Name, e);
					return false;
				}
				return true;
			}
			/// <summary>
			/// Missing attributes take the given defaults, for example bounds 200x150 at 10,10 and
			/// zoom 1. OrgSize is derived from the stored size and zoom: w 300, h 240 and zoom 1.5
			/// give 200x160.
			/// </summary>
			public void ReadXml_Disign(XmlDocEx doc, XmlNode nd) {
				MemoFontPrm.Name = doc.GetAttributeStr(nd, "ftnm", Control.DefaultFont.Name);
				MemoFontPrm.Size = doc.GetAttributeFlo(nd, "ftsz", 12.0f);
				MemoFontPrm.Bold = doc.GetAttributeBol(nd, "ftbold", false);
				MemoFontPrm.Italic = doc.GetAttributeBol(nd, "ftitalic", false);
				MemoFontPrm.Cstm = doc.GetAttributeBol(nd, "ftcstm", false);
				ColorBack = doc.GetAttributeCol(nd, "cbak");
				ColorText = doc.GetAttributeCol(nd, "ctxt");
				ColorBorder = doc.GetAttributeCol(nd, "cbdr");
				ColorLink = doc.GetAttributeCol(nd, "clnk");
				DrawBorder = doc.GetAttributeBol(nd, "dbdr", false);
				WndMode = doc.GetAttributeInt(nd, "wmode");
				OpacityWnd = doc.GetAttributeBol(nd, "ownd", false);
				OpacityVal = doc.GetAttributeDbl(nd, "oval", 1.0);
				Bounds.X = doc.GetAttributeInt(nd, "x", 10);
				Bounds.Y = doc.GetAttributeInt(nd, "y", 10);
				Bounds.Width = doc.GetAttributeInt(nd, "w", 200);
				Bounds.Height = doc.GetAttributeInt(nd, "h", 150);
				MemoZoom = doc.GetAttributeFlo(nd, "zoom", 1.0f);
				OrgSize = new SizeF(Bounds.Width / MemoZoom, Bounds.Height / MemoZoom);
				CurPageId = doc.GetAttributeInt(nd, "curid", 0);
			}

			// 画像削除
			public void DelBmp() {
				Memos[CurPageId].DelBmp();
				SaveFlag = true;
			}
			// 表示中ページ削除
			public void DelPage() {
				// Removes the shown page. Its image file is deleted, and a page with text is first
				// copied to the recycle folder. CurPageId is pulled back if it now points past the
				// end: removing index 2 of three pages shows index 1.
				DelBmp();
				if (Text != null && Text.Length > 0) {
					WriteRecycle(false, CurPageId);
				}
				Memos.RemoveAt(CurPageId);
				if (CurPageId >= Memos.Count) {
					CurPageId = Memos.Count - 1;
				}
				SaveFlag = true;
			}
			// メモ削除
			public void DelMemo() {
				// Deletes every page's image file and sends the whole note to the recycle folder.
				// The recycle copy is written only when at least one page has text.
				bool textEmpty = true;
				foreach (MemoText mt in Memos) {
					mt.DelBmp();
					if (mt.Text != null && mt.Text.Length > 0) {
						textEmpty = false;
					}
				}
				WriteRecycle(textEmpty);
			}
		}

		// 付箋上の部品情報クラス
		public class MemoParts {
			/// <summary>
			/// A MemoParts is one clickable or hoverable area. Type is a MemoActType value, PageId
			/// is used by tabs, and a link that wraps keeps its first row in Rect and each further
			/// row in Rects.
			/// </summary>
			public int Type = 0;										// 部品種類
			public int PageId = 0;										// ページインデックス
			public List<Rectangle> Rects = null;						// 複数行の場合の位置
			public object Tag = null;									// 付加情報
			public string Name = "";									// 名称
			public Rectangle Rect = Rectangle.Empty;					// 位置

			// コンストラクタ
			public MemoParts() {
			}
			public MemoParts(int type, string name) {
				Type = type;
				Name = name;
			}
			public MemoParts(int type, string name, Rectangle rect, int pageid = 0, object tag = null) {
				Type = type;
				Name = name;
				Rect = rect;
				PageId = pageid;
				Tag = tag;
			}

			// 同じ行の位置インデックス取得（0：Rect、-1：なし、他：Rects+1）
			public int GetRectIdx(int y) {
				// Finds the stored rectangle on row y, so CalcMemo can widen it as link characters
				// are added. Returns 0 for Rect, n above 0 for Rects[n-1], and -1 for a new row.
				// With Rect.Y 40 and Rects at Y 58 and 76, y 76 returns 2.
				if (Rect.Y == y) {
					return 0;
				}
				if (Rects == null) {
					return -1;
				}
				for (int ii = 0; ii < Rects.Count; ii++) {
					if (Rects[ii].Y == y) {
						return ii + 1;
					}
				}
				return -1;
			}
		}

		// 付箋文字情報クラス
		public class MemoChar {
			/// <summary>
			/// One laid-out character built by CalcMemo, in unscrolled text coordinates. Str is one
			/// character, a surrogate pair, or four spaces for a tab; Link marks characters inside
			/// a link run.
			/// </summary>
			public string Str = null;									// 文字
			public bool Link = false;									// リンクかどうか
			public Rectangle Rect = Rectangle.Empty;					// 位置

			// コンストラクタ
			public MemoChar() {
			}
			public MemoChar(string str, Rectangle rect, bool link) {
				Str = str;
				Rect = rect;
				Link = link;
			}
		}

		// ******************************************************************************
		// プロパティ
		public int LocalMemoFontHeight {
			// Zero means no line height has been set, so the zoomed font's own height is used.
			// RecalcParts resets it to zero whenever it makes a new font. The value is the step
			// for scrolling and the padding for selection repaints.
			get {
				if (_LocalMemoFontHeight == 0) {
					return _LocalMemoFont.Height;
				}
				return _LocalMemoFontHeight;
			}
			set {
				_LocalMemoFontHeight = value;
			}
		}
		public int DrawMode {
			get {
				return _DrawMode;
			}
			set {
				// Switching from no tool to a tool clears any selected drawing, so its handles
				// stop showing.
				if (_DrawMode == (int)DrawItem.DrawMode.無し && value != (int)DrawItem.DrawMode.無し) {
					SelectDrawing(null);
				}
				_DrawMode = value;
			}
		}
		public int DrawTool {
			get {
				return _DrawTool;
			}
			set {
				_DrawTool = value;
			}
		}
		public int LineTool {
			get {
				return _LineTool;
			}
			set {
				_LineTool = value;
			}
		}
		public int PenSize {
			get {
				return _PenSize;
			}
			set {
				_PenSize = value;
			}
		}
		public int MarkerSize {
			get {
				return _MarkerSize;
			}
			set {
				_MarkerSize = value;
			}
		}
		public Color PenColor {
			get {
				return _PenColor;
			}
			set {
				_PenColor = value;
			}
		}
		public Color MarkerColor {
			get {
				return _MarkerColor;
			}
			set {
				_MarkerColor = value;
			}
		}
		public int PenLine {
			get {
				// Line style lives in ColPicItem's static fields, which StartDrawing also reads.
				return ColPicItem._PenLine;
			}
			set {
				ColPicItem._PenLine = value;
			}
		}
		public int MarkerLine {
			get {
				return ColPicItem._MarkerLine;
			}
			set {
				ColPicItem._MarkerLine = value;
			}
		}
		public bool IsPainting {
			get {
				// Painting means the mouse went down on the image while editing. Drawing and
				// drawing selection run only in this state.
				if (_MouseDownItem != null && _MouseDownItem.Type == (int)MemoActType.プレビュー && _EditMode == true) {
					return true;
				}
				return false;
			}
		}
		public bool IsTextSelecting {
			get {
				// Text selection applies when the note is not being edited and the mouse went down
				// on no part.
				if (_MouseDownItem == null && _EditMode == false) {
					return true;
				}
				return false;
			}
		}
		public Form OwnerForm {
			get {
				return this;
			}
		}

		// メモ情報
		public MemoDat MemoDt {
			get {
				return _MemoDt;
			}
		}
		public bool IsZooming {
			get {
				if (_MemoDt == null) {
					return false;
				}
				// True while the image follows MemoZoom, and false while it is fitted to the
				// window.
				return !_MemoDt.ImgFit;
			}
		}
		public bool IsMultiPage {
			get {
				if (_MemoDt == null) {
					return false;
				}
				if (_MemoDt.Memos.Count > 1) {
					return true;
				}
				return false;
			}
		}
		public MemoText CurMemoText {
			get {
				if (_MemoDt == null) {
					return null;
				}
				return _MemoDt.CurMemoText;
			}
		}
		public int CurPageCount {
			get {
				if (_MemoDt == null) {
					return 0;
				}
				return _MemoDt.CurPageCount;
			}
		}
		public string CurTitle {
			get {
				if (_MemoDt == null) {
					return "";
				}
				return _MemoDt.Title;
			}
		}

		// 編集中かどうか判定
		public bool EditMode {
			get {
				return _EditMode;
			}
		}

		// 画像表示時のスクロールされたサイズ等反映
		private Rectangle _OffsetTextareaRect {
			get {
				// Gives the text area in client coordinates after scrolling, clipped to start just
				// below the tab strip, or at the top with one page. Example: text area Y 35 and
				// height 160, _OffsetY 20, _IconSize 30 with several pages. The shifted Y 15 and
				// height 180 become Y 30 and height 165.
				if (_TextareaRect == Rectangle.Empty) {
					return Rectangle.Empty;
				}
				int iy = (IsMultiPage == true ? _IconSize : 0);
				Rectangle rtOffsetTextareaRect = new Rectangle(_TextareaRect.X, _TextareaRect.Y - _OffsetY, _TextareaRect.Width, _TextareaRect.Height + _OffsetY);
				int AOffsetY = iy - rtOffsetTextareaRect.Y;
				rtOffsetTextareaRect.Y = iy;
				rtOffsetTextareaRect.Height -= AOffsetY;
				return rtOffsetTextareaRect;
			}
		}
		public CLaunchEnv CEnv {
			get {
				if (CForm == null) {
					return null;
				}
				return CForm.CEnv;
			}
		}

		// ******************************************************************************
		// プライベート変数
		private CLaunchMenu _RMenu = null;					// 右クリックメニュー

		/// <summary>
		/// Bounds at the last mouse press; WndProc scales Shift-resizing against them.
		/// </summary>
		private Rectangle _FormRect = Rectangle.Empty;		// ウインドウ位置

		// 作成中の描画
		private ImgDrawing _CurDrawing = null;				// 処理中の描画
		private ImgDrawing _SelDrawing = null;				// 選択中の描画
		/// <summary>
		/// -1 means the whole selected drawing is grabbed; otherwise this is the index of the
		/// handle being dragged.
		/// </summary>
		private int _SelDrawingPointIdx = -1;				// 選択点のポイント
		/// <summary>
		/// Client rectangles of the current and the previous drag step. MouseMove repaints both,
		/// inflated by the pen width, so no trail is left.
		/// </summary>
		private Rectangle _CurDragRect = Rectangle.Empty;	// ドラッグ中
		private Rectangle _PrevDragRect = Rectangle.Empty;	// ドラッグ前回
		/// <summary>
		/// During freehand drawing and drawing moves, _StPoint advances each step, so it holds the
		/// previous cursor point rather than the press point.
		/// </summary>
		private Point _StPoint = Point.Empty;				// ドラッグ始点
		private Point _EdPoint = Point.Empty;				// ドラッグ終点

		// 位置
		private int _OffsetY = 0;							// 画像スクロールオフセット
		/// <summary>
		/// Text area in unscrolled content coordinates, set by CalcMemo.
		/// </summary>
		private Rectangle _TextareaRect = Rectangle.Empty;	// テキスト表示位置

		private bool _EditMode = false;						// 編集モードかどうか
		private MemoDat _MemoDt = null;						// 表示中データ
		private MemoParts _MouseOverItem = null;			// MouseOverコントロール
		private MemoParts _MouseDownItem = null;			// MouseDownコントロール
		/// <summary>
		/// True when the image, not the text box, holds the edit focus. It blocks typing and routes
		/// Ctrl+Z, Ctrl+Y and Delete to the drawings.
		/// </summary>
		private bool _FocusImg = false;						// 画像にフォーカスを持っているかどうか

		// パーツリスト
		private List<MemoParts> _PartsList = new List<MemoParts>();
		/// <summary>
		/// Content height and width from the last layout; scrolling limits and auto-size use them.
		/// </summary>
		private int _MaxHeight = 0;							// 最大高さ
		private int _MaxWidth = 0;							// 最大幅
		/// <summary>
		/// Right edge of the last tab, including its close box. Draw starts the strip's bottom
		/// border line here.
		/// </summary>
		private int _TabWidth = 0;							// タブ部分まで
		private Rectangle _CurTabRect = Rectangle.Empty;	// 現在のタブ位置

		// マージン定数
		public int _Margin = Util.ToDpiInt(5);              // ウインドウ端周辺
		public int _AcTabMargin = Util.ToDpiInt(4);
		public int _InTabMargin = Util.ToDpiInt(4);
		/// <summary>
		/// Height of the tab strip and side length of its square buttons.
		/// </summary>
		public int _IconSize = Util.ToDpiInt(30);

		// ポイントとサイズの情報MemoDat
		private Hashtable _HtStrSz = new Hashtable();		// 文字列のサイズ
		/// <summary>
		/// The design font scaled by MemoZoom, used for layout, painting and the edit box. This
		/// window disposes it when it makes a new one.
		/// </summary>
		private Font _LocalMemoFont = null;					// 内部使用メモフォント
		private int _LocalMemoFontHeight = 0;				// 拡大縮小時の行間

		/// <summary>
		/// One entry per laid-out character from CalcMemo; selection indices are positions in this
		/// list.
		/// </summary>
		private List<MemoChar> _ListMemoChar = new List<MemoChar>();

		// 親ウインドウからの追随処理用ー
		private bool _MouseDownFlag = false;				// ボタンダウン中
		/// <summary>
		/// Time of the last zoom step; TmInval hides the zoom readout one second after it.
		/// </summary>
		private int _TmInvalTickCount = Environment.TickCount;
		/// <summary>
		/// Screen position of the press. A move of more than 2 pixels from it starts a window drag
		/// or a tab drag.
		/// </summary>
		private Point _MouseDownPoint = new Point(-1, -1);	// 左ボタンを押した位置
		private Cursor _CurrentCursor = Cursors.Default;	// マウスカーソル

		//---------------------------
		// マウスの高速移動で描画が追いつかないのを防止
		//---------------------------
		private Point _SkipMouseMovePoint = new Point(-1, -1);  // 前回のMouseMove位置
		/// <summary>
		/// Shared by the 20 ms drawing throttle and the 200 ms gap between tab moves while
		/// dragging.
		/// </summary>
		private int _PrevMouseMoveTickCount = Environment.TickCount;    // 時間間隔、描画処理が高速で実行される対策

		// ******************************************************************************
		// テキスト選択用パラメータ
		private int _TextSelectionStart = -1;               // 選択開始位置
		/// <summary>
		/// Selection bounds as _ListMemoChar indices, stored in either order; users of them swap
		/// the bounds first. A start of -1 means no selection. An end of -1 with a valid start
		/// means up to the end of the text.
		/// </summary>
		private int _TextSelectionEnd = -1;                 // 選択終了位置

		// ******************************************************************************
		// 部品
		private System.ComponentModel.IContainer components;
		private TextBox TbxMemo;
		private Timer TmInval;
		private Label LblZoom;

		// --------------------------------------------------------------------------
		// コンストラクタ
		public CLaunchMemo(CLaunchForm cf) {
			// Builds the window hidden. Init must be called next to attach data, because most
			// handlers use _MemoDt.
			InitializeComponent();

			// ちらつき防止
			DoubleBuffered = true;
			this.Visible = false;

			// ウインドウ初期化
			this.Icon = (Icon)Util.ICON_MEMO.Clone();
			this.Font = Util.DLG_FONT;
			this.Text = Util.WND_TTL_MEMO;
			this.CForm = cf;

			LblZoom.Visible = false;

			// CEnv reads CForm.CEnv, so CForm must already be set here.
			ShowInTaskbar = CEnv.MemoShowTaskbar;
			this.MouseWheel += new MouseEventHandler(CLaunchMemo_MouseWheel);

			// タブ幅設定
			int[] parray = { 0x10 };
			int arraysize = parray.Length;
			// EM_SETTABSTOPS with a one-entry array sets evenly spaced tab stops at that interval
			// in the edit box.
			IntPtr tabArrayAllocated = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)) * parray.Length);
			Marshal.Copy(parray, 0, tabArrayAllocated, parray.Length);
			Util.SendMessage(TbxMemo.Handle, Util.EM_SETTABSTOPS, new IntPtr(arraysize), tabArrayAllocated);
		}

		// ******************************************************************************
		// WndProc
		// ******************************************************************************
		// WndProc
		protected override void WndProc(ref Message m) {
			// Shiftキー押下中はサイズ変更をウインドウの初期位置から比例させる
			if (Util.WM_SIZING == m.Msg && ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) && _FormRect.Width > 0 && _FormRect.Height > 0) {
				// While Shift is held, the dragged size stays proportional to the window size at
				// mouse-down. Example: with _FormRect 300x200, dragging the right edge to width
				// 450 sets the bottom to top + 200*450/300, so the height becomes 300.
				Util.RECT r = (Util.RECT)Marshal.PtrToStructure(m.LParam, typeof(Util.RECT));
				int new_width = r.right - r.left;
				int new_height = r.bottom - r.top;
				switch(m.WParam.ToInt32()) {
				case Util.WMSZ_LEFT:
				case Util.WMSZ_RIGHT:
					r.bottom = r.top + ((_FormRect.Height * new_width) / _FormRect.Width);
					break;
				case Util.WMSZ_TOP:
				case Util.WMSZ_BOTTOM:
					r.right = r.left + ((_FormRect.Width * new_height) / _FormRect.Height);
					break;
				// The left corners and the top or bottom edge take the width from the height. The
				// right corners and the left or right edge take the height from the width.
				case Util.WMSZ_TOPLEFT:
				case Util.WMSZ_BOTTOMLEFT:
					r.left = r.right - ((_FormRect.Width * new_height) / _FormRect.Height);
					break;
				case Util.WMSZ_TOPRIGHT:
					r.top = r.bottom - ((_FormRect.Height * new_width) / _FormRect.Width);
					break;
				case Util.WMSZ_BOTTOMRIGHT:
					r.bottom = r.top + ((_FormRect.Height * new_width) / _FormRect.Width);
					break;
				}
				// The adjusted rectangle is written back into the message before default handling,
				// and that is what applies the new size.
				Marshal.StructureToPtr(r, m.LParam, true);
			}

			base.WndProc(ref m);
		}

		// --------------------------------------------------------------------------
		// FormClosing
		private void CLaunchMemo_FormClosing(object sender, FormClosingEventArgs e) {
			// A user close is cancelled and handed to CForm.MemoDel. DelMemo sets IsClosing before
			// calling Close, so its own close passes through here.
			if (IsClosing == false && e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
				CForm.MemoDel(this, true);
				return;
			}
			return;
		}

		// Activatedイベント
		private void CLaunchMemo_Activated(object sender, EventArgs e) {
			// Activation hides the launcher's menus, makes the note fully opaque and brings it out
			// of side-hiding.
			CForm.CloseAllMenu(false, false, false);
			SetOpacityWnd(_MemoDt.OpacityWnd, 1.0f);
			SetSideHide(false);
		}

		// Deactivateイベント
		private void CLaunchMemo_Deactivate(object sender, EventArgs e) {
			// While the right-click menu is open, the note stays opaque; RMenu_FormClosed starts
			// the same timer when the menu closes.
			if (_RMenu == null) {
				TmSetOpt_Start();
			}
		}

		// 透かすかどうかのタイマー
		private void TmSetOpt_Start() {
			// Each call creates a one-shot timer. Its tick stops it and, 100 ms later, applies the
			// inactive opacity if the note is not the foreground window.
			Timer tm = new Timer();
			tm.Interval = 100;
			tm.Tick += new EventHandler(TmSetOpt_Tick);
			tm.Start();
		}
		private void TmSetOpt_Tick(object sender, EventArgs e) {
			Timer tm = sender as Timer;
			if (tm != null) {
				tm.Stop();
			}
			if (this.IsDisposed == true) {
				return;
			}
			if (_RMenu == null) {
				// 右クリックメニュー上なら透かさない
				if (Util.GetForegroundWindow() != Handle) {
					// 前面ではない
					SetOpacityWnd(_MemoDt.OpacityWnd, _MemoDt.OpacityVal);
				}
			}
		}

		// ******************************************************************************
		// 初期化
		// ******************************************************************************
		// 外部ファイルからの初期化
		public void Init(string filenm) {
			// Loads a saved note by file name. Loading clears SaveFlag, so an untouched note is
			// not rewritten. With no name, the note starts as one blank page.
			_MemoDt = new MemoDat(this);
			if (filenm != null && filenm.Length > 0) {
				_MemoDt.ReadXml(filenm);
				_MemoDt.Filenm = filenm;
				this.Bounds = _MemoDt.Bounds;
				_MemoDt.SaveFlag = false;
			}
			Init();
		}

		// メモ複製用初期化
		public void Init(MemoDat src, bool designOnly = false) {
			// Duplicates another note into this window. The empty Filenm makes the first save
			// create a new file, and SaveFlag makes sure that save happens.
			_MemoDt = src.Clone(this, designOnly);
			_MemoDt.Filenm = "";
			_MemoDt.SaveFlag = true;
			this.Bounds = _MemoDt.Bounds;
			Init();
		}

		// 表示開始時の初期化処理
		private void Init() {
			// The design is applied before layout because RecalcParts measures with the design's
			// fonts.
			InitDesign();
			RecalcParts();
		}
		/// <summary>
		/// Rebuilds fonts, brushes and pens, applies them to the edit box, window mode and opacity,
		/// and repaints. Callers follow it with RecalcParts(true) when the font may have changed.
		/// </summary>
		public void InitDesign() {
			_SideAct = CEnv.MemoSideAct;		// 片側格納モード
			_MemoDt.InitDesignPrm();
			TbxMemo.Font = _MemoDt.MemoFont;
			TbxMemo.ForeColor = _MemoDt.ColorText;
			TbxMemo.BackColor = _MemoDt.ColorBack;
			SetWndMode(_MemoDt.WndMode);
			SetOpacityWnd(_MemoDt.OpacityWnd, _MemoDt.OpacityVal);
			TbxMemo.Visible = _EditMode;
			Invalidate();
		}
		/// <summary>
		/// Rebuilds _PartsList in this order: edit toggle, one tab per page with a close box after
		/// the shown tab while editing, new-tab button, delete button if it fits, image area, then
		/// link areas from CalcMemo. maxwidth widens the layout width; auto-size passes 1000 to
		/// measure text without wrapping below that width.
		/// </summary>
		public void RecalcParts(bool refont = false, int maxwidth = -1) {
			// 再フォント
			if (refont == true || _LocalMemoFont == null) {
				if (_LocalMemoFont != null) {
					_LocalMemoFont.Dispose();
				}
				_LocalMemoFont = _MemoDt.MemoFontPrm.CreateFont(_MemoDt.MemoFontPrm.Size * _MemoDt.MemoZoom);
				// A new zoomed font invalidates the cached character sizes and the line height, so
				// both are reset here.
				_LocalMemoFontHeight = 0;
				_HtStrSz.Clear();
				TbxMemo.Font = _LocalMemoFont;
			}

			// 部品の位置リセット
			_PartsList.Clear();
			Graphics g = Graphics.FromHwnd(Handle);
			Rectangle r = new Rectangle(0, 0, _IconSize, _IconSize); // 編集から先なら調整用

			// ▲編集・保存ボタン
			_PartsList.Add(new MemoParts((int)MemoActType.アイコン編集切替, (_EditMode == true ? "編集終了\r\n（Ctrl+S）" : "編集開始"), r));
			r.X += r.Width;

			// タブ　ページ数文、タブを作る
			for (int ii = 0; ii < _MemoDt.Memos.Count; ii++) {
				// Tab width is the title's measured width plus 5, kept between 50 and 100 before
				// DPI scaling. A title measuring 130 gets 100, and one measuring 20 gets 50.
				r.Width = Util.ToDpiInt(Math.Max(Math.Min(TextRenderer.MeasureText(g, _MemoDt.Memos[ii].Title, _MemoDt.MemoHedFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.VerticalCenter).Width + 5, 100), 50));
				_PartsList.Add(new MemoParts((int)MemoActType.タブ, _MemoDt.Memos[ii].Title, r, ii));
				r.X += r.Width;
				if (ii == _MemoDt.CurPageId) {
					_CurTabRect = r;
					// 編集モード時はタブクローズを追加
					if (_EditMode == true) {
						r.Width = Util.ToDpiInt(20);
						_PartsList.Add(new MemoParts((int)MemoActType.タブクローズ, "このタブ削除", r));
						r.X += r.Width;
					}
					_CurTabRect.Width += r.Width;
				}
			}
			// _TabWidth is where the tabs end; Draw starts the strip's bottom border there.
			_TabWidth = r.Left;

			// 新規タブ
			r.Width = _IconSize;
			_PartsList.Add(new MemoParts((int)MemoActType.新規タブ, "新規タブ", r));

			// ×閉じる
			if (r.Right < (Width - _IconSize)) {
				// The delete button goes at the right edge only if it would not overlap the
				// new-tab button.
				r.X = Width - _IconSize;
				_PartsList.Add(new MemoParts((int)MemoActType.アイコン削除, "このメモを削除", r));
			}

			// 画像部品位置
			if (_MemoDt.Bmp != null) {
				float fZoom = 1.0f;
				// With ImgFit, the image is scaled to the window width minus margins (image on
				// top) or to the height (image on the left). Width 300 with 5-pixel margins and a
				// 580-pixel-wide image gives zoom 0.5. Without ImgFit it follows MemoZoom.
				if (_MemoDt.ImgFit == true) {
					if (_MemoDt.ImgPos == 0) {
						fZoom = ((float)Bounds.Width - (float)_Margin * 2) / (float)_MemoDt.Bmp.Width;
					} else {
						fZoom = ((float)Bounds.Height - (float)_Margin * 2) / (float)_MemoDt.Bmp.Height;
					}
					_MemoDt.ImgZoom = fZoom;
				} else {
					fZoom = _MemoDt.MemoZoom;
				}
				// The image sits below the tab strip whenever the strip is shown, which is while
				// editing or with several pages.
				r = new Rectangle(
					_Margin,
					(_EditMode == true || IsMultiPage == true ? _IconSize : 0) + _Margin,
					(int)(_MemoDt.Bmp.Width * fZoom), (int)(_MemoDt.Bmp.Height * fZoom));
				_PartsList.Add(new MemoParts((int)MemoActType.プレビュー, "画像", r, 0, _MemoDt.Bmp));
			}

			// テキストの位置大きさを計算して確定させる
			CalcMemo(g, Bounds, new Size(Math.Max(maxwidth, Width), Height));

			// 隠す時のためのサイズを再調整
			if (_MaxWidth < _TabWidth) {
				// Width is at least the tab strip plus 50 DPI-scaled pixels and a margin.
				_MaxWidth = _TabWidth + Util.ToDpiInt(50) + _Margin;
			}
			// Height is at least one icon row, or two rows with several pages.
			_MaxHeight = Math.Max(_MaxHeight, IsMultiPage == true ? _IconSize * 2 : _IconSize);

			g.Dispose();

			// 編集用コントロールを配置移動
			if (_EditMode == true) {
				// ボタン下にコントロール配置
				if (MemoDt.ImgPos == 0) {
					// While editing, the text box fills what is left: below the tab strip and
					// image when ImgPos is 0, to the right of the image when it is 1.
					int y = _IconSize + GetImgHeight();
					TbxMemo.Bounds = new Rectangle(
						_Margin, y + _Margin,
						Width - (_Margin * 2), Height - (y + _Margin * 2));
				} else {
					int x = GetImgWidth();
					int y = _IconSize;
					TbxMemo.Bounds = new Rectangle(
						x + _Margin, y + _Margin,
						Width - (x + _Margin * 2), Height - (y + _Margin * 2));
				}
			}
		}

		// ******************************************************************************
		//
		// ******************************************************************************
		// 保存処理
		public void ChkSave() {
			// Writes only when SaveFlag is set. Ending edit mode first copies the edit box into
			// the page, and that already saves once. The bounds are then refreshed unless WinPos
			// is 6, and the file is written again.
			if (_MemoDt.SaveFlag == true) {
				if (_EditMode == true) {
					// 保存前に編集終了&保存処理へ変更
					ChgEditMode(false);
				}
				if (IsDisposed == false && WinPos != 6) {
					_MemoDt.Bounds = (_FormBounds != Rectangle.Empty ? _FormBounds : Bounds);
				}
				_MemoDt.WriteXml();
				_MemoDt.SaveFlag = false;
			}
		}

		// ******************************************************************************
		// マウスホイールで拡大縮小
		// ******************************************************************************
		// ツールチップの状態
		public override void ChgTtpMsg(object obj) {
			// Shows the part's Name as a tooltip when the hovered part changes. Tabs and the image
			// get no tooltip.
			HideTtpMsg();

			MemoParts mp = obj as MemoParts;
			if (mp != null && mp != _PrevMouseOverItem) {
				if (mp.Type == (int)MemoActType.タブ || mp.Type == (int)MemoActType.プレビュー) {
					HideTtpMsg();
					return;
				}
				TtpMsg.SetToolTip(this, mp.Name);
			}
			_PrevMouseOverItem = mp;
		}

		// マウスホイール
		private void CLaunchMemo_MouseWheel(object sender, MouseEventArgs e) {

			//---------------------------
			// ホイールイベント部品取得
			//---------------------------
			MemoParts mp = GetParts(e.X, e.Y); 

			//---------------------------
			// Ctrl
			//---------------------------
			if (IsCtrlkey) {
				// Ctrl+wheel zooms. Otherwise the view scrolls, except in edit mode.
				ZoomInOut(e.Delta > 0 ? true : false);
				return;
			}

			//---------------------------
			// 編集・通常時スクロール
			//---------------------------
			if (_EditMode) {
				//---------------------------
				// 編集時はスクロールしない
				//---------------------------
				return;
			} else {
				//---------------------------
				// 通常時のスクロール
				//---------------------------
				ScrollUpDown(e.Delta > 0 ? true : false);
			}
			return;
		}

		// ******************************************************************************
		// スクロール処理
		// ******************************************************************************
		// スクロール処理
		public void ScrollUpDown(bool scrollup) {
			// Scrolls by one line height and clamps the offset to 0..(_MaxHeight - Height). With
			// content 500 high in a 200-high window, the offset stops at 300. Content shorter than
			// the window cannot scroll.
			if (scrollup) {
				_OffsetY -= LocalMemoFontHeight;
				if (_OffsetY < 0) {
					_OffsetY = 0;
				}
			} else {
				_OffsetY += LocalMemoFontHeight;
				// 下端の幅まではスクロールしない
				if (_OffsetY + Height > _MaxHeight) {
					_OffsetY = _MaxHeight - Height;
				}
				if (_OffsetY < 0) {
					_OffsetY = 0;
				}
			}
			Invalidate();
		}

		// ******************************************************************************
		// ズームイン・アウト
		// ******************************************************************************
		// ズームイン・ズームアウト
		public void ZoomInOut(bool zoomin) {
			// Zoom steps by 0.1 between 0.1 and 10 and resizes the window from OrgSize. Zooming in
			// from 1.0 with OrgSize 300x200 gives zoom 1.1 and a 330x220 window. Rounding to one
			// decimal keeps repeated float steps on exact tenths.
			if (zoomin) {
				if (_MemoDt.MemoZoom < 10) {
					_MemoDt.MemoZoom = Math.Min(_MemoDt.MemoZoom + 0.1f, 10);
					Size = new Size((int)(_MemoDt.OrgSize.Width * _MemoDt.MemoZoom), (int)(_MemoDt.OrgSize.Height * _MemoDt.MemoZoom));
				}
			} else {
				if (_MemoDt.MemoZoom > 0.1f) {
					_MemoDt.MemoZoom = Math.Max(_MemoDt.MemoZoom - 0.1f, 0.1f);
					Size = new Size((int)(_MemoDt.OrgSize.Width * _MemoDt.MemoZoom), (int)(_MemoDt.OrgSize.Height * _MemoDt.MemoZoom));
				}
			}
			_MemoDt.MemoZoom = (float)Math.Round(_MemoDt.MemoZoom, 1, MidpointRounding.AwayFromZero);//小数第一位まで丸める
			_MemoDt.SaveFlag = true;
			// With auto-size, text is laid out up to 1000 wide, then the window takes the content
			// width and height. The height is at least 30; content of 700 or more gives at least
			// 700, keeping the current height if it is taller. Content 350 high gives 350; content
			// 900 high in a 500-high window gives 700.
			if (_EditMode == false && CEnv.MemoAutoSize == true) {
				RecalcParts(true, 1000);
				Size = new Size(_MaxWidth, (_MaxHeight < 700 ? Math.Max(30, _MaxHeight) : Math.Max(700, Height)));
			} else {
				RecalcParts(true);
			}
			// Paint shows the zoom readout while TmInval runs, and each zoom step restarts its
			// one-second window.
			_TmInvalTickCount = Environment.TickCount;
			if (TmInval.Enabled == false) {
				TmInval.Start();
			}
			Invalidate();
		}
		// ズームinout表示タイマー
		private void TmInval_Tick(object sender, EventArgs e) {
			// The timer keeps ticking until a full second passes with no zoom step, then hides the
			// readout and repaints.
			if (Environment.TickCount - _TmInvalTickCount > 1000) {
				LblZoom.Visible = false;
				TmInval.Stop();
				Invalidate();
			}
		}

		// ******************************************************************************
		// マウスイベント
		// ******************************************************************************
		// Enterイベント
		private void CLaunchMemo_MouseEnter(object sender, EventArgs e) {
			// マウスイン＞ウインドウ固定化
			SetSideHide(false);
		}
		// MouseDownイベント
		private void CLaunchMemo_MouseDown(object sender, MouseEventArgs e) {
			// 透かしを戻す
			_FormRect = Bounds;		// サイズ変更は、初期値を保持しておく
			// _FormRect is captured at every press, before anything else, so a Shift-resize that
			// starts on this press has its reference.
			if (Opacity != 1.0f) {
				SetOpacityWnd(_MemoDt.OpacityWnd, 1.0f);
			}
			_MouseDownFlag = true;
			_MouseDownPoint = Cursor.Position;

			// ウインドウのサイズ変更
			if (e.Button == MouseButtons.Left) {
				// A press on a resize border is handed to Windows as a non-client press, which
				// starts the system resize; no part handling follows.
				int ht = GetHtPos(e.X, e.Y);
				if (ht != (int)Util.HitTest.HTNOWHERE) {
					// 位置から、サイズ変更情報取得出来たら、メモのサイズ変更
					Util.ReleaseCapture();
					Util.SendMessage(Handle, Util.WM_NCLBUTTONDOWN, (IntPtr)ht, (IntPtr)0);
					_MemoDt.SaveFlag = true;
					_MouseDownFlag = false;
					return;
				}
			}

			// マウス下パーツ設定
			MemoParts mp = GetParts(e.X, e.Y);
			SelectDownItem(mp);

			// 描画コピー場所
			bool oldfocus = _FocusImg;
			// Image focus follows whether this press is on the image in edit mode; Draw frames
			// whichever control has focus.
			_FocusImg = IsPainting;
			if (oldfocus != _FocusImg) {
				Invalidate();
			}

			// 描画始まり
			if (e.Button == MouseButtons.Left) {
				//---------------------------
				// プレビュー時の描画
				//---------------------------
				if (IsPainting == true) {
					_StPoint = e.Location;
					// With no tool, or with Ctrl held, a press selects instead of drawing. It
					// first tests the handles of the already-selected drawing so a handle can be
					// dragged. Otherwise it selects the topmost drawing under the point, or none.
					if(_DrawMode == (int)DrawItem.DrawMode.無し || IsCtrlkey == true) {
						// 無し
						Point ptImg = ClientToImg(e.Location, _MouseDownItem.Rect);
						if (_SelDrawing != null) {
							_SelDrawingPointIdx = _SelDrawing.HitPoint(ptImg.X, ptImg.Y);
							if (_SelDrawingPointIdx != -1) {
								// セレクトポイントあり、移動できる状態
								Invalidate(Rectangle.Inflate(ImgToClient(_SelDrawing.GetDrawRect(), _MouseDownItem.Rect), 10, 10));
								return;
							}
						}
						SelectDrawing(GetImgDrawing(ptImg.X, ptImg.Y));
					} else {
						//---------------------------
						// 描画中
						//---------------------------
						if (_SelDrawing != null) {
							SelectDrawing(null);
						}
						// With a tool, a new drawing starts at the press point, and any selection
						// is dropped first.
						StartDrawing(_MouseDownItem);
					}
				//---------------------------
				// 文字選択の描画
				//---------------------------
				} else if (IsTextSelecting == true) {
					Rectangle rt = _OffsetTextareaRect;
					// Text selection starts only inside the scrolled text area with no modifier
					// key. _StPoint Empty marks that no selection drag is running.
					if (rt.Contains(new Point(e.Location.X, e.Location.Y)) == true && IsModkey == false) {
						_StPoint = e.Location;
					} else {
						_StPoint = Point.Empty;
					}
				}
			}

			//---------------------------
			// タブのクリック時はそのまま挙動
			//---------------------------
			if (_MouseDownItem != null) {
				// A tab press switches page at once; while editing, this copies the edit box into
				// the old page.
				if (_MouseDownItem.Type == (int)MemoActType.タブ) {
					// タブのクリック時はページ切替
					SelectPage(_MouseDownItem.PageId, false);
				}
			}
		}

		// MouseDownイベント
		private void TbxMemo_MouseDown(object sender, MouseEventArgs e) {
			if (_EditMode == true) {
				if (_FocusImg == true) {
					Invalidate();
				}
				_FocusImg = false;
			}
		}

		// MouseUpイベント
		private void CLaunchMemo_MouseUp(object sender, MouseEventArgs e) {
			_MouseDownFlag = false;

			//---------------------------
			// 付箋のドラッグ操作
			//---------------------------
			if (CForm.IsMemoDraging) {
				// Ends a page drag. On a release outside this note, the shown page is copied to
				// the note window under the cursor, recognised by class name and title. If no note
				// is there, the page goes to a new note at the cursor with this note's design. The
				// page is then removed here without asking; removing the last page closes this
				// note.
				CForm.MemoDragEnd();
				Capture = false;
				if (ClientRectangle.Contains(e.Location) == false) {
					// 付箋外がドラッグ＆ドロップ終了時の処理
					IntPtr p = Util.WindowFromPoint(Cursor.Position);
					string cn = Util.GetWindowClassName(p);
					string tn = Util.GetWindowTitle(p);
					if (cn == Util.CL2_CLASSNM && tn == Util.WND_TTL_MEMO) {
						// 別の付箋にタブを移動
						CLaunchMemo cmTarget = CForm.MemoGet(p);
						if (cmTarget == null) {
							return;
						}
						// タブをこのメモ情報にコピー
						cmTarget.MemoDt.Memos.Add(CurMemoText.Clone());
						cmTarget.RecalcParts();
						cmTarget.Invalidate();
						Util.SetFormActive(cmTarget);
						cmTarget.SelectPage(cmTarget.CurPageCount - 1);
					} else {
						// 新規付箋にタブを移動
						CLaunchMemo cmNew = new CLaunchMemo(CForm);
						// Init with designOnly true gives the new note the design and one blank
						// page, which is then replaced by the dragged page.
						cmNew.Init(MemoDt, true);
						cmNew.MemoDt.Memos.Clear();
						cmNew.MemoDt.CurPageId = 0;
						cmNew.MemoDt.Memos.Add(CurMemoText.Clone());
						cmNew.RecalcParts();
						cmNew.Location = Cursor.Position;
						cmNew.Show();
						Util.InnerBounds(cmNew, Screen.FromPoint(cmNew.Location).Bounds);
						// 表示
						CForm.MemoAdd(cmNew);
					}
					DelPage(false);
					return;
				}
				return;
			}

			//---------------------------
			// 通常処理終了
			//---------------------------
			MemoParts mp = GetParts(e.X, e.Y);
			if (e.Button == MouseButtons.Left) {
				// An action fires only when the button is released on the same part it was pressed
				// on.
				if (mp != null && mp == _MouseDownItem) {
					switch (mp.Type) {
					case (int)MemoActType.しおり:
					case (int)MemoActType.起動:
					case (int)MemoActType.位置:
					case (int)MemoActType.外観:
					case (int)MemoActType.フォント指定:
					case (int)MemoActType.クリア:
					case (int)MemoActType.削除:
					case (int)MemoActType.タブ:
					case (int)MemoActType.テキスト下:
					case (int)MemoActType.プレビュー:
						// それぞれのメニュー表示では処理なし
						break;
					case (int)MemoActType.アイコン編集切替:
						ChgEditMode();
						break;
					case (int)MemoActType.アイコン削除:
						CForm.MemoDel(this, true);
						break;
					case (int)MemoActType.タブクローズ:
						DelPage();
						break;
					case (int)MemoActType.開く:
						OpenRMenu(PointToScreen(new Point(mp.Rect.Left, mp.Rect.Bottom)));
						break;
					case (int)MemoActType.アイコン最小化:
						Minimize();
						break;
					case (int)MemoActType.リンク:
						Util.ProcessStart(mp.Name);
						break;
					case (int)MemoActType.新規タブ:
						CreatePage();
						break;
					}
				}
				if (IsPainting == true) {
					_EdPoint = e.Location;
					if (_SelDrawing != null) {
						// After a masking drawing is moved, its buffer is rebuilt from the
						// composite of the image and all drawings, because masking works on the
						// pixels beneath it.
						if (_SelDrawing.DrawMode == (int)DrawItem.DrawMode.マスキング線 || _SelDrawing.DrawMode == (int)DrawItem.DrawMode.マスキング) {
							Cursor.Current = Cursors.WaitCursor;
							if (_SelDrawing.BmpBuf != null) {
								_SelDrawing.BmpBuf.Dispose();
								_SelDrawing.BmpBuf = null;
							}
							using (Bitmap bmp = MemoDt.GetDrawingBmp(null, null, -1)) {
								if (bmp != null) {
									// 作業用バッファに下の情報格納
									_SelDrawing.DrawingBmp(null, bmp, true, false);
								}
							}
							Invalidate(ImgToClient(_SelDrawing.DrawRect, _MouseDownItem.Rect));
							Cursor.Current = Cursors.Default;
						}
					} else {
						// With no selected drawing, the drawing in progress is finished;
						// EndDrawing keeps it only if it has size.
						EndDrawing(_MouseDownItem);
					}
				}
				// A click without a drag in the text clears the selection. After a drag, only the
				// drag state is reset, so the selection stays.
				if (IsTextSelecting == true && _StPoint == e.Location) {
					// 選択状態を戻す
					_StPoint = Point.Empty;
					_EdPoint = Point.Empty;
					_CurDragRect = Rectangle.Empty;
					_TextSelectionStart = -1;
					_TextSelectionEnd = -1;
					Invalidate();
				} else if (IsTextSelecting == true) {
					_StPoint = Point.Empty;
					_EdPoint = Point.Empty;
					_CurDragRect = Rectangle.Empty;
					Invalidate();
				}
			} else if (e.Button == MouseButtons.Right) {
				OpenRMenu(Cursor.Position, mp);
			}

			// マウスイベント終了
			SelectOverItem(null);
			SelectDownItem(null);
		}

		// MouseMoveイベント
		private void CLaunchMemo_MouseMove(object sender, MouseEventArgs e) {
			//---------------------------
			// カーソルが動いているのか判定
			//---------------------------
			if (_SkipMouseMovePoint == Cursor.Position) {
				// Events with an unchanged cursor position are ignored.
				return;
			}
			_SkipMouseMovePoint = Cursor.Position;

			//---------------------------
			// ドラッグ中の移動処理
			//---------------------------
			if (_MouseDownFlag == true && e.Button == MouseButtons.Left) {
				if (IsPainting == true) {
					//---------------------------
					// 描画処理
					//---------------------------
					if (_SelDrawing != null) {
						// Dragging a selected drawing either moves one handle to the cursor or
						// shifts the whole drawing by the step since the last event. _StPoint then
						// advances, so each event moves it only by the new delta.
						_EdPoint = e.Location;
						_PrevDragRect = ImgToClient(_SelDrawing.GetDrawRect(), _MouseDownItem.Rect);
						if (_SelDrawingPointIdx!=-1) {
							_SelDrawing.RePoint(_SelDrawingPointIdx, ClientToImg(_EdPoint, _MouseDownItem.Rect));
						} else {
							// ポイントを移動する
							Point ptImgSt = ClientToImg(_StPoint, _MouseDownItem.Rect);
							Point ptImgEd = ClientToImg(_EdPoint, _MouseDownItem.Rect);
							_SelDrawing.Move(ptImgEd.X - ptImgSt.X, ptImgEd.Y - ptImgSt.Y);
						}
						_CurDragRect = ImgToClient(_SelDrawing.GetDrawRect(), _MouseDownItem.Rect);
						_StPoint = e.Location;
					} else {
						// Updates of a new drawing are throttled to one per 20 ms.
						if (ColPicItem._DrawMode != (int)DrawItem.DrawMode.無し) {
							// マウスの高速移動で描画が追いつかないのを防止
							if (Environment.TickCount - _PrevMouseMoveTickCount < 20) {
								return;
							}
							_PrevMouseMoveTickCount = Environment.TickCount;

							// 通常描画
							_EdPoint = e.Location;
							_PrevDragRect = _CurDragRect;
							_CurDragRect = GetPt2Rect(_StPoint, _EdPoint);
							UpdtDrawing(_MouseDownItem);
						}
					}
					// Repaint margin around the old and new drag areas. Pen size 3 with the
					// straight-line tool gives 13; another line tool multiplies the size by 4,
					// giving 22.
					int ptsz = (_DrawTool == (int)DrawItem.DrawTool.ペン ? _PenSize : _MarkerSize) * (_LineTool == (int)DrawItem.LineTool.直線 ? 1 : 4) + 10;
					if (_PrevDragRect != Rectangle.Empty) {
						Invalidate(Rectangle.Inflate(_PrevDragRect, ptsz, ptsz));
					}
					if (_CurDragRect != Rectangle.Empty) {
						Invalidate(Rectangle.Inflate(_CurDragRect, ptsz, ptsz));
					}
					return;
				} else if (IsTextSelecting == true && _StPoint != Point.Empty) {
					//---------------------------
					// テキスト選択の描画
					//---------------------------
					_EdPoint = e.Location;
					if (_CurDragRect != Rectangle.Empty) {
						_PrevDragRect = _CurDragRect;
					}

					// 始点と現在位置の範囲をテキスト領域内に収める
					Rectangle rt = _OffsetTextareaRect;
					// The drag rectangle is clipped to the visible text area, then mapped to
					// character indices.
					int minX = Math.Min(_StPoint.X, _EdPoint.X);
					int minY = Math.Min(_StPoint.Y, _EdPoint.Y);
					int maxX = Math.Max(_StPoint.X, _EdPoint.X);
					int maxY = Math.Max(_StPoint.Y, _EdPoint.Y);
					_CurDragRect = Rectangle.Intersect(new Rectangle(minX, minY, maxX - minX, maxY - minY), rt);
					FindTextSelectionPos(_StPoint, _EdPoint);

					// 再描画更新
					Rectangle rtDraw = Rectangle.Union(_CurDragRect, _PrevDragRect);
					// Repaints full-width rows from one line above the changed area to one line
					// below it.
					InvalidateRect(new Rectangle(0, rtDraw.Y - LocalMemoFontHeight, Width, rtDraw.Height + (2 * LocalMemoFontHeight)));
					// Once some text is selected, the drag does not fall through to moving the
					// window.
					if (_TextSelectionStart != -1) {
						return;
					}
				}

				//---------------------------
				// ウインドウ移動
				//---------------------------
				if (_MouseDownItem == null || (_MouseDownItem.Type == (int)MemoActType.タブ || (_MouseDownItem.Type == (int)MemoActType.プレビュー && _EditMode == false))) {
					// Dragging empty space, a tab, or the image outside edit mode takes effect
					// once the cursor has moved more than 2 pixels. A tab starts a page drag with
					// mouse capture, so a release outside the note is still seen. Anything else
					// starts a system window move.
					if (Math.Abs(_MouseDownPoint.X - Cursor.Position.X) > 2 || Math.Abs(_MouseDownPoint.Y - Cursor.Position.Y) > 2) {
						// ドラッグ移動
						if (_MouseDownItem != null && _MouseDownItem.Type == (int)MemoActType.タブ) {
							// 付箋を引っ張る
							CForm.MemoDragStart(this, _MouseDownItem);
							Util.SetFormActive(this);
							// キャプチャでドラッグウインドウ外でも処理
							Capture = true;
						} else {
							// ウインドウのドラッグ＆ドロップ
							Util.ReleaseCapture();
							Util.SendMessage(Handle, Util.WM_NCLBUTTONDOWN, (IntPtr)Util.HTCAPTION, (IntPtr)0);
							_MemoDt.SaveFlag = true;
							_MouseDownFlag = false;
							return;
						}
					}
				}
			}
			//---------------------------
			// カーソル変更
			//---------------------------
			int ht = GetHtPos(e.X, e.Y);
			// Resize cursors follow the border hit-test; parts are looked up only when the point
			// is away from the border.
			switch (ht) {
			case (int)Util.HitTest.HTTOP:
			case (int)Util.HitTest.HTBOTTOM:
				_CurrentCursor = Cursors.SizeNS;
				break;
			case (int)Util.HitTest.HTLEFT:
			case (int)Util.HitTest.HTRIGHT:
				_CurrentCursor = Cursors.SizeWE;
				break;
			case (int)Util.HitTest.HTTOPLEFT:
			case (int)Util.HitTest.HTBOTTOMRIGHT:
				_CurrentCursor = Cursors.SizeNWSE;
				break;
			case (int)Util.HitTest.HTTOPRIGHT:
			case (int)Util.HitTest.HTBOTTOMLEFT:
				_CurrentCursor = Cursors.SizeNESW;
				break;
			default:
				_CurrentCursor = Cursors.Default;
				break;
			}

			// マウス下パーツ設定
			MemoParts mp = null;
			Point pt = new Point(e.X, e.Y);
			if (ht == (int)Util.HitTest.HTNOWHERE) {
				mp = GetParts(pt);
			}
			if (mp != null) {
				if (mp.Type == (int)MemoActType.リンク) {
					_CurrentCursor = Cursors.Hand;
				} else if (mp.Type == (int)MemoActType.プレビュー) {
					_CurrentCursor = Cursors.Cross;
					// 描画ツールによるカーソルの変更
					if (EditMode) {
						switch (_DrawMode) {
						case (int)DrawItem.DrawMode.ペン線:
						case (int)DrawItem.DrawMode.ペン丸:
							if (_DrawTool == (int)DrawItem.DrawTool.ペン) {
								_CurrentCursor = Util.CURSOR_PEN;
							} else {
								_CurrentCursor = Util.CURSOR_MARKER;
							}
							break;
						case (int)DrawItem.DrawMode.枠線:
						case (int)DrawItem.DrawMode.枠:
							_CurrentCursor = Util.CURSOR_RECT;
							break;
						case (int)DrawItem.DrawMode.楕円線:
						case (int)DrawItem.DrawMode.楕円:
							_CurrentCursor = Util.CURSOR_ELLIPSE;
							break;
						case (int)DrawItem.DrawMode.マスキング線:
						case (int)DrawItem.DrawMode.マスキング:
							_CurrentCursor = Util.CURSOR_MASK;
							break;
						}
					}
					if (IsCtrlkey == true) {
						_CurrentCursor = Cursors.Default;
					}
				}
			} else {
				// テキスト
				if (_OffsetTextareaRect.Contains(pt) == true && GetMemoChar(pt) != null && IsModkey == false) {
					// Over laid-out text the I-beam shows, unless a modifier key is held.
					_CurrentCursor = Cursors.IBeam;
				}
			}

			//---------------------------
			// ドラッグ＆ドロップ
			//---------------------------
			if (CForm.IsMemoDraging) {
				// 付箋ページのドラッグ中
				if (mp != null && mp.Type == (int)MemoActType.タブ) {
					// While a page is dragged over another tab, the page moves into that tab's
					// slot and stays shown, at most once per 200 ms. With pages A, B, C and A
					// shown, hovering index 2 removes A and inserts it at 2, giving B, C, A with
					// index 2 shown.
					int diff = Environment.TickCount - _PrevMouseMoveTickCount;		// マウスポインタ移動時のイベント間隔
					if (_MemoDt.CurPageId != mp.PageId && diff >  200) {
						_PrevMouseMoveTickCount = Environment.TickCount;
						MemoText mtFrom = _MemoDt.Memos[_MemoDt.CurPageId];
						MemoText mt = _MemoDt.Memos[mp.PageId];
						_MemoDt.Memos.Remove(mtFrom);
						_MemoDt.Memos.Insert(mp.PageId, mtFrom);
						_MemoDt.CurPageId = mp.PageId;
						_MemoDt.SaveFlag = true;
						RecalcParts();
						Invalidate();
					}
					_CurrentCursor = Cursors.Hand;
				} else if (ClientRectangle.Contains(e.Location)) {
					_CurrentCursor = Cursors.No;
				} else {
					// タブを別の付箋のタブに移動
					IntPtr p = Util.WindowFromPoint(Cursor.Position);
					string cn = Util.GetWindowClassName(p);
					string tn = Util.GetWindowTitle(p);
					if (cn == Util.CL2_CLASSNM && tn == Util.WND_TTL_MEMO) {
						CLaunchMemo cm = CForm.MemoGet(p);
						if (cm == null) {
							return;
						}
						// Another note under the cursor is brought out of side-hiding so it can
						// receive the page.
						cm.SetSideHide(false);
						_CurrentCursor = Cursors.Hand;
					} else {
						_CurrentCursor = Cursors.Default;
					}
				}
			}
			Cursor = _CurrentCursor;
			SelectOverItem(mp);
		}

		// ******************************************************************************
		// ドローイング操作
		// ******************************************************************************
		// 描画の始点と終点のモードに合わせた
		private void StartDrawing(MemoParts imgmp) {
			// Tool, width, colour and line style come from the shared static settings; pen and
			// marker each keep their own size, colour and line style. Freehand modes record the
			// press point as the first point.
			if (_CurDrawing == null) {
				_CurDrawing = new ImgDrawing(_DrawMode,
					_DrawTool, _LineTool,
					_DrawTool == (int)DrawItem.DrawTool.ペン ? _PenSize : _MarkerSize,
					_DrawTool == (int)DrawItem.DrawTool.ペン ? _PenColor : _MarkerColor,
					_DrawTool == (int)DrawItem.DrawTool.ペン ? ColPicItem._PenLine : ColPicItem._MarkerLine);
			} else {
				_CurDrawing.Init(_DrawMode,
					_DrawTool, _LineTool,
					_DrawTool == (int)DrawItem.DrawTool.ペン ? _PenSize : _MarkerSize,
					_DrawTool == (int)DrawItem.DrawTool.ペン ? _PenColor : _MarkerColor,
					_DrawTool == (int)DrawItem.DrawTool.ペン ? ColPicItem._PenLine : ColPicItem._MarkerLine);
			}
			switch(_DrawMode) {
			case (int)DrawItem.DrawMode.ペン線:
			case (int)DrawItem.DrawMode.ペン丸:
				if (_CurDrawing.DrawPts == null) {
					_CurDrawing.DrawPts = new List<Point>();
				}
				_CurDrawing.DrawPts.Add(ClientToImg(_StPoint,imgmp.Rect));
				break;
			}
		}
		// 描画情報へ座標情報更新
		private bool UpdtDrawing(MemoParts imgmp, bool bend = false) {
			// Returns false when nothing was drawn. ペン線 appends each cursor point and advances the
			// start, which builds a freehand path. ペン丸 keeps only the start point and the current
			// point.
			if (_CurDrawing == null) {
				return false;
			}
			switch (_DrawMode) {
			case (int)DrawItem.DrawMode.ペン線:
				if (_CurDrawing.DrawPts == null) {
					_CurDrawing.DrawPts = new List<Point>();
				}
				_CurDrawing.DrawPts.Add(ClientToImg(_EdPoint, imgmp.Rect));
				_StPoint = _EdPoint;
				break;
			case (int)DrawItem.DrawMode.ペン丸:
				if (_CurDrawing.DrawPts == null) {
					_CurDrawing.DrawPts = new List<Point>();
				}
				_CurDrawing.DrawPts.Clear();
				_CurDrawing.DrawPts.Add(ClientToImg(_StPoint, imgmp.Rect));
				_CurDrawing.DrawPts.Add(ClientToImg(_EdPoint, imgmp.Rect));
				break;
			case (int)DrawItem.DrawMode.枠線:
			case (int)DrawItem.DrawMode.枠:
			case (int)DrawItem.DrawMode.楕円線:
			case (int)DrawItem.DrawMode.楕円:
				// A click without a drag makes no shape, so EndDrawing discards it.
				if (_StPoint == _EdPoint) {
					// クリック処理のみ
					return false;
				}
				_CurDrawing.DrawRect = ClientToImg(_CurDragRect, imgmp.Rect);
				break;
			case (int)DrawItem.DrawMode.マスキング:
			case (int)DrawItem.DrawMode.マスキング線:
				if (_StPoint == _EdPoint) {
					// クリック処理のみ
					return false;
				}
				_CurDrawing.DrawRect = ClientToImg(_CurDragRect, imgmp.Rect);
				// Only on release (bend) is the masking buffer filled from the composite of the
				// image and the drawings, under a wait cursor.
				if (bend == true) {
					// 作業用バッファに下の情報格納
					Cursor.Current = Cursors.WaitCursor;
					using (Bitmap bmp = MemoDt.GetDrawingBmp(null, null, -1)) {
						if (bmp != null) {
							_CurDrawing.DrawingBmp(null, bmp, true, false);
						}
					}
					Cursor.Current = Cursors.Default;
				}
				break;
			}
			return true;
		}
		// 描画終了
		private void EndDrawing(MemoParts imgmp) {
			// Adds the drawing to the page's list only when it has content. Either way _CurDrawing
			// is cleared, so the next press starts fresh.
			if (_CurDrawing == null) {
				return;
			}
			if (UpdtDrawing(imgmp, true) == true) {
				// 描画リストへの追加
				if (MemoDt.Drawings == null) {
					MemoDt.Drawings = new List<ImgDrawing>();
				}
				MemoDt.Drawings.Add(_CurDrawing);
			}
			// 処理中の描画を解除
			_CurDrawing = null;
		}
		/// <summary>
		/// Moves every drawing to Redoings, newest first, so repeated RedoDrawing brings them back
		/// oldest first.
		/// </summary>
		public void ClearDrawing() {
			if (MemoDt == null) {
				return;
			}
			if (MemoDt.Drawings == null || MemoDt.Drawings.Count == 0) {
				return;
			}
			for (int ii = MemoDt.Drawings.Count - 1; ii >= 0; ii--) {
				ImgDrawing id = MemoDt.Drawings[ii];

				// 描画リストから削除
				MemoDt.Drawings.Remove(id);

				// 戻すリストに入れておく
				if (MemoDt.Redoings == null) {
					MemoDt.Redoings = new List<ImgDrawing>();
				}
				MemoDt.Redoings.Add(id);
			}
			Invalidate();
		}

		// 描画切替
		public bool SelectDrawing(ImgDrawing id ) {
			// Resets the handle index, so a new selection starts out moving the whole drawing.
			_SelDrawing = id;
			_SelDrawingPointIdx = -1;
			Invalidate();
			return true;
		}

		// 描画削除
		private bool DeleteDrawing(ImgDrawing id, int ptidx) {
			// With a handle index, the point is removed first, and the drawing is removed only if
			// DelPoint returns true. Without one, the whole drawing goes. Removed drawings go to
			// Redoings so redo can restore them.
			if (id == null) {
				return false;
			}
			if (MemoDt.Drawings == null || MemoDt.Drawings.Count == 0) {
				return false;
			}
			bool ret = true;
			if (ptidx != -1) {
				ret = id.DelPoint(ptidx);
			}
			if (ret == true) {
				// 描画リストから削除
				MemoDt.Drawings.Remove(id);

				// 戻すリストに入れておく
				if (MemoDt.Redoings == null) {
					MemoDt.Redoings = new List<ImgDrawing>();
				}
				MemoDt.Redoings.Add(id);
			}
			Invalidate();
			return ret;
		}

		// 描画取消
		public void UndoDrawing() {
			// Moves the newest drawing to the redo stack.
			if (MemoDt == null) {
				return;
			}
			if (MemoDt.Drawings == null || MemoDt.Drawings.Count == 0) {
				return;
			}
			// 描画リスト
			ImgDrawing id = MemoDt.Drawings[MemoDt.Drawings.Count-1];

			// 描画リストから削除
			MemoDt.Drawings.Remove(id);

			// 戻すリストに入れておく
			if (MemoDt.Redoings == null) {
				MemoDt.Redoings = new List<ImgDrawing>();
			}
			MemoDt.Redoings.Add(id);

			Invalidate();
		}

		// 取り消した描画やり直し
		public void RedoDrawing() {
			// Moves the most recently undone drawing back on top.
			if (MemoDt == null) {
				return;
			}
			if (MemoDt.Redoings == null || MemoDt.Redoings.Count == 0) {
				return;
			}
			// 描画リスト
			ImgDrawing id = MemoDt.Redoings[MemoDt.Redoings.Count - 1];

			// 戻すリストから削除
			MemoDt.Redoings.Remove(id);

			// 描画リストに戻しておく
			MemoDt.Drawings.Add(id);

			Invalidate();
		}

		// 取消・やり直し操作可能かを判定
		public bool IsUndo() {
			// Menu checks: undo and redo are offered only in edit mode and only when the matching
			// list has entries.
			if (_EditMode == false) {
				return false;
			}
			if (MemoDt == null) {
				return false;
			}
			if (MemoDt.Drawings == null || MemoDt.Drawings.Count == 0) {
				return false;
			}
			return true;
		}
		public bool IsRedo() {
			if (_EditMode == false) {
				return false;
			}
			if (MemoDt == null) {
				return false;
			}
			if (MemoDt.Redoings == null || MemoDt.Redoings.Count == 0) {
				return false;
			}
			return true;
		}
		public void ChgToolType(int tooltype) {

		}

		// ------------------------------------------------------------------------------
		// 指定位置の描画情報を取得
		public ImgDrawing GetImgDrawing(int x, int y) {
			// x and y are image coordinates, as produced by ClientToImg.
			if (MemoDt.Drawings == null || MemoDt.Drawings.Count == 0) {
				return null;
			}
			// 描画リスト最後（最前面）から調べる
			for (int ii = MemoDt.Drawings.Count - 1; ii >= 0; ii--) {
				ImgDrawing id = MemoDt.Drawings[ii];
				if (id.HitLine(x,y)) {
					return id;
				}
			}
			return null;
		}

		// ------------------------------------------------------------------------------
		// クライアント位置と画像の位置変換
		// ------------------------------------------------------------------------------
		private Rectangle ClientToImg(Rectangle crect, Rectangle irect) {
			// Maps client coordinates to unzoomed image pixels. It subtracts the image area's
			// origin, adds the scroll offset, and divides by the zoom (ImgZoom when fitted,
			// otherwise MemoZoom). With zoom 2 and area X 5, client X 25 gives image X 10.
			float zoom = (MemoDt.ImgFit == false ? MemoDt.MemoZoom : MemoDt.ImgZoom);
			if (zoom != 1.0f) {
				return new Rectangle(
					(int)((crect.X - irect.X) / zoom),
					(int)((crect.Y - irect.Y + _OffsetY) / zoom),
					(int)((crect.Width) / zoom),
					(int)((crect.Height) / zoom));
			}
			return new Rectangle(crect.X - irect.X, crect.Y - irect.Y + _OffsetY, crect.Width, crect.Height);
		}
		private Point ClientToImg(Point cpt, Rectangle irect) {
			float zoom = (MemoDt.ImgFit == false ? MemoDt.MemoZoom : MemoDt.ImgZoom);
			if (zoom != 1.0f) {
				return new Point(
					(int)((cpt.X - irect.X) / zoom),
					(int)((cpt.Y - irect.Y + _OffsetY) / zoom));
			}
			return new Point(cpt.X - irect.X, cpt.Y - irect.Y + _OffsetY);
		}
		private Rectangle ImgToClient(Rectangle crect, Rectangle irect) {
			// Scales an image rectangle to client size and adds the area origin and _OffsetY; it
			// sizes the repaint areas around drawings.
			float zoom = (MemoDt.ImgFit == false ? MemoDt.MemoZoom : MemoDt.ImgZoom);
			if (zoom != 1.0f) {
				return new Rectangle(
					(int)((crect.X * zoom)) + irect.X,
					(int)((crect.Y * zoom)) + irect.Y + _OffsetY,
					(int)((crect.Width) * zoom),
					(int)((crect.Height) * zoom));
			}
			return new Rectangle(crect.X + irect.X, crect.Y + irect.Y + _OffsetY, crect.Width, crect.Height);
		}

		// ******************************************************************************
		// ダブルクリックイベント
		// ******************************************************************************
		// ダブルクリック
		private void CLaunchMemo_DoubleClick(object sender, EventArgs e) {
			// Double-clicking empty space or the image toggles edit mode. Double-clicking a tab
			// ends any page drag the presses began and opens the settings dialog.
			Point pt = PointToClient(Cursor.Position);
			MemoParts mp = GetParts(pt.X, pt.Y);
			if (mp == null || mp.Type == (int)MemoActType.プレビュー) {
				// 編集・編集終了
				ChgEditMode(_EditMode == true ? false : true);
				return;
			}
			if (mp.Type == (int)MemoActType.タブ) {
				// ドラッグ終了
				CForm.MemoDragEnd();

				// 環境設定、設定画面へ
				EnvMemo();
			}
		}

		// ******************************************************************************
		// 右クリック各メニュー
		// ******************************************************************************
		// ▼メモ付箋メニュー情報作成
		public List<BaseItem> GetRMenuItemList(bool ismemo, MemoParts mp = null) {
			// 設定トップに戻り
			List<BaseItem> baseList = new List<BaseItem>();
			// The menu is built top-down: settings; copy selection if text is selected; link
			// actions if mp is a link; paint-tool and image actions if mp is the image; edit
			// toggle and copy; paste image if the page has none; two design submenus; tab moves if
			// ismemo and there are several pages; then new, duplicate and delete.
			baseList.Add(new MemoItem(CForm, this, (int)MemoActType.開く, "表示設定"));
			baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));

			// 選択中ならテキスト選択の文字列をコピー
			if (_TextSelectionStart != -1) {
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.テキスト下, "選択文字列をクリップボードへ", GetSelectText()));
				baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
			}

			if (mp != null && mp.Type == (int)MemoActType.リンク) {
				// リンク先をコピー追加
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.リンク, "リンクを開く", mp));
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.テキスト下, "リンクをクリップボードへ", mp));
				baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
			}

			// mpImage is looked up regardless of mp, so the paste item is hidden whenever the page
			// already has an image.
			MemoParts mpImage = GetParts((int)MemoActType.プレビュー);
			if (mp != null && mp.Type == (int)MemoActType.プレビュー) {
				// 描画コード
				baseList.Add(new DrawItem(CForm, this, (int)MemoActType.描画, "ペイントツール"));
				baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));

				// 付箋に貼り付けした時の画像の位置
				FuncItem fiTabDraw = new FuncItem(CForm, (int)FuncStyl.サブメニュー登録, "画像の位置");
				fiTabDraw.ItemList = new List<BaseItem>();
				fiTabDraw.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.プレビュー位置, "上", 0));
				fiTabDraw.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.プレビュー位置, "左", 1));
				baseList.Add(fiTabDraw);

				// 画像をフィットさせる
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.枠フィット, "画像をフィット"));

				// 画像をコピー
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.テキスト下, "画像をクリップボードへ", mpImage));

				// 画像を保存
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.テキスト保存, "名前を付けて画像を保存", mpImage));

				// 画像をクリア
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.リセット, "画像をクリア", mpImage));

				baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
			}
			baseList.Add(new MemoItem(CForm, this, (int)MemoActType.アイコン編集切替, (_EditMode == true ? "編集終了" : "編集開始")));
			baseList.Add(new MemoItem(CForm, this, (int)MemoActType.テキスト下, "クリップボードへ"));

			// 画像が無ければ貼付
			if (mpImage == null) {
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.テキスト貼付, "画像を貼付"));
			}

			baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));

			// 付箋のデザイン
			FuncItem fiDataSt = new FuncItem(CForm, (int)FuncStyl.サブメニュー登録, "デザイン適用");
			fiDataSt.ItemList = new List<BaseItem>();
			// Apply submenu: items carry 0 or 1 for SystemDesigns, or a MemoDesignType for
			// CEnv.MemoDesigns slots 0 to 5.
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "ライト（" + SystemDesigns[0].ToEnvString() + "）", 0));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "ダーク（" + SystemDesigns[1].ToEnvString() + "）", 1));
			fiDataSt.ItemList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "デフォルト設定（" + CEnv.MemoDesigns[0].ToEnvString() + "）", (int)MemoDesignType.デフォルト));
			fiDataSt.ItemList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "設定 1（" + CEnv.MemoDesigns[1].ToEnvString() + "）", (int)MemoDesignType.設定1));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "設定 2（" + CEnv.MemoDesigns[2].ToEnvString() + "）", (int)MemoDesignType.設定2));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "設定 3（" + CEnv.MemoDesigns[3].ToEnvString() + "）", (int)MemoDesignType.設定3));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "設定 4（" + CEnv.MemoDesigns[4].ToEnvString() + "）", (int)MemoDesignType.設定4));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.クリア, "設定 5（" + CEnv.MemoDesigns[5].ToEnvString() + "）", (int)MemoDesignType.設定5));
			baseList.Add(fiDataSt);

			//---------------------------
			// デザイン登録
			//---------------------------
			fiDataSt = new FuncItem(CForm, (int)FuncStyl.サブメニュー登録, "デザイン保存");
			fiDataSt.ItemList = new List<BaseItem>();
			// Save submenu: it offers only the CEnv.MemoDesigns slots, through MemoActType.削除.
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.削除, "デフォルト設定（" + CEnv.MemoDesigns[0].ToEnvString() + "）", (int)MemoDesignType.デフォルト));
			fiDataSt.ItemList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.削除, "設定 1（" + CEnv.MemoDesigns[1].ToEnvString() + "）", (int)MemoDesignType.設定1));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.削除, "設定 2（" + CEnv.MemoDesigns[2].ToEnvString() + "）", (int)MemoDesignType.設定2));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.削除, "設定 3（" + CEnv.MemoDesigns[3].ToEnvString() + "）", (int)MemoDesignType.設定3));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.削除, "設定 4（" + CEnv.MemoDesigns[4].ToEnvString() + "）", (int)MemoDesignType.設定4));
			fiDataSt.ItemList.Add(new MemoItem(CForm, this, (int)MemoActType.削除, "設定 5（" + CEnv.MemoDesigns[5].ToEnvString() + "）", (int)MemoDesignType.設定5));
			baseList.Add(fiDataSt);

			//---------------------------
			// タブ操作
			//---------------------------
			if (IsMultiPage && ismemo) {
				baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.タブ移動前, "タブを左へ移動"));
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.タブ移動後, "タブを右へ移動"));
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.タブクローズ, "タブを削除"));
			}
			baseList.Add(new FuncItem(CForm, (int)FuncStyl.区切り, "───（区切り）───"));

			if (ismemo) {
				baseList.Add(new MemoItem(CForm, this, (int)MemoActType.新規付箋, "新規メモ作成"));
			}
			baseList.Add(new MemoItem(CForm, this, (int)MemoActType.起動, "メモを複製"));
			baseList.Add(new MemoItem(CForm, this, (int)MemoActType.アイコン削除, "メモを削除"));
			return baseList;
		}

		// --------------------------------------------------------------------------
		// 右クリックメニュー起動
		public void OpenRMenu(Point pt, MemoParts mp = null) {
			// The menu form is created once and reused until it closes. Each open calls Init, then
			// adds a freshly built item list.
			if (_RMenu == null) {
				_RMenu = new CLaunchMenu(CForm);
				_RMenu.IsMenuType = CLaunchMenu.MenuType.Memo;
				_RMenu.FormClosed += new FormClosedEventHandler(RMenu_FormClosed);
				_RMenu.Owner = this;
			}
			_RMenu.Init();
			_RMenu.ItemList.AddRange(GetRMenuItemList(true, mp));
			_RMenu.RecalcItem(null, pt);
			_RMenu.ShowMenu(this, pt, Rectangle.Empty);
			return;
		}

		// メニューが閉じたらNULLに
		private void RMenu_FormClosed(object sender, FormClosedEventArgs e) {
			// Disposes and forgets the menu, then restarts the opacity timer unless the note
			// itself has been disposed.
			if (_RMenu != null) {
				_RMenu.Dispose();
			}
			_RMenu = null;
			if (IsDisposed == true) {
				return;
			}
			TmSetOpt_Start();
		}

		// 付箋右クリックメニュー閉じる
		public void CloseRMenu() {
			// Closes every menu level before disposing the menu form.
			if (_RMenu != null) {
				_RMenu.CloseAllMenu();
			}
			if (_RMenu != null) {
				_RMenu.Dispose();
				_RMenu = null;
			}
		}

		// ******************************************************************************
		// マウスイベント処理用　部品描画
		// ******************************************************************************
		// カーソルがあったパーツを設定
		public void SelectOverItem(MemoParts mp) {
			// When the hovered part changes, updates the tooltip and repaints only the old and new
			// parts.
			if (ReferenceEquals(_MouseOverItem, mp)) {
				return;
			}
			ChgTtpMsg(mp);
			if (_MouseOverItem != null) {
				InvalidateRect(_MouseOverItem);
			}

			if (mp != null) {
				InvalidateRect(mp);
			}
			_MouseOverItem = mp;
		}
		// マウスクリックしたパーツを設定
		public void SelectDownItem(MemoParts mp) {
			// Same for the pressed part; DrawParts offsets the pressed part by one pixel.
			if (_MouseDownItem == mp) {
				return;
			}
			if (_MouseDownItem != null) {
				InvalidateRect(_MouseDownItem);
			}

			if (mp != null) {
				InvalidateRect(mp);
			}
			_MouseDownItem = mp;
		}

		// パーツ位置取得処理
		private MemoParts GetParts(int type) {
			// Returns the first part of the given type; it is used to find the single image area.
			foreach (MemoParts mp in _PartsList) {
				if (type == mp.Type) {
					return mp;
				}
			}
			return null;
		}

		// 画像の高さ
		private int GetImgHeight() {
			// Image height plus a margin, or 0 with no image; CalcMemo and the edit box place text
			// after it.
			MemoParts mp = GetParts((int)MemoActType.プレビュー);
			if (mp == null) {
				return 0;
			}
			return mp.Rect.Height + _Margin;
		}
		// 画像の幅
		private int GetImgWidth() {
			MemoParts mp = GetParts((int)MemoActType.プレビュー);
			if (mp == null) {
				return 0;
			}
			return mp.Rect.Width + _Margin;
		}
		public MemoParts GetParts(Point pt) {
			return GetParts(pt.X, pt.Y);
		}
		public MemoParts GetParts(int x, int y) {
			// Hit-tests parts in list order, with rules per type. Links and the image scroll with
			// the content, so they are tested at y plus _OffsetY; buttons and tabs stay fixed.
			// Links count only outside edit mode, 5 pixels inside the top and bottom edges, and at
			// y 25 or below with several pages. Delete, new-tab and tab-close count only in edit
			// mode; tabs only while the strip is shown.
			foreach (MemoParts mp in _PartsList) {
				switch(mp.Type) {
				case (int)MemoActType.リンク:
					// リンクは編集モード以外のみ
					if (_EditMode == false && (IsMultiPage == false || y >= 25) && y >= 5 && y <= Height - 5) {
						if (mp.Rect.Contains(x, y + _OffsetY)) {
							return mp;
						}
						if (mp.Rects != null) {
							foreach (Rectangle r in mp.Rects) {
								if (r.Contains(x, y + _OffsetY)) {
									return mp;
								}
							}
						}
					}
				break;
				case (int)MemoActType.プレビュー:
					// 画像はスクロール位置を考慮
					if (mp.Rect.Contains(x, y + _OffsetY)) {
						return mp;
					}
				break;
				case (int)MemoActType.アイコン編集切替:
					// 編集モード表示
					if (mp.Rect.Contains(x, y)) {
						return mp;
					}
					break;
				case (int)MemoActType.アイコン削除:
				case (int)MemoActType.新規タブ:
				case (int)MemoActType.タブクローズ:
					// 編集モード時のみ
					if (_EditMode && mp.Rect.Contains(x, y)) {
						return mp;
					}
					break;
				case (int)MemoActType.開く:
				case (int)MemoActType.タブ:
					if (_EditMode || IsMultiPage) {
						if (mp.Rect.Contains(x, y)) {
							return mp;
						}
					}
					break;
				// 純粋パーツ
				case (int)MemoActType.位置:
				case (int)MemoActType.起動:
				case (int)MemoActType.しおり:
				case (int)MemoActType.クリア:
				case (int)MemoActType.削除:
				case (int)MemoActType.テキスト下:
					break;
				}
			}
			return null;
		}

		// サイズ変更時、再配置
		private void CLaunchMemo_Resize(object sender, EventArgs e) {
			// 情報初期化中は、処理を抜ける
			if (_MemoDt == null || _MemoDt.Memos.Count == 0) {
				// Skipped while no data is attached.
				return;
			}
			RecalcParts();
			Invalidate();
			_MemoDt.SaveFlag = true;
			// OrgSize tracks the new size at zoom 1: a 450x300 window at zoom 1.5 stores 300x200.
			_MemoDt.OrgSize = new SizeF(Width / _MemoDt.MemoZoom, Height / _MemoDt.MemoZoom);
		}

		// ******************************************************************************
		// ドラッグ＆ドロップイベント
		// ******************************************************************************
		// ドラッグで外部からテキストが来たとき
		private void TbxMemo_DragEnter(object sender, DragEventArgs e) {
			Memo_DragEnter(e);
		}
		// テキスト貼付け時
		private void TbxMemo_DragOver(object sender, DragEventArgs e) {
			// While something is dragged over the edit box, the caret follows the cursor, so the
			// drop lands there.
			if (Memo_DragOver(e)) {
				int index = TbxMemo.GetCharIndexFromPosition(TbxMemo.PointToClient(Cursor.Position));
				TbxMemo.Select(index, 0);
				TbxMemo.Focus();
			}
		}

		// 入力ボックスにドロップして文字を受け取る
		private void TbxMemo_DragDrop(object sender, DragEventArgs e) {
			Memo_DragDrop(e);
		}
		private void TbxMemo_DragLeave(object sender, EventArgs e) {
			Memo_DragLeave(e);
		}

		// ドラッグで外部からテキストが来たとき
		private void CLaunchMemo_DragEnter(object sender, DragEventArgs e) {
			SetSideHide(false);
			Memo_DragEnter(e);
		}
		// テキスト貼付け時
		private void CLaunchMemo_DragOver(object sender, DragEventArgs e) {
			Memo_DragOver(e);
		}

		// 入力ボックスにドロップして文字を受け取る
		private void CLaunchMemo_DragDrop(object sender, DragEventArgs e) {
			Memo_DragDrop(e);
		}
		private void CLaunchMemo_DragLeave(object sender, EventArgs e) {
			Memo_DragLeave(e);
		}

		// 共通処理
		private void Memo_DragEnter(DragEventArgs e) {
			// Files and text are accepted as copies; anything else is refused.
			if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.UnicodeText)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
			return;
		}
		private bool Memo_DragOver(DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.UnicodeText)) {
				e.Effect = DragDropEffects.Copy;
				return true;
			} else {
				e.Effect = DragDropEffects.None;
			}
			return false;
		}
		private void Memo_DragDrop(DragEventArgs e) {
			// Text takes priority over files. Dropped files become their paths joined by CRLF; a
			// single image file is loaded as a picture instead.
			string droptext = null;
			Bitmap dropimg = null;
			if (e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.UnicodeText)) {
				// テキストならテキストボックスに追加
				droptext = (string)e.Data.GetData(DataFormats.UnicodeText);
			} else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// ファイル、フォルダなら ファイル名テキストボックスに追加
				StringBuilder sb = new StringBuilder();
				string[] drags = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				foreach (string drag in drags) {
					if (sb.Length > 0) {
						sb.Append("\r\n");
					}
					sb.Append(drag);
				}
				droptext = sb.ToString();
				if (drags != null && drags.Length == 1) {
					FileItem fi = new FileItem(CForm, (int)FileOpt.ファイル起動, "", drags[0], "");

					// ドロップされたファイルが画像形式だった場合
					if (fi.IsImageFile) {
						dropimg = (Bitmap)Util.GetImage(fi.Path);
					}
				}
			}
			// If the image cannot be loaded, the path text is inserted instead.
			if (dropimg != null) {
				DropImg(dropimg);
			} else {
				DropText(droptext);
			}
		}
		private void Memo_DragLeave(EventArgs e) {
		}

		// 画像のドロップ
		public void DropImg(string path) {
			DropImg((Bitmap)Util.GetImage(path));
		}
		/// <summary>
		/// A page that already has an image gets the new one on a fresh page. The image is flagged
		/// for PNG saving, and the view scrolls back to the top.
		/// </summary>
		public void DropImg(Bitmap drop_img) {
			if (drop_img == null) {
				return;
			}
			if (_MemoDt.Bmp != null) {
				CreatePage();
			}
			_MemoDt.Bmp = drop_img;
			_MemoDt.SaveFlag = true;
			_MemoDt.IsImgSave = true;
			_OffsetY = 0;
			RecalcParts();
			Invalidate();
		}
		/// <summary>
		/// In edit mode, text is inserted after the current selection, which stays in place, and
		/// the caret moves past the inserted text. Otherwise the text is appended to the page and
		/// saved later.
		/// </summary>
		public void DropText(string drop_text) {
			// テキストが無ければ何もしない
			if (drop_text == null || drop_text.Length == 0) {
				return;
			}

			// 編集中
			if (_EditMode) {
				// カーソル箇所にテキストを挿入
				int pos = TbxMemo.SelectionStart + TbxMemo.SelectionLength;
				TbxMemo.Text = TbxMemo.Text.Insert(pos, drop_text);

				// カーソル位置を移動し、フォーカスをセットする
				TbxMemo.Select((pos + drop_text.Length), 0);
				TbxMemo.Focus();

			// 表示中なら、テキストを挿入して保存処理
			} else {
				_MemoDt.Text += drop_text;
				_MemoDt.SaveFlag = true;
				RecalcParts();
				Invalidate();
			}
		}
		/// <summary>
		/// Saves the plain image, or a composite with the drawings, disposing the composite
		/// afterwards.
		/// </summary>
		public void SaveImg(string path) {
			if (_MemoDt.IsDrawing == false) {
				Util.SaveImg(path, _MemoDt.Bmp);
			} else {
				using (Bitmap bmp = MemoDt.GetDrawingBmp()) {
					Util.SaveImg(path, bmp);
				}
			}
		}

		// ******************************************************************************
		// 再描画系
		public void InvalidateRect(int txtselStart, int txtselEnd) {
			// Repaints full-width rows from one line above the start character to one line below
			// the end character, shifted by the scroll offset. Both indices must be valid in
			// _ListMemoChar.
			MemoChar mcStart = _ListMemoChar[txtselStart];
			MemoChar mcEnd = _ListMemoChar[txtselEnd];
			Rectangle rtUnion = Rectangle.Union(mcStart.Rect, mcEnd.Rect);
			InvalidateRect(new Rectangle(0, rtUnion.Y - _OffsetY - LocalMemoFontHeight, Width, rtUnion.Height + (LocalMemoFontHeight * 2)));
		}
		public void InvalidateRect(MemoParts mp) {
			if (mp == null) {
				return;
			}
			// Links and the image scroll, so their stored rectangles are shifted by _OffsetY
			// before invalidating.
			if (mp.Type == (int)MemoActType.リンク || mp.Type == (int)MemoActType.プレビュー) {
				Invalidate(new Rectangle(mp.Rect.X, mp.Rect.Y - _OffsetY, mp.Rect.Width, mp.Rect.Height), false);
			} else {
				Invalidate(mp.Rect, false);
			}
			if (mp.Rects != null) {			// 複数の場合
				foreach (Rectangle rt in mp.Rects) {
					if (mp.Type == (int)MemoActType.リンク || mp.Type == (int)MemoActType.プレビュー) {
						Invalidate(new Rectangle(rt.X, rt.Y - _OffsetY, rt.Width, rt.Height), false);
					} else {
						Invalidate(rt, false);
					}
				}
			}
		}
		public void InvalidateRect(Rectangle rect) {
			Invalidate(rect, false);
		}

		// --------------------------------------------------------------------------
		// 再描画処理
		private void CLaunchMemo_Paint(object sender, PaintEventArgs e) {
			// Nearest-neighbour interpolation keeps zoomed image pixels sharp.
			e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			Draw(e.Graphics, e.ClipRectangle);
			if (TmInval.Enabled) {
				string zoom = "× " + (_MemoDt.MemoZoom * 100).ToString("F0") + "%";
				Size sz = TextRenderer.MeasureText(e.Graphics, zoom, Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				Rectangle r = new Rectangle(ClientRectangle.X + (ClientRectangle.Width - sz.Width) / 2, ClientRectangle.Y + (ClientRectangle.Height - sz.Height) / 2, sz.Width, sz.Height);
				r.Inflate(5, 5);
				// If the zoom readout would overlap the visible edit box, a label shows it
				// instead, because the form's own painting would be covered by that child control.
				if (TbxMemo.Visible == true && r.IntersectsWith(TbxMemo.Bounds)) {
					// 上に被る場合Labelで出す
					LblZoom.Bounds = r;
					LblZoom.Text = zoom;
					LblZoom.Visible = true;
				} else {
					// テキストボックスからRect外なら、このまま処理
					if (LblZoom.Visible) {
						LblZoom.Visible = false;
					}
					using (SolidBrush sb = new SolidBrush(Color.FromArgb(200, Color.Black))) {
						e.Graphics.FillRectangle(sb, r);
						TextRenderer.DrawText(e.Graphics, zoom, Font, r, Color.White, Util.TextFormatVHCenter);
					}
				}
			}
		}

		// --------------------------------------------------------------------------
		// 付箋位置描画
		public void Draw(Graphics g, Rectangle clipRect) {
			// Paint order: background, text (not while editing), image, a top strip when scrolled,
			// tab strip, parts, bottom and right margin strips, border, focus frame. The margin
			// fills cover text scrolled under them. Text and image get clipRect moved down by
			// _OffsetY because their layout is in unscrolled coordinates.
			if (_MemoDt == null) {
				return;
			}
			Rectangle rt = new Rectangle(0, 0, Width, Height);

			//---------------------------
			// テキスト背景描画
			//---------------------------
			g.FillRectangle(_MemoDt.BrBack, rt);

			//---------------------------
			// テキスト描画
			//---------------------------
			if (_EditMode == false) {
				DrawMemo(g, new Rectangle(clipRect.X, clipRect.Y + _OffsetY, clipRect.Width, clipRect.Height), new Size(Width, Height));
			}

			//---------------------------
			// 画像描画
			//---------------------------
			DrawBmp(g, new Rectangle(clipRect.X, clipRect.Y + _OffsetY, clipRect.Width, clipRect.Height));

			//---------------------------
			// テキスト切り取り描画
			//---------------------------
			if (_OffsetY != 0) {
				// While scrolled, a margin-high strip below the tab strip, or at the top, is
				// refilled so scrolled text does not touch it.
				if (IsMultiPage || _EditMode) {
					g.FillRectangle(_MemoDt.BrBack, rt.X, _IconSize, rt.Width, _Margin);
				} else {
					g.FillRectangle(_MemoDt.BrBack, rt.X, rt.Top, rt.Width, _Margin);
				}
			}

			//---------------------------
			// 上部アイコン描画
			//---------------------------
			if (IsMultiPage || _EditMode) {
				g.FillRectangle(_MemoDt.BrBackBlendBg, 0, 0, Width, _IconSize);
				// fSkip stays true until the shown tab is reached. Without a border, inactive tabs
				// left of it lose their right pixel and those right of it lose their left pixel,
				// leaving a gap between tabs.
				bool fSkip = true;
				foreach (MemoParts mp in _PartsList) {
					if (mp.Type == (int)MemoActType.タブ) {
						// 該当ページのタブ
						if (mp.PageId == _MemoDt.CurPageId) {
							g.FillRectangle(_MemoDt.BrBack, mp.Rect.X, mp.Rect.Y + _AcTabMargin, mp.Rect.Width, mp.Rect.Height - _AcTabMargin);
							fSkip = false;
						} else {
							// 該当ページでないタブ
							Rectangle rtFill = new Rectangle(mp.Rect.X, mp.Rect.Y + _InTabMargin, mp.Rect.Width, mp.Rect.Height - _InTabMargin);
							if (_MemoDt.DrawBorder == false) {
								if (fSkip) {
									rtFill.Width -= 1;
									rtFill.Height -= 1;
								} else {
									rtFill.X += 1;
									rtFill.Width -= 1;
									rtFill.Height -= 1;
								}
							}
							if (mp == _MouseOverItem && mp != _MouseDownItem) {
								// マウスオーバー中の背景表示
								g.FillRectangle(_MemoDt.BrBack, rtFill);
							} else {
								g.FillRectangle(_MemoDt.BrBackBlendTb, rtFill);
							}
						}
					} else {
						Rectangle rtFill = mp.Rect;
						if (mp.Type == (int)MemoActType.タブクローズ) {
							rtFill = new Rectangle(mp.Rect.X, mp.Rect.Y + _AcTabMargin, mp.Rect.Width, mp.Rect.Height - _AcTabMargin);
							g.FillRectangle(_MemoDt.BrBack, rtFill);
						} else {
							rtFill.X += 1;
							rtFill.Y += 1;
							rtFill.Width = rtFill.Width - (_MemoDt.DrawBorder == true ? 1 : 2);
							rtFill.Height = rtFill.Height - (_MemoDt.DrawBorder == true ? 1 : 2);
						}
						// Hovered buttons get a highlight fill; the tab-close box uses the darker
						// blend.
						if (mp == _MouseOverItem && mp != _MouseDownItem && mp.Type != (int)MemoActType.プレビュー && mp.Type != (int)MemoActType.リンク) {
							// とじるボタンだけ異なる模様
							// マウスオーバー中の背景表示
							g.FillRectangle(mp.Type == (int)MemoActType.タブクローズ ? _MemoDt.BrBackBlendTb : _MemoDt.BrBack, rtFill);
						}
					}
				}
				// タブ範囲決定
				if (_MemoDt.DrawBorder == true) {
					g.DrawLine(_MemoDt.PenBorder, _TabWidth, _IconSize, ClientRectangle.Right, _IconSize);
				}
			}

			//---------------------------
			// ボタン部品描画
			//---------------------------
			DrawParts(g, clipRect);

			//---------------------------
			// 編集中のテキスト切り取り
			//---------------------------
			g.FillRectangle(_MemoDt.BrBack, rt.X, rt.Bottom - _Margin, rt.Width, _Margin);

			// 右端の切り取り
			if (_EditMode || IsMultiPage) {
				g.FillRectangle(_MemoDt.BrBack, rt.Right - _Margin, rt.Y + (_IconSize + _Margin), _Margin, rt.Height - (_IconSize + _Margin));
			} else {
				g.FillRectangle(_MemoDt.BrBack, rt.Right - _Margin, rt.Y, _Margin, rt.Height);
			}

			//---------------------------
			// レイヤー枠
			//---------------------------

			// 枠
			if (_MemoDt.DrawBorder == true) {
				g.DrawRectangle(_MemoDt.PenBorder, rt.X, rt.Y, rt.Width - 1, rt.Height - 1);
			}

			//---------------------------
			// 編集枠表示
			//---------------------------
			if (_EditMode && _FocusImg == false) {
				// While editing, a frame marks whichever of the text box and the image has focus.
				g.DrawRectangle(_MemoDt.PenBorder, TbxMemo.Bounds.X - 1, TbxMemo.Bounds.Y - 1, TbxMemo.Bounds.Width + 1, TbxMemo.Bounds.Height + 1);
			} else if (_EditMode && _FocusImg == true) {
				MemoParts mpImage = GetParts((int)MemoActType.プレビュー);
				if (mpImage != null) {
					g.DrawRectangle(_MemoDt.PenBorder, mpImage.Rect.X - 1, mpImage.Rect.Y - 1, mpImage.Rect.Width + 1, mpImage.Rect.Height + 1);
				}
			}
			return;
		}

		// --------------------------------------------------------------------------
		// ボタン関連の画像の描画・・
		private void DrawParts(Graphics g, Rectangle clipRect) {
			// Draws button glyphs, tab titles and tab borders. A link gets only an underline, and
			// only while hovered and not pressed. The image is left to DrawBmp.
			string str = null;
			Rectangle rt = Rectangle.Empty;

			foreach (MemoParts mp in _PartsList) {
				str = null;
				// The pressed part is drawn one DPI-scaled pixel right and down for a pressed
				// look.
				if (mp == _MouseDownItem) {
					rt = new Rectangle(mp.Rect.X + Util.ToDpiInt(1), mp.Rect.Y + Util.ToDpiInt(1), mp.Rect.Width, mp.Rect.Height);
				} else {
					rt = mp.Rect;
				}
				switch (mp.Type) {
				case (int)MemoActType.リンク:
					if (mp != _MouseOverItem || mp == _MouseDownItem) {
						// マウスオーバー時だけ描画
						continue;
					} else {
						Pen pen = new Pen(_MemoDt.ColorLink);
						g.DrawLine(pen, mp.Rect.Left, mp.Rect.Bottom - 1 - _OffsetY,
							mp.Rect.Right - 1, mp.Rect.Bottom - 1 - _OffsetY);
						if (mp.Rects != null) {
							foreach (Rectangle r in mp.Rects) {
								g.DrawLine(pen, r.Left, r.Bottom - 1 - _OffsetY,
									r.Right - 1, r.Bottom - 1 - _OffsetY);
							}
						}
						pen.Dispose();
						continue;
					}
				case (int)MemoActType.アイコン編集切替:
					if (_EditMode == false && IsMultiPage == false && mp != _MouseOverItem) {
						continue;
					} else {
						if (_EditMode == false && IsMultiPage == false && mp == _MouseOverItem) {
							g.FillRectangle(_MemoDt.BrBack, mp.Rect);
						}
						str = Util.UIStr.Pin;
					}
					break;
				case (int)MemoActType.アイコン削除:
					if (_EditMode == false) {
						continue;
					}
					str = Util.UIStr.MemoDel;
					break;
				case (int)MemoActType.新規タブ:
					if (_EditMode == false) {
						continue;
					}
					str = Util.UIStr.MemoAddPage;
					break;
				case (int)MemoActType.タブクローズ:
					if (_EditMode == false) {
						continue;
					}
					str = Util.UIStr.Exit;
					rt.Y += Util.ToDpiInt(3);
					rt.Height -= Util.ToDpiInt(3);
					break;
				case (int)MemoActType.タブ:
					if (_EditMode == false && IsMultiPage == false) {
						continue;
					}
					// 文字描画の位置を計算
					break;
				case (int)MemoActType.テキスト下:
					break;
				case (int)MemoActType.タブ移動前:
					break;
				case (int)MemoActType.タブ移動後:
					break;
				case (int)MemoActType.プレビュー:
					continue;
				}
				if (str != null) {
					if (mp.Type == (int)MemoActType.アイコン編集切替) {
						// The pin is drawn rotated when pressed in edit mode, and outside edit
						// mode unless it is both hovered and pressed; in the other cases it is
						// drawn upright.
						if ((_EditMode == true && mp == _MouseDownItem) ||
							(_EditMode == false && (mp != _MouseOverItem || (mp == _MouseOverItem && mp != _MouseDownItem)))) {
							// ピン回転描画
							StringFormat sf = new StringFormat();
							sf.Alignment = StringAlignment.Center;
							sf.LineAlignment = StringAlignment.Center;
							if (CEnv.UIFontId == 1) {
								// Rotation moves the origin into the button, then rotates;
								// ResetTransform undoes both before the next part.
								g.TranslateTransform(rt.X - ((float)rt.Width / 6), rt.Y + ((float)rt.Height / 2));
								g.RotateTransform(-45);
								g.DrawString(Util.UIStr.Pin, CEnv.UIFont14, _MemoDt.BrText, new RectangleF(0, 0, rt.Width, rt.Height), sf);
								g.ResetTransform();
							} else {
								g.TranslateTransform(rt.X, rt.Y + rt.Height);
								g.RotateTransform(-90);
								g.DrawString(Util.UIStr.Pin, CEnv.UIFont14, _MemoDt.BrText, new RectangleF(0, 0, rt.Width, rt.Height), sf);
								g.ResetTransform();
							}
							sf.Dispose();
						} else {
							TextRenderer.DrawText(g, str, CEnv.UIFont14, rt, _MemoDt.ColorText, Util.TextFormatVHCenter);
						}
					} else {
						TextRenderer.DrawText(g, str, CEnv.UIFont14, rt, _MemoDt.ColorText, Util.TextFormatVHCenter);
					}
				} else if (mp.Type == (int)MemoActType.タブ) {
					Rectangle rtText;
					if (mp.PageId == _MemoDt.CurPageId) {
						rtText = new Rectangle(rt.X + _Margin, rt.Y + _AcTabMargin, rt.Width - _Margin, rt.Height - _AcTabMargin + Util.ToDpiInt(2));
						if (_EditMode) {
							// 編集中は短く表示
							rtText.Width = rt.Width - _Margin;
						}
					} else {
						rtText = new Rectangle(rt.X + _Margin, rt.Y + _InTabMargin, rt.Width - _Margin, rt.Height - _InTabMargin + Util.ToDpiInt(2));
					}
					// Clipping keeps long titles inside their tab.
					g.SetClip(rtText);
					TextRenderer.DrawText(g, mp.Name, _MemoDt.MemoHedFont, rtText, _MemoDt.ColorText, (TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter));
					g.ResetClip();
				}
				if (_EditMode || IsMultiPage) {
					if (_MemoDt.DrawBorder == true) {
						// Inactive tabs get a full outline. The shown tab gets left and top lines,
						// plus a right line outside edit mode; in edit mode its close box draws
						// the right edge.
						if (mp.Type == (int)MemoActType.タブ) {
							if (mp.PageId != _MemoDt.CurPageId) {
								g.DrawRectangle(_MemoDt.PenBorder, mp.Rect.Left,
									mp.Rect.Top + _InTabMargin, mp.Rect.Width, mp.Rect.Height - _InTabMargin);
							} else {
								if (_EditMode == false) {
									// 右
									g.DrawLine(_MemoDt.PenBorder, mp.Rect.Right, mp.Rect.Top + _AcTabMargin,
										mp.Rect.Right, mp.Rect.Bottom);
								}
								// 左
								g.DrawLine(_MemoDt.PenBorder, mp.Rect.Left, mp.Rect.Top + _AcTabMargin,
									mp.Rect.Left, mp.Rect.Bottom);
								// 上
								g.DrawLine(_MemoDt.PenBorder, mp.Rect.Left, mp.Rect.Top + _AcTabMargin,
									mp.Rect.Right, mp.Rect.Top + _AcTabMargin);
							}
						} else if (mp.Type == (int)MemoActType.タブクローズ) {
							// 右
							g.DrawLine(_MemoDt.PenBorder, mp.Rect.Right, mp.Rect.Top + _AcTabMargin,
								mp.Rect.Right, mp.Rect.Bottom);
							// 上
							g.DrawLine(_MemoDt.PenBorder, mp.Rect.Left, mp.Rect.Top + _AcTabMargin,
								mp.Rect.Right, mp.Rect.Top + _AcTabMargin);
						} else if (mp.Type == (int)MemoActType.アイコン編集切替) {
							// 下
							g.DrawLine(_MemoDt.PenBorder, mp.Rect.Left, mp.Rect.Bottom,
								mp.Rect.Right, mp.Rect.Bottom);
						}

					}
				}
			}
		}

		// --------------------------------------------------------------------------
		// 付箋画像描画
		private void DrawBmp(Graphics g, Rectangle clipRect) {
			// 画像表示領域取得
			MemoParts mp_preview = GetParts((int)MemoActType.プレビュー);
			// Uses the composite only when there are drawings or one is in progress, passing
			// _MouseDownFlag as the dragging flag. The composite is disposed after each paint.
			if (mp_preview == null) return;
			if (_MemoDt.Bmp == null) return;

			// 通常と描画モード処理分岐
			if (_MemoDt.IsDrawing == true || _CurDrawing != null) {
				// 描画まとめ画像を取得
				using (Bitmap img = _MemoDt.GetDrawingBmp(_CurDrawing, _SelDrawing, _SelDrawingPointIdx, _MouseDownFlag)) {
					g.DrawImage(img, mp_preview.Rect.X,
							mp_preview.Rect.Y - _OffsetY, mp_preview.Rect.Width, mp_preview.Rect.Height);
				}
			} else {
				g.DrawImage(_MemoDt.Bmp, mp_preview.Rect.X,
						mp_preview.Rect.Y - _OffsetY, mp_preview.Rect.Width, mp_preview.Rect.Height);
			}
		}

		// ------------------------------------------------------------------------------
		// 付箋テキスト表示位置の決定判定処理
		// ------------------------------------------------------------------------------
		private void CalcMemo(Graphics g, Rectangle clipRect, Size bodySize) {
			// Lays out the page text character by character into _ListMemoChar, in unscrolled
			// coordinates, using GDI measurement with the zoomed font. It adds one link part per
			// matched run and sets _TextareaRect, _MaxHeight and _MaxWidth. It also clears the
			// selection, because character indices change with the layout.
			if (_MemoDt == null) {
				return;
			}
			int hy = (IsMultiPage ? _IconSize : 0);

			//---------------------------
			// 文字描画領域規定
			//---------------------------
			Rectangle r;
			// The text area starts below the image (ImgPos 0) or to its right (ImgPos 1). With the
			// image on the left, the content height still counts the image height.
			if (MemoDt.ImgPos == 0) {
				hy += GetImgHeight();
				r = new Rectangle(
					(_Margin), (_Margin) + hy,
					bodySize.Width - (_Margin * 2), bodySize.Height - (hy + (_Margin * 2)));
			} else {
				int hx = GetImgWidth();
				r = new Rectangle(
					(_Margin) + hx, (_Margin) + hy,
					bodySize.Width - (hx + (_Margin * 2)), bodySize.Height - (hy + (_Margin * 2)));
				hy += GetImgHeight() + _Margin;
			}
			_ListMemoChar.Clear();

			// MouseMove時に再計算しないように値を控えておく
			_MaxHeight = hy;
			_MaxWidth = GetImgWidth() + _Margin;
			// With auto-size, the area is widened to the wider of the body and the image width, so
			// text wraps only there.
			if (CEnv.MemoAutoSize == true) {
				// テキスト表示可能領域を自動サイズの時、初期値に戻す
				r.Width = Math.Max(bodySize.Width, _MaxWidth) - (_Margin * 2);
			}
			_TextareaRect = r;
			_TextSelectionStart = -1;
			_TextSelectionEnd = -1;

			//---------------------------
			// 文字列なければ描画しない
			//---------------------------
			if (_MemoDt.Text == null || _MemoDt.Text.Length == 0) {
				return;
			}
			Match curMatch = null;				// リンクの対象現在処理中のもの
			bool fContainFile = false;          // ファイルリンク有り
			bool NewLine = false;               // 改行有りで文字カウントリセット
			MemoParts mpLinkWork = null;
			Rectangle rtNext = Rectangle.Empty;
			Rectangle rtTmp = Rectangle.Empty;
			Point pt = new Point(_TextareaRect.X, _TextareaRect.Y);
			// Measurement with GetTextExtentPoint32 on this HDC uses the same zoomed font that
			// DrawMemo selects for TextOut.
			IntPtr hdc = g.GetHdc();
			IntPtr hFont = _LocalMemoFont.ToHfont();
			IntPtr hOldFont = Util.SelectObject(hdc, hFont);
			Util.SetTextColor(hdc, ColorTranslator.ToWin32(_MemoDt.ColorText));
			Util.SetBkMode(hdc, 1);
			List<Match> matches = null;
			// Matches are copied into a list so each one can be removed once its run has begun.
			if (_MemoDt.Matches != null && _MemoDt.Matches.Count > 0) {
				foreach (Match m in _MemoDt.Matches) {
					if (matches == null) {
						matches = new List<Match>();
					}
					matches.Add(m);
				}
			}
			int idxMaxWidth = 0;
			for (int ii = 0; ii < _MemoDt.Text.Length; ii++) {
				//---------------------------
				// リンクキーワードをセット
				//---------------------------
				if (curMatch != null) {
					// A run ends when the index leaves its match; the next match covering this
					// index, if any, is then taken.
					if (ii < curMatch.Index || ii >= curMatch.Index + curMatch.Length) {
						curMatch = null;
					}
				}
				if (curMatch == null) {
					curMatch = GetMacth(ii, matches);
					if(curMatch != null) {
						matches.Remove(curMatch);
					}
				}

				//---------------------------
				// 文字ごとの描画サイズ取得
				//---------------------------
				string s;
				// A tab is measured and drawn as four spaces. A surrogate pair becomes one entry,
				// and the loop skips its second half.
				if (_MemoDt.Text[ii] == '\t') {
					s = "    ";
				} else if(Char.IsSurrogate(_MemoDt.Text[ii])) {
					s = new string(new char[] { _MemoDt.Text[ii], _MemoDt.Text[ii + 1] });
					ii++;
				} else {
					s = _MemoDt.Text[ii].ToString();
				}
				Util.SIZE sz;
				// Sizes are cached per string; RecalcParts clears the cache whenever the font
				// changes.
				if (_HtStrSz.ContainsKey(s)) {
					sz = (Util.SIZE)_HtStrSz[s];
				} else {
					Util.GetTextExtentPoint32(hdc, s, Encoding.Default.GetByteCount(s), out sz);
					_HtStrSz.Add(s, sz);
				}

				//---------------------------
				// 改行処理
				//---------------------------
				NewLine = false;
				// '\r' is marked as a line end, so it adds no width. '\n' moves to the start of
				// the next line. A character that would pass the right edge wraps to the next line
				// unless it is first on its line, so an over-wide character is still placed.
				if (s == "\r") {
					// 改行コードなら次の部品は折り返し
					NewLine = true;
				} else if (s == "\n") {
					pt.X = _TextareaRect.X;
					pt.Y = pt.Y + sz.cy;
					NewLine = true;
				} else if (_TextareaRect.X != pt.X && pt.X + sz.cx > _TextareaRect.Right) {
					// 改行を超えたら、文字が全部入る位置まで次の行へ送る
					pt.X = _TextareaRect.X;
					pt.Y = pt.Y + sz.cy;
				}
				// Widest right edge reached by any character, used for the auto-size width.
				idxMaxWidth = Math.Max(idxMaxWidth, pt.X + sz.cx);

				//---------------------------
				// リンク部品位置セット
				//---------------------------
				rtNext = new Rectangle(pt.X, pt.Y, sz.cx, sz.cy);

				//---------------------------
				// リンク部品
				//---------------------------
				if (curMatch != null) {
					// The first character of a run creates a link part whose Name is the match
					// text with quotes removed. Later characters widen the rectangle on their row,
					// or add a row rectangle when the run wraps.
					if (fContainFile == false) {
						// 付箋テキストへリンク有りに変更
						fContainFile = true;
						mpLinkWork = new MemoParts((int)MemoActType.リンク, curMatch.Value.Replace("\"",""));
						mpLinkWork.Rect = rtNext;
						_PartsList.Add(mpLinkWork);
					}
					if (mpLinkWork != null) {
						// A URL that wraps once ends with Rect covering its first-row characters
						// and Rects holding one rectangle for its second row.
						int idx = mpLinkWork.GetRectIdx(pt.Y);      	// 同位置の配列インデックスを取得、戻り0は既存変更、-1はAdd、他はずらす
						if (idx == 0) {
							mpLinkWork.Rect.Width += rtNext.Width;
						} else if (idx == -1) {
							if(mpLinkWork.Rects == null) {
								mpLinkWork.Rects = new List<Rectangle>();
							}
							mpLinkWork.Rects.Add(rtNext);
						} else {
							rtTmp = mpLinkWork.Rects[idx - 1];
							rtTmp.Width += rtNext.Width;
							mpLinkWork.Rects[idx - 1] = rtTmp;
						}
					}
				} else {
					// 範囲内で終了
					if (fContainFile) {
						// Leaving a run marks the following characters as plain text.
						fContainFile = false;
					}
				}

				//---------------------------
				// 作業用バッファに格納
				//---------------------------
				_ListMemoChar.Add(new MemoChar(s, rtNext, fContainFile));

				//---------------------------
				// 改行でなければ横位置に追加
				//---------------------------
				if (NewLine == false) {
					pt.X += sz.cx;
				}
			}

			//---------------------------
			// 隠す時の再サイズを合わせておく
			//---------------------------
			_MaxHeight = Math.Max(_MaxHeight, pt.Y + LocalMemoFontHeight + (_Margin));
			// Auto-size width is the widest line plus two margins, or the image width plus a
			// margin if that is wider.
			if (CEnv.MemoAutoSize == true) {
				_MaxWidth = Math.Max(idxMaxWidth + (_Margin * 2), GetImgWidth() + _Margin);
			}
			// Restores the old font and deletes the one made by ToHfont, before the HDC is
			// released.
			Util.DeleteObject(Util.SelectObject(hdc, hOldFont));
			g.ReleaseHdc(hdc);
		}

		// ------------------------------------------------------------------------------
		// 付箋テキスト表示
		// ------------------------------------------------------------------------------
		private void DrawMemo(Graphics g, Rectangle clipRect, Size bodySize) {
			// Paints the laid-out characters in runs. Consecutive visible characters are batched
			// until the row, link state or selection state changes, then written with one TextOut
			// in the run's colours. clipRect is in unscrolled coordinates, and output is shifted
			// up by _OffsetY.
			if (_ListMemoChar.Count == 0) {
				return;
			}
			bool selected = false;
			bool oldSel = false;
			MemoChar mcFirst = null;
			string output = null;
			StringBuilder sb = new StringBuilder();

			// とりあえず描画
			IntPtr hdc = g.GetHdc();
			IntPtr hFont = _LocalMemoFont.ToHfont();
			IntPtr hOldFont = Util.SelectObject(hdc, hFont);

			// 開始終了入れ替え
			int txtselStart = _TextSelectionStart;
			int txtselEnd = _TextSelectionEnd;
			// The selection may be stored end before start; it is swapped here so that characters
			// start..end inclusive count as selected.
			if (_TextSelectionStart != -1 && _TextSelectionEnd != -1 && _TextSelectionStart > _TextSelectionEnd) {
				txtselStart = _TextSelectionEnd;
				txtselEnd = _TextSelectionStart;
			}
			int ii = 0;
			// ii counts every character, visible or not, so it stays aligned with the selection
			// indices.
			foreach (MemoChar mc in _ListMemoChar) {
				//---------------------------
				// テキスト反転判定
				//---------------------------
				if (txtselStart != -1 && txtselStart <= ii) {
					selected = true;
				}
				if (txtselEnd != -1 && txtselEnd < ii) {
					selected = false;
				}

				//---------------------------
				// 描画領域で文字列判定
				//---------------------------
				if(clipRect.IntersectsWith(mc.Rect)) {
					//---------------------------
					// 行・リンク・選択状態が変わったら描画
					//---------------------------
					if (mcFirst != null && sb.Length > 0) {
						if (mc.Rect.Top != mcFirst.Rect.Top || mc.Link != mcFirst.Link || oldSel != selected) {
							//---------------------------
							// 色指定
							//---------------------------
							if (oldSel) {
								// Selected runs are drawn on an opaque highlight background; other
								// runs are transparent, in the link or text colour.
								Util.SetBkMode(hdc, 2); // OPAQUE
								Util.SetBkColor(hdc, ColorTranslator.ToWin32(SystemColors.Highlight));

								// matches に含まれる文字列と完全一致は色を変える
								if (mcFirst.Link) {
									Util.SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.HighlightText));
								} else {
									Util.SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.HighlightText));
								}
							} else {
								Util.SetBkMode(hdc, 1); // TRANSPARENT

								// matches に含まれる文字列と完全一致は色を変える
								if (mcFirst.Link) {
									Util.SetTextColor(hdc, ColorTranslator.ToWin32(_MemoDt.ColorLink));
								} else {
									Util.SetTextColor(hdc, ColorTranslator.ToWin32(_MemoDt.ColorText));
								}
							}

							output = sb.ToString();
							Util.TextOut(hdc, mcFirst.Rect.X, mcFirst.Rect.Y - _OffsetY,
								output, output.Length);
							sb.Length = 0;
							mcFirst = null;
						}
					}
					// Characters are in layout order, so once one starts below the clip area,
					// nothing after it can be visible.
					if (mc.Rect.Top > clipRect.Bottom) {
						break;
					}
					sb.Append(mc.Str);
					oldSel = selected;
					if (mcFirst == null) {
						mcFirst = mc;
					}
				}
				ii++;
			}
			// Flushes the last pending run.
			if (mcFirst != null && sb.Length > 0) {
				//---------------------------
				// 色指定
				//---------------------------
				if (oldSel) {
					Util.SetBkMode(hdc, 2); // OPAQUE
					Util.SetBkColor(hdc, ColorTranslator.ToWin32(SystemColors.Highlight));

					// matches に含まれる文字列と完全一致は色を変える
					if (mcFirst.Link) {
						Util.SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.HighlightText));
					} else {
						Util.SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.HighlightText));
					}
				} else {
					Util.SetBkMode(hdc, 1); // TRANSPARENT

					// matches に含まれる文字列と完全一致は色を変える
					if (mcFirst.Link) {
						Util.SetTextColor(hdc, ColorTranslator.ToWin32(_MemoDt.ColorLink));
					} else {
						Util.SetTextColor(hdc, ColorTranslator.ToWin32(_MemoDt.ColorText));
					}
				}

				output = sb.ToString();
				Util.TextOut(hdc, mcFirst.Rect.X, mcFirst.Rect.Y - _OffsetY,
					output, output.Length);
				sb.Length = 0;
				mcFirst = null;
			}
			Util.DeleteObject(Util.SelectObject(hdc, hOldFont));
			g.ReleaseHdc(hdc);
		}
		private MemoChar GetMemoChar(Point pt) {
			// Finds the laid-out character under a client point, after adding the scroll offset.
			Point ofsPt = new Point(pt.X, pt.Y + _OffsetY);
			foreach (MemoChar ch in _ListMemoChar) {
				if (ch.Rect.Contains(ofsPt)) {
					return ch;
				}
			}
			return null;
		}
		// ドラッグしてる場所の最初と最後を取得
		private void FindTextSelectionPos(Point sp, Point ep) {
			// Maps the drag start and end points to _ListMemoChar indices, and uses them when both
			// land on characters. Otherwise the end becomes a fallback. Dragging down, it is the
			// last character above and left of the end point (or any above it when the point is
			// left of the text area). Dragging up, it is the first character below and right of
			// it. The scan stops once characters lie below both points.
			_TextSelectionStart = -1;
			_TextSelectionEnd = -1;
			int keyLast = -1;
			int key = 0;
			foreach (MemoChar mc in _ListMemoChar) {
				if (_TextSelectionStart == -1 && mc.Rect.Contains(new Point(sp.X, sp.Y + _OffsetY))) {
					_TextSelectionStart = key;
				}
				if (_TextSelectionEnd == -1 && mc.Rect.Contains(new Point(ep.X, ep.Y + _OffsetY))) {
					_TextSelectionEnd = key;
				}
				if (_TextSelectionStart != -1 && _TextSelectionEnd != -1) {
					return;
				}
				if (sp.Y <= ep.Y) {
					// 終点が見つからない場合に備えて、終点手前の最後の文字を控える
					if (mc.Rect.Top < (ep.Y + _OffsetY) && (mc.Rect.Left < ep.X || _TextareaRect.Left > ep.X)) {
						keyLast = key;
					}
				} else {
					if (keyLast == -1 && mc.Rect.Bottom > (ep.Y + _OffsetY) && mc.Rect.Right > ep.X) {
						keyLast = key;
					}
				}
				if (mc.Rect.Top > Math.Max(sp.Y, ep.Y) + _OffsetY) {
					break;
				}
				key++;
			}
			_TextSelectionEnd = keyLast;
		}

		// 指定した箇所がMatchしているかどうか
		private Match GetMacth(int idx, List<Match> matches) {
			if (matches == null || matches.Count == 0) {
				return null;
			}
			foreach (Match m in matches) {
				if (idx >= m.Index && idx <= m.Index + m.Length) {
					return m;
				}
			}
			return null;
		}

		// ******************************************************************************
		// ページ処理
		// ******************************************************************************
		// タブ追加時
		private void CreatePage() {
			// Appends a blank page and shows it.
			_MemoDt.Memos.Add(new MemoText());

			// 作ったタブに移動
			SelectPage(_MemoDt.Memos.Count - 1);
		}
		// 指定タブへ移動
		private void SelectPage(int pageid, bool nget = false) {
			// Out-of-range ids are ignored, so arrow keys stop at the first and last page. In edit
			// mode, the edit box is copied into the current page unless nget is true, and is then
			// loaded from the new page. DelPage passes nget true because after a removal the
			// current index already names a different page.
			if (pageid < 0) {
				return;
			}
			if (pageid >= _MemoDt.Memos.Count) {
				return;
			}
			if (_EditMode) {
				// 編集中の保存処理
				if (nget == false) {
					_MemoDt.Text = TbxMemo.Text;
				}
				_MemoDt.CurPageId = pageid;

				TbxMemo.Text = _MemoDt.Text;
			} else {
				// 普通の保存処理
				_MemoDt.CurPageId = pageid;
				_MemoDt.SaveFlag = true;
			}
			// スクロール戻し
			_OffsetY = 0;
			// Same auto-size rule as in ZoomInOut.
			if (_EditMode == false && CEnv.MemoAutoSize == true) {
				RecalcParts(false, 1000);
				Size = new Size(_MaxWidth, (_MaxHeight < 700 ? Math.Max(30, _MaxHeight) : Math.Max(700, Height)));
			} else {
				RecalcParts();
			}
			Invalidate();
		}
		// ページ移動
		public void MovePage(int mv) {
			// Swaps the shown page with the one mv places away and keeps it shown; mv -1 on index
			// 0 does nothing.
			int ch = _MemoDt.CurPageId + mv;
			if (ch < 0 || ch >= _MemoDt.Memos.Count) {
				return;
			}
			MemoText mm = _MemoDt.Memos[_MemoDt.CurPageId];
			MemoText next = _MemoDt.Memos[ch];
			_MemoDt.Memos[_MemoDt.CurPageId] = next;
			_MemoDt.Memos[ch] = mm;
			_MemoDt.CurPageId = ch;
			_MemoDt.SaveFlag = true;
			RecalcParts();
			Invalidate();
		}
		public void DelBmp() {
			_MemoDt.DelBmp();
			// Image focus is dropped together with the image.
			_FocusImg = false;
		}
		public bool DelPage(bool dispmsg = true) {
			// The last page cannot be removed on its own, so the whole note is deleted through
			// CForm instead.
			if (_MemoDt.Memos.Count == 1) {
				CForm.MemoDel(this, dispmsg);
				return true;
			}
			if (dispmsg && MsgBox.ShowDialog(this, "表示中のタブを削除してもよろしいですか？", "付箋メモタブ削除", MsgBox.IconStat.Question) != DialogResult.Yes) {
				return false;
			}
			_MemoDt.DelPage();
			SelectPage(_MemoDt.CurPageId, true);
			return true;
		}
		public bool DelMemo(bool dispmsg = true) {
			// Asks first when dispmsg is true, warning that every tab will go. Then it saves the
			// edit text into the page, stores the bounds, recycles the files and closes. IsClosing
			// lets FormClosing pass this close.
			if (dispmsg) {
				StringBuilder buf = new StringBuilder();
				buf.Append("このメモを削除してもよろしいですか？");
				if (IsMultiPage == true) {
					buf.Append("\r\n");
					buf.Append("※このメモは複数タブあります。");
					buf.Append("\r\n");
					buf.Append("\u3000この操作を実行すると全タブ削除されます。");
				}
				if (MsgBox.ShowDialog(this, buf.ToString(), "付箋メモ削除", MsgBox.IconStat.Alert) != DialogResult.Yes) {
					return false;
				}
			}
			if (_EditMode == true) {
				_MemoDt.Text = TbxMemo.Text;
			}
			_MemoDt.Bounds = (_FormBounds != Rectangle.Empty ? _FormBounds : Bounds);
			_MemoDt.DelMemo();
			IsClosing = true;
			Close();
			return true;
		}

		public void Minimize() {
			// Stores the current bounds before Util.SetWindowPos moves the window.
			MemoDt.Bounds = (_FormBounds != Rectangle.Empty ? _FormBounds : Bounds);
			Util.SetWindowPos(Handle, 6);
		}

		public string GetSelectText() {
			// Returns characters start..end inclusive from the page text. With no end it returns
			// from start to the end of the text, as after Ctrl+A. With no start it returns an
			// empty string.
			int idxStart = _TextSelectionStart;
			int idxEnd = _TextSelectionEnd;
			if (_TextSelectionStart != -1 && _TextSelectionEnd != -1 && _TextSelectionStart > _TextSelectionEnd) {
				idxStart = _TextSelectionEnd;
				idxEnd = _TextSelectionStart;
			}
			if (idxStart != -1) {
				if (idxEnd != -1) {
					return _MemoDt.Text.Substring(idxStart, (idxEnd - idxStart + 1));
				}
				return _MemoDt.Text.Substring(idxStart);
			}
			return "";
		}
		public bool SetClipText(string text = null) {
			// With no text given, it copies the edit box while editing, because the page text has
			// not been updated yet; otherwise it copies the page text.
			if (text != null) {
				CForm.ClipboardSetData(text, false);
			} else if(_EditMode) {
				CForm.ClipboardSetData(TbxMemo.Text, false);
			}else {
				CForm.ClipboardSetData(_MemoDt.Text, false);
			}
			return true;
		}
		public bool SetClipImg() {
			// Returns false when there is no image, so Ctrl+C can fall back to text.
			if (_MemoDt.Bmp == null) {
				return false;
			}
			if (_MemoDt.IsDrawing == false) {
				CForm.ClipboardSetData(_MemoDt.Bmp, false);
			} else {
				using (Bitmap id = MemoDt.GetDrawingBmp()) {
					CForm.ClipboardSetData(id, false);
				}
			}
			return true;
		}
		//---------------------------
		// ペン色、マーカー色変更
		//---------------------------
		public void ChgSelColor(int colortype, Color color) {

			// 色指定が無ければダイアログで選ぶ
			if (color == Color.Empty) {
				// Color.Empty means ask: the menu is closed first, then a colour dialog opens. If
				// the result is still Color.Empty, nothing changes.
				CloseRMenu();
				color = Util.OpenColorDialog(OwnerForm, Color.Empty);
			}
			if (color != Color.Empty) {
				if (colortype == (int)EnvMemoRecols.PenColor) {
					PenColor = color;
				} else {
					MarkerColor = color;
				}
			}
		}
		public void ChgEditMode() {
			ChgEditMode(_EditMode == true ? false : true);
		}
		public void ChgEditMode(bool editmode) {
			// Entering edit mode loads the page text into the edit box and grows the window by two
			// margins and a scrollbar width, plus an icon row when the tab strip was hidden.
			// Leaving copies the text back, bakes drawings into the image, shrinks the window by
			// the same amounts, saves at once and clears SaveFlag.
			_EditMode = editmode;
			if (_EditMode == true) {
				TbxMemo.Font = _LocalMemoFont;
				TbxMemo.Text = _MemoDt.Text;
				TbxMemo.Visible = true;
				_MemoDt.SaveFlag = true;
				SetActiveFocus();
				Size = new Size(Width + (_Margin * 2) + SystemInformation.VerticalScrollBarWidth, Height + (_Margin * 2) + (IsMultiPage == false ? _IconSize : 0));
			} else {
				_MemoDt.Text = TbxMemo.Text;
				TbxMemo.Visible = false;
				TbxMemo.Clear();

				// スクロール処理追加で、編集終了再スクロール
				_OffsetY = 0;

				// 描画の終了
				if (_MemoDt.IsDrawing == true) {
					// 描画を画像に焼き込む
					Bitmap bmp = MemoDt.GetDrawingBmp();
					// Baking keeps the old Tag, so the existing PNG name is reused and that file
					// is overwritten on this save. Undo and redo history are discarded.
					string pngnm = null;
					if (_MemoDt.Bmp != null) {
						pngnm = _MemoDt.Bmp.Tag as string;
						_MemoDt.Bmp.Dispose();
						_MemoDt.ClearDrawings();
					}
					_MemoDt.Bmp = bmp;
					_MemoDt.Bmp.Tag = pngnm;
					_MemoDt.IsImgSave = true;
				}

				Size = new Size(Width - (_Margin * 2 + SystemInformation.VerticalScrollBarWidth), Height - (_Margin * 2 + (IsMultiPage == false ? _IconSize : 0)));
				_MemoDt.Bounds = (_FormBounds != Rectangle.Empty ? _FormBounds : Bounds);
				_MemoDt.WriteXml();
				_MemoDt.SaveFlag = false;
				Focus();
			}
			// スクロール処理追加で、編集終了再スクロール
			_OffsetY = 0;
			// The layout is then rebuilt, using the auto-size rule outside edit mode.
			if (_EditMode == false && CEnv.MemoAutoSize == true) {
				// 位置を再計算してサイズ変更
				RecalcParts(false, 1000);
				Size = new Size(_MaxWidth, (_MaxHeight < 700 ? Math.Max(30, _MaxHeight) : Math.Max(700, Height)));
			} else {
				RecalcParts();
			}
			Invalidate();		// 部品変更
		}

		// ウインドウにFocusを持ってくる
		public void SetActiveFocus() {
			// Activates the window and puts the caret at the end of the text.
			Util.SetFormActive(this);
			TbxMemo.Select(TbxMemo.Text.Length, 0);
			TbxMemo.Focus();
		}

		// 付箋デフォルト編集画面起動
		public void EnvMemo() {
			// Opens the settings dialog on the current data. Edit-box text is saved into the page
			// first and reloaded afterwards, since the dialog is given _MemoDt. Taskbar and
			// side-hide changes are passed to CForm so that every note follows them.
			if (_EditMode) {
				_MemoDt.Text = TbxMemo.Text;
			}
			bool taskbar = CEnv.MemoShowTaskbar;
			int sideact = CEnv.MemoSideAct;
			DlgMemoEnv dme = new DlgMemoEnv(CForm, this, CEnv);
			dme.SetEnv(_MemoDt, CEnv);
			if (dme.ShowDialog(this) == DialogResult.OK) {
				dme.GetEnv(_MemoDt, CEnv);
				if (_EditMode) {
					TbxMemo.Text = _MemoDt.Text;
				} else {
					_MemoDt.SaveFlag = true;
				}
				InitDesign();
				if (_EditMode == false && CEnv.MemoAutoSize == true) {
					// 位置を再計算してサイズ変更
					RecalcParts(true, 1000);
					Size = new Size(_MaxWidth, (_MaxHeight < 700 ? Math.Max(30, _MaxHeight) : Math.Max(700, Height)));
				} else {
					RecalcParts(true);
				}
				Invalidate();		// 部品変更
				if (taskbar != CEnv.MemoShowTaskbar) {
					CForm.MemoShowTaskbar(CEnv.MemoShowTaskbar);
				}
				if (sideact != CEnv.MemoSideAct) {
					// 開くメニュー全体に処理を掛ける
					CForm.MemoAllFront();
					CForm.MemoAllSideHide(CEnv.MemoSideAct);
				}
			}
			return;
		}

		// ******************************************************************************
		// キー入力
		// ******************************************************************************
		// プレビューキーの処理
		private void CLaunchMemo_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			// Escape cancels a page drag and the press state.
			switch (e.KeyCode) {
			case Keys.Escape:
				CForm.MemoDragEnd();
				_MouseDownItem = null;
				_MouseDownFlag = false;
				break;
			case Keys.Left:
				// Shift+Left and Shift+Right move the selection end by one character; an open end
				// first becomes the last character. Plain Left and Right switch pages outside edit
				// mode.
				if (e.Shift && EditMode == false && _TextSelectionStart != -1) {
					if (_TextSelectionEnd == -1) {
						_TextSelectionEnd = _ListMemoChar.Count - 1;
					}
					if (_TextSelectionEnd > 0) {
						_TextSelectionEnd--;
					}
					if (_TextSelectionEnd != -1) {
						InvalidateRect(_TextSelectionStart, _TextSelectionEnd);
					}
				} else if (_EditMode == false && e.Shift == false) {
					SelectPage(_MemoDt.CurPageId - 1);
				}
				break;
			case Keys.Right:
				if (e.Shift && EditMode == false && _TextSelectionStart != -1) {
					if (_TextSelectionEnd == -1) {
						_TextSelectionEnd = _ListMemoChar.Count - 1;
					} else if (_TextSelectionEnd < _ListMemoChar.Count - 1) {
						_TextSelectionEnd++;
					}
					if (_TextSelectionEnd != -1) {
						InvalidateRect(_TextSelectionStart, _TextSelectionEnd);
					}
				} else if (_EditMode == false && e.Shift == false) {
					SelectPage(_MemoDt.CurPageId + 1);
				}
				break;
			case Keys.Up:
				if (e.Shift == false && _EditMode == false) {
					ScrollUpDown(true);
				}
				break;
			case Keys.Down:
				if (e.Shift == false && _EditMode == false) {
					ScrollUpDown(false);
				}
				break;
			case Keys.A:
				if (e.Control && _EditMode == false) {
					// Ctrl+A selects from the first character to the end of the text by leaving
					// the end at -1.
					_TextSelectionStart = 0;
					_TextSelectionEnd = -1;
					Invalidate();
				}
				break;
			case Keys.C:
				if (e.Control) {
					// Ctrl+C copies the selected text if there is a selection, else the image,
					// else the whole text.
					if (EditMode == false && _TextSelectionStart != -1) {
						SetClipText(GetSelectText());
					} else if (SetClipImg() == false) {
						SetClipText();
					}
				}
				break;
			case Keys.V:
				if (e.Control && Clipboard.ContainsImage()) {
					DropImg((Bitmap)Clipboard.GetImage());
				}
				break;
			case Keys.E:
				if (e.Control && _EditMode == false) {
					ChgEditMode(true);
				}
				break;
			}
		}

		// プレビューキーの処理
		// 「テキストボックス・フォーカスがあるとき」に「プレビューキーの処理」される対応。
		private void TbxMemo_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			// Keys seen while the edit box has focus, which happens in edit mode. Ctrl+Z and
			// Ctrl+Y act on drawings only while the image has focus. Ctrl+V pastes an image only
			// if the page has none. Delete removes the selected drawing or its selected point.
			switch (e.KeyCode) {
			case Keys.Escape:
				CForm.MemoDragEnd();
				_MouseDownItem = null;
				_MouseDownFlag = false;
				break;
			case Keys.Z:
				// Ctrl+Z
				if (e.Control && _FocusImg) {
					UndoDrawing();
				}
				break;
			case Keys.Y:
				// Ctrl+Y
				if (e.Control && _FocusImg) {
					RedoDrawing();
				}
				break;
			case Keys.V:
				// クリップボードの内容が画像の場合、貼り付け
				if (e.Control && Clipboard.ContainsImage() && _MemoDt.Bmp == null) {
					DropImg((Bitmap)Clipboard.GetImage());
				}
				break;
			case Keys.Delete:
				// Delete
				if (_FocusImg) {
					if (DeleteDrawing(_SelDrawing, _SelDrawingPointIdx)) {
						// The selection is dropped only when something was removed.
						_SelDrawing = null;
					}
				}
				break;
			}
		}

		// ******************************************************************************
		// テクストボックスイベント
		// ******************************************************************************
		// Ctrl+Sで保存用
		private void TbxMemo_KeyDown(object sender, KeyEventArgs e) {
			// Ctrl+S leaves edit mode, which saves; the key press is then suppressed so the box
			// does not receive it as input.
			if (e.KeyCode == Keys.S && e.Control) {
				// 一旦終了処理を通して、Ctrl+S押下での改行をなくす
				if (_EditMode) {
					ChgEditMode(false);
				}
				e.SuppressKeyPress = true;
			}
			// While the image has focus every key press is suppressed, so typing does not edit the
			// text.
			if (_FocusImg) {
				e.SuppressKeyPress = true;
			}
		}
		// 画像にフォーカスがある時は文字入力しない
		private void TbxMemo_KeyPress(object sender, KeyPressEventArgs e) {
			if (_FocusImg) {
				e.Handled = true;
			}
		}

		// ******************************************************************************
		// フォーム制御
		// ******************************************************************************
		// Disposeメソッド
		protected override void Dispose(bool disposing) {
			// Disposes the designer components, which include the zoom timer.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// ******************************************************************************
		// ツール部品
		// ******************************************************************************
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.TbxMemo = new System.Windows.Forms.TextBox();
			this.TmInval = new System.Windows.Forms.Timer(this.components);
			this.LblZoom = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// TbxMemo
			// 
			this.TbxMemo.AcceptsTab = true;
			this.TbxMemo.AllowDrop = true;
			this.TbxMemo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxMemo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TbxMemo.Location = new System.Drawing.Point(5, 30);
			this.TbxMemo.Multiline = true;
			this.TbxMemo.Name = "TbxMemo";
			this.TbxMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TbxMemo.Size = new System.Drawing.Size(290, 165);
			this.TbxMemo.TabIndex = 0;
			this.TbxMemo.DragDrop += new System.Windows.Forms.DragEventHandler(this.TbxMemo_DragDrop);
			this.TbxMemo.DragEnter += new System.Windows.Forms.DragEventHandler(this.TbxMemo_DragEnter);
			this.TbxMemo.DragOver += new System.Windows.Forms.DragEventHandler(this.TbxMemo_DragOver);
			this.TbxMemo.DragLeave += new System.EventHandler(this.TbxMemo_DragLeave);
			this.TbxMemo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbxMemo_KeyDown);
			this.TbxMemo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TbxMemo_KeyPress);
			this.TbxMemo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TbxMemo_MouseDown);
			this.TbxMemo.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TbxMemo_PreviewKeyDown);
			// 
			// TmInval
			// 
			this.TmInval.Tick += new System.EventHandler(this.TmInval_Tick);
			// 
			// LblZoom
			// 
			this.LblZoom.BackColor = System.Drawing.Color.Black;
			this.LblZoom.ForeColor = System.Drawing.Color.White;
			this.LblZoom.Location = new System.Drawing.Point(105, 100);
			this.LblZoom.Name = "LblZoom";
			this.LblZoom.Size = new System.Drawing.Size(100, 23);
			this.LblZoom.TabIndex = 1;
			this.LblZoom.Text = "× 100%";
			this.LblZoom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CLaunchMemo
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(300, 200);
			this.Controls.Add(this.LblZoom);
			this.Controls.Add(this.TbxMemo);
			this.Name = "CLaunchMemo";
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.CLaunchMemo_Activated);
			this.Deactivate += new System.EventHandler(this.CLaunchMemo_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CLaunchMemo_FormClosing);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CLaunchMemo_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CLaunchMemo_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.CLaunchMemo_DragOver);
			this.DragLeave += new System.EventHandler(this.CLaunchMemo_DragLeave);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CLaunchMemo_Paint);
			this.DoubleClick += new System.EventHandler(this.CLaunchMemo_DoubleClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CLaunchMemo_MouseDown);
			this.MouseEnter += new System.EventHandler(this.CLaunchMemo_MouseEnter);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CLaunchMemo_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CLaunchMemo_MouseUp);
			this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.CLaunchMemo_PreviewKeyDown);
			this.Resize += new System.EventHandler(this.CLaunchMemo_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
