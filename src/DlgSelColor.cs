/*
 * Implements a color-selection dialog with three ways to choose a color: a grid of fixed palette
 * swatches, a hexagonal color wheel, and a hue/value picker with a separate saturation slider.
 * Each surface turns mouse input into a color and passes it to SetSelectedColor. That method is
 * the single place that stores _SelectedColor, finds the matching swatch and hexagon, syncs the
 * R/G/B spinners and hex text box, and repaints. The _IsSetup flag stops the spinner and text-box
 * change events from feeding back into SetSelectedColor while it writes those controls. OK can
 * record the chosen color in an optional history item before the dialog closes with
 * DialogResult.OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CLaunch2.Item;

namespace CLaunch2 {

	public partial class DlgSelColor : Form {
		/// <summary>
		/// A non-Empty selCol becomes both the initial selection and the "previous color" swatch; a
		/// null cpi means OK records no history.
		/// </summary>
		public DlgSelColor(Color selCol, ColPicItem cpi = null) {
			InitializeComponent();
			// The icon is cloned and the font is replaced after InitializeComponent, so these
			// values override the designer's settings.
			Icon = (Icon)Util.ICON_APP.Clone();
			Font = Util.DLG_FONT;

			_ColPicItm = cpi;
			Init(selCol);
		}

		/// <summary>
		/// The swatch and hexagon lists must be built before SetSelectedColor runs, because it
		/// walks both lists to find matches.
		/// </summary>
		void Init(Color selCol) {
			InitColorMaterial();
			InitColorHexagon();
			InitColorPicker();

			// With Color.Empty, _SelectedColor stays Empty, so the new-color box and saturation
			// bar paint nothing until the user picks a color.
			if (selCol != System.Drawing.Color.Empty) {
				SetSelectedColor(selCol, true, true);
				LblPrevColor.Visible = true;
				PbxPrevColor.Visible = true;
				PbxPrevColor.BackColor = selCol;
			}
			else {
				LblPrevColor.Visible = false;
				PbxPrevColor.Visible = false;
			}
		}
	
		#region イベント処理
		//------------------------------------------
		// ボタンイベント
		//------------------------------------------
		void BtnClose_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			Close();
		}
		void BtnOk_Click(object sender, EventArgs e) {
			// The current Color is appended to the history list only when a ColPicItem was passed
			// to the constructor.
			if(_ColPicItm != null) {
				_ColPicItm.AddColPicList(this.Color);
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}
		void BtnCopyRgb_Click(object sender, EventArgs e) {
			// Shows a short tip containing the formatted RGB text in the selected color, then puts
			// the same text on the clipboard.
			TipWnd.ShowTipWnd("RGB値をコピーしました\r\n" + ColPicItem.ToRGBVal(_SelectedColor, false), 1000, _SelectedColor, this);
			Util.ClipboardSetData(ColPicItem.ToRGBVal(_SelectedColor, false));
		}
		void BtnCopyHex_Click(object sender, EventArgs e) {
			TipWnd.ShowTipWnd("HEX値をコピーしました\r\n" + ColPicItem.ToHEXVal(_SelectedColor), 1000, _SelectedColor, this);
			Util.ClipboardSetData(ColPicItem.ToHEXVal(_SelectedColor));
		}

		#region カラーピッカー
		void InitColorPicker() {
			InitColorPicker(1f);
		}
		/// <summary>
		/// Fills the 256x256 bitmap so that column i uses hue i*2π/255 (0 to 2π left to right) and
		/// row Y uses value (255-Y)/255, so the top row is brightest. Only s=1 is used here;
		/// saturation changes are applied later at paint time through a color matrix.
		/// </summary>
		void InitColorPicker(float s) {
			if (_BmpPickerColor == null) {
				_BmpPickerColor = new Bitmap(1024/4, 1024/4);
			}

			int X = 0;
			int Y = 0;
			for (int h = 255; h >= 0; h--) {
				X = 0;
				for (int i = 0; i < 256; i++) {
					Color c = Util.HsvToRgb((i * 2 * Math.PI) / 255, s, (double)h/255);
					_BmpPickerColor.SetPixel(X, Y, c);
					X++;
				}
				Y++;
			}
		}
		void PbxPicker_Paint(object sender, PaintEventArgs e) {
			if (_BmpPickerColor != null) {
				// Saturation matrix with luminance weights: at saturation 1 it is the identity,
				// and at 0 every channel becomes 0.3086R+0.6094G+0.0820B (gray). For example, at
				// 0.5, Matrix00 = 0.5*0.3086+0.5 = 0.6543.
				ColorMatrix cm = new ColorMatrix();
				cm.Matrix00 = (1.0f - _SelectedPickerColorSaturation) * 0.3086f + _SelectedPickerColorSaturation;
				cm.Matrix01 = (1.0f - _SelectedPickerColorSaturation) * 0.3086f;
				cm.Matrix02 = (1.0f - _SelectedPickerColorSaturation) * 0.3086f;
				cm.Matrix10 = (1.0f - _SelectedPickerColorSaturation) * 0.6094f;
				cm.Matrix11 = (1.0f - _SelectedPickerColorSaturation) * 0.6094f + _SelectedPickerColorSaturation;
				cm.Matrix12 = (1.0f - _SelectedPickerColorSaturation) * 0.6094f;
				cm.Matrix20 = (1.0f - _SelectedPickerColorSaturation) * 0.0820f;
				cm.Matrix21 = (1.0f - _SelectedPickerColorSaturation) * 0.0820f;
				cm.Matrix22 = (1.0f - _SelectedPickerColorSaturation) * 0.0820f + _SelectedPickerColorSaturation;
				cm.Matrix33 = 1.0f;
				cm.Matrix44 = 1.0f;

				ImageAttributes ia = new ImageAttributes();
				ia.SetColorMatrix(cm);

				// The bitmap is drawn at offset (5,5), which is why the mouse handlers subtract 5
				// from the event coordinates.
				e.Graphics.DrawImage(_BmpPickerColor, new Rectangle(5, 5, _BmpPickerColor.Width, _BmpPickerColor.Height), 0, 0, _BmpPickerColor.Width, _BmpPickerColor.Height, GraphicsUnit.Pixel, ia);
			}

			if (_SelectedPickerColorPt.Y >= 0 && _SelectedPickerColorPt.X < 256 && _SelectedPickerColorPt.Y >= 0 && _SelectedPickerColorPt.Y < 256) {
				// The 6x6 ellipse starts at point+2, so its center falls at point+5, the same
				// pixel in bitmap space after the 5px draw offset.
				e.Graphics.DrawEllipse(_SelectedOutPenUC, _SelectedPickerColorPt.X + 2, _SelectedPickerColorPt.Y + 2, 6, 6);
				e.Graphics.DrawEllipse(_SelectedInPenUC, _SelectedPickerColorPt.X + 2, _SelectedPickerColorPt.Y + 2, 6, 6);
			}
		}
		void PbxPicker_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_PbxPickerSpuitMode = true;
				// Forwarding the press to MouseMove selects the color under the cursor at once,
				// without waiting for movement.
				PbxPicker_MouseMove(sender, e);
			}
		}
		void PbxPicker_MouseMove(object sender, MouseEventArgs e) {
			if (_PbxPickerSpuitMode == true) {
				GetPickerColor(e.X - 5, e.Y - 5);
			}
		}
		/// <summary>
		/// Works out the color from the coordinates rather than reading the bitmap, so it reflects
		/// the current slider saturation. For example, y=0 gives value 1, y=255 gives value 0, and
		/// x=128 gives hue about 3.15 rad. Points outside 0..255 are ignored, including the initial
		/// (-1,-1) marker position.
		/// </summary>
		void GetPickerColor(int x, int y) {
			if (x < 0 || x >= 256 || y < 0 || y >= 256) return;

			float CX = x;
			float CY = y;

			Color c = Color.Empty;
			if (0 <= CX && CX < 256 && 0 <= CY && CY < 256) {
				c = Util.HsvToRgb((CX * 2 * Math.PI) / 255, _SelectedPickerColorSaturation, 1 - CY / (255));
			}
			else return;
			// Selecting and repainting happen only when the computed color differs from the last
			// one, so moving within a single color does nothing.
			if (_OnMousePickerColor != c) {
				_OnMousePickerColor = c;
				_SelectedPickerColorPt = new Point(x, y);
				PbxPicker.Invalidate();
				SetSelectedColor(_OnMousePickerColor, true, true);
			}
		}
		void PbxPicker_MouseUp(object sender, MouseEventArgs e) {
			_PbxPickerSpuitMode = false;
		}
		void PbxPicker_DoubleClick(object sender, EventArgs e) {
			// Double-click confirms only after at least one picker color has been chosen.
			if (_OnMousePickerColor != System.Drawing.Color.Empty) {
				BtnOk_Click(null, EventArgs.Empty);
			}
		}
		#endregion

		#region カラーピッカーバー
		//------------------------------------------
		// カラーピッカーバーイベント
		//------------------------------------------
		void PbxPickerSBar_Paint(object sender, PaintEventArgs e) {
			// Draws a vertical gradient bar with a line and two triangles at the stored slider
			// position, shifted by the same 5px inset as the bar rectangle.
			if (_SelectedColor != System.Drawing.Color.Empty) {
				Rectangle rect = new Rectangle(5, 5, PbxPickerSBar.Width - 10, PbxPickerSBar.Height - 10);
				LinearGradientBrush lgb = new LinearGradientBrush(rect, Color.White, Color.DimGray, LinearGradientMode.Vertical);
				e.Graphics.FillRectangle(lgb, rect);

				// 線
				int Y = _SelectedPickerColorSaturatioPtY + 5;
				e.Graphics.DrawLine(Pens.Black, rect.Left, Y, rect.Right, Y);

				// ポリゴン
				Point[] points1 = {
					new Point(rect.Left, Y),
					new Point(rect.Left - 3, Y - 3),
					new Point(rect.Left - 3, Y + 3)
				};
				Point[] points2 = {
					new Point(rect.Right, Y),
					new Point(rect.Right + 3, Y - 3),
					new Point(rect.Right + 3, Y + 3)
				};
				e.Graphics.FillPolygon(Brushes.Black, points1);
				e.Graphics.FillPolygon(Brushes.Black, points2);

				lgb.Dispose();
			}
		}
		void PbxPickerSBar_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_PbxPickerSBarSpuitMode = true;
				PbxPickerSBar_MouseMove(sender, e);
			}
		}
		void PbxPickerSBar_MouseMove(object sender, MouseEventArgs e) {
			if (_PbxPickerSBarSpuitMode == true) {
				// Maps bar y 0..255 to saturation 1 - y/255: y=0 gives 1, y=51 gives 0.8, and
				// y=255 gives 0.
				int y = e.Y - 5;
				if (y < 0 || y >= 256) return;
				_SelectedPickerColorSaturatioPtY = y;
				float s = (1 - y / 255f);
				if (_SelectedPickerColorSaturation != s) {
					_SelectedPickerColorSaturation = s;
					PbxPicker.Invalidate();
					PbxPickerSBar.Invalidate();
					// Re-evaluates the picker at the last picked point so the selected color
					// follows the new saturation; if nothing was picked yet, the (-1,-1) point is
					// rejected.
					GetPickerColor(_SelectedPickerColorPt.X, _SelectedPickerColorPt.Y);
				}

			}
		}
		void PbxPickerSBar_MouseUp(object sender, MouseEventArgs e) {
			_PbxPickerSBarSpuitMode = false;
		}
		#endregion

		#region カラー選択(ヘキサゴン)
		//------------------------------------------
		// ヘキサゴンイベント
		//------------------------------------------
		void InitColorHexagon() {
			// Builds the wheel around center (136,120) from hexagons of radius 10. D is the step
			// to a neighbor at angle i*60°, and E is the step at (i+2)*60°, both √3*10 ≈ 17.32
			// long, so adjacent cells touch edge to edge.
			_ColorHexagonArray = new ArrayList();

			float radius = 10;
			for (int i = 0; i < 6; i++) {
				double stdDx = Math.Sqrt(3) * radius * Math.Cos((i * Math.PI) / 3);
				double stdDy = Math.Sqrt(3) * radius * Math.Sin((i * Math.PI) / 3);
				double stdEx = Math.Sqrt(3) * radius * Math.Cos(((i + 2) * Math.PI) / 3);
				double stdEy = Math.Sqrt(3) * radius * Math.Sin(((i + 2) * Math.PI) / 3);

				Color c;
				// In sector i, ring x holds x cells stepped along E, with hue (i + y/x)*60° and
				// saturation x/6 at full value. This gives 1+2+…+6 = 21 cells per sector, plus the
				// single center cell made in sector 0. For example, i=0, x=6, y=0 is pure red at
				// saturation 1, centered near (239.9,120).
				for (int x = 0; x < 7; x++) {
					for (int y = 0; y < x || (i == 0 && x == 0 && y == 0); y++) {
						c = Util.HsvToRgb((((double)i + (double)y / (double)x) * Math.PI) / 3, (double)x / 6.0, 1);

						double newCenterX = 136 + (x * stdDx) + (y * stdEx);
						double newCenterY = 120 + (x * stdDy) + (y * stdEy);

						ColorData.AddArray(_ColorHexagonArray, c, GetHexagon(new PointF((float)newCenterX, (float)newCenterY), radius, 0));
					}
				}
				// Large white and black hexagons (radius 17) flank a gray strip under the wheel.
				ColorData.AddArray(_ColorHexagonArray, Color.White, GetHexagon(new PointF(48, 246), 17, 0));
				ColorData.AddArray(_ColorHexagonArray, Color.Black, GetHexagon(new PointF(226, 246), 17, 0));

				int px = 78, py = 240;
				int[] col = { 248, 221, 178, 128, 95, 51, 28, 8 };
				int[] mid = { 234, 192, 150, 119, 77, 41, 17 };
				for (int i2 = 0; i2 < col.Length; i2++) {
					c = Color.FromArgb(col[i2], col[i2], col[i2]);
					ColorData.AddArray(_ColorHexagonArray, c, GetHexagon(new PointF(px, py), radius, 0));
					px += 17;
				}

				// The second gray row starts 8px further right and 14px lower than the first, so
				// its cells sit between those of the row above.
				px = 86;
				py = 254;
				for (int i2 = 0; i2 < mid.Length; i2++) {
					c = Color.FromArgb(mid[i2], mid[i2], mid[i2]);
					ColorData.AddArray(_ColorHexagonArray, c, GetHexagon(new PointF(px, py), radius, 0));
					px += 17;
				}
			}
		}
		/// <summary>
		/// ヘキサゴンの座標を返します
		/// </summary>
		/// <param name="center">中心</param>
		/// <param name="radius">大きさ</param>
		/// <param name="rotate">6頂点の初期位置(値:0~1)</param>
		/// <returns>取得情報</returns>
		PointF[] GetHexagon(PointF center, double radius, double rotate) {
			int max = 6;
			PointF[] pList = new PointF[max];
			
			for (int i=0; i<max; i++) {
				PointF p = new PointF();
				p.X = (float)(Math.Sin((i + rotate) * (Math.PI * 2) / max) * radius) + center.X;
				p.Y = (float)(Math.Cos((i + rotate) * (Math.PI * 2) / max) * radius) + center.Y;
				pList[i] = p;
			}
			return pList;
		}
		void PbxHexagon_Paint(object sender, PaintEventArgs e) {
			foreach (ColorData cd in _ColorHexagonArray) {
				e.Graphics.FillPolygon(cd.FgBr, cd.Ps);
			}
			if (_SelectedHexagon != null) {
				e.Graphics.DrawPolygon(_SelectedPen, _SelectedHexagon.Ps);
			}
			if (_OnMouseHexagon != null) {
				e.Graphics.DrawPolygon(_OnMousePen, _OnMouseHexagon.Ps);
			}
		}
		void PbxHexagon_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_PbxHexagonSpuitMode = true;
				PbxHexagon_MouseMove(sender, e);
			}
		}
		/// <summary>
		/// Ps_Contains counts strict edge crossings along a horizontal segment from the point to
		/// x=250, and an odd count means inside. The first matching hexagon wins, and null means
		/// the cursor is over no cell.
		/// </summary>
		void PbxHexagon_MouseMove(object sender, MouseEventArgs e) {
			ColorData cData = null;
			foreach (ColorData cd in _ColorHexagonArray) {
				if (cd.Ps_Contains(e.X, e.Y)) {
					cData = cd;
					break;
				}
			}
			if (_OnMouseHexagon != cData) {
				_OnMouseHexagon = cData;
				PbxHexagon.Invalidate();
			}
			// While the button is held, dragging across cells selects each one in turn; hovering
			// alone only moves the orange outline.
			if (_PbxHexagonSpuitMode == true && _OnMouseHexagon != null) {
				if (_OnMouseHexagon != _SelectedHexagon) {
					SetSelectedColor(_OnMouseHexagon.Fg, true, true);
				}
			}
		}
		void PbxHexagon_MouseUp(object sender, MouseEventArgs e) {
			_PbxHexagonSpuitMode = false;
		}
		void PbxHexagon_DoubleClick(object sender, EventArgs e) {
			// Both must be non-null, so a double-click confirms only when the cursor is still over
			// a cell and a hexagon is selected.
			if (_SelectedHexagon != null && _OnMouseHexagon != null) {
				BtnOk_Click(null, EventArgs.Empty);
			}
		}
		#endregion

		#region カラー選択(マテリアル)
		//------------------------------------------
		// マテリアルグリッドイベント
		//------------------------------------------
		Color rgb(int r, int g, int b) { return Color.FromArgb(r, g, b); }
		/// <summary>
		/// Each row is one color family: index 0 is the base shade, 1–10 run from light to dark,
		/// and 11–14 are accents. White or black fills the accent slots of the last three rows.
		/// </summary>
		Color[,] GetMaterialDesignColors() {
			// Material Design Color
			Color[,] c = 
			{
				{rgb(244, 67, 54), rgb(255, 235, 238), rgb(255, 205, 210), rgb(239, 154, 154), rgb(229, 115, 115), rgb(239, 83, 80), rgb(244, 67, 54), rgb(229, 57, 53), rgb(211, 47, 47), rgb(198, 40, 40), rgb(183, 28, 28), rgb(255, 138, 128), rgb(255, 82, 82), rgb(255, 23, 68), rgb(213, 0, 0)},
				{rgb(233, 30, 99), rgb(252, 228, 236), rgb(248, 187, 208), rgb(244, 143, 177), rgb(240, 98, 146), rgb(236, 64, 122), rgb(233, 30, 99), rgb(216, 27, 96), rgb(194, 24, 91), rgb(173, 20, 87), rgb(136, 14, 79), rgb(255, 128, 171), rgb(255, 64, 129), rgb(245, 0, 87), rgb(197, 17, 98)},
				{rgb(156, 39, 176), rgb(243, 229, 245), rgb(225, 190, 231), rgb(206, 147, 216), rgb(186, 104, 200), rgb(171, 71, 188), rgb(156, 39, 176), rgb(142, 36, 170), rgb(123, 31, 162), rgb(106, 27, 154), rgb(74, 20, 140), rgb(234, 128, 252), rgb(224, 64, 251), rgb(213, 0, 249), rgb(170, 0, 255)},
				{rgb(103, 58, 183), rgb(237, 231, 246), rgb(209, 196, 233), rgb(179, 157, 219), rgb(149, 117, 205), rgb(126, 87, 194), rgb(103, 58, 183), rgb(94, 53, 177), rgb(81, 45, 168), rgb(69, 39, 160), rgb(49, 27, 146), rgb(179, 136, 255), rgb(124, 77, 255), rgb(101, 31, 255), rgb(98, 0, 234)},
				{rgb(63, 81, 181), rgb(232, 234, 246), rgb(197, 202, 233), rgb(159, 168, 218), rgb(121, 134, 203), rgb(92, 107, 192), rgb(63, 81, 181), rgb(57, 73, 171), rgb(48, 63, 159), rgb(40, 53, 147), rgb(26, 35, 126), rgb(140, 158, 255), rgb(83, 109, 254), rgb(61, 90, 254), rgb(48, 79, 254)},
				{rgb(33, 150, 243), rgb(227, 242, 253), rgb(187, 222, 251), rgb(144, 202, 249), rgb(100, 181, 246), rgb(66, 165, 245), rgb(33, 150, 243), rgb(30, 136, 229), rgb(25, 118, 210), rgb(21, 101, 192), rgb(13, 71, 161), rgb(130, 177, 255), rgb(68, 138, 255), rgb(41, 121, 255), rgb(41, 98, 255)},
				{rgb(3, 169, 244), rgb(225, 245, 254), rgb(179, 229, 252), rgb(129, 212, 250), rgb(79, 195, 247), rgb(41, 182, 246), rgb(3, 169, 244), rgb(3, 155, 229), rgb(2, 136, 209), rgb(2, 119, 189), rgb(1, 87, 155), rgb(128, 216, 255), rgb(64, 196, 255), rgb(0, 176, 255), rgb(0, 145, 234)},
				{rgb(0, 188, 212), rgb(224, 247, 250), rgb(178, 235, 242), rgb(128, 222, 234), rgb(77, 208, 225), rgb(38, 198, 218), rgb(0, 188, 212), rgb(0, 172, 193), rgb(0, 151, 167), rgb(0, 131, 143), rgb(0, 96, 100), rgb(132, 255, 255), rgb(24, 255, 255), rgb(0, 229, 255), rgb(0, 184, 212)},
				{rgb(0, 150, 136), rgb(224, 242, 241), rgb(178, 223, 219), rgb(128, 203, 196), rgb(77, 182, 172), rgb(38, 166, 154), rgb(0, 150, 136), rgb(0, 137, 123), rgb(0, 121, 107), rgb(0, 105, 92), rgb(0, 77, 64), rgb(167, 255, 235), rgb(100, 255, 218), rgb(29, 233, 182), rgb(0, 191, 165)},
				{rgb(76, 175, 80), rgb(232, 245, 233), rgb(200, 230, 201), rgb(165, 214, 167), rgb(129, 199, 132), rgb(102, 187, 106), rgb(76, 175, 80), rgb(67, 160, 71), rgb(56, 142, 60), rgb(46, 125, 50), rgb(27, 94, 32), rgb(185, 246, 202), rgb(105, 240, 174), rgb(0, 230, 118), rgb(0, 200, 83)},
				{rgb(139, 195, 74), rgb(241, 248, 233), rgb(220, 237, 200), rgb(197, 225, 165), rgb(174, 213, 129), rgb(156, 204, 101), rgb(139, 195, 74), rgb(124, 179, 66), rgb(104, 159, 56), rgb(85, 139, 47), rgb(51, 105, 30), rgb(204, 255, 144), rgb(178, 255, 89), rgb(118, 255, 3), rgb(100, 221, 23)},
				{rgb(205, 220, 57), rgb(249, 251, 231), rgb(240, 244, 195), rgb(230, 238, 156), rgb(220, 231, 117), rgb(212, 225, 87), rgb(205, 220, 57), rgb(192, 202, 51), rgb(175, 180, 43), rgb(158, 157, 36), rgb(130, 119, 23), rgb(244, 255, 129), rgb(238, 255, 65), rgb(198, 255, 0), rgb(174, 234, 0)},
				{rgb(255, 235, 59), rgb(255, 253, 231), rgb(255, 249, 196), rgb(255, 245, 157), rgb(255, 241, 118), rgb(255, 238, 88), rgb(255, 235, 59), rgb(253, 216, 53), rgb(251, 192, 45), rgb(249, 168, 37), rgb(245, 127, 23), rgb(255, 255, 141), rgb(255, 253, 0), rgb(255, 234, 0), rgb(255, 214, 0)},
				{rgb(255, 193, 7), rgb(255, 248, 225), rgb(255, 236, 179), rgb(255, 224, 130), rgb(255, 213, 79), rgb(255, 202, 40), rgb(255, 193, 7), rgb(255, 179, 0), rgb(255, 160, 0), rgb(255, 143, 0), rgb(255, 111, 0), rgb(255, 229, 127), rgb(255, 215, 64), rgb(255, 196, 0), rgb(255, 171, 0)},
				{rgb(255, 152, 0), rgb(255, 243, 224), rgb(255, 224, 178), rgb(255, 204, 128), rgb(255, 183, 77), rgb(255, 167, 38), rgb(255, 152, 0), rgb(251, 140, 0), rgb(245, 124, 0), rgb(239, 108, 0), rgb(230, 81, 0), rgb(255, 209, 128), rgb(255, 171, 64), rgb(255, 145, 0), rgb(255, 109, 0)},
				{rgb(255, 87, 34), rgb(251, 233, 231), rgb(255, 204, 188), rgb(255, 171, 145), rgb(255, 138, 101), rgb(255, 112, 67), rgb(255, 87, 34), rgb(244, 81, 30), rgb(230, 74, 25), rgb(216, 67, 21), rgb(191, 54, 12), rgb(255, 158, 128), rgb(255, 110, 64), rgb(255, 61, 0), rgb(221, 44, 0)},
				{rgb(121, 85, 72), rgb(239, 235, 233), rgb(215, 204, 200), rgb(188, 170, 164), rgb(161, 136, 127), rgb(141, 110, 99), rgb(121, 85, 72), rgb(109, 76, 65), rgb(93, 64, 55), rgb(78, 52, 46), rgb(62, 39, 35), Color.White, Color.White, Color.White, Color.White},
				{rgb(96, 125, 139), rgb(236, 239, 241), rgb(207, 216, 220), rgb(176, 190, 197), rgb(144, 164, 174), rgb(120, 144, 156), rgb(96, 125, 139), rgb(84, 110, 122), rgb(69, 90, 100), rgb(55, 71, 79), rgb(38, 50, 56), Color.White, Color.White, Color.White, Color.White},
				{rgb(158, 158, 158), rgb(250, 250, 250), rgb(245, 245, 245), rgb(238, 238, 238), rgb(224, 224, 224), rgb(189, 189, 189), rgb(158, 158, 158), rgb(117, 117, 117), rgb(97, 97, 97), rgb(66, 66, 66), rgb(33, 33, 33), Color.White, Color.White, Color.White, Color.Black},
			};
			return c;
		}
		/// <summary>
		/// Each palette row becomes a screen column at X = 5 + i*16. Entries stack downward from
		/// Y=5 in 16px steps, but with a 19px step after k=0 and after k=10 to set off the base,
		/// shade and accent groups. For example, k=1 sits at Y=24, k=10 at 168, k=11 at 187, and
		/// k=14 at 235.
		/// </summary>
		void InitColorMaterial() {
			_DefaultColorMaterialArray = new ArrayList();

			int Ys = 5;
			int X = 5;
			int Y = Ys;
			int w = 14, h = 14;
			int space = 5;
			int space2 = 2;
			int addspace = 2;

			Color[,] cArray = GetMaterialDesignColors();
			for (int i = 0; i < cArray.GetLength(0); i++) {
				Y = Ys;
				for (int k = 0; k < cArray.GetLength(1); k++) {
					// A Color.Empty entry is skipped without advancing Y, so later entries in that
					// column move up to fill the gap.
					if (cArray[i, k] == System.Drawing.Color.Empty) continue;
					ColorData.AddArray(_DefaultColorMaterialArray, cArray[i, k], X, Y, w, h);
					if (k == 0 || k == 10) {
						Y += h + space;
					}
					else {
						Y += h + space2;
					}
				}
				X += w + addspace;
			}

			// ColorData設定
			_ColorMaterialArray = new ArrayList(_DefaultColorMaterialArray);
		}
		void PbxMaterial_Paint(object sender, PaintEventArgs e) {
			foreach (ColorData c in _ColorMaterialArray) {
				e.Graphics.FillRectangle(c.FgBr, c.Rect);
			}
			if (_SelectedMaterial != null) {
				e.Graphics.DrawRectangle(_SelectedPen, _SelectedMaterial.Rect);
			}
			if (_OnMouseMaterial != null) {
				e.Graphics.DrawRectangle(_OnMousePen, _OnMouseMaterial.Rect);
			}
		}
		void PbxMaterial_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				_PbxMaterialSpuitMode = true;
				PbxMaterial_MouseMove(sender, e);
			}
		}
		/// <summary>
		/// Rectangle hit test in list order; the first match wins.
		/// </summary>
		void PbxMaterial_MouseMove(object sender, MouseEventArgs e) {
			ColorData cData = null;
			foreach (ColorData c in _ColorMaterialArray) {
				if (c.Rect_Contains(e.X, e.Y)) {
					cData = c;
					break;
				}
			}
			if (_OnMouseMaterial != cData) {
				_OnMouseMaterial = cData;
				PbxMaterial.Invalidate();
			}
			if (_PbxMaterialSpuitMode == true && _OnMouseMaterial != null) {
				if (_OnMouseMaterial != _SelectedMaterial) {
					SetSelectedColor(_OnMouseMaterial.Fg, true, true);
				}
			}
		}
		void PbxMaterial_MouseUp(object sender, MouseEventArgs e) {
			_PbxMaterialSpuitMode = false;
		}
		void PbxMaterial_DoubleClick(object sender, EventArgs e) {
			if (_SelectedMaterial != null && _OnMouseMaterial != null) {
				BtnOk_Click(null, EventArgs.Empty);
			}
		}
		#endregion

		#region カラーピッカー選択
		//------------------------------------------
		// カラー表示
		//------------------------------------------
		void PbxSelColor_Paint(object sender, PaintEventArgs e) {
			if (_SelectedColor != System.Drawing.Color.Empty) {
				e.Graphics.FillRectangle(_SelectedBr, 0, 0, PbxSelColor.Width, PbxSelColor.Height);
			}
		}
		#endregion

		#region 共通イベント
		//------------------------------------------
		// NumUpDown
		//------------------------------------------
		void NumRGB_ValueChanged(object sender, EventArgs e) {
			// Skipped while SetSelectedColor writes the spinners; otherwise assigning each of R, G
			// and B would re-enter with partially updated values.
			if (_IsSetup == true) return;

			int r = Convert.ToInt32(NumR.Value);
			int g = Convert.ToInt32(NumG.Value);
			int b = Convert.ToInt32(NumB.Value);
			// Passes rgbSet=false so the spinner the user is changing is not rewritten, while the
			// hex text is updated.
			SetSelectedColor(Color.FromArgb(r, g, b), false, true);
		}
		void TbxHex_TextChanged(object sender, EventArgs e) {
			if (_IsSetup == true) return;
			try {
				// Only a full six-character entry is parsed, for example "FF8000" becomes
				// 255,128,0. Invalid hex such as "GG0000" throws, and the exception is discarded,
				// leaving the previous color in place.
				if (this.TbxHex.TextLength == 6) {
					int red = Int32.Parse(this.TbxHex.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
					int green = Int32.Parse(this.TbxHex.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
					int blue = Int32.Parse(this.TbxHex.Text.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

					// Passes hexSet=false so the text the user is typing is not replaced by
					// reformatted text.
					SetSelectedColor(Color.FromArgb(red, green, blue), true, false);
				}
			} catch { }
		}

		void SetSelectedColor (System.Drawing.Color selC, bool rgbSet, bool hexSet) {
			_IsSetup = true;
			_SelectedColor = selC;
			_SelectedBr = new System.Drawing.SolidBrush(_SelectedColor);

			// No break in the loop, so the last equal swatch wins. For example, a base color that
			// also appears at shade index 6 selects the later entry. A color with no matching
			// swatch leaves the selection null.
			_SelectedMaterial = null;
			foreach (ColorData c in _ColorMaterialArray) {
				if (c.Fg == selC) {
					_SelectedMaterial = c;
				}
			}

			_SelectedHexagon = null;
			foreach (ColorData c in _ColorHexagonArray) {
				if (c.Fg == selC) {
					_SelectedHexagon = c;
				}
			}

			if (rgbSet) {
				NumR.Value = _SelectedColor.R;
				NumG.Value = _SelectedColor.G;
				NumB.Value = _SelectedColor.B;
			}

			if (hexSet) {
				// Writes the color as six uppercase hex digits, for example 255,128,0 becomes
				// "FF8000".
				TbxHex.Text = String.Format("{0:X2}{1:X2}{2:X2}", _SelectedColor.R, _SelectedColor.G, _SelectedColor.B);
			}

			PbxSelColor.Invalidate();
			PbxMaterial.Invalidate();
			PbxHexagon.Invalidate();

			// Cleared only at the end, so every change event raised by the writes above is
			// ignored.
			_IsSetup = false;
		}
		#endregion
		#endregion
	}
}
