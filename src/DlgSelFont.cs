using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;

namespace CLaunch2
{
	/// <summary>
	/// フォント選択ダイアログ
	/// The system font dialog cannot list the fonts loaded from the font folder, so this dialog
	/// lists both. Any result other than Cancel means the choice is taken.
	/// </summary>
	public partial class DlgSelFont : Form
	{
		#region フィールド

		/// <summary>
		/// フォント一覧の項目
		/// </summary>
		private class FontListItem
		{
			public FontFamily Family;
			public bool Cstm;
			public FontListItem(FontFamily ff, bool cstm)
			{
				Family = ff;
				Cstm = cstm;
			}
			public string Name { get { return Family.Name; } }
			public override string ToString()
			{
				// Fonts from the font folder are marked so they can be told from installed ones.
				return Cstm ? Name + "　（フォントフォルダ）" : Name;
			}
		}

		private static readonly float[] FONT_SIZE_LIST = new float[] {
			8f, 9f, 10f, 10.5f, 11f, 12f, 14f, 16f, 18f, 20f, 22f, 24f, 26f, 28f, 36f, 48f, 72f
		};

		private CLaunchEnv.FontPrm _SelectFontPrm;

		private Font _SelectFont;

		private bool _IsSetup;

		private Font _PreviewFont;

		#endregion

		#region プロパティ

		/// <summary>
		/// 選択したフォント
		/// </summary>
		public Font SelectFont
		{
			get { return _SelectFont; }
		}

		/// <summary>
		/// 選択したフォントのパラメータ
		/// </summary>
		public CLaunchEnv.FontPrm SelectFontPrm
		{
			get { return _SelectFontPrm; }
		}

		/// <summary>
		/// 選択したフォント名
		/// </summary>
		public string FontName
		{
			get { return _SelectFontPrm.Name; }
		}

		/// <summary>
		/// 選択したフォントサイズ（ポイント）
		/// </summary>
		public float FontSize
		{
			get { return _SelectFontPrm.Size; }
		}

		#endregion

		#region コンストラクタ・初期化処理

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DlgSelFont(Font font)
		{
			InitializeComponent();

			// アイコン設定
			Icon = (Icon)Util.ICON_APP.Clone();

			Font = Util.DLG_FONT;

			if (font == null)
			{
				font = Util.DLG_FONT;
			}

			// The starting values are also the result until OK is pressed.
			_SelectFontPrm = new CLaunchEnv.FontPrm(font.Name, font.SizeInPoints);
			_SelectFontPrm.Bold = font.Bold;
			_SelectFontPrm.Italic = font.Italic;
			_SelectFontPrm.Cstm = (CLaunchEnv.GetFontFamily(font.Name) != null);
			_SelectFont = font;

			Init();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Init()
		{
			_IsSetup = true;

			// フォント一覧
			List<FontListItem> list = new List<FontListItem>();
			FontFamily[] pff = CLaunchEnv.PrivateFontFamilies;
			if (pff != null)
			{
				foreach (FontFamily ff in pff)
				{
					list.Add(new FontListItem(ff, true));
				}
			}
			// A family is listed once, in name order, even where the collection repeats it.
			SortedDictionary<string, FontFamily> inst = new SortedDictionary<string, FontFamily>(StringComparer.CurrentCultureIgnoreCase);
			using (InstalledFontCollection ifc = new InstalledFontCollection())
			{
				foreach (FontFamily ff in ifc.Families)
				{
					if (!inst.ContainsKey(ff.Name))
					{
						inst.Add(ff.Name, ff);
					}
				}
			}
			foreach (FontFamily ff in inst.Values)
			{
				list.Add(new FontListItem(ff, false));
			}
			LbxFont.Items.AddRange(list.ToArray());

			foreach (float sz in FONT_SIZE_LIST)
			{
				CmbSize.Items.Add(sz.ToString(CultureInfo.InvariantCulture));
			}

			// 初期値
			for (int i = 0; i < LbxFont.Items.Count; i++)
			{
				FontListItem fi = (FontListItem)LbxFont.Items[i];
				if (fi.Cstm == _SelectFontPrm.Cstm && fi.Name == _SelectFontPrm.Name)
				{
					LbxFont.SelectedIndex = i;
					break;
				}
			}
			CmbSize.Text = _SelectFontPrm.Size.ToString(CultureInfo.InvariantCulture);
			ChkBold.Checked = _SelectFontPrm.Bold;
			ChkItalic.Checked = _SelectFontPrm.Italic;

			_IsSetup = false;

			SetPreview();
		}

		#endregion

		#region 処理

		/// <summary>
		/// 入力中のサイズ。不正な時は0
		/// </summary>
		private float InputSize
		{
			get
			{
				float sz;
				if (float.TryParse(CmbSize.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out sz) && sz >= 1f && sz <= 500f)
				{
					return sz;
				}
				return 0f;
			}
		}

		/// <summary>
		/// 入力中のスタイル
		/// </summary>
		private FontStyle InputStyle
		{
			get
			{
				FontStyle fs = FontStyle.Regular;
				if (ChkBold.Checked)
					fs |= FontStyle.Bold;
				if (ChkItalic.Checked)
					fs |= FontStyle.Italic;
				return fs;
			}
		}

		/// <summary>
		/// プレビュー表示
		/// </summary>
		private void SetPreview()
		{
			if (_IsSetup)
			{
				return;
			}

			FontListItem fi = LbxFont.SelectedItem as FontListItem;
			float sz = InputSize;

			bool ok = (fi != null && sz > 0f);
			BtnOk.Enabled = ok;

			// Only the preview font made here is disposed, never the shared dialog font.
			Font old = _PreviewFont;
			_PreviewFont = null;
			if (ok)
			{
				// A style the family lacks has no font to show; the dialog font stands in.
				try
				{
					_PreviewFont = new Font(fi.Family, sz, InputStyle);
				}
				catch (ArgumentException)
				{
				}
			}
			LblPreview.Font = _PreviewFont ?? Util.DLG_FONT;
			LblPreview.Text = "AaBbYyZz 0123 あいうえお アイウエオ 永字";
			if (old != null)
			{
				old.Dispose();
			}
		}

		#endregion

		#region イベント

		/// <summary>
		/// OKボタンクリック
		/// </summary>
		private void BtnOk_Click(object sender, EventArgs e)
		{
			FontListItem fi = LbxFont.SelectedItem as FontListItem;
			if (fi == null || InputSize <= 0f)
			{
				return;
			}

			CLaunchEnv.FontPrm prm = new CLaunchEnv.FontPrm(fi.Name, InputSize);
			prm.Bold = ChkBold.Checked;
			prm.Italic = ChkItalic.Checked;
			prm.Cstm = fi.Cstm;

			_SelectFontPrm = prm;
			_SelectFont = prm.CreateFont();

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// キャンセルボタンクリック
		/// </summary>
		private void BtnClose_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void LbxFont_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetPreview();
		}

		private void CmbSize_TextChanged(object sender, EventArgs e)
		{
			SetPreview();
		}

		private void ChkStyle_CheckedChanged(object sender, EventArgs e)
		{
			SetPreview();
		}

		private void LbxFont_DoubleClick(object sender, EventArgs e)
		{
			if (BtnOk.Enabled)
			{
				BtnOk_Click(sender, e);
			}
		}

		#endregion
	}
}
