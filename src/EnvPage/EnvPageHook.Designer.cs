namespace CLaunch2.EnvPage
{
   partial class EnvPageHook
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.ChkUseKMHook = new System.Windows.Forms.CheckBox();
         this.GbxMouHookEx = new System.Windows.Forms.GroupBox();
         this.CmbExpMClick = new System.Windows.Forms.ComboBox();
         this.CmbExpDClick = new System.Windows.Forms.ComboBox();
         this.label87 = new System.Windows.Forms.Label();
         this.label86 = new System.Windows.Forms.Label();
         this.ChkInnerDtp = new System.Windows.Forms.CheckBox();
         this.GbxMouHook = new System.Windows.Forms.GroupBox();
         this.CacRDClick = new CLaunch2.ClActCtrl();
         this.CacTbarMClick = new CLaunch2.ClActCtrl();
         this.LblTbarMClick = new System.Windows.Forms.Label();
         this.LblTtlMClick = new System.Windows.Forms.Label();
         this.CacTtlMClick = new CLaunch2.ClActCtrl();
         this.CacTbarWheel = new CLaunch2.ClActCtrl();
         this.label55 = new System.Windows.Forms.Label();
         this.CacDtpWheel = new CLaunch2.ClActCtrl();
         this.label54 = new System.Windows.Forms.Label();
         this.CacTbarDClick = new CLaunch2.ClActCtrl();
         this.label53 = new System.Windows.Forms.Label();
         this.CacDtpMClick = new CLaunch2.ClActCtrl();
         this.CacDtpDClick = new CLaunch2.ClActCtrl();
         this.LblDtpMClick = new System.Windows.Forms.Label();
         this.ChkDtpMClickNoDtp = new System.Windows.Forms.CheckBox();
         this.label59 = new System.Windows.Forms.Label();
         this.label51 = new System.Windows.Forms.Label();
         this.CacLRClick = new CLaunch2.ClActCtrl();
         this.label60 = new System.Windows.Forms.Label();
         this.label62 = new System.Windows.Forms.Label();
         this.GbxKeyHook = new System.Windows.Forms.GroupBox();
         this.CacAltDDown = new CLaunch2.ClActCtrl();
         this.CacShiftDDown = new CLaunch2.ClActCtrl();
         this.CacCtrlDDown = new CLaunch2.ClActCtrl();
         this.label58 = new System.Windows.Forms.Label();
         this.label57 = new System.Windows.Forms.Label();
         this.label56 = new System.Windows.Forms.Label();
         this.PnlGesture = new System.Windows.Forms.Panel();
         this.GbxGesture = new System.Windows.Forms.GroupBox();
         this.LvwGesture = new CLaunch2.ListViewEx();
         this.ColGesOpe = new System.Windows.Forms.ColumnHeader();
         this.ColGesAct = new System.Windows.Forms.ColumnHeader();
         this.ColGesPath = new System.Windows.Forms.ColumnHeader();
         this.BtnAddGesture = new System.Windows.Forms.Button();
         this.BtnUpGesture = new System.Windows.Forms.Button();
         this.BtnAddCorner = new System.Windows.Forms.Button();
         this.BtnDelGesture = new System.Windows.Forms.Button();
         this.BtnDownGesture = new System.Windows.Forms.Button();
         this.GbxInnerDtp = new System.Windows.Forms.GroupBox();
         this.ChkCnrB = new System.Windows.Forms.CheckBox();
         this.ChkCnrT = new System.Windows.Forms.CheckBox();
         this.ChkCnrR = new System.Windows.Forms.CheckBox();
         this.ChkCnrL = new System.Windows.Forms.CheckBox();
         this.ChkNaviKeyboard = new System.Windows.Forms.CheckBox();
         this.GbxNaviKeyboard = new System.Windows.Forms.GroupBox();
         this.NudNaviKeyDispOfs = new System.Windows.Forms.NumericUpDown();
         this.panel5 = new System.Windows.Forms.Panel();
         this.PnlNaviKeyDispPos = new System.Windows.Forms.Panel();
         this.RbtNaviKeyDispPos8 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos7 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos6 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos5 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos4 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos3 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos2 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos1 = new System.Windows.Forms.RadioButton();
         this.RbtNaviKeyDispPos0 = new System.Windows.Forms.RadioButton();
         this.label82 = new System.Windows.Forms.Label();
         this.CmbNaviKeyDispTgt = new System.Windows.Forms.ComboBox();
         this.label85 = new System.Windows.Forms.Label();
         this.LblNaviKeyColorBg = new System.Windows.Forms.Label();
         this.label83 = new System.Windows.Forms.Label();
         this.label80 = new System.Windows.Forms.Label();
         this.LblNaviKeyColorFg = new System.Windows.Forms.Label();
         this.label79 = new System.Windows.Forms.Label();
         this.BtnNaviKeyFont = new System.Windows.Forms.Button();
         this.TbxNaviKeyFont = new System.Windows.Forms.TextBox();
         this.TbxNaviKeyFontSize = new System.Windows.Forms.TextBox();
         this.panel4 = new System.Windows.Forms.Panel();
         this.TbrNaviKeyOpacityVal = new System.Windows.Forms.TrackBar();
         this.label81 = new System.Windows.Forms.Label();
         this.LblKeyOpacityVal = new System.Windows.Forms.Label();
         this.ChkUseNaviMouse = new System.Windows.Forms.CheckBox();
         this.ChkNaviCursor = new System.Windows.Forms.CheckBox();
         this.ChkNaviMouseImg = new System.Windows.Forms.CheckBox();
         this.GbxNaviMouseImg = new System.Windows.Forms.GroupBox();
         this.BtnNaviMouseImgPathDef = new System.Windows.Forms.Button();
         this.label74 = new System.Windows.Forms.Label();
         this.TbxNaviMouseImgPath = new System.Windows.Forms.TextBox();
         this.BtnNaviMouseImgPath = new System.Windows.Forms.Button();
         this.panel1 = new System.Windows.Forms.Panel();
         this.TbrNaviMouseOpacityVal = new System.Windows.Forms.TrackBar();
         this.LblMouseOpacityVal = new System.Windows.Forms.Label();
         this.label70 = new System.Windows.Forms.Label();
         this.ChkNaviMouseTracking = new System.Windows.Forms.CheckBox();
         this.GbxNaviCursor = new System.Windows.Forms.GroupBox();
         this.ChkNaviCursorClick = new System.Windows.Forms.CheckBox();
         this.panel2 = new System.Windows.Forms.Panel();
         this.TbrNaviCursorSize = new System.Windows.Forms.TrackBar();
         this.LblCircleSize = new System.Windows.Forms.Label();
         this.label71 = new System.Windows.Forms.Label();
         this.panel3 = new System.Windows.Forms.Panel();
         this.TbrNaviCursorOpacityVal = new System.Windows.Forms.TrackBar();
         this.LblCircleOpacityVal = new System.Windows.Forms.Label();
         this.label72 = new System.Windows.Forms.Label();
         this.label73 = new System.Windows.Forms.Label();
         this.LblNaviCursorColor = new System.Windows.Forms.Label();
         this.PnlKeyMou = new System.Windows.Forms.Panel();
         this.PnlNaviMou = new System.Windows.Forms.Panel();
         this.ChkRClickTrayIn = new System.Windows.Forms.CheckBox();
         this.GbxMouHookEx.SuspendLayout();
         this.GbxMouHook.SuspendLayout();
         this.GbxKeyHook.SuspendLayout();
         this.PnlGesture.SuspendLayout();
         this.GbxGesture.SuspendLayout();
         this.GbxInnerDtp.SuspendLayout();
         this.GbxNaviKeyboard.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.NudNaviKeyDispOfs)).BeginInit();
         this.panel5.SuspendLayout();
         this.PnlNaviKeyDispPos.SuspendLayout();
         this.panel4.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviKeyOpacityVal)).BeginInit();
         this.GbxNaviMouseImg.SuspendLayout();
         this.panel1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviMouseOpacityVal)).BeginInit();
         this.GbxNaviCursor.SuspendLayout();
         this.panel2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviCursorSize)).BeginInit();
         this.panel3.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviCursorOpacityVal)).BeginInit();
         this.PnlKeyMou.SuspendLayout();
         this.PnlNaviMou.SuspendLayout();
         this.SuspendLayout();
         // 
         // ChkUseKMHook
         // 
         this.ChkUseKMHook.Location = new System.Drawing.Point(20, 10);
         this.ChkUseKMHook.Name = "ChkUseKMHook";
         this.ChkUseKMHook.Size = new System.Drawing.Size(190, 15);
         this.ChkUseKMHook.TabIndex = 2;
         this.ChkUseKMHook.Text = "キーボード／マウスフックを使用する";
         this.ChkUseKMHook.UseVisualStyleBackColor = true;
         this.ChkUseKMHook.CheckedChanged += new System.EventHandler(this.ChkUseMHook_CheckedChanged);
         // 
         // GbxMouHookEx
         // 
         this.GbxMouHookEx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxMouHookEx.Controls.Add(this.CmbExpMClick);
         this.GbxMouHookEx.Controls.Add(this.CmbExpDClick);
         this.GbxMouHookEx.Controls.Add(this.label87);
         this.GbxMouHookEx.Controls.Add(this.label86);
         this.GbxMouHookEx.Location = new System.Drawing.Point(10, 255);
         this.GbxMouHookEx.Name = "GbxMouHookEx";
         this.GbxMouHookEx.Size = new System.Drawing.Size(615, 65);
         this.GbxMouHookEx.TabIndex = 1;
         this.GbxMouHookEx.TabStop = false;
         this.GbxMouHookEx.Text = "マウスフック（専用アクション）";
         // 
         // CmbExpMClick
         // 
         this.CmbExpMClick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.CmbExpMClick.FormattingEnabled = true;
         this.CmbExpMClick.Items.AddRange(new object[] {
            "－",
            "親フォルダに移動",
            "列幅自動調整",
            "全選択"});
         this.CmbExpMClick.Location = new System.Drawing.Point(160, 35);
         this.CmbExpMClick.Name = "CmbExpMClick";
         this.CmbExpMClick.Size = new System.Drawing.Size(125, 20);
         this.CmbExpMClick.TabIndex = 1;
         // 
         // CmbExpDClick
         // 
         this.CmbExpDClick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.CmbExpDClick.FormattingEnabled = true;
         this.CmbExpDClick.Items.AddRange(new object[] {
            "－",
            "親フォルダに移動",
            "列幅自動調整",
            "全選択"});
         this.CmbExpDClick.Location = new System.Drawing.Point(160, 15);
         this.CmbExpDClick.Name = "CmbExpDClick";
         this.CmbExpDClick.Size = new System.Drawing.Size(125, 20);
         this.CmbExpDClick.TabIndex = 0;
         // 
         // label87
         // 
         this.label87.Location = new System.Drawing.Point(5, 35);
         this.label87.Name = "label87";
         this.label87.Size = new System.Drawing.Size(150, 20);
         this.label87.TabIndex = 4;
         this.label87.Text = "エクスプローラ余白中クリック";
         this.label87.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label86
         // 
         this.label86.Location = new System.Drawing.Point(5, 15);
         this.label86.Name = "label86";
         this.label86.Size = new System.Drawing.Size(150, 20);
         this.label86.TabIndex = 3;
         this.label86.Text = "エクスプローラ余白ダブルクリック";
         this.label86.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // ChkInnerDtp
         // 
         this.ChkInnerDtp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.ChkInnerDtp.Location = new System.Drawing.Point(20, 320);
         this.ChkInnerDtp.Name = "ChkInnerDtp";
         this.ChkInnerDtp.Size = new System.Drawing.Size(210, 15);
         this.ChkInnerDtp.TabIndex = 2;
         this.ChkInnerDtp.Text = "ウインドウ移動時デスクトップ内に収める";
         this.ChkInnerDtp.UseVisualStyleBackColor = true;
         this.ChkInnerDtp.CheckedChanged += new System.EventHandler(this.ChkInnerDtp_CheckedChanged);
         // 
         // GbxMouHook
         // 
         this.GbxMouHook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxMouHook.Controls.Add(this.CacRDClick);
         this.GbxMouHook.Controls.Add(this.CacTbarMClick);
         this.GbxMouHook.Controls.Add(this.LblTbarMClick);
         this.GbxMouHook.Controls.Add(this.LblTtlMClick);
         this.GbxMouHook.Controls.Add(this.CacTtlMClick);
         this.GbxMouHook.Controls.Add(this.CacTbarWheel);
         this.GbxMouHook.Controls.Add(this.label55);
         this.GbxMouHook.Controls.Add(this.CacDtpWheel);
         this.GbxMouHook.Controls.Add(this.label54);
         this.GbxMouHook.Controls.Add(this.CacTbarDClick);
         this.GbxMouHook.Controls.Add(this.label53);
         this.GbxMouHook.Controls.Add(this.CacDtpMClick);
         this.GbxMouHook.Controls.Add(this.CacDtpDClick);
         this.GbxMouHook.Controls.Add(this.LblDtpMClick);
         this.GbxMouHook.Controls.Add(this.ChkDtpMClickNoDtp);
         this.GbxMouHook.Controls.Add(this.label59);
         this.GbxMouHook.Controls.Add(this.label51);
         this.GbxMouHook.Controls.Add(this.CacLRClick);
         this.GbxMouHook.Controls.Add(this.label60);
         this.GbxMouHook.Location = new System.Drawing.Point(10, 10);
         this.GbxMouHook.Name = "GbxMouHook";
         this.GbxMouHook.Size = new System.Drawing.Size(615, 240);
         this.GbxMouHook.TabIndex = 0;
         this.GbxMouHook.TabStop = false;
         this.GbxMouHook.Text = "マウスフック（汎用アクション）";
         // 
         // CacRDClick
         // 
         this.CacRDClick.ActType = 0;
         this.CacRDClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacRDClick.Location = new System.Drawing.Point(160, 210);
         this.CacRDClick.Name = "CacRDClick";
         this.CacRDClick.Size = new System.Drawing.Size(445, 20);
         this.CacRDClick.TabIndex = 9;
         // 
         // CacTbarMClick
         // 
         this.CacTbarMClick.ActType = 0;
         this.CacTbarMClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacTbarMClick.Location = new System.Drawing.Point(160, 125);
         this.CacTbarMClick.Name = "CacTbarMClick";
         this.CacTbarMClick.Size = new System.Drawing.Size(445, 20);
         this.CacTbarMClick.TabIndex = 5;
         // 
         // LblTbarMClick
         // 
         this.LblTbarMClick.Location = new System.Drawing.Point(15, 125);
         this.LblTbarMClick.Name = "LblTbarMClick";
         this.LblTbarMClick.Size = new System.Drawing.Size(140, 20);
         this.LblTbarMClick.TabIndex = 15;
         this.LblTbarMClick.Text = "タスクバーで中クリック";
         this.LblTbarMClick.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // LblTtlMClick
         // 
         this.LblTtlMClick.Location = new System.Drawing.Point(15, 145);
         this.LblTtlMClick.Name = "LblTtlMClick";
         this.LblTtlMClick.Size = new System.Drawing.Size(140, 20);
         this.LblTtlMClick.TabIndex = 16;
         this.LblTtlMClick.Text = "タイトルバーで中クリック";
         this.LblTtlMClick.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // CacTtlMClick
         // 
         this.CacTtlMClick.ActType = 0;
         this.CacTtlMClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacTtlMClick.Location = new System.Drawing.Point(160, 145);
         this.CacTtlMClick.Name = "CacTtlMClick";
         this.CacTtlMClick.Size = new System.Drawing.Size(445, 20);
         this.CacTtlMClick.TabIndex = 6;
         // 
         // CacTbarWheel
         // 
         this.CacTbarWheel.ActType = 0;
         this.CacTbarWheel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacTbarWheel.Location = new System.Drawing.Point(160, 80);
         this.CacTbarWheel.Name = "CacTbarWheel";
         this.CacTbarWheel.Size = new System.Drawing.Size(445, 20);
         this.CacTbarWheel.TabIndex = 3;
         // 
         // label55
         // 
         this.label55.Location = new System.Drawing.Point(15, 80);
         this.label55.Name = "label55";
         this.label55.Size = new System.Drawing.Size(140, 20);
         this.label55.TabIndex = 13;
         this.label55.Text = "タスクバーでホイール";
         this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // CacDtpWheel
         // 
         this.CacDtpWheel.ActType = 0;
         this.CacDtpWheel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacDtpWheel.Location = new System.Drawing.Point(160, 60);
         this.CacDtpWheel.Name = "CacDtpWheel";
         this.CacDtpWheel.Size = new System.Drawing.Size(445, 20);
         this.CacDtpWheel.TabIndex = 2;
         // 
         // label54
         // 
         this.label54.Location = new System.Drawing.Point(15, 60);
         this.label54.Name = "label54";
         this.label54.Size = new System.Drawing.Size(140, 20);
         this.label54.TabIndex = 12;
         this.label54.Text = "デスクトップでホイール";
         this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // CacTbarDClick
         // 
         this.CacTbarDClick.ActType = 0;
         this.CacTbarDClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacTbarDClick.Location = new System.Drawing.Point(160, 35);
         this.CacTbarDClick.Name = "CacTbarDClick";
         this.CacTbarDClick.Size = new System.Drawing.Size(445, 20);
         this.CacTbarDClick.TabIndex = 1;
         // 
         // label53
         // 
         this.label53.Location = new System.Drawing.Point(15, 35);
         this.label53.Name = "label53";
         this.label53.Size = new System.Drawing.Size(140, 20);
         this.label53.TabIndex = 11;
         this.label53.Text = "タスクバーで左ダブルクリック";
         this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // CacDtpMClick
         // 
         this.CacDtpMClick.ActType = 0;
         this.CacDtpMClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacDtpMClick.Location = new System.Drawing.Point(160, 105);
         this.CacDtpMClick.Name = "CacDtpMClick";
         this.CacDtpMClick.Size = new System.Drawing.Size(445, 20);
         this.CacDtpMClick.TabIndex = 4;
         // 
         // CacDtpDClick
         // 
         this.CacDtpDClick.ActType = 0;
         this.CacDtpDClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacDtpDClick.Location = new System.Drawing.Point(160, 15);
         this.CacDtpDClick.Name = "CacDtpDClick";
         this.CacDtpDClick.Size = new System.Drawing.Size(445, 20);
         this.CacDtpDClick.TabIndex = 0;
         // 
         // LblDtpMClick
         // 
         this.LblDtpMClick.Location = new System.Drawing.Point(15, 105);
         this.LblDtpMClick.Name = "LblDtpMClick";
         this.LblDtpMClick.Size = new System.Drawing.Size(140, 20);
         this.LblDtpMClick.TabIndex = 14;
         this.LblDtpMClick.Text = "デスクトップで中クリック";
         this.LblDtpMClick.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // ChkDtpMClickNoDtp
         // 
         this.ChkDtpMClickNoDtp.Location = new System.Drawing.Point(160, 165);
         this.ChkDtpMClickNoDtp.Name = "ChkDtpMClickNoDtp";
         this.ChkDtpMClickNoDtp.Size = new System.Drawing.Size(425, 20);
         this.ChkDtpMClickNoDtp.TabIndex = 7;
         this.ChkDtpMClickNoDtp.Text = "中クリックはどこでクリックしても共通アクションとする";
         this.ChkDtpMClickNoDtp.UseVisualStyleBackColor = true;
         this.ChkDtpMClickNoDtp.CheckedChanged += new System.EventHandler(this.ChkNDtpMClick_CheckedChanged);
         // 
         // label59
         // 
         this.label59.Location = new System.Drawing.Point(15, 15);
         this.label59.Name = "label59";
         this.label59.Size = new System.Drawing.Size(140, 20);
         this.label59.TabIndex = 10;
         this.label59.Text = "デスクトップで左ダブルクリック";
         this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label51
         // 
         this.label51.Location = new System.Drawing.Point(15, 190);
         this.label51.Name = "label51";
         this.label51.Size = new System.Drawing.Size(140, 20);
         this.label51.TabIndex = 17;
         this.label51.Text = "左クリックしながら右クリック";
         this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // CacLRClick
         // 
         this.CacLRClick.ActType = 0;
         this.CacLRClick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacLRClick.Location = new System.Drawing.Point(160, 190);
         this.CacLRClick.Name = "CacLRClick";
         this.CacLRClick.Size = new System.Drawing.Size(445, 20);
         this.CacLRClick.TabIndex = 8;
         // 
         // label60
         // 
         this.label60.Location = new System.Drawing.Point(15, 210);
         this.label60.Name = "label60";
         this.label60.Size = new System.Drawing.Size(140, 20);
         this.label60.TabIndex = 18;
         this.label60.Text = "右ダブルクリック";
         this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label62
         // 
         this.label62.Location = new System.Drawing.Point(10, 420);
         this.label62.Name = "label62";
         this.label62.Size = new System.Drawing.Size(400, 15);
         this.label62.TabIndex = 3;
         this.label62.Text = "※「プログラム実行」 の場合 「ファイルパス|パラメータ」 でパラメータを指定できます";
         this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // GbxKeyHook
         // 
         this.GbxKeyHook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxKeyHook.Controls.Add(this.CacAltDDown);
         this.GbxKeyHook.Controls.Add(this.CacShiftDDown);
         this.GbxKeyHook.Controls.Add(this.CacCtrlDDown);
         this.GbxKeyHook.Controls.Add(this.label58);
         this.GbxKeyHook.Controls.Add(this.label57);
         this.GbxKeyHook.Controls.Add(this.label56);
         this.GbxKeyHook.Location = new System.Drawing.Point(10, 325);
         this.GbxKeyHook.Name = "GbxKeyHook";
         this.GbxKeyHook.Size = new System.Drawing.Size(615, 85);
         this.GbxKeyHook.TabIndex = 2;
         this.GbxKeyHook.TabStop = false;
         this.GbxKeyHook.Text = "キーボードフック";
         // 
         // CacAltDDown
         // 
         this.CacAltDDown.ActType = 0;
         this.CacAltDDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacAltDDown.Location = new System.Drawing.Point(160, 55);
         this.CacAltDDown.Name = "CacAltDDown";
         this.CacAltDDown.Size = new System.Drawing.Size(445, 20);
         this.CacAltDDown.TabIndex = 2;
         // 
         // CacShiftDDown
         // 
         this.CacShiftDDown.ActType = 0;
         this.CacShiftDDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacShiftDDown.Location = new System.Drawing.Point(160, 35);
         this.CacShiftDDown.Name = "CacShiftDDown";
         this.CacShiftDDown.Size = new System.Drawing.Size(445, 20);
         this.CacShiftDDown.TabIndex = 1;
         // 
         // CacCtrlDDown
         // 
         this.CacCtrlDDown.ActType = 0;
         this.CacCtrlDDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.CacCtrlDDown.Location = new System.Drawing.Point(160, 15);
         this.CacCtrlDDown.Name = "CacCtrlDDown";
         this.CacCtrlDDown.Size = new System.Drawing.Size(445, 20);
         this.CacCtrlDDown.TabIndex = 0;
         // 
         // label58
         // 
         this.label58.Location = new System.Drawing.Point(15, 55);
         this.label58.Name = "label58";
         this.label58.Size = new System.Drawing.Size(140, 20);
         this.label58.TabIndex = 5;
         this.label58.Text = "Alt キーダブルダウン";
         this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label57
         // 
         this.label57.Location = new System.Drawing.Point(15, 35);
         this.label57.Name = "label57";
         this.label57.Size = new System.Drawing.Size(140, 20);
         this.label57.TabIndex = 4;
         this.label57.Text = "Shift キーダブルダウン";
         this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label56
         // 
         this.label56.Location = new System.Drawing.Point(15, 15);
         this.label56.Name = "label56";
         this.label56.Size = new System.Drawing.Size(140, 20);
         this.label56.TabIndex = 3;
         this.label56.Text = "Ctrl キーダブルダウン";
         this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // PnlGesture
         // 
         this.PnlGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.PnlGesture.Controls.Add(this.ChkRClickTrayIn);
         this.PnlGesture.Controls.Add(this.GbxGesture);
         this.PnlGesture.Controls.Add(this.ChkInnerDtp);
         this.PnlGesture.Controls.Add(this.GbxInnerDtp);
         this.PnlGesture.Location = new System.Drawing.Point(0, 25);
         this.PnlGesture.Name = "PnlGesture";
         this.PnlGesture.Size = new System.Drawing.Size(635, 460);
         this.PnlGesture.TabIndex = 0;
         this.PnlGesture.Visible = false;
         // 
         // GbxGesture
         // 
         this.GbxGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxGesture.Controls.Add(this.LvwGesture);
         this.GbxGesture.Controls.Add(this.BtnAddGesture);
         this.GbxGesture.Controls.Add(this.BtnUpGesture);
         this.GbxGesture.Controls.Add(this.BtnAddCorner);
         this.GbxGesture.Controls.Add(this.BtnDelGesture);
         this.GbxGesture.Controls.Add(this.BtnDownGesture);
         this.GbxGesture.Location = new System.Drawing.Point(10, 10);
         this.GbxGesture.Name = "GbxGesture";
         this.GbxGesture.Size = new System.Drawing.Size(615, 305);
         this.GbxGesture.TabIndex = 7;
         this.GbxGesture.TabStop = false;
         this.GbxGesture.Text = "マウスジェスチャー／コーナーマウス";
         // 
         // LvwGesture
         // 
         this.LvwGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.LvwGesture.CheckBoxes = true;
         this.LvwGesture.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColGesOpe,
            this.ColGesAct,
            this.ColGesPath});
         this.LvwGesture.FullRowSelect = true;
         this.LvwGesture.HideSelection = false;
         this.LvwGesture.Location = new System.Drawing.Point(15, 20);
         this.LvwGesture.MultiSelect = false;
         this.LvwGesture.Name = "LvwGesture";
         this.LvwGesture.Size = new System.Drawing.Size(474, 270);
         this.LvwGesture.TabIndex = 0;
         this.LvwGesture.UseCompatibleStateImageBehavior = false;
         this.LvwGesture.View = System.Windows.Forms.View.Details;
         this.LvwGesture.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwGesture_ItemCheck);
         this.LvwGesture.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvwGesture_ItemChecked);
         this.LvwGesture.DoubleClick += new System.EventHandler(this.LvwGesture_DoubleClick);
         this.LvwGesture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvwGesture_MouseDown);
         // 
         // ColGesOpe
         // 
         this.ColGesOpe.Text = "マウスジェスチャー／コーナーマウス";
         this.ColGesOpe.Width = 180;
         // 
         // ColGesAct
         // 
         this.ColGesAct.Text = "アクション";
         this.ColGesAct.Width = 120;
         // 
         // ColGesPath
         // 
         this.ColGesPath.Text = "パス等";
         this.ColGesPath.Width = 240;
         // 
         // BtnAddGesture
         // 
         this.BtnAddGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnAddGesture.Location = new System.Drawing.Point(499, 20);
         this.BtnAddGesture.Name = "BtnAddGesture";
         this.BtnAddGesture.Size = new System.Drawing.Size(105, 25);
         this.BtnAddGesture.TabIndex = 1;
         this.BtnAddGesture.Text = "ジェスチャー追加";
         this.BtnAddGesture.UseVisualStyleBackColor = true;
         this.BtnAddGesture.Click += new System.EventHandler(this.BtnAddGesture_Click);
         // 
         // BtnUpGesture
         // 
         this.BtnUpGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnUpGesture.Location = new System.Drawing.Point(499, 80);
         this.BtnUpGesture.Name = "BtnUpGesture";
         this.BtnUpGesture.Size = new System.Drawing.Size(105, 25);
         this.BtnUpGesture.TabIndex = 3;
         this.BtnUpGesture.Text = "↑上へ移動";
         this.BtnUpGesture.UseVisualStyleBackColor = true;
         this.BtnUpGesture.Click += new System.EventHandler(this.BtnUpGesture_Click);
         // 
         // BtnAddCorner
         // 
         this.BtnAddCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnAddCorner.Location = new System.Drawing.Point(499, 50);
         this.BtnAddCorner.Name = "BtnAddCorner";
         this.BtnAddCorner.Size = new System.Drawing.Size(105, 25);
         this.BtnAddCorner.TabIndex = 2;
         this.BtnAddCorner.Text = "コーナーマウス追加";
         this.BtnAddCorner.UseVisualStyleBackColor = true;
         this.BtnAddCorner.Click += new System.EventHandler(this.BtnAddCorner_Click);
         // 
         // BtnDelGesture
         // 
         this.BtnDelGesture.AllowDrop = true;
         this.BtnDelGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnDelGesture.ForeColor = System.Drawing.Color.Red;
         this.BtnDelGesture.Location = new System.Drawing.Point(499, 140);
         this.BtnDelGesture.Name = "BtnDelGesture";
         this.BtnDelGesture.Size = new System.Drawing.Size(105, 25);
         this.BtnDelGesture.TabIndex = 5;
         this.BtnDelGesture.Text = "削除";
         this.BtnDelGesture.UseVisualStyleBackColor = true;
         this.BtnDelGesture.Click += new System.EventHandler(this.BtnDelGesture_Click);
         // 
         // BtnDownGesture
         // 
         this.BtnDownGesture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnDownGesture.Location = new System.Drawing.Point(499, 110);
         this.BtnDownGesture.Name = "BtnDownGesture";
         this.BtnDownGesture.Size = new System.Drawing.Size(105, 25);
         this.BtnDownGesture.TabIndex = 4;
         this.BtnDownGesture.Text = "↓下へ移動";
         this.BtnDownGesture.UseVisualStyleBackColor = true;
         this.BtnDownGesture.Click += new System.EventHandler(this.BtnDownGesture_Click);
         // 
         // GbxInnerDtp
         // 
         this.GbxInnerDtp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxInnerDtp.Controls.Add(this.ChkCnrB);
         this.GbxInnerDtp.Controls.Add(this.ChkCnrT);
         this.GbxInnerDtp.Controls.Add(this.ChkCnrR);
         this.GbxInnerDtp.Controls.Add(this.ChkCnrL);
         this.GbxInnerDtp.Location = new System.Drawing.Point(10, 320);
         this.GbxInnerDtp.Name = "GbxInnerDtp";
         this.GbxInnerDtp.Size = new System.Drawing.Size(615, 105);
         this.GbxInnerDtp.TabIndex = 6;
         this.GbxInnerDtp.TabStop = false;
         // 
         // ChkCnrB
         // 
         this.ChkCnrB.Appearance = System.Windows.Forms.Appearance.Button;
         this.ChkCnrB.Location = new System.Drawing.Point(30, 80);
         this.ChkCnrB.Name = "ChkCnrB";
         this.ChkCnrB.Size = new System.Drawing.Size(95, 15);
         this.ChkCnrB.TabIndex = 12;
         this.ChkCnrB.UseVisualStyleBackColor = true;
         // 
         // ChkCnrT
         // 
         this.ChkCnrT.Appearance = System.Windows.Forms.Appearance.Button;
         this.ChkCnrT.Location = new System.Drawing.Point(30, 20);
         this.ChkCnrT.Name = "ChkCnrT";
         this.ChkCnrT.Size = new System.Drawing.Size(95, 15);
         this.ChkCnrT.TabIndex = 11;
         this.ChkCnrT.UseVisualStyleBackColor = true;
         // 
         // ChkCnrR
         // 
         this.ChkCnrR.Appearance = System.Windows.Forms.Appearance.Button;
         this.ChkCnrR.Location = new System.Drawing.Point(125, 35);
         this.ChkCnrR.Name = "ChkCnrR";
         this.ChkCnrR.Size = new System.Drawing.Size(15, 45);
         this.ChkCnrR.TabIndex = 10;
         this.ChkCnrR.UseVisualStyleBackColor = true;
         // 
         // ChkCnrL
         // 
         this.ChkCnrL.Appearance = System.Windows.Forms.Appearance.Button;
         this.ChkCnrL.Location = new System.Drawing.Point(15, 35);
         this.ChkCnrL.Name = "ChkCnrL";
         this.ChkCnrL.Size = new System.Drawing.Size(15, 45);
         this.ChkCnrL.TabIndex = 9;
         this.ChkCnrL.UseVisualStyleBackColor = true;
         // 
         // ChkNaviKeyboard
         // 
         this.ChkNaviKeyboard.Location = new System.Drawing.Point(20, 275);
         this.ChkNaviKeyboard.Name = "ChkNaviKeyboard";
         this.ChkNaviKeyboard.Size = new System.Drawing.Size(150, 15);
         this.ChkNaviKeyboard.TabIndex = 6;
         this.ChkNaviKeyboard.Text = "キーボード操作を表示する";
         this.ChkNaviKeyboard.UseVisualStyleBackColor = true;
         this.ChkNaviKeyboard.CheckedChanged += new System.EventHandler(this.ChkNaviKeyboard_CheckedChanged);
         // 
         // GbxNaviKeyboard
         // 
         this.GbxNaviKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxNaviKeyboard.Controls.Add(this.NudNaviKeyDispOfs);
         this.GbxNaviKeyboard.Controls.Add(this.panel5);
         this.GbxNaviKeyboard.Controls.Add(this.label82);
         this.GbxNaviKeyboard.Controls.Add(this.CmbNaviKeyDispTgt);
         this.GbxNaviKeyboard.Controls.Add(this.label85);
         this.GbxNaviKeyboard.Controls.Add(this.LblNaviKeyColorBg);
         this.GbxNaviKeyboard.Controls.Add(this.label83);
         this.GbxNaviKeyboard.Controls.Add(this.label80);
         this.GbxNaviKeyboard.Controls.Add(this.LblNaviKeyColorFg);
         this.GbxNaviKeyboard.Controls.Add(this.label79);
         this.GbxNaviKeyboard.Controls.Add(this.BtnNaviKeyFont);
         this.GbxNaviKeyboard.Controls.Add(this.TbxNaviKeyFont);
         this.GbxNaviKeyboard.Controls.Add(this.TbxNaviKeyFontSize);
         this.GbxNaviKeyboard.Controls.Add(this.panel4);
         this.GbxNaviKeyboard.Location = new System.Drawing.Point(10, 275);
         this.GbxNaviKeyboard.Name = "GbxNaviKeyboard";
         this.GbxNaviKeyboard.Size = new System.Drawing.Size(615, 155);
         this.GbxNaviKeyboard.TabIndex = 5;
         this.GbxNaviKeyboard.TabStop = false;
         // 
         // NudNaviKeyDispOfs
         // 
         this.NudNaviKeyDispOfs.BackColor = System.Drawing.SystemColors.Window;
         this.NudNaviKeyDispOfs.ForeColor = System.Drawing.SystemColors.WindowText;
         this.NudNaviKeyDispOfs.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.NudNaviKeyDispOfs.Location = new System.Drawing.Point(70, 125);
         this.NudNaviKeyDispOfs.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
         this.NudNaviKeyDispOfs.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
         this.NudNaviKeyDispOfs.Name = "NudNaviKeyDispOfs";
         this.NudNaviKeyDispOfs.Size = new System.Drawing.Size(50, 19);
         this.NudNaviKeyDispOfs.TabIndex = 11;
         this.NudNaviKeyDispOfs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.NudNaviKeyDispOfs.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
         // 
         // panel5
         // 
         this.panel5.BackColor = System.Drawing.SystemColors.ActiveCaption;
         this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.panel5.Controls.Add(this.PnlNaviKeyDispPos);
         this.panel5.Location = new System.Drawing.Point(125, 70);
         this.panel5.Name = "panel5";
         this.panel5.Size = new System.Drawing.Size(170, 75);
         this.panel5.TabIndex = 12;
         // 
         // PnlNaviKeyDispPos
         // 
         this.PnlNaviKeyDispPos.BackColor = System.Drawing.SystemColors.ControlLightLight;
         this.PnlNaviKeyDispPos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos8);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos7);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos6);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos5);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos4);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos3);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos2);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos1);
         this.PnlNaviKeyDispPos.Controls.Add(this.RbtNaviKeyDispPos0);
         this.PnlNaviKeyDispPos.Location = new System.Drawing.Point(4, 4);
         this.PnlNaviKeyDispPos.Name = "PnlNaviKeyDispPos";
         this.PnlNaviKeyDispPos.Size = new System.Drawing.Size(160, 65);
         this.PnlNaviKeyDispPos.TabIndex = 0;
         // 
         // RbtNaviKeyDispPos8
         // 
         this.RbtNaviKeyDispPos8.Location = new System.Drawing.Point(105, 45);
         this.RbtNaviKeyDispPos8.Name = "RbtNaviKeyDispPos8";
         this.RbtNaviKeyDispPos8.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos8.TabIndex = 8;
         this.RbtNaviKeyDispPos8.TabStop = true;
         this.RbtNaviKeyDispPos8.Text = "右下";
         this.RbtNaviKeyDispPos8.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos7
         // 
         this.RbtNaviKeyDispPos7.Location = new System.Drawing.Point(55, 45);
         this.RbtNaviKeyDispPos7.Name = "RbtNaviKeyDispPos7";
         this.RbtNaviKeyDispPos7.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos7.TabIndex = 7;
         this.RbtNaviKeyDispPos7.TabStop = true;
         this.RbtNaviKeyDispPos7.Text = "中下";
         this.RbtNaviKeyDispPos7.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos6
         // 
         this.RbtNaviKeyDispPos6.Location = new System.Drawing.Point(5, 45);
         this.RbtNaviKeyDispPos6.Name = "RbtNaviKeyDispPos6";
         this.RbtNaviKeyDispPos6.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos6.TabIndex = 6;
         this.RbtNaviKeyDispPos6.TabStop = true;
         this.RbtNaviKeyDispPos6.Text = "左下";
         this.RbtNaviKeyDispPos6.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos5
         // 
         this.RbtNaviKeyDispPos5.Location = new System.Drawing.Point(105, 25);
         this.RbtNaviKeyDispPos5.Name = "RbtNaviKeyDispPos5";
         this.RbtNaviKeyDispPos5.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos5.TabIndex = 5;
         this.RbtNaviKeyDispPos5.TabStop = true;
         this.RbtNaviKeyDispPos5.Text = "右中";
         this.RbtNaviKeyDispPos5.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos4
         // 
         this.RbtNaviKeyDispPos4.Location = new System.Drawing.Point(55, 25);
         this.RbtNaviKeyDispPos4.Name = "RbtNaviKeyDispPos4";
         this.RbtNaviKeyDispPos4.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos4.TabIndex = 4;
         this.RbtNaviKeyDispPos4.TabStop = true;
         this.RbtNaviKeyDispPos4.Text = "中央";
         this.RbtNaviKeyDispPos4.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos3
         // 
         this.RbtNaviKeyDispPos3.Location = new System.Drawing.Point(5, 25);
         this.RbtNaviKeyDispPos3.Name = "RbtNaviKeyDispPos3";
         this.RbtNaviKeyDispPos3.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos3.TabIndex = 3;
         this.RbtNaviKeyDispPos3.TabStop = true;
         this.RbtNaviKeyDispPos3.Text = "左中";
         this.RbtNaviKeyDispPos3.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos2
         // 
         this.RbtNaviKeyDispPos2.Location = new System.Drawing.Point(105, 5);
         this.RbtNaviKeyDispPos2.Name = "RbtNaviKeyDispPos2";
         this.RbtNaviKeyDispPos2.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos2.TabIndex = 2;
         this.RbtNaviKeyDispPos2.TabStop = true;
         this.RbtNaviKeyDispPos2.Text = "右上";
         this.RbtNaviKeyDispPos2.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos1
         // 
         this.RbtNaviKeyDispPos1.Location = new System.Drawing.Point(55, 5);
         this.RbtNaviKeyDispPos1.Name = "RbtNaviKeyDispPos1";
         this.RbtNaviKeyDispPos1.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos1.TabIndex = 1;
         this.RbtNaviKeyDispPos1.TabStop = true;
         this.RbtNaviKeyDispPos1.Text = "中上";
         this.RbtNaviKeyDispPos1.UseVisualStyleBackColor = true;
         // 
         // RbtNaviKeyDispPos0
         // 
         this.RbtNaviKeyDispPos0.Location = new System.Drawing.Point(5, 5);
         this.RbtNaviKeyDispPos0.Name = "RbtNaviKeyDispPos0";
         this.RbtNaviKeyDispPos0.Size = new System.Drawing.Size(50, 15);
         this.RbtNaviKeyDispPos0.TabIndex = 0;
         this.RbtNaviKeyDispPos0.TabStop = true;
         this.RbtNaviKeyDispPos0.Text = "左上";
         this.RbtNaviKeyDispPos0.UseVisualStyleBackColor = true;
         // 
         // label82
         // 
         this.label82.Location = new System.Drawing.Point(15, 105);
         this.label82.Name = "label82";
         this.label82.Size = new System.Drawing.Size(105, 20);
         this.label82.TabIndex = 10;
         this.label82.Text = "表示位置オフセット";
         this.label82.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // CmbNaviKeyDispTgt
         // 
         this.CmbNaviKeyDispTgt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.CmbNaviKeyDispTgt.FormattingEnabled = true;
         this.CmbNaviKeyDispTgt.Items.AddRange(new object[] {
            "デスクトップ",
            "アクティブウインドウ",
            "マウス画像付近"});
         this.CmbNaviKeyDispTgt.Location = new System.Drawing.Point(125, 45);
         this.CmbNaviKeyDispTgt.Name = "CmbNaviKeyDispTgt";
         this.CmbNaviKeyDispTgt.Size = new System.Drawing.Size(170, 20);
         this.CmbNaviKeyDispTgt.TabIndex = 6;
         // 
         // label85
         // 
         this.label85.Location = new System.Drawing.Point(15, 45);
         this.label85.Name = "label85";
         this.label85.Size = new System.Drawing.Size(105, 20);
         this.label85.TabIndex = 5;
         this.label85.Text = "キー文字表示対象";
         this.label85.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // LblNaviKeyColorBg
         // 
         this.LblNaviKeyColorBg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.LblNaviKeyColorBg.Location = new System.Drawing.Point(375, 45);
         this.LblNaviKeyColorBg.Name = "LblNaviKeyColorBg";
         this.LblNaviKeyColorBg.Size = new System.Drawing.Size(65, 20);
         this.LblNaviKeyColorBg.TabIndex = 8;
         this.LblNaviKeyColorBg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.LblNaviKeyColorBg.Click += new System.EventHandler(this.LblNaviKeyColorBg_Click);
         // 
         // label83
         // 
         this.label83.Location = new System.Drawing.Point(310, 45);
         this.label83.Name = "label83";
         this.label83.Size = new System.Drawing.Size(60, 20);
         this.label83.TabIndex = 7;
         this.label83.Text = "背景色";
         this.label83.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label80
         // 
         this.label80.Location = new System.Drawing.Point(310, 20);
         this.label80.Name = "label80";
         this.label80.Size = new System.Drawing.Size(60, 20);
         this.label80.TabIndex = 3;
         this.label80.Text = "文字色";
         this.label80.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // LblNaviKeyColorFg
         // 
         this.LblNaviKeyColorFg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.LblNaviKeyColorFg.Location = new System.Drawing.Point(375, 20);
         this.LblNaviKeyColorFg.Name = "LblNaviKeyColorFg";
         this.LblNaviKeyColorFg.Size = new System.Drawing.Size(65, 20);
         this.LblNaviKeyColorFg.TabIndex = 4;
         this.LblNaviKeyColorFg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.LblNaviKeyColorFg.Click += new System.EventHandler(this.LblNaviKeyColorFg_Click);
         // 
         // label79
         // 
         this.label79.Location = new System.Drawing.Point(15, 70);
         this.label79.Name = "label79";
         this.label79.Size = new System.Drawing.Size(105, 20);
         this.label79.TabIndex = 9;
         this.label79.Text = "キー文字表示位置";
         this.label79.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // BtnNaviKeyFont
         // 
         this.BtnNaviKeyFont.Location = new System.Drawing.Point(15, 20);
         this.BtnNaviKeyFont.Name = "BtnNaviKeyFont";
         this.BtnNaviKeyFont.Size = new System.Drawing.Size(105, 20);
         this.BtnNaviKeyFont.TabIndex = 0;
         this.BtnNaviKeyFont.Text = "キー文字フォント";
         this.BtnNaviKeyFont.UseVisualStyleBackColor = true;
         this.BtnNaviKeyFont.Click += new System.EventHandler(this.BtnNaviKeyFont_Click);
         // 
         // TbxNaviKeyFont
         // 
         this.TbxNaviKeyFont.Location = new System.Drawing.Point(125, 20);
         this.TbxNaviKeyFont.Name = "TbxNaviKeyFont";
         this.TbxNaviKeyFont.ReadOnly = true;
         this.TbxNaviKeyFont.Size = new System.Drawing.Size(130, 19);
         this.TbxNaviKeyFont.TabIndex = 1;
         // 
         // TbxNaviKeyFontSize
         // 
         this.TbxNaviKeyFontSize.Location = new System.Drawing.Point(255, 20);
         this.TbxNaviKeyFontSize.Name = "TbxNaviKeyFontSize";
         this.TbxNaviKeyFontSize.ReadOnly = true;
         this.TbxNaviKeyFontSize.Size = new System.Drawing.Size(40, 19);
         this.TbxNaviKeyFontSize.TabIndex = 2;
         this.TbxNaviKeyFontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // panel4
         // 
         this.panel4.Controls.Add(this.TbrNaviKeyOpacityVal);
         this.panel4.Controls.Add(this.label81);
         this.panel4.Controls.Add(this.LblKeyOpacityVal);
         this.panel4.Location = new System.Drawing.Point(375, 70);
         this.panel4.Name = "panel4";
         this.panel4.Size = new System.Drawing.Size(200, 45);
         this.panel4.TabIndex = 21;
         // 
         // TbrNaviKeyOpacityVal
         // 
         this.TbrNaviKeyOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.TbrNaviKeyOpacityVal.Location = new System.Drawing.Point(0, 20);
         this.TbrNaviKeyOpacityVal.Maximum = 20;
         this.TbrNaviKeyOpacityVal.Name = "TbrNaviKeyOpacityVal";
         this.TbrNaviKeyOpacityVal.Size = new System.Drawing.Size(200, 45);
         this.TbrNaviKeyOpacityVal.TabIndex = 2;
         this.TbrNaviKeyOpacityVal.ValueChanged += new System.EventHandler(this.TbrNaviKeyOpacityVal_ValueChanged);
         // 
         // label81
         // 
         this.label81.Location = new System.Drawing.Point(0, 0);
         this.label81.Name = "label81";
         this.label81.Size = new System.Drawing.Size(50, 20);
         this.label81.TabIndex = 0;
         this.label81.Text = "透明度";
         this.label81.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LblKeyOpacityVal
         // 
         this.LblKeyOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.LblKeyOpacityVal.Location = new System.Drawing.Point(160, 0);
         this.LblKeyOpacityVal.Name = "LblKeyOpacityVal";
         this.LblKeyOpacityVal.Size = new System.Drawing.Size(40, 20);
         this.LblKeyOpacityVal.TabIndex = 1;
         this.LblKeyOpacityVal.Text = "100%";
         this.LblKeyOpacityVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // ChkUseNaviMouse
         // 
         this.ChkUseNaviMouse.Location = new System.Drawing.Point(20, 10);
         this.ChkUseNaviMouse.Name = "ChkUseNaviMouse";
         this.ChkUseNaviMouse.Size = new System.Drawing.Size(130, 15);
         this.ChkUseNaviMouse.TabIndex = 0;
         this.ChkUseNaviMouse.Text = "ナビマウスを使用する";
         this.ChkUseNaviMouse.UseVisualStyleBackColor = true;
         this.ChkUseNaviMouse.CheckedChanged += new System.EventHandler(this.ChkUseNaviMouse_CheckedChanged);
         // 
         // ChkNaviCursor
         // 
         this.ChkNaviCursor.Location = new System.Drawing.Point(20, 35);
         this.ChkNaviCursor.Name = "ChkNaviCursor";
         this.ChkNaviCursor.Size = new System.Drawing.Size(205, 15);
         this.ChkNaviCursor.TabIndex = 2;
         this.ChkNaviCursor.Text = "マウスカーソル強調サークルを表示する";
         this.ChkNaviCursor.UseVisualStyleBackColor = true;
         this.ChkNaviCursor.CheckedChanged += new System.EventHandler(this.ChkNaviCursor_CheckedChanged);
         // 
         // ChkNaviMouseImg
         // 
         this.ChkNaviMouseImg.Location = new System.Drawing.Point(20, 165);
         this.ChkNaviMouseImg.Name = "ChkNaviMouseImg";
         this.ChkNaviMouseImg.Size = new System.Drawing.Size(155, 15);
         this.ChkNaviMouseImg.TabIndex = 4;
         this.ChkNaviMouseImg.Text = "マウス操作画像を表示する";
         this.ChkNaviMouseImg.UseVisualStyleBackColor = true;
         this.ChkNaviMouseImg.CheckedChanged += new System.EventHandler(this.ChkNaviMouseImg_CheckedChanged);
         // 
         // GbxNaviMouseImg
         // 
         this.GbxNaviMouseImg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxNaviMouseImg.Controls.Add(this.BtnNaviMouseImgPathDef);
         this.GbxNaviMouseImg.Controls.Add(this.label74);
         this.GbxNaviMouseImg.Controls.Add(this.TbxNaviMouseImgPath);
         this.GbxNaviMouseImg.Controls.Add(this.BtnNaviMouseImgPath);
         this.GbxNaviMouseImg.Controls.Add(this.panel1);
         this.GbxNaviMouseImg.Controls.Add(this.ChkNaviMouseTracking);
         this.GbxNaviMouseImg.Location = new System.Drawing.Point(10, 165);
         this.GbxNaviMouseImg.Name = "GbxNaviMouseImg";
         this.GbxNaviMouseImg.Size = new System.Drawing.Size(615, 105);
         this.GbxNaviMouseImg.TabIndex = 3;
         this.GbxNaviMouseImg.TabStop = false;
         // 
         // BtnNaviMouseImgPathDef
         // 
         this.BtnNaviMouseImgPathDef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnNaviMouseImgPathDef.Location = new System.Drawing.Point(515, 20);
         this.BtnNaviMouseImgPathDef.Name = "BtnNaviMouseImgPathDef";
         this.BtnNaviMouseImgPathDef.Size = new System.Drawing.Size(80, 20);
         this.BtnNaviMouseImgPathDef.TabIndex = 3;
         this.BtnNaviMouseImgPathDef.Text = "初期値に戻す";
         this.BtnNaviMouseImgPathDef.UseVisualStyleBackColor = true;
         this.BtnNaviMouseImgPathDef.Click += new System.EventHandler(this.BtnNaviMouseImgPathDef_Click);
         // 
         // label74
         // 
         this.label74.Location = new System.Drawing.Point(15, 20);
         this.label74.Name = "label74";
         this.label74.Size = new System.Drawing.Size(105, 20);
         this.label74.TabIndex = 0;
         this.label74.Text = "マウス画像フォルダ";
         this.label74.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // TbxNaviMouseImgPath
         // 
         this.TbxNaviMouseImgPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.TbxNaviMouseImgPath.Location = new System.Drawing.Point(125, 20);
         this.TbxNaviMouseImgPath.Name = "TbxNaviMouseImgPath";
         this.TbxNaviMouseImgPath.Size = new System.Drawing.Size(350, 19);
         this.TbxNaviMouseImgPath.TabIndex = 1;
         // 
         // BtnNaviMouseImgPath
         // 
         this.BtnNaviMouseImgPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.BtnNaviMouseImgPath.Location = new System.Drawing.Point(475, 20);
         this.BtnNaviMouseImgPath.Name = "BtnNaviMouseImgPath";
         this.BtnNaviMouseImgPath.Size = new System.Drawing.Size(40, 20);
         this.BtnNaviMouseImgPath.TabIndex = 2;
         this.BtnNaviMouseImgPath.Text = "...";
         this.BtnNaviMouseImgPath.UseVisualStyleBackColor = true;
         this.BtnNaviMouseImgPath.Click += new System.EventHandler(this.BtnNaviMouseImgPath_Click);
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.TbrNaviMouseOpacityVal);
         this.panel1.Controls.Add(this.LblMouseOpacityVal);
         this.panel1.Controls.Add(this.label70);
         this.panel1.Location = new System.Drawing.Point(375, 45);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(200, 45);
         this.panel1.TabIndex = 21;
         // 
         // TbrNaviMouseOpacityVal
         // 
         this.TbrNaviMouseOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.TbrNaviMouseOpacityVal.Location = new System.Drawing.Point(0, 20);
         this.TbrNaviMouseOpacityVal.Maximum = 20;
         this.TbrNaviMouseOpacityVal.Name = "TbrNaviMouseOpacityVal";
         this.TbrNaviMouseOpacityVal.Size = new System.Drawing.Size(200, 45);
         this.TbrNaviMouseOpacityVal.TabIndex = 2;
         this.TbrNaviMouseOpacityVal.ValueChanged += new System.EventHandler(this.TbrNaviMouseOpacityVal_ValueChanged);
         // 
         // LblMouseOpacityVal
         // 
         this.LblMouseOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.LblMouseOpacityVal.Location = new System.Drawing.Point(160, 0);
         this.LblMouseOpacityVal.Name = "LblMouseOpacityVal";
         this.LblMouseOpacityVal.Size = new System.Drawing.Size(40, 20);
         this.LblMouseOpacityVal.TabIndex = 1;
         this.LblMouseOpacityVal.Text = "100%";
         this.LblMouseOpacityVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label70
         // 
         this.label70.Location = new System.Drawing.Point(0, 0);
         this.label70.Name = "label70";
         this.label70.Size = new System.Drawing.Size(50, 20);
         this.label70.TabIndex = 0;
         this.label70.Text = "透明度";
         this.label70.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // ChkNaviMouseTracking
         // 
         this.ChkNaviMouseTracking.Location = new System.Drawing.Point(125, 45);
         this.ChkNaviMouseTracking.Name = "ChkNaviMouseTracking";
         this.ChkNaviMouseTracking.Size = new System.Drawing.Size(150, 20);
         this.ChkNaviMouseTracking.TabIndex = 4;
         this.ChkNaviMouseTracking.Text = "マウスカーソルを追従する";
         this.ChkNaviMouseTracking.UseVisualStyleBackColor = true;
         // 
         // GbxNaviCursor
         // 
         this.GbxNaviCursor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.GbxNaviCursor.Controls.Add(this.ChkNaviCursorClick);
         this.GbxNaviCursor.Controls.Add(this.panel2);
         this.GbxNaviCursor.Controls.Add(this.panel3);
         this.GbxNaviCursor.Controls.Add(this.label73);
         this.GbxNaviCursor.Controls.Add(this.LblNaviCursorColor);
         this.GbxNaviCursor.Location = new System.Drawing.Point(10, 35);
         this.GbxNaviCursor.Name = "GbxNaviCursor";
         this.GbxNaviCursor.Size = new System.Drawing.Size(615, 125);
         this.GbxNaviCursor.TabIndex = 1;
         this.GbxNaviCursor.TabStop = false;
         // 
         // ChkNaviCursorClick
         // 
         this.ChkNaviCursorClick.Location = new System.Drawing.Point(125, 45);
         this.ChkNaviCursorClick.Name = "ChkNaviCursorClick";
         this.ChkNaviCursorClick.Size = new System.Drawing.Size(140, 20);
         this.ChkNaviCursorClick.TabIndex = 2;
         this.ChkNaviCursorClick.Text = "クリック時だけ表示する";
         this.ChkNaviCursorClick.UseVisualStyleBackColor = true;
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.TbrNaviCursorSize);
         this.panel2.Controls.Add(this.LblCircleSize);
         this.panel2.Controls.Add(this.label71);
         this.panel2.Location = new System.Drawing.Point(375, 15);
         this.panel2.Name = "panel2";
         this.panel2.Size = new System.Drawing.Size(200, 45);
         this.panel2.TabIndex = 18;
         // 
         // TbrNaviCursorSize
         // 
         this.TbrNaviCursorSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.TbrNaviCursorSize.LargeChange = 1;
         this.TbrNaviCursorSize.Location = new System.Drawing.Point(0, 20);
         this.TbrNaviCursorSize.Maximum = 30;
         this.TbrNaviCursorSize.Minimum = 1;
         this.TbrNaviCursorSize.Name = "TbrNaviCursorSize";
         this.TbrNaviCursorSize.Size = new System.Drawing.Size(200, 45);
         this.TbrNaviCursorSize.TabIndex = 2;
         this.TbrNaviCursorSize.Value = 1;
         this.TbrNaviCursorSize.ValueChanged += new System.EventHandler(this.TbrNaviCursorSize_ValueChanged);
         // 
         // LblCircleSize
         // 
         this.LblCircleSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.LblCircleSize.Location = new System.Drawing.Point(160, 0);
         this.LblCircleSize.Name = "LblCircleSize";
         this.LblCircleSize.Size = new System.Drawing.Size(40, 20);
         this.LblCircleSize.TabIndex = 1;
         this.LblCircleSize.Text = "100px";
         this.LblCircleSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label71
         // 
         this.label71.Location = new System.Drawing.Point(0, 0);
         this.label71.Name = "label71";
         this.label71.Size = new System.Drawing.Size(85, 20);
         this.label71.TabIndex = 0;
         this.label71.Text = "サークルサイズ";
         this.label71.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // panel3
         // 
         this.panel3.Controls.Add(this.TbrNaviCursorOpacityVal);
         this.panel3.Controls.Add(this.LblCircleOpacityVal);
         this.panel3.Controls.Add(this.label72);
         this.panel3.Location = new System.Drawing.Point(375, 65);
         this.panel3.Name = "panel3";
         this.panel3.Size = new System.Drawing.Size(200, 45);
         this.panel3.TabIndex = 16;
         // 
         // TbrNaviCursorOpacityVal
         // 
         this.TbrNaviCursorOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.TbrNaviCursorOpacityVal.Location = new System.Drawing.Point(0, 20);
         this.TbrNaviCursorOpacityVal.Maximum = 20;
         this.TbrNaviCursorOpacityVal.Name = "TbrNaviCursorOpacityVal";
         this.TbrNaviCursorOpacityVal.Size = new System.Drawing.Size(200, 45);
         this.TbrNaviCursorOpacityVal.TabIndex = 2;
         this.TbrNaviCursorOpacityVal.ValueChanged += new System.EventHandler(this.TbrNaviCursorOpacityVal_ValueChanged);
         // 
         // LblCircleOpacityVal
         // 
         this.LblCircleOpacityVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.LblCircleOpacityVal.Location = new System.Drawing.Point(160, 0);
         this.LblCircleOpacityVal.Name = "LblCircleOpacityVal";
         this.LblCircleOpacityVal.Size = new System.Drawing.Size(40, 20);
         this.LblCircleOpacityVal.TabIndex = 1;
         this.LblCircleOpacityVal.Text = "100%";
         this.LblCircleOpacityVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label72
         // 
         this.label72.Location = new System.Drawing.Point(0, 0);
         this.label72.Name = "label72";
         this.label72.Size = new System.Drawing.Size(50, 20);
         this.label72.TabIndex = 0;
         this.label72.Text = "透明度";
         this.label72.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // label73
         // 
         this.label73.Location = new System.Drawing.Point(45, 20);
         this.label73.Name = "label73";
         this.label73.Size = new System.Drawing.Size(75, 20);
         this.label73.TabIndex = 0;
         this.label73.Text = "サークルカラー";
         this.label73.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // LblNaviCursorColor
         // 
         this.LblNaviCursorColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.LblNaviCursorColor.Location = new System.Drawing.Point(125, 20);
         this.LblNaviCursorColor.Name = "LblNaviCursorColor";
         this.LblNaviCursorColor.Size = new System.Drawing.Size(65, 20);
         this.LblNaviCursorColor.TabIndex = 1;
         this.LblNaviCursorColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.LblNaviCursorColor.Click += new System.EventHandler(this.LblNaviCursorColor_Click);
         // 
         // PnlKeyMou
         // 
         this.PnlKeyMou.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.PnlKeyMou.Controls.Add(this.GbxMouHook);
         this.PnlKeyMou.Controls.Add(this.label62);
         this.PnlKeyMou.Controls.Add(this.GbxMouHookEx);
         this.PnlKeyMou.Controls.Add(this.GbxKeyHook);
         this.PnlKeyMou.Location = new System.Drawing.Point(0, 25);
         this.PnlKeyMou.Name = "PnlKeyMou";
         this.PnlKeyMou.Size = new System.Drawing.Size(635, 460);
         this.PnlKeyMou.TabIndex = 4;
         this.PnlKeyMou.Visible = false;
         // 
         // PnlNaviMou
         // 
         this.PnlNaviMou.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.PnlNaviMou.Controls.Add(this.ChkNaviMouseImg);
         this.PnlNaviMou.Controls.Add(this.ChkNaviKeyboard);
         this.PnlNaviMou.Controls.Add(this.GbxNaviKeyboard);
         this.PnlNaviMou.Controls.Add(this.GbxNaviMouseImg);
         this.PnlNaviMou.Controls.Add(this.ChkUseNaviMouse);
         this.PnlNaviMou.Controls.Add(this.ChkNaviCursor);
         this.PnlNaviMou.Controls.Add(this.GbxNaviCursor);
         this.PnlNaviMou.Location = new System.Drawing.Point(0, 25);
         this.PnlNaviMou.Name = "PnlNaviMou";
         this.PnlNaviMou.Size = new System.Drawing.Size(635, 460);
         this.PnlNaviMou.TabIndex = 5;
         this.PnlNaviMou.Visible = false;
         // 
         // ChkRClickTrayIn
         // 
         this.ChkRClickTrayIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.ChkRClickTrayIn.Location = new System.Drawing.Point(20, 435);
         this.ChkRClickTrayIn.Name = "ChkRClickTrayIn";
         this.ChkRClickTrayIn.Size = new System.Drawing.Size(370, 15);
         this.ChkRClickTrayIn.TabIndex = 8;
         this.ChkRClickTrayIn.Text = "ウインドウ右上の閉じる（×）ボタンを右クリックしたらタスクトレイに入れる";
         this.ChkRClickTrayIn.UseVisualStyleBackColor = true;
         // 
         // EnvPageHook
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.ChkUseKMHook);
         this.Controls.Add(this.PnlGesture);
         this.Controls.Add(this.PnlNaviMou);
         this.Controls.Add(this.PnlKeyMou);
         this.Name = "EnvPageHook";
         this.Controls.SetChildIndex(this.PnlKeyMou, 0);
         this.Controls.SetChildIndex(this.PnlNaviMou, 0);
         this.Controls.SetChildIndex(this.PnlGesture, 0);
         this.Controls.SetChildIndex(this.ChkUseKMHook, 0);
         this.Controls.SetChildIndex(this.PnlFixViewPoint, 0);
         this.GbxMouHookEx.ResumeLayout(false);
         this.GbxMouHook.ResumeLayout(false);
         this.GbxKeyHook.ResumeLayout(false);
         this.PnlGesture.ResumeLayout(false);
         this.GbxGesture.ResumeLayout(false);
         this.GbxInnerDtp.ResumeLayout(false);
         this.GbxNaviKeyboard.ResumeLayout(false);
         this.GbxNaviKeyboard.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.NudNaviKeyDispOfs)).EndInit();
         this.panel5.ResumeLayout(false);
         this.PnlNaviKeyDispPos.ResumeLayout(false);
         this.panel4.ResumeLayout(false);
         this.panel4.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviKeyOpacityVal)).EndInit();
         this.GbxNaviMouseImg.ResumeLayout(false);
         this.GbxNaviMouseImg.PerformLayout();
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviMouseOpacityVal)).EndInit();
         this.GbxNaviCursor.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviCursorSize)).EndInit();
         this.panel3.ResumeLayout(false);
         this.panel3.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.TbrNaviCursorOpacityVal)).EndInit();
         this.PnlKeyMou.ResumeLayout(false);
         this.PnlNaviMou.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      private System.Windows.Forms.CheckBox ChkUseKMHook;
      private System.Windows.Forms.GroupBox GbxMouHookEx;
      private System.Windows.Forms.ComboBox CmbExpMClick;
      private System.Windows.Forms.ComboBox CmbExpDClick;
      private System.Windows.Forms.Label label87;
      private System.Windows.Forms.Label label86;
      private System.Windows.Forms.CheckBox ChkInnerDtp;
      private System.Windows.Forms.GroupBox GbxMouHook;
      private CLaunch2.ClActCtrl CacRDClick;
      private CLaunch2.ClActCtrl CacTbarMClick;
      private System.Windows.Forms.Label LblTbarMClick;
      private System.Windows.Forms.Label LblTtlMClick;
      private CLaunch2.ClActCtrl CacTtlMClick;
      private CLaunch2.ClActCtrl CacTbarWheel;
      private System.Windows.Forms.Label label55;
      private CLaunch2.ClActCtrl CacDtpWheel;
      private System.Windows.Forms.Label label54;
      private CLaunch2.ClActCtrl CacTbarDClick;
      private System.Windows.Forms.Label label53;
      private CLaunch2.ClActCtrl CacDtpMClick;
      private CLaunch2.ClActCtrl CacDtpDClick;
      private System.Windows.Forms.Label LblDtpMClick;
      private System.Windows.Forms.CheckBox ChkDtpMClickNoDtp;
      private System.Windows.Forms.Label label59;
      private System.Windows.Forms.Label label51;
      private CLaunch2.ClActCtrl CacLRClick;
      private System.Windows.Forms.Label label60;
      private System.Windows.Forms.Label label62;
      private System.Windows.Forms.GroupBox GbxKeyHook;
      private CLaunch2.ClActCtrl CacAltDDown;
      private CLaunch2.ClActCtrl CacShiftDDown;
      private CLaunch2.ClActCtrl CacCtrlDDown;
      private System.Windows.Forms.Label label58;
      private System.Windows.Forms.Label label57;
      private System.Windows.Forms.Label label56;
      private System.Windows.Forms.Panel PnlGesture;
      private CLaunch2.ListViewEx LvwGesture;
      private System.Windows.Forms.ColumnHeader ColGesOpe;
      private System.Windows.Forms.ColumnHeader ColGesAct;
      private System.Windows.Forms.ColumnHeader ColGesPath;
      private System.Windows.Forms.Button BtnAddCorner;
      private System.Windows.Forms.Button BtnAddGesture;
      private System.Windows.Forms.Button BtnDownGesture;
      private System.Windows.Forms.Button BtnDelGesture;
      private System.Windows.Forms.Button BtnUpGesture;
      private System.Windows.Forms.CheckBox ChkNaviKeyboard;
      private System.Windows.Forms.GroupBox GbxNaviKeyboard;
      private System.Windows.Forms.NumericUpDown NudNaviKeyDispOfs;
      private System.Windows.Forms.Panel panel5;
      private System.Windows.Forms.Panel PnlNaviKeyDispPos;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos8;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos7;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos6;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos5;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos4;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos3;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos2;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos1;
      private System.Windows.Forms.RadioButton RbtNaviKeyDispPos0;
      private System.Windows.Forms.Label label82;
      private System.Windows.Forms.ComboBox CmbNaviKeyDispTgt;
      private System.Windows.Forms.Label label85;
      private System.Windows.Forms.Label LblNaviKeyColorBg;
      private System.Windows.Forms.Label label83;
      private System.Windows.Forms.Label label80;
      private System.Windows.Forms.Label LblNaviKeyColorFg;
      private System.Windows.Forms.Label label79;
      private System.Windows.Forms.Button BtnNaviKeyFont;
      private System.Windows.Forms.TextBox TbxNaviKeyFont;
      private System.Windows.Forms.TextBox TbxNaviKeyFontSize;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.TrackBar TbrNaviKeyOpacityVal;
      private System.Windows.Forms.Label label81;
      private System.Windows.Forms.Label LblKeyOpacityVal;
      private System.Windows.Forms.CheckBox ChkUseNaviMouse;
      private System.Windows.Forms.CheckBox ChkNaviCursor;
      private System.Windows.Forms.CheckBox ChkNaviMouseImg;
      private System.Windows.Forms.GroupBox GbxNaviMouseImg;
      private System.Windows.Forms.Button BtnNaviMouseImgPathDef;
      private System.Windows.Forms.Label label74;
      private System.Windows.Forms.TextBox TbxNaviMouseImgPath;
      private System.Windows.Forms.Button BtnNaviMouseImgPath;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.TrackBar TbrNaviMouseOpacityVal;
      private System.Windows.Forms.Label LblMouseOpacityVal;
      private System.Windows.Forms.Label label70;
      private System.Windows.Forms.CheckBox ChkNaviMouseTracking;
      private System.Windows.Forms.GroupBox GbxNaviCursor;
      private System.Windows.Forms.CheckBox ChkNaviCursorClick;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.TrackBar TbrNaviCursorSize;
      private System.Windows.Forms.Label LblCircleSize;
      private System.Windows.Forms.Label label71;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.TrackBar TbrNaviCursorOpacityVal;
      private System.Windows.Forms.Label LblCircleOpacityVal;
      private System.Windows.Forms.Label label72;
      private System.Windows.Forms.Label label73;
      private System.Windows.Forms.Label LblNaviCursorColor;
      private System.Windows.Forms.Panel PnlKeyMou;
      private System.Windows.Forms.Panel PnlNaviMou;
      private System.Windows.Forms.GroupBox GbxInnerDtp;
      private System.Windows.Forms.CheckBox ChkCnrB;
      private System.Windows.Forms.CheckBox ChkCnrT;
      private System.Windows.Forms.CheckBox ChkCnrR;
      private System.Windows.Forms.CheckBox ChkCnrL;
      private System.Windows.Forms.GroupBox GbxGesture;
      private System.Windows.Forms.CheckBox ChkRClickTrayIn;
   }
}
