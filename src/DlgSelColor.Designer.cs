namespace CLaunch2 {
	public partial class DlgSelColor : System.Windows.Forms.Form {
		//------------------------------------------
		// プロパティ
		//------------------------------------------
		public System.Drawing.Color Color { 
			get { return _SelectedColor; } 
			set {
				if (value != System.Drawing.Color.Empty) {
					SetSelectedColor(value, true, true);
					LblPrevColor.Visible = true;
					PbxPrevColor.Visible = true;
					PbxPrevColor.BackColor = value;
				}
				else {
					LblPrevColor.Visible = false;
					PbxPrevColor.Visible = false;
				}
			}
		}
		System.Drawing.Color _SelectedColor = System.Drawing.Color.Empty;

		public int[] CustomColors {
			get { return _CustomColors; }
			set {
				_CustomColors = value;
				
				_CustomColorMaterialArray = new System.Collections.ArrayList();
				if (_CustomColors != null) {
					int x = 5, y = 263;
					int w = 14, h = 14;
					int space = 2;
					for (int i = 0; i < _CustomColors.Length; i++) {
						if (i >= 19) break;
						ColorData.AddArray(_CustomColorMaterialArray, System.Drawing.ColorTranslator.FromWin32(_CustomColors[i]), x, y, w, h);
						x += w + space;
					}
				
					// ColorData設定
					_ColorMaterialArray = new System.Collections.ArrayList(_DefaultColorMaterialArray);
					_ColorMaterialArray.AddRange(_CustomColorMaterialArray);
				}
			}
		}

		//------------------------------------------
		// フィールド
		//------------------------------------------

		bool _IsSetup = false;
		CLaunch2.Item.ColPicItem _ColPicItm;

		System.Drawing.Pen _SelectedPen = new System.Drawing.Pen(System.Drawing.Brushes.Red, 2f);
		System.Drawing.Pen _OnMousePen = new System.Drawing.Pen(System.Drawing.Brushes.Orange, 2f);
		System.Drawing.SolidBrush _SelectedBr;

		// マテリアルカラー
		System.Collections.ArrayList _ColorMaterialArray; // Default + Custom
		System.Collections.ArrayList _DefaultColorMaterialArray;
		System.Collections.ArrayList _CustomColorMaterialArray;

		ColorData _SelectedMaterial = null;
		ColorData _OnMouseMaterial = null;

		int[] _CustomColors;

		// ヘキサゴンカラー
		System.Collections.ArrayList _ColorHexagonArray;

		ColorData _SelectedHexagon = null;
		ColorData _OnMouseHexagon = null;

		// ピッカーカラー
		System.Drawing.Bitmap _BmpPickerColor;

		System.Drawing.Color _OnMousePickerColor = System.Drawing.Color.Empty;
		System.Drawing.Point _SelectedPickerColorPt = new System.Drawing.Point(-1, -1);

		float _SelectedPickerColorSaturation = 1f;
		int _SelectedPickerColorSaturatioPtY = 0;

		System.Drawing.Pen _SelectedOutPenUC = new System.Drawing.Pen(System.Drawing.Brushes.White, 3);
		System.Drawing.Pen _SelectedInPenUC = new System.Drawing.Pen(System.Drawing.Brushes.Black, 1);

		// その他
		bool _PbxPickerSpuitMode = false;
		bool _PbxPickerSBarSpuitMode = false;
		bool _PbxHexagonSpuitMode = false;
		bool _PbxMaterialSpuitMode = false;

		//オブジェクトが消去されたとき
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;
		
		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使って変更してください。  
		//コード エディタを使って変更しないでください。
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpMaterial;
		private System.Windows.Forms.PictureBox PbxMaterial;
		private System.Windows.Forms.TabPage tpHexagon;
		private System.Windows.Forms.PictureBox PbxHexagon;
		private System.Windows.Forms.TabPage tpPicker;
		private System.Windows.Forms.PictureBox PbxPicker;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox PbxPickerSBar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox TbxHex;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown NumB;
		private System.Windows.Forms.NumericUpDown NumG;
		private System.Windows.Forms.NumericUpDown NumR;
		private System.Windows.Forms.Label LblPrevColor;
		private System.Windows.Forms.PictureBox PbxPrevColor;
		private System.Windows.Forms.Label LblSelColor;
		private System.Windows.Forms.PictureBox PbxSelColor;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button BtnCopyRgb;
		private System.Windows.Forms.Button BtnCopyHex;
		
		//このメソッド内のコードをエディタを使って変更しないでください。
		private void InitializeComponent () {
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpMaterial = new System.Windows.Forms.TabPage();
			this.PbxMaterial = new System.Windows.Forms.PictureBox();
			this.tpHexagon = new System.Windows.Forms.TabPage();
			this.PbxHexagon = new System.Windows.Forms.PictureBox();
			this.tpPicker = new System.Windows.Forms.TabPage();
			this.PbxPicker = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.PbxPickerSBar = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TbxHex = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.NumB = new System.Windows.Forms.NumericUpDown();
			this.NumG = new System.Windows.Forms.NumericUpDown();
			this.NumR = new System.Windows.Forms.NumericUpDown();
			this.LblPrevColor = new System.Windows.Forms.Label();
			this.PbxPrevColor = new System.Windows.Forms.PictureBox();
			this.LblSelColor = new System.Windows.Forms.Label();
			this.PbxSelColor = new System.Windows.Forms.PictureBox();
			this.BtnClose = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BtnCopyRgb = new System.Windows.Forms.Button();
			this.BtnCopyHex = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tpMaterial.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PbxMaterial).BeginInit();
			this.tpHexagon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PbxHexagon).BeginInit();
			this.tpPicker.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PbxPicker).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.PbxPickerSBar).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumB).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumG).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumR).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.PbxPrevColor).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.PbxSelColor).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpMaterial);
			this.tabControl1.Controls.Add(this.tpHexagon);
			this.tabControl1.Controls.Add(this.tpPicker);
			this.tabControl1.Location = new System.Drawing.Point(20, 20);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(325, 315);
			this.tabControl1.TabIndex = 14;
			// 
			// tpMaterial
			// 
			this.tpMaterial.Controls.Add(this.PbxMaterial);
			this.tpMaterial.Location = new System.Drawing.Point(4, 24);
			this.tpMaterial.Name = "tpMaterial";
			this.tpMaterial.Padding = new System.Windows.Forms.Padding(3);
			this.tpMaterial.Size = new System.Drawing.Size(317, 287);
			this.tpMaterial.TabIndex = 0;
			this.tpMaterial.Text = "マテリアルカラー";
			this.tpMaterial.UseVisualStyleBackColor = true;
			// 
			// PbxMaterial
			// 
			this.PbxMaterial.BackColor = System.Drawing.Color.White;
			this.PbxMaterial.Cursor = System.Windows.Forms.Cursors.Default;
			this.PbxMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PbxMaterial.Location = new System.Drawing.Point(3, 3);
			this.PbxMaterial.Name = "PbxMaterial";
			this.PbxMaterial.Size = new System.Drawing.Size(311, 281);
			this.PbxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PbxMaterial.TabIndex = 3;
			this.PbxMaterial.TabStop = false;
			this.PbxMaterial.Paint += new System.Windows.Forms.PaintEventHandler(this.PbxMaterial_Paint);
			this.PbxMaterial.DoubleClick += new System.EventHandler(this.PbxMaterial_DoubleClick);
			this.PbxMaterial.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PbxMaterial_MouseDown);
			this.PbxMaterial.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PbxMaterial_MouseMove);
			this.PbxMaterial.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PbxMaterial_MouseUp);
			// 
			// tpHexagon
			// 
			this.tpHexagon.Controls.Add(this.PbxHexagon);
			this.tpHexagon.Location = new System.Drawing.Point(4, 24);
			this.tpHexagon.Name = "tpHexagon";
			this.tpHexagon.Padding = new System.Windows.Forms.Padding(3);
			this.tpHexagon.Size = new System.Drawing.Size(317, 287);
			this.tpHexagon.TabIndex = 1;
			this.tpHexagon.Text = "標準カラー";
			this.tpHexagon.UseVisualStyleBackColor = true;
			// 
			// PbxHexagon
			// 
			this.PbxHexagon.BackColor = System.Drawing.Color.White;
			this.PbxHexagon.Cursor = System.Windows.Forms.Cursors.Default;
			this.PbxHexagon.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PbxHexagon.Location = new System.Drawing.Point(3, 3);
			this.PbxHexagon.Name = "PbxHexagon";
			this.PbxHexagon.Size = new System.Drawing.Size(311, 281);
			this.PbxHexagon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PbxHexagon.TabIndex = 4;
			this.PbxHexagon.TabStop = false;
			this.PbxHexagon.Paint += new System.Windows.Forms.PaintEventHandler(this.PbxHexagon_Paint);
			this.PbxHexagon.DoubleClick += new System.EventHandler(this.PbxHexagon_DoubleClick);
			this.PbxHexagon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PbxHexagon_MouseDown);
			this.PbxHexagon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PbxHexagon_MouseMove);
			this.PbxHexagon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PbxHexagon_MouseUp);
			// 
			// tpPicker
			// 
			this.tpPicker.Controls.Add(this.PbxPicker);
			this.tpPicker.Controls.Add(this.label2);
			this.tpPicker.Controls.Add(this.PbxPickerSBar);
			this.tpPicker.Controls.Add(this.label1);
			this.tpPicker.Location = new System.Drawing.Point(4, 24);
			this.tpPicker.Name = "tpPicker";
			this.tpPicker.Size = new System.Drawing.Size(317, 287);
			this.tpPicker.TabIndex = 2;
			this.tpPicker.Text = "カラーピッカー";
			this.tpPicker.UseVisualStyleBackColor = true;
			// 
			// PbxPicker
			// 
			this.PbxPicker.BackColor = System.Drawing.Color.White;
			this.PbxPicker.Cursor = System.Windows.Forms.Cursors.Default;
			this.PbxPicker.Location = new System.Drawing.Point(0, 0);
			this.PbxPicker.Name = "PbxPicker";
			this.PbxPicker.Size = new System.Drawing.Size(265, 265);
			this.PbxPicker.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PbxPicker.TabIndex = 5;
			this.PbxPicker.TabStop = false;
			this.PbxPicker.Paint += new System.Windows.Forms.PaintEventHandler(this.PbxPicker_Paint);
			this.PbxPicker.DoubleClick += new System.EventHandler(this.PbxPicker_DoubleClick);
			this.PbxPicker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PbxPicker_MouseDown);
			this.PbxPicker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PbxPicker_MouseMove);
			this.PbxPicker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PbxPicker_MouseUp);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(5, 265);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 20);
			this.label2.TabIndex = 17;
			this.label2.Text = "明度と色相";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PbxPickerSBar
			// 
			this.PbxPickerSBar.BackColor = System.Drawing.Color.White;
			this.PbxPickerSBar.Cursor = System.Windows.Forms.Cursors.Default;
			this.PbxPickerSBar.Location = new System.Drawing.Point(270, 0);
			this.PbxPickerSBar.Name = "PbxPickerSBar";
			this.PbxPickerSBar.Size = new System.Drawing.Size(40, 265);
			this.PbxPickerSBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PbxPickerSBar.TabIndex = 6;
			this.PbxPickerSBar.TabStop = false;
			this.PbxPickerSBar.Paint += new System.Windows.Forms.PaintEventHandler(this.PbxPickerSBar_Paint);
			this.PbxPickerSBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PbxPickerSBar_MouseDown);
			this.PbxPickerSBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PbxPickerSBar_MouseMove);
			this.PbxPickerSBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PbxPickerSBar_MouseUp);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(275, 265);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 20);
			this.label1.TabIndex = 16;
			this.label1.Text = "彩度";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TbxHex
			// 
			this.TbxHex.ImeMode = System.Windows.Forms.ImeMode.Alpha;
			this.TbxHex.Location = new System.Drawing.Point(430, 125);
			this.TbxHex.MaxLength = 6;
			this.TbxHex.Name = "TbxHex";
			this.TbxHex.Size = new System.Drawing.Size(55, 23);
			this.TbxHex.TabIndex = 28;
			this.TbxHex.Text = "ABCDEF";
			this.TbxHex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TbxHex.TextChanged += new System.EventHandler(this.TbxHex_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(355, 125);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(70, 20);
			this.label7.TabIndex = 27;
			this.label7.Text = "16進(Hex) #";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(380, 45);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(45, 20);
			this.label6.TabIndex = 26;
			this.label6.Text = "赤(R)";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(380, 95);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(45, 20);
			this.label5.TabIndex = 25;
			this.label5.Text = "青(B)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(380, 70);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 20);
			this.label4.TabIndex = 24;
			this.label4.Text = "緑(G)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NumB
			// 
			this.NumB.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NumB.Location = new System.Drawing.Point(430, 95);
			this.NumB.Maximum = new decimal(new int[] {
								255,
								0,
								0,
								0});
			this.NumB.Name = "NumB";
			this.NumB.Size = new System.Drawing.Size(55, 23);
			this.NumB.TabIndex = 21;
			this.NumB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NumB.ValueChanged += new System.EventHandler(this.NumRGB_ValueChanged);
			// 
			// NumG
			// 
			this.NumG.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NumG.Location = new System.Drawing.Point(430, 70);
			this.NumG.Maximum = new decimal(new int[] {
								255,
								0,
								0,
								0});
			this.NumG.Name = "NumG";
			this.NumG.Size = new System.Drawing.Size(55, 23);
			this.NumG.TabIndex = 22;
			this.NumG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NumG.ValueChanged += new System.EventHandler(this.NumRGB_ValueChanged);
			// 
			// NumR
			// 
			this.NumR.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NumR.Location = new System.Drawing.Point(430, 45);
			this.NumR.Maximum = new decimal(new int[] {
								255,
								0,
								0,
								0});
			this.NumR.Name = "NumR";
			this.NumR.Size = new System.Drawing.Size(55, 23);
			this.NumR.TabIndex = 23;
			this.NumR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NumR.ValueChanged += new System.EventHandler(this.NumRGB_ValueChanged);
			// 
			// LblPrevColor
			// 
			this.LblPrevColor.Location = new System.Drawing.Point(365, 305);
			this.LblPrevColor.Name = "LblPrevColor";
			this.LblPrevColor.Size = new System.Drawing.Size(85, 20);
			this.LblPrevColor.TabIndex = 32;
			this.LblPrevColor.Text = "元の色";
			this.LblPrevColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PbxPrevColor
			// 
			this.PbxPrevColor.BackColor = System.Drawing.Color.White;
			this.PbxPrevColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.PbxPrevColor.Location = new System.Drawing.Point(365, 265);
			this.PbxPrevColor.Name = "PbxPrevColor";
			this.PbxPrevColor.Size = new System.Drawing.Size(120, 40);
			this.PbxPrevColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PbxPrevColor.TabIndex = 31;
			this.PbxPrevColor.TabStop = false;
			// 
			// LblSelColor
			// 
			this.LblSelColor.Location = new System.Drawing.Point(365, 165);
			this.LblSelColor.Name = "LblSelColor";
			this.LblSelColor.Size = new System.Drawing.Size(85, 20);
			this.LblSelColor.TabIndex = 30;
			this.LblSelColor.Text = "新しい色";
			this.LblSelColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PbxSelColor
			// 
			this.PbxSelColor.BackColor = System.Drawing.Color.White;
			this.PbxSelColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.PbxSelColor.Location = new System.Drawing.Point(365, 185);
			this.PbxSelColor.Name = "PbxSelColor";
			this.PbxSelColor.Size = new System.Drawing.Size(120, 80);
			this.PbxSelColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PbxSelColor.TabIndex = 29;
			this.PbxSelColor.TabStop = false;
			this.PbxSelColor.Paint += new System.Windows.Forms.PaintEventHandler(this.PbxSelColor_Paint);
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.BtnClose.Location = new System.Drawing.Point(400, 360);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(80, 30);
			this.BtnClose.TabIndex = 34;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.BtnOk.ForeColor = System.Drawing.Color.Blue;
			this.BtnOk.Location = new System.Drawing.Point(310, 360);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 30);
			this.BtnOk.TabIndex = 33;
			this.BtnOk.Text = "確定";
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
			this.groupBox1.Controls.Add(this.tabControl1);
			this.groupBox1.Controls.Add(this.NumR);
			this.groupBox1.Controls.Add(this.NumG);
			this.groupBox1.Controls.Add(this.LblPrevColor);
			this.groupBox1.Controls.Add(this.NumB);
			this.groupBox1.Controls.Add(this.PbxPrevColor);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.LblSelColor);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.PbxSelColor);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.TbxHex);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Location = new System.Drawing.Point(-5, -10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(515, 359);
			this.groupBox1.TabIndex = 35;
			this.groupBox1.TabStop = false;
			// 
			// BtnCopyRgb
			// 
			this.BtnCopyRgb.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.BtnCopyRgb.Location = new System.Drawing.Point(25, 359);
			this.BtnCopyRgb.Name = "BtnCopyRgb";
			this.BtnCopyRgb.Size = new System.Drawing.Size(80, 30);
			this.BtnCopyRgb.TabIndex = 36;
			this.BtnCopyRgb.Text = "RGB値コピー";
			this.BtnCopyRgb.Click += new System.EventHandler(this.BtnCopyRgb_Click);
			// 
			// BtnCopyHex
			// 
			this.BtnCopyHex.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.BtnCopyHex.Location = new System.Drawing.Point(115, 359);
			this.BtnCopyHex.Name = "BtnCopyHex";
			this.BtnCopyHex.Size = new System.Drawing.Size(80, 30);
			this.BtnCopyHex.TabIndex = 37;
			this.BtnCopyHex.Text = "HEX値コピー";
			this.BtnCopyHex.Click += new System.EventHandler(this.BtnCopyHex_Click);
			// 
			// DlgSelColor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(504, 401);
			this.Controls.Add(this.BtnCopyHex);
			this.Controls.Add(this.BtnCopyRgb);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.BtnOk);
			this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSelColor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "カラー選択";
			this.tabControl1.ResumeLayout(false);
			this.tpMaterial.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.PbxMaterial).EndInit();
			this.tpHexagon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.PbxHexagon).EndInit();
			this.tpPicker.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.PbxPicker).EndInit();
			((System.ComponentModel.ISupportInitialize)this.PbxPickerSBar).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumB).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumG).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumR).EndInit();
			((System.ComponentModel.ISupportInitialize)this.PbxPrevColor).EndInit();
			((System.ComponentModel.ISupportInitialize)this.PbxSelColor).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		//------------------------------------------
		// サブクラス
		//------------------------------------------
		public class ColorData {
			public System.Drawing.Rectangle Rect;
			public System.Drawing.PointF[] Ps;

			System.Drawing.Color _Fg = System.Drawing.Color.Empty;
			public System.Drawing.Color Fg { 
				get { return _Fg; }
				set { 
					_Fg = value; 
					_FgPen = new System.Drawing.Pen(_Fg);
					_FgBr = new System.Drawing.SolidBrush(_Fg);
				} 
			}

			System.Drawing.Pen _FgPen;
			public System.Drawing.Pen FgPen  { get { return _FgPen; } }

			System.Drawing.SolidBrush _FgBr;
			public System.Drawing.SolidBrush FgBr  { get { return _FgBr; } }

			public ColorData() { }
			public ColorData(System.Drawing.Rectangle rect, System.Drawing.Color fg) {
				Rect = rect;
				Fg = fg;
			}
			public ColorData(System.Drawing.PointF[] ps, System.Drawing.Color fg) {
				Ps = ps;
				Fg = fg;
			}
			public bool Rect_Contains(int x, int y) {
				return Rect.Contains(x, y);
			}
			public bool Ps_Contains(int x, int y) {
				int nCross = 0;

				System.Drawing.PointF srcPs = new System.Drawing.Point(x, y);
				System.Drawing.PointF dstPs = new System.Drawing.Point(250, y);


				int i;

				for (i = 0; i < Ps.Length; i++) {
					int p = (i + 1) % Ps.Length;
					if (IsCross(Ps[i], Ps[p], srcPs, dstPs)) {
						nCross++;
					}
				}
				if(nCross % 2 != 0) return true;
				return false;
			}
			public bool IsCross(System.Drawing.PointF s1, System.Drawing.PointF e1, System.Drawing.PointF s2, System.Drawing.PointF e2) {
				if (((s1.X - e1.X) * (s2.Y - s1.Y) + (s1.Y - e1.Y) * (s1.X - s2.X))
					* ((s1.X - e1.X) * (e2.Y - s1.Y) + (s1.Y - e1.Y) * (s1.X - e2.X)) < 0 &&
					((s2.X - e2.X) * (s1.Y - s2.Y) + (s2.Y - e2.Y) * (s2.X - s1.X))
					* ((s2.X - e2.X) * (e1.Y - s2.Y) + (s2.Y - e2.Y) * (s2.X - e1.X)) < 0) {
					//交差するとき
					return true;
				}
				//交差しないとき
				return false;
			}

			public static void AddArray (System.Collections.ArrayList array, System.Drawing.Color c, int x, int y, int w, int h) {
				ColorData cd = new ColorData();
				cd.Fg = c;
				cd.Rect = new System.Drawing.Rectangle(x, y, w, h);
				AddArray(array, cd);
			}
			public static void AddArray(System.Collections.ArrayList array, System.Drawing.Color c, System.Drawing.PointF[] ps) {
				ColorData cd = new ColorData();
				cd.Fg = c;
				cd.Ps = ps;
				AddArray(array, cd);
			}
			public static void AddArray(System.Collections.ArrayList array, ColorData cd) {
				array.Add(cd);
			}
		}
	}
}
