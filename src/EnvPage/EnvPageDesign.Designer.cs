namespace CLaunch2.EnvPage {
	partial class EnvPageDesign {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private CLaunchMenu _CMSkin;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.PnlClockOffset = new System.Windows.Forms.Panel();
			this.NudClockOffsetY = new System.Windows.Forms.NumericUpDown();
			this.NudClockSecOffsetY = new System.Windows.Forms.NumericUpDown();
			this.label18 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.CmbDispToolTip = new System.Windows.Forms.ComboBox();
			this.label44 = new System.Windows.Forms.Label();
			this.TabDesign = new System.Windows.Forms.TabControl();
			this.TapBody = new System.Windows.Forms.TabPage();
			this.PnlClockFont = new System.Windows.Forms.Panel();
			this.BtnClockFont = new System.Windows.Forms.Button();
			this.TbxClockFont = new System.Windows.Forms.TextBox();
			this.TbxClockFontSize = new System.Windows.Forms.TextBox();
			this.ChkClockSplitHM = new System.Windows.Forms.CheckBox();
			this.ChkAlwaysTray = new System.Windows.Forms.CheckBox();
			this.BtnClockIconPathCls = new System.Windows.Forms.Button();
			this.label48 = new System.Windows.Forms.Label();
			this.TbxClockIconPath = new System.Windows.Forms.TextBox();
			this.BtnClockIconPath = new System.Windows.Forms.Button();
			this.CmbClockDispSec = new System.Windows.Forms.ComboBox();
			this.NudBtnIconSize = new System.Windows.Forms.NumericUpDown();
			this.ChkSkinDrawFont = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TbxSkinPath = new System.Windows.Forms.TextBox();
			this.ChkTopMost = new System.Windows.Forms.CheckBox();
			this.BtnSkinPath = new System.Windows.Forms.Button();
			this.CmbSideAct = new System.Windows.Forms.ComboBox();
			this.PnlOpacityWnd = new System.Windows.Forms.Panel();
			this.ChkOpacityWnd = new System.Windows.Forms.CheckBox();
			this.LblOpacityVal = new System.Windows.Forms.Label();
			this.TbrOpacityVal = new System.Windows.Forms.TrackBar();
			this.label63 = new System.Windows.Forms.Label();
			this.ChkVertical = new System.Windows.Forms.CheckBox();
			this.NudBtnIconBreak = new System.Windows.Forms.NumericUpDown();
			this.LblBtnIconBreak2 = new System.Windows.Forms.Label();
			this.LblBtnIconBreak = new System.Windows.Forms.Label();
			this.TapMenu = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.CmbTitleBarIcon = new System.Windows.Forms.ComboBox();
			this.NudMenuWidthMax = new System.Windows.Forms.NumericUpDown();
			this.label89 = new System.Windows.Forms.Label();
			this.ChkOnMouseMenu = new System.Windows.Forms.CheckBox();
			this.BtnMenuFont = new System.Windows.Forms.Button();
			this.ChkNotDDSwap = new System.Windows.Forms.CheckBox();
			this.NudMenuItemMargin = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.TbxMenuFontSize = new System.Windows.Forms.TextBox();
			this.ChkDispTitleBar = new System.Windows.Forms.CheckBox();
			this.ChkDispMenuIcon = new System.Windows.Forms.CheckBox();
			this.TbxMenuFont = new System.Windows.Forms.TextBox();
			this.LblUIFont = new System.Windows.Forms.Label();
			this.CmbUIFont = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.CmbMenuShadow = new System.Windows.Forms.ComboBox();
			this.PnlCustColor = new System.Windows.Forms.Panel();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.LblColorBorder = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.LblDownText = new System.Windows.Forms.Label();
			this.LblDownBack = new System.Windows.Forms.Label();
			this.LblOverText = new System.Windows.Forms.Label();
			this.LblOverBack = new System.Windows.Forms.Label();
			this.LblGrayText = new System.Windows.Forms.Label();
			this.LblColorText = new System.Windows.Forms.Label();
			this.LblColorBack = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.CmbThemaColor = new System.Windows.Forms.ComboBox();
			this.PnlPrevCMenu = new PanelEx();
			this.PnlPrevCLaunch = new PanelEx();
			this.TmClock = new System.Windows.Forms.Timer(this.components);
			this.PnlClockOffset.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudClockOffsetY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NudClockSecOffsetY)).BeginInit();
			this.TabDesign.SuspendLayout();
			this.TapBody.SuspendLayout();
			this.PnlClockFont.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudBtnIconSize)).BeginInit();
			this.PnlOpacityWnd.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TbrOpacityVal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NudBtnIconBreak)).BeginInit();
			this.TapMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudMenuWidthMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NudMenuItemMargin)).BeginInit();
			this.PnlCustColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// PnlClockOffset
			// 
			this.PnlClockOffset.Controls.Add(this.NudClockOffsetY);
			this.PnlClockOffset.Controls.Add(this.NudClockSecOffsetY);
			this.PnlClockOffset.Controls.Add(this.label18);
			this.PnlClockOffset.Controls.Add(this.label21);
			this.PnlClockOffset.Location = new System.Drawing.Point(335, 225);
			this.PnlClockOffset.Name = "PnlClockOffset";
			this.PnlClockOffset.Size = new System.Drawing.Size(295, 20);
			this.PnlClockOffset.TabIndex = 32;
			// 
			// NudClockOffsetY
			// 
			this.NudClockOffsetY.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudClockOffsetY.Location = new System.Drawing.Point(155, 0);
			this.NudClockOffsetY.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.NudClockOffsetY.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
			this.NudClockOffsetY.Name = "NudClockOffsetY";
			this.NudClockOffsetY.Size = new System.Drawing.Size(45, 19);
			this.NudClockOffsetY.TabIndex = 12;
			this.NudClockOffsetY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudClockOffsetY.ValueChanged += new System.EventHandler(this.ClockDesign_ValueChanged);
			// 
			// NudClockSecOffsetY
			// 
			this.NudClockSecOffsetY.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudClockSecOffsetY.Location = new System.Drawing.Point(245, 0);
			this.NudClockSecOffsetY.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.NudClockSecOffsetY.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
			this.NudClockSecOffsetY.Name = "NudClockSecOffsetY";
			this.NudClockSecOffsetY.Size = new System.Drawing.Size(45, 19);
			this.NudClockSecOffsetY.TabIndex = 14;
			this.NudClockSecOffsetY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudClockSecOffsetY.ValueChanged += new System.EventHandler(this.ClockDesign_ValueChanged);
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(5, 0);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(145, 20);
			this.label18.TabIndex = 11;
			this.label18.Text = "時計描画位置調整　時分";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(215, 0);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(25, 20);
			this.label21.TabIndex = 13;
			this.label21.Text = "秒";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CmbDispToolTip
			// 
			this.CmbDispToolTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbDispToolTip.FormattingEnabled = true;
			this.CmbDispToolTip.Items.AddRange(new object[] {
            "表示しない",
            "表示する",
            "表示する（画像はプレビュー表示）"});
			this.CmbDispToolTip.Location = new System.Drawing.Point(90, 420);
			this.CmbDispToolTip.Name = "CmbDispToolTip";
			this.CmbDispToolTip.Size = new System.Drawing.Size(160, 20);
			this.CmbDispToolTip.TabIndex = 22;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(5, 420);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(80, 20);
			this.label44.TabIndex = 21;
			this.label44.Text = "ツールチップ";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TabDesign
			// 
			this.TabDesign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TabDesign.Controls.Add(this.TapBody);
			this.TabDesign.Controls.Add(this.TapMenu);
			this.TabDesign.Location = new System.Drawing.Point(5, 5);
			this.TabDesign.Name = "TabDesign";
			this.TabDesign.SelectedIndex = 0;
			this.TabDesign.Size = new System.Drawing.Size(625, 215);
			this.TabDesign.TabIndex = 31;
			// 
			// TapBody
			// 
			this.TapBody.Controls.Add(this.PnlClockFont);
			this.TapBody.Controls.Add(this.ChkAlwaysTray);
			this.TapBody.Controls.Add(this.BtnClockIconPathCls);
			this.TapBody.Controls.Add(this.label48);
			this.TapBody.Controls.Add(this.TbxClockIconPath);
			this.TapBody.Controls.Add(this.BtnClockIconPath);
			this.TapBody.Controls.Add(this.CmbClockDispSec);
			this.TapBody.Controls.Add(this.NudBtnIconSize);
			this.TapBody.Controls.Add(this.ChkSkinDrawFont);
			this.TapBody.Controls.Add(this.label2);
			this.TapBody.Controls.Add(this.TbxSkinPath);
			this.TapBody.Controls.Add(this.ChkTopMost);
			this.TapBody.Controls.Add(this.BtnSkinPath);
			this.TapBody.Controls.Add(this.CmbSideAct);
			this.TapBody.Controls.Add(this.PnlOpacityWnd);
			this.TapBody.Controls.Add(this.label63);
			this.TapBody.Controls.Add(this.ChkVertical);
			this.TapBody.Controls.Add(this.NudBtnIconBreak);
			this.TapBody.Controls.Add(this.LblBtnIconBreak2);
			this.TapBody.Controls.Add(this.LblBtnIconBreak);
			this.TapBody.Location = new System.Drawing.Point(4, 22);
			this.TapBody.Name = "TapBody";
			this.TapBody.Padding = new System.Windows.Forms.Padding(3);
			this.TapBody.Size = new System.Drawing.Size(617, 189);
			this.TapBody.TabIndex = 0;
			this.TapBody.Text = "ランチャー本体";
			this.TapBody.UseVisualStyleBackColor = true;
			// 
			// PnlClockFont
			// 
			this.PnlClockFont.Controls.Add(this.BtnClockFont);
			this.PnlClockFont.Controls.Add(this.TbxClockFont);
			this.PnlClockFont.Controls.Add(this.TbxClockFontSize);
			this.PnlClockFont.Controls.Add(this.ChkClockSplitHM);
			this.PnlClockFont.Location = new System.Drawing.Point(15, 10);
			this.PnlClockFont.Name = "PnlClockFont";
			this.PnlClockFont.Size = new System.Drawing.Size(595, 20);
			this.PnlClockFont.TabIndex = 0;
			// 
			// BtnClockFont
			// 
			this.BtnClockFont.Location = new System.Drawing.Point(0, 0);
			this.BtnClockFont.Name = "BtnClockFont";
			this.BtnClockFont.Size = new System.Drawing.Size(105, 20);
			this.BtnClockFont.TabIndex = 0;
			this.BtnClockFont.Text = "時計フォント";
			this.BtnClockFont.UseVisualStyleBackColor = true;
			this.BtnClockFont.Click += new System.EventHandler(this.BtnClockFont_Click);
			// 
			// TbxClockFont
			// 
			this.TbxClockFont.Location = new System.Drawing.Point(110, 0);
			this.TbxClockFont.Name = "TbxClockFont";
			this.TbxClockFont.ReadOnly = true;
			this.TbxClockFont.Size = new System.Drawing.Size(130, 19);
			this.TbxClockFont.TabIndex = 1;
			// 
			// TbxClockFontSize
			// 
			this.TbxClockFontSize.Location = new System.Drawing.Point(240, 0);
			this.TbxClockFontSize.Name = "TbxClockFontSize";
			this.TbxClockFontSize.ReadOnly = true;
			this.TbxClockFontSize.Size = new System.Drawing.Size(40, 19);
			this.TbxClockFontSize.TabIndex = 2;
			this.TbxClockFontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ChkClockSplitHM
			// 
			this.ChkClockSplitHM.Location = new System.Drawing.Point(310, 0);
			this.ChkClockSplitHM.Name = "ChkClockSplitHM";
			this.ChkClockSplitHM.Size = new System.Drawing.Size(270, 20);
			this.ChkClockSplitHM.TabIndex = 18;
			this.ChkClockSplitHM.Text = "時:分を分けて描画（ : が時分に重なるフォント場合）";
			this.ChkClockSplitHM.UseVisualStyleBackColor = true;
			this.ChkClockSplitHM.CheckedChanged += new System.EventHandler(this.ClockDesign_CheckedChanged);
			// 
			// ChkAlwaysTray
			// 
			this.ChkAlwaysTray.Location = new System.Drawing.Point(325, 60);
			this.ChkAlwaysTray.Name = "ChkAlwaysTray";
			this.ChkAlwaysTray.Size = new System.Drawing.Size(174, 20);
			this.ChkAlwaysTray.TabIndex = 21;
			this.ChkAlwaysTray.Text = "常にタスクトレイアイコンを表示";
			this.ChkAlwaysTray.UseVisualStyleBackColor = true;
			// 
			// BtnClockIconPathCls
			// 
			this.BtnClockIconPathCls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClockIconPathCls.Location = new System.Drawing.Point(535, 160);
			this.BtnClockIconPathCls.Name = "BtnClockIconPathCls";
			this.BtnClockIconPathCls.Size = new System.Drawing.Size(40, 20);
			this.BtnClockIconPathCls.TabIndex = 17;
			this.BtnClockIconPathCls.Text = "クリア";
			this.BtnClockIconPathCls.UseVisualStyleBackColor = true;
			this.BtnClockIconPathCls.Click += new System.EventHandler(this.BtnClockIconPathCls_Click);
			// 
			// label48
			// 
			this.label48.Location = new System.Drawing.Point(15, 35);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(105, 20);
			this.label48.TabIndex = 3;
			this.label48.Text = "時計表示エリア";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TbxClockIconPath
			// 
			this.TbxClockIconPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxClockIconPath.Location = new System.Drawing.Point(125, 160);
			this.TbxClockIconPath.Name = "TbxClockIconPath";
			this.TbxClockIconPath.Size = new System.Drawing.Size(410, 19);
			this.TbxClockIconPath.TabIndex = 16;
			// 
			// BtnClockIconPath
			// 
			this.BtnClockIconPath.Location = new System.Drawing.Point(15, 160);
			this.BtnClockIconPath.Name = "BtnClockIconPath";
			this.BtnClockIconPath.Size = new System.Drawing.Size(105, 20);
			this.BtnClockIconPath.TabIndex = 15;
			this.BtnClockIconPath.Text = "アイコン選択";
			this.BtnClockIconPath.UseVisualStyleBackColor = true;
			this.BtnClockIconPath.Click += new System.EventHandler(this.BtnClockIconPath_Click);
			// 
			// CmbClockDispSec
			// 
			this.CmbClockDispSec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbClockDispSec.FormattingEnabled = true;
			this.CmbClockDispSec.Items.AddRange(new object[] {
            "時分を表示（秒は表示しない）",
            "時分より小さいサイズで秒を表示",
            "時分と同じサイズで秒を表示",
            "時分を表示せず、アイコンを表示"});
			this.CmbClockDispSec.Location = new System.Drawing.Point(125, 35);
			this.CmbClockDispSec.Name = "CmbClockDispSec";
			this.CmbClockDispSec.Size = new System.Drawing.Size(170, 20);
			this.CmbClockDispSec.TabIndex = 4;
			this.CmbClockDispSec.SelectedIndexChanged += new System.EventHandler(this.ClockDesign_SelectedIndexChanged);
			// 
			// NudBtnIconSize
			// 
			this.NudBtnIconSize.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudBtnIconSize.Location = new System.Drawing.Point(125, 60);
			this.NudBtnIconSize.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
			this.NudBtnIconSize.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.NudBtnIconSize.Name = "NudBtnIconSize";
			this.NudBtnIconSize.Size = new System.Drawing.Size(50, 19);
			this.NudBtnIconSize.TabIndex = 6;
			this.NudBtnIconSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudBtnIconSize.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
			this.NudBtnIconSize.ValueChanged += new System.EventHandler(this.ClockDesign_ValueChanged);
			// 
			// ChkSkinDrawFont
			// 
			this.ChkSkinDrawFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ChkSkinDrawFont.Location = new System.Drawing.Point(450, 135);
			this.ChkSkinDrawFont.Name = "ChkSkinDrawFont";
			this.ChkSkinDrawFont.Size = new System.Drawing.Size(140, 20);
			this.ChkSkinDrawFont.TabIndex = 14;
			this.ChkSkinDrawFont.Text = "時計描画にフォント使用";
			this.ChkSkinDrawFont.UseVisualStyleBackColor = true;
			this.ChkSkinDrawFont.CheckedChanged += new System.EventHandler(this.ClockDesign_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(15, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "ボタンアイコンサイズ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TbxSkinPath
			// 
			this.TbxSkinPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxSkinPath.Location = new System.Drawing.Point(125, 135);
			this.TbxSkinPath.Name = "TbxSkinPath";
			this.TbxSkinPath.ReadOnly = true;
			this.TbxSkinPath.Size = new System.Drawing.Size(320, 19);
			this.TbxSkinPath.TabIndex = 13;
			// 
			// ChkTopMost
			// 
			this.ChkTopMost.Location = new System.Drawing.Point(325, 35);
			this.ChkTopMost.Name = "ChkTopMost";
			this.ChkTopMost.Size = new System.Drawing.Size(110, 20);
			this.ChkTopMost.TabIndex = 19;
			this.ChkTopMost.Text = "常に手前に表示";
			this.ChkTopMost.UseVisualStyleBackColor = true;
			// 
			// BtnSkinPath
			// 
			this.BtnSkinPath.Location = new System.Drawing.Point(15, 135);
			this.BtnSkinPath.Name = "BtnSkinPath";
			this.BtnSkinPath.Size = new System.Drawing.Size(105, 20);
			this.BtnSkinPath.TabIndex = 12;
			this.BtnSkinPath.Text = "スキン選択";
			this.BtnSkinPath.UseVisualStyleBackColor = true;
			this.BtnSkinPath.Click += new System.EventHandler(this.BtnSkinPath_Click);
			// 
			// CmbSideAct
			// 
			this.CmbSideAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbSideAct.FormattingEnabled = true;
			this.CmbSideAct.Items.AddRange(new object[] {
            "－",
            "画面端に吸着する",
            "画面端で自動で隠す"});
			this.CmbSideAct.Location = new System.Drawing.Point(125, 110);
			this.CmbSideAct.Name = "CmbSideAct";
			this.CmbSideAct.Size = new System.Drawing.Size(170, 20);
			this.CmbSideAct.TabIndex = 11;
			// 
			// PnlOpacityWnd
			// 
			this.PnlOpacityWnd.Controls.Add(this.ChkOpacityWnd);
			this.PnlOpacityWnd.Controls.Add(this.LblOpacityVal);
			this.PnlOpacityWnd.Controls.Add(this.TbrOpacityVal);
			this.PnlOpacityWnd.Location = new System.Drawing.Point(325, 85);
			this.PnlOpacityWnd.Name = "PnlOpacityWnd";
			this.PnlOpacityWnd.Size = new System.Drawing.Size(200, 45);
			this.PnlOpacityWnd.TabIndex = 15;
			// 
			// ChkOpacityWnd
			// 
			this.ChkOpacityWnd.Location = new System.Drawing.Point(0, 0);
			this.ChkOpacityWnd.Name = "ChkOpacityWnd";
			this.ChkOpacityWnd.Size = new System.Drawing.Size(115, 20);
			this.ChkOpacityWnd.TabIndex = 0;
			this.ChkOpacityWnd.Text = "半透明ウインドウ";
			this.ChkOpacityWnd.UseVisualStyleBackColor = true;
			// 
			// LblOpacityVal
			// 
			this.LblOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LblOpacityVal.Location = new System.Drawing.Point(150, 0);
			this.LblOpacityVal.Name = "LblOpacityVal";
			this.LblOpacityVal.Size = new System.Drawing.Size(50, 20);
			this.LblOpacityVal.TabIndex = 1;
			this.LblOpacityVal.Text = "100%";
			this.LblOpacityVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TbrOpacityVal
			// 
			this.TbrOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbrOpacityVal.Location = new System.Drawing.Point(0, 20);
			this.TbrOpacityVal.Maximum = 20;
			this.TbrOpacityVal.Name = "TbrOpacityVal";
			this.TbrOpacityVal.Size = new System.Drawing.Size(200, 45);
			this.TbrOpacityVal.TabIndex = 2;
			this.TbrOpacityVal.ValueChanged += new System.EventHandler(this.TbrOpacityVal_ValueChanged);
			// 
			// label63
			// 
			this.label63.Location = new System.Drawing.Point(14, 109);
			this.label63.Name = "label63";
			this.label63.Size = new System.Drawing.Size(105, 20);
			this.label63.TabIndex = 10;
			this.label63.Text = "画面端動作";
			this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChkVertical
			// 
			this.ChkVertical.Location = new System.Drawing.Point(450, 35);
			this.ChkVertical.Name = "ChkVertical";
			this.ChkVertical.Size = new System.Drawing.Size(95, 20);
			this.ChkVertical.TabIndex = 20;
			this.ChkVertical.Text = "縦に配置する";
			this.ChkVertical.UseVisualStyleBackColor = true;
			this.ChkVertical.CheckedChanged += new System.EventHandler(this.ClockDesign_CheckedChanged);
			// 
			// NudBtnIconBreak
			// 
			this.NudBtnIconBreak.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudBtnIconBreak.Location = new System.Drawing.Point(125, 85);
			this.NudBtnIconBreak.Name = "NudBtnIconBreak";
			this.NudBtnIconBreak.Size = new System.Drawing.Size(50, 19);
			this.NudBtnIconBreak.TabIndex = 8;
			this.NudBtnIconBreak.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudBtnIconBreak.ValueChanged += new System.EventHandler(this.ClockDesign_ValueChanged);
			// 
			// LblBtnIconBreak2
			// 
			this.LblBtnIconBreak2.Location = new System.Drawing.Point(180, 80);
			this.LblBtnIconBreak2.Name = "LblBtnIconBreak2";
			this.LblBtnIconBreak2.Size = new System.Drawing.Size(115, 30);
			this.LblBtnIconBreak2.TabIndex = 9;
			this.LblBtnIconBreak2.Text = "個で折り返す\r\n（0は折り返さない）";
			this.LblBtnIconBreak2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblBtnIconBreak
			// 
			this.LblBtnIconBreak.Location = new System.Drawing.Point(15, 85);
			this.LblBtnIconBreak.Name = "LblBtnIconBreak";
			this.LblBtnIconBreak.Size = new System.Drawing.Size(105, 20);
			this.LblBtnIconBreak.TabIndex = 7;
			this.LblBtnIconBreak.Text = "ボタンアイコン";
			this.LblBtnIconBreak.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TapMenu
			// 
			this.TapMenu.Controls.Add(this.label5);
			this.TapMenu.Controls.Add(this.CmbTitleBarIcon);
			this.TapMenu.Controls.Add(this.NudMenuWidthMax);
			this.TapMenu.Controls.Add(this.label89);
			this.TapMenu.Controls.Add(this.ChkOnMouseMenu);
			this.TapMenu.Controls.Add(this.BtnMenuFont);
			this.TapMenu.Controls.Add(this.ChkNotDDSwap);
			this.TapMenu.Controls.Add(this.NudMenuItemMargin);
			this.TapMenu.Controls.Add(this.label3);
			this.TapMenu.Controls.Add(this.TbxMenuFontSize);
			this.TapMenu.Controls.Add(this.ChkDispTitleBar);
			this.TapMenu.Controls.Add(this.ChkDispMenuIcon);
			this.TapMenu.Controls.Add(this.TbxMenuFont);
			this.TapMenu.Location = new System.Drawing.Point(4, 22);
			this.TapMenu.Name = "TapMenu";
			this.TapMenu.Padding = new System.Windows.Forms.Padding(3);
			this.TapMenu.Size = new System.Drawing.Size(617, 189);
			this.TapMenu.TabIndex = 1;
			this.TapMenu.Text = "ランチャーメニュー";
			this.TapMenu.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(100, 110);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(220, 20);
			this.label5.TabIndex = 29;
			this.label5.Text = "タイトルバーに表示するショートカットアイコン";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CmbTitleBarIcon
			// 
			this.CmbTitleBarIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbTitleBarIcon.FormattingEnabled = true;
			this.CmbTitleBarIcon.Items.AddRange(new object[] {
            "表示しない",
            "最近実行したアイテムを表示",
            "よく使うアイテムを表示"});
			this.CmbTitleBarIcon.Location = new System.Drawing.Point(325, 110);
			this.CmbTitleBarIcon.Name = "CmbTitleBarIcon";
			this.CmbTitleBarIcon.Size = new System.Drawing.Size(160, 20);
			this.CmbTitleBarIcon.TabIndex = 28;
			// 
			// NudMenuWidthMax
			// 
			this.NudMenuWidthMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudMenuWidthMax.Location = new System.Drawing.Point(125, 60);
			this.NudMenuWidthMax.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.NudMenuWidthMax.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            0});
			this.NudMenuWidthMax.Name = "NudMenuWidthMax";
			this.NudMenuWidthMax.Size = new System.Drawing.Size(50, 19);
			this.NudMenuWidthMax.TabIndex = 13;
			this.NudMenuWidthMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudMenuWidthMax.Value = new decimal(new int[] {
            400,
            0,
            0,
            0});
			// 
			// label89
			// 
			this.label89.Location = new System.Drawing.Point(30, 60);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(90, 20);
			this.label89.TabIndex = 12;
			this.label89.Text = "メニュー幅最大値";
			this.label89.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChkOnMouseMenu
			// 
			this.ChkOnMouseMenu.Location = new System.Drawing.Point(325, 35);
			this.ChkOnMouseMenu.Name = "ChkOnMouseMenu";
			this.ChkOnMouseMenu.Size = new System.Drawing.Size(155, 20);
			this.ChkOnMouseMenu.TabIndex = 5;
			this.ChkOnMouseMenu.Text = "オンマウスでメニューを表示";
			this.ChkOnMouseMenu.UseVisualStyleBackColor = true;
			// 
			// BtnMenuFont
			// 
			this.BtnMenuFont.Location = new System.Drawing.Point(15, 10);
			this.BtnMenuFont.Name = "BtnMenuFont";
			this.BtnMenuFont.Size = new System.Drawing.Size(105, 20);
			this.BtnMenuFont.TabIndex = 0;
			this.BtnMenuFont.Text = "メニューフォント";
			this.BtnMenuFont.UseVisualStyleBackColor = true;
			this.BtnMenuFont.Click += new System.EventHandler(this.BtnMenuFont_Click);
			// 
			// ChkNotDDSwap
			// 
			this.ChkNotDDSwap.Location = new System.Drawing.Point(325, 60);
			this.ChkNotDDSwap.Name = "ChkNotDDSwap";
			this.ChkNotDDSwap.Size = new System.Drawing.Size(235, 20);
			this.ChkNotDDSwap.TabIndex = 10;
			this.ChkNotDDSwap.Text = "ドラッグ＆ドロップでアイテムを入れ替えない";
			this.ChkNotDDSwap.UseVisualStyleBackColor = true;
			// 
			// NudMenuItemMargin
			// 
			this.NudMenuItemMargin.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.NudMenuItemMargin.Location = new System.Drawing.Point(125, 35);
			this.NudMenuItemMargin.Name = "NudMenuItemMargin";
			this.NudMenuItemMargin.Size = new System.Drawing.Size(50, 19);
			this.NudMenuItemMargin.TabIndex = 8;
			this.NudMenuItemMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NudMenuItemMargin.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.NudMenuItemMargin.ValueChanged += new System.EventHandler(this.ClockDesign_ValueChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(60, 35);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.TabIndex = 7;
			this.label3.Text = "行間余白";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TbxMenuFontSize
			// 
			this.TbxMenuFontSize.Location = new System.Drawing.Point(255, 10);
			this.TbxMenuFontSize.Name = "TbxMenuFontSize";
			this.TbxMenuFontSize.ReadOnly = true;
			this.TbxMenuFontSize.Size = new System.Drawing.Size(40, 19);
			this.TbxMenuFontSize.TabIndex = 2;
			this.TbxMenuFontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ChkDispTitleBar
			// 
			this.ChkDispTitleBar.Location = new System.Drawing.Point(125, 85);
			this.ChkDispTitleBar.Name = "ChkDispTitleBar";
			this.ChkDispTitleBar.Size = new System.Drawing.Size(450, 20);
			this.ChkDispTitleBar.TabIndex = 9;
			this.ChkDispTitleBar.Text = "ランチャーメニューにタイトルバーを表示（設定メニュー切替、ショートカットアイコン、ピン留め）";
			this.ChkDispTitleBar.UseVisualStyleBackColor = true;
			this.ChkDispTitleBar.CheckedChanged += new System.EventHandler(this.ClockDesign_CheckedChanged);
			// 
			// ChkDispMenuIcon
			// 
			this.ChkDispMenuIcon.Location = new System.Drawing.Point(325, 10);
			this.ChkDispMenuIcon.Name = "ChkDispMenuIcon";
			this.ChkDispMenuIcon.Size = new System.Drawing.Size(135, 20);
			this.ChkDispMenuIcon.TabIndex = 6;
			this.ChkDispMenuIcon.Text = "先頭にアイコンを表示";
			this.ChkDispMenuIcon.UseVisualStyleBackColor = true;
			this.ChkDispMenuIcon.CheckedChanged += new System.EventHandler(this.ClockDesign_CheckedChanged);
			// 
			// TbxMenuFont
			// 
			this.TbxMenuFont.Location = new System.Drawing.Point(125, 10);
			this.TbxMenuFont.Name = "TbxMenuFont";
			this.TbxMenuFont.ReadOnly = true;
			this.TbxMenuFont.Size = new System.Drawing.Size(130, 19);
			this.TbxMenuFont.TabIndex = 1;
			// 
			// LblUIFont
			// 
			this.LblUIFont.Location = new System.Drawing.Point(5, 460);
			this.LblUIFont.Name = "LblUIFont";
			this.LblUIFont.Size = new System.Drawing.Size(80, 20);
			this.LblUIFont.TabIndex = 26;
			this.LblUIFont.Text = "アイコンフォント";
			this.LblUIFont.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CmbUIFont
			// 
			this.CmbUIFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbUIFont.FormattingEnabled = true;
			this.CmbUIFont.Items.AddRange(new object[] {
            "Segoe MDL2 Assets（Win10）",
            "Segoe Fluent Icons（Win11）"});
			this.CmbUIFont.Location = new System.Drawing.Point(90, 460);
			this.CmbUIFont.Name = "CmbUIFont";
			this.CmbUIFont.Size = new System.Drawing.Size(160, 20);
			this.CmbUIFont.TabIndex = 27;
			this.CmbUIFont.SelectedIndexChanged += new System.EventHandler(this.ClockDesign_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(5, 440);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 20);
			this.label4.TabIndex = 24;
			this.label4.Text = "影表示";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(260, 225);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(60, 20);
			this.label20.TabIndex = 28;
			this.label20.Text = "プレビュー";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CmbMenuShadow
			// 
			this.CmbMenuShadow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbMenuShadow.FormattingEnabled = true;
			this.CmbMenuShadow.Items.AddRange(new object[] {
            "影無し",
            "右下に影（メニュー影）",
            "全体に影（ウインドウ影）"});
			this.CmbMenuShadow.Location = new System.Drawing.Point(90, 440);
			this.CmbMenuShadow.Name = "CmbMenuShadow";
			this.CmbMenuShadow.Size = new System.Drawing.Size(160, 20);
			this.CmbMenuShadow.TabIndex = 25;
			// 
			// PnlCustColor
			// 
			this.PnlCustColor.Controls.Add(this.label30);
			this.PnlCustColor.Controls.Add(this.label31);
			this.PnlCustColor.Controls.Add(this.LblColorBorder);
			this.PnlCustColor.Controls.Add(this.label32);
			this.PnlCustColor.Controls.Add(this.label33);
			this.PnlCustColor.Controls.Add(this.label29);
			this.PnlCustColor.Controls.Add(this.label28);
			this.PnlCustColor.Controls.Add(this.label27);
			this.PnlCustColor.Controls.Add(this.LblDownText);
			this.PnlCustColor.Controls.Add(this.LblDownBack);
			this.PnlCustColor.Controls.Add(this.LblOverText);
			this.PnlCustColor.Controls.Add(this.LblOverBack);
			this.PnlCustColor.Controls.Add(this.LblGrayText);
			this.PnlCustColor.Controls.Add(this.LblColorText);
			this.PnlCustColor.Controls.Add(this.LblColorBack);
			this.PnlCustColor.Controls.Add(this.label17);
			this.PnlCustColor.Location = new System.Drawing.Point(20, 250);
			this.PnlCustColor.Name = "PnlCustColor";
			this.PnlCustColor.Size = new System.Drawing.Size(180, 165);
			this.PnlCustColor.TabIndex = 23;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(0, 40);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(110, 20);
			this.label30.TabIndex = 4;
			this.label30.Text = "枠線・区切線色";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(0, 140);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(110, 20);
			this.label31.TabIndex = 14;
			this.label31.Text = "マウスダウン文字色";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LblColorBorder
			// 
			this.LblColorBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblColorBorder.Location = new System.Drawing.Point(115, 40);
			this.LblColorBorder.Name = "LblColorBorder";
			this.LblColorBorder.Size = new System.Drawing.Size(65, 20);
			this.LblColorBorder.TabIndex = 5;
			this.LblColorBorder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblColorBorder.Click += new System.EventHandler(this.LblColorBorder_Click);
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(0, 120);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(110, 20);
			this.label32.TabIndex = 12;
			this.label32.Text = "マウスダウン背景色";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(0, 100);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(110, 20);
			this.label33.TabIndex = 10;
			this.label33.Text = "オンマウス文字色";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(0, 80);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(110, 20);
			this.label29.TabIndex = 8;
			this.label29.Text = "オンマウス背景色";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(0, 60);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(110, 20);
			this.label28.TabIndex = 6;
			this.label28.Text = "無効状態文字色";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(0, 20);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(110, 20);
			this.label27.TabIndex = 2;
			this.label27.Text = "文字色";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LblDownText
			// 
			this.LblDownText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblDownText.Location = new System.Drawing.Point(115, 140);
			this.LblDownText.Name = "LblDownText";
			this.LblDownText.Size = new System.Drawing.Size(65, 20);
			this.LblDownText.TabIndex = 15;
			this.LblDownText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblDownText.Click += new System.EventHandler(this.LblDownText_Click);
			// 
			// LblDownBack
			// 
			this.LblDownBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblDownBack.Location = new System.Drawing.Point(115, 120);
			this.LblDownBack.Name = "LblDownBack";
			this.LblDownBack.Size = new System.Drawing.Size(65, 20);
			this.LblDownBack.TabIndex = 13;
			this.LblDownBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblDownBack.Click += new System.EventHandler(this.LblDownBack_Click);
			// 
			// LblOverText
			// 
			this.LblOverText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblOverText.Location = new System.Drawing.Point(115, 100);
			this.LblOverText.Name = "LblOverText";
			this.LblOverText.Size = new System.Drawing.Size(65, 20);
			this.LblOverText.TabIndex = 11;
			this.LblOverText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblOverText.Click += new System.EventHandler(this.LblOverText_Click);
			// 
			// LblOverBack
			// 
			this.LblOverBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblOverBack.Location = new System.Drawing.Point(115, 80);
			this.LblOverBack.Name = "LblOverBack";
			this.LblOverBack.Size = new System.Drawing.Size(65, 20);
			this.LblOverBack.TabIndex = 9;
			this.LblOverBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblOverBack.Click += new System.EventHandler(this.LblOverBack_Click);
			// 
			// LblGrayText
			// 
			this.LblGrayText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblGrayText.Location = new System.Drawing.Point(115, 60);
			this.LblGrayText.Name = "LblGrayText";
			this.LblGrayText.Size = new System.Drawing.Size(65, 20);
			this.LblGrayText.TabIndex = 7;
			this.LblGrayText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblGrayText.Click += new System.EventHandler(this.LblGrayText_Click);
			// 
			// LblColorText
			// 
			this.LblColorText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblColorText.Location = new System.Drawing.Point(115, 20);
			this.LblColorText.Name = "LblColorText";
			this.LblColorText.Size = new System.Drawing.Size(65, 20);
			this.LblColorText.TabIndex = 3;
			this.LblColorText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblColorText.Click += new System.EventHandler(this.LblColorText_Click);
			// 
			// LblColorBack
			// 
			this.LblColorBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblColorBack.Location = new System.Drawing.Point(115, 0);
			this.LblColorBack.Name = "LblColorBack";
			this.LblColorBack.Size = new System.Drawing.Size(65, 20);
			this.LblColorBack.TabIndex = 1;
			this.LblColorBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblColorBack.Click += new System.EventHandler(this.LblColorBack_Click);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(0, 0);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(110, 20);
			this.label17.TabIndex = 0;
			this.label17.Text = "背景色";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 225);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 20);
			this.label1.TabIndex = 19;
			this.label1.Text = "テーマカラー";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CmbThemaColor
			// 
			this.CmbThemaColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbThemaColor.FormattingEnabled = true;
			this.CmbThemaColor.Items.AddRange(new object[] {
            "ライト",
            "ダーク",
            "マイカ（ライト）",
            "マイカ（ダーク）",
            "アクリル",
            "カスタム"});
			this.CmbThemaColor.Location = new System.Drawing.Point(135, 225);
			this.CmbThemaColor.Name = "CmbThemaColor";
			this.CmbThemaColor.Size = new System.Drawing.Size(65, 20);
			this.CmbThemaColor.TabIndex = 20;
			this.CmbThemaColor.SelectedIndexChanged += new System.EventHandler(this.CmbThemaColor_SelectedIndexChanged);
			// 
			// PnlPrevCMenu
			// 
			this.PnlPrevCMenu.Location = new System.Drawing.Point(295, 280);
			this.PnlPrevCMenu.Name = "PnlPrevCMenu";
			this.PnlPrevCMenu.Size = new System.Drawing.Size(335, 55);
			this.PnlPrevCMenu.TabIndex = 30;
			this.PnlPrevCMenu.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlPrevCMenu_Paint);
			this.PnlPrevCMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlPrevCMenu_MouseDown);
			this.PnlPrevCMenu.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PnlPrevCMenu_MouseMove);
			// 
			// PnlPrevCLaunch
			// 
			this.PnlPrevCLaunch.Location = new System.Drawing.Point(260, 250);
			this.PnlPrevCLaunch.Name = "PnlPrevCLaunch";
			this.PnlPrevCLaunch.Size = new System.Drawing.Size(370, 30);
			this.PnlPrevCLaunch.TabIndex = 29;
			this.PnlPrevCLaunch.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlPrevCLaunch_Paint);
			this.PnlPrevCLaunch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlPrevCLaunch_MouseDown);
			this.PnlPrevCLaunch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PnlPrevCLaunch_MouseMove);
			// 
			// TmClock
			// 
			this.TmClock.Interval = 1000;
			this.TmClock.Tick += new System.EventHandler(this.TmClock_Tick);
			// 
			// EnvPageDesign
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.PnlClockOffset);
			this.Controls.Add(this.CmbDispToolTip);
			this.Controls.Add(this.label44);
			this.Controls.Add(this.TabDesign);
			this.Controls.Add(this.LblUIFont);
			this.Controls.Add(this.CmbUIFont);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.CmbMenuShadow);
			this.Controls.Add(this.PnlCustColor);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CmbThemaColor);
			this.Controls.Add(this.PnlPrevCMenu);
			this.Controls.Add(this.PnlPrevCLaunch);
			this.Name = "EnvPageDesign";
			this.Controls.SetChildIndex(this.PnlPrevCLaunch, 0);
			this.Controls.SetChildIndex(this.PnlPrevCMenu, 0);
			this.Controls.SetChildIndex(this.CmbThemaColor, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.PnlCustColor, 0);
			this.Controls.SetChildIndex(this.CmbMenuShadow, 0);
			this.Controls.SetChildIndex(this.label20, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.CmbUIFont, 0);
			this.Controls.SetChildIndex(this.LblUIFont, 0);
			this.Controls.SetChildIndex(this.TabDesign, 0);
			this.Controls.SetChildIndex(this.label44, 0);
			this.Controls.SetChildIndex(this.CmbDispToolTip, 0);
			this.Controls.SetChildIndex(this.PnlClockOffset, 0);
			this.Controls.SetChildIndex(this.PnlFixViewPoint, 0);
			this.PnlClockOffset.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NudClockOffsetY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NudClockSecOffsetY)).EndInit();
			this.TabDesign.ResumeLayout(false);
			this.TapBody.ResumeLayout(false);
			this.TapBody.PerformLayout();
			this.PnlClockFont.ResumeLayout(false);
			this.PnlClockFont.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudBtnIconSize)).EndInit();
			this.PnlOpacityWnd.ResumeLayout(false);
			this.PnlOpacityWnd.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TbrOpacityVal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NudBtnIconBreak)).EndInit();
			this.TapMenu.ResumeLayout(false);
			this.TapMenu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NudMenuWidthMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NudMenuItemMargin)).EndInit();
			this.PnlCustColor.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel PnlClockOffset;
		private System.Windows.Forms.NumericUpDown NudClockOffsetY;
		private System.Windows.Forms.NumericUpDown NudClockSecOffsetY;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ComboBox CmbDispToolTip;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.TabControl TabDesign;
		private System.Windows.Forms.TabPage TapBody;
		private System.Windows.Forms.Panel PnlClockFont;
		private System.Windows.Forms.Button BtnClockFont;
		private System.Windows.Forms.TextBox TbxClockFont;
		private System.Windows.Forms.TextBox TbxClockFontSize;
		private System.Windows.Forms.CheckBox ChkClockSplitHM;
		private System.Windows.Forms.CheckBox ChkAlwaysTray;
		private System.Windows.Forms.Button BtnClockIconPathCls;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.TextBox TbxClockIconPath;
		private System.Windows.Forms.Button BtnClockIconPath;
		private System.Windows.Forms.ComboBox CmbClockDispSec;
		private System.Windows.Forms.NumericUpDown NudBtnIconSize;
		private System.Windows.Forms.CheckBox ChkSkinDrawFont;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TbxSkinPath;
		private System.Windows.Forms.CheckBox ChkTopMost;
		private System.Windows.Forms.Button BtnSkinPath;
		private System.Windows.Forms.ComboBox CmbSideAct;
		private System.Windows.Forms.Panel PnlOpacityWnd;
		private System.Windows.Forms.CheckBox ChkOpacityWnd;
		private System.Windows.Forms.Label LblOpacityVal;
		private System.Windows.Forms.TrackBar TbrOpacityVal;
		private System.Windows.Forms.Label label63;
		private System.Windows.Forms.CheckBox ChkVertical;
		private System.Windows.Forms.NumericUpDown NudBtnIconBreak;
		private System.Windows.Forms.Label LblBtnIconBreak2;
		private System.Windows.Forms.Label LblBtnIconBreak;
		private System.Windows.Forms.TabPage TapMenu;
		private System.Windows.Forms.NumericUpDown NudMenuWidthMax;
		private System.Windows.Forms.Label label89;
		private System.Windows.Forms.CheckBox ChkOnMouseMenu;
		private System.Windows.Forms.Button BtnMenuFont;
		private System.Windows.Forms.CheckBox ChkNotDDSwap;
		private System.Windows.Forms.NumericUpDown NudMenuItemMargin;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox TbxMenuFontSize;
		private System.Windows.Forms.CheckBox ChkDispTitleBar;
		private System.Windows.Forms.CheckBox ChkDispMenuIcon;
		private System.Windows.Forms.TextBox TbxMenuFont;
		private System.Windows.Forms.Label LblUIFont;
		private System.Windows.Forms.ComboBox CmbUIFont;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ComboBox CmbMenuShadow;
		private System.Windows.Forms.Panel PnlCustColor;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label LblColorBorder;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label LblDownText;
		private System.Windows.Forms.Label LblDownBack;
		private System.Windows.Forms.Label LblOverText;
		private System.Windows.Forms.Label LblOverBack;
		private System.Windows.Forms.Label LblGrayText;
		private System.Windows.Forms.Label LblColorText;
		private System.Windows.Forms.Label LblColorBack;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox CmbThemaColor;
		private PanelEx PnlPrevCMenu;
		private PanelEx PnlPrevCLaunch;
		private System.Windows.Forms.Timer TmClock;
		private System.Windows.Forms.ComboBox CmbTitleBarIcon;
		private System.Windows.Forms.Label label5;
	}
}
