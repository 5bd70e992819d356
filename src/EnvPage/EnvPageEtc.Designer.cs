namespace CLaunch2.EnvPage {
	partial class EnvPageEtc {
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナーで生成されたコード

		/// <summary> 
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.BtnOpenBkup = new System.Windows.Forms.Button();
            this.BtnManBkup = new System.Windows.Forms.Button();
            this.label88 = new System.Windows.Forms.Label();
            this.ChkAutoBkup = new System.Windows.Forms.CheckBox();
            this.BtnBkupFldCls = new System.Windows.Forms.Button();
            this.BtnBkupFld = new System.Windows.Forms.Button();
            this.TbxBkupFld = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label65 = new System.Windows.Forms.Label();
            this.BtnMemEnv = new System.Windows.Forms.Button();
            this.PnlColPicOpt = new System.Windows.Forms.Panel();
            this.ChkOpenEditor = new System.Windows.Forms.CheckBox();
            this.BtnColPicImgFldCls = new System.Windows.Forms.Button();
            this.BtnColPicImgFld = new System.Windows.Forms.Button();
            this.TbxColPicImgFld = new System.Windows.Forms.TextBox();
            this.BtnColPicSoftCls = new System.Windows.Forms.Button();
            this.BtnColPicSoft = new System.Windows.Forms.Button();
            this.TbxColPicSoft = new System.Windows.Forms.TextBox();
            this.ChkUseColPic = new System.Windows.Forms.CheckBox();
            this.ChkUseVolCtrl = new System.Windows.Forms.CheckBox();
            this.ChkUseMemo = new System.Windows.Forms.CheckBox();
            this.ChkUseTaskList = new System.Windows.Forms.CheckBox();
            this.ChkUseResMon = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.BtnEnvPath = new System.Windows.Forms.Button();
            this.TbxEnvPath = new System.Windows.Forms.TextBox();
            this.RbtEnvPathUser = new System.Windows.Forms.RadioButton();
            this.RbtEnvPathExe = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ChkNoScrCap = new System.Windows.Forms.CheckBox();
            this.BtnOpenSendto = new System.Windows.Forms.Button();
            this.BtnOpenStartup = new System.Windows.Forms.Button();
            this.ChkNewVer = new System.Windows.Forms.CheckBox();
            this.ChkRegSendto = new System.Windows.Forms.CheckBox();
            this.ChkRegStartup = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.PnlColPicOpt.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.BtnOpenBkup);
            this.groupBox2.Controls.Add(this.BtnManBkup);
            this.groupBox2.Controls.Add(this.label88);
            this.groupBox2.Controls.Add(this.ChkAutoBkup);
            this.groupBox2.Controls.Add(this.BtnBkupFldCls);
            this.groupBox2.Controls.Add(this.BtnBkupFld);
            this.groupBox2.Controls.Add(this.TbxBkupFld);
            this.groupBox2.Location = new System.Drawing.Point(10, 340);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(615, 70);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "設定ファイルバックアップ";
            // 
            // BtnOpenBkup
            // 
            this.BtnOpenBkup.Location = new System.Drawing.Point(245, 15);
            this.BtnOpenBkup.Name = "BtnOpenBkup";
            this.BtnOpenBkup.Size = new System.Drawing.Size(140, 20);
            this.BtnOpenBkup.TabIndex = 1;
            this.BtnOpenBkup.Text = "バックアップフォルダを開く";
            this.BtnOpenBkup.UseVisualStyleBackColor = true;
            this.BtnOpenBkup.Click += new System.EventHandler(this.BtnOpenBkup_Click);
            // 
            // BtnManBkup
            // 
            this.BtnManBkup.Location = new System.Drawing.Point(385, 15);
            this.BtnManBkup.Name = "BtnManBkup";
            this.BtnManBkup.Size = new System.Drawing.Size(140, 20);
            this.BtnManBkup.TabIndex = 2;
            this.BtnManBkup.Text = "手動バックアップ";
            this.BtnManBkup.UseVisualStyleBackColor = true;
            this.BtnManBkup.Click += new System.EventHandler(this.BtnManBkup_Click);
            // 
            // label88
            // 
            this.label88.Location = new System.Drawing.Point(10, 40);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(110, 20);
            this.label88.TabIndex = 10;
            this.label88.Text = "バックアップ先フォルダ";
            this.label88.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChkAutoBkup
            // 
            this.ChkAutoBkup.Location = new System.Drawing.Point(20, 15);
            this.ChkAutoBkup.Name = "ChkAutoBkup";
            this.ChkAutoBkup.Size = new System.Drawing.Size(230, 20);
            this.ChkAutoBkup.TabIndex = 0;
            this.ChkAutoBkup.Text = "環境設定確定時に設定をバックアップする";
            this.ChkAutoBkup.UseVisualStyleBackColor = true;
            this.ChkAutoBkup.CheckedChanged += new System.EventHandler(this.ChkAutoBkup_CheckedChanged);
            // 
            // BtnBkupFldCls
            // 
            this.BtnBkupFldCls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnBkupFldCls.Location = new System.Drawing.Point(565, 40);
            this.BtnBkupFldCls.Name = "BtnBkupFldCls";
            this.BtnBkupFldCls.Size = new System.Drawing.Size(40, 20);
            this.BtnBkupFldCls.TabIndex = 9;
            this.BtnBkupFldCls.Text = "クリア";
            this.BtnBkupFldCls.UseVisualStyleBackColor = true;
            this.BtnBkupFldCls.Click += new System.EventHandler(this.BtnBkupFldCls_Click);
            // 
            // BtnBkupFld
            // 
            this.BtnBkupFld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnBkupFld.Location = new System.Drawing.Point(525, 40);
            this.BtnBkupFld.Name = "BtnBkupFld";
            this.BtnBkupFld.Size = new System.Drawing.Size(40, 20);
            this.BtnBkupFld.TabIndex = 8;
            this.BtnBkupFld.Text = "...";
            this.BtnBkupFld.UseVisualStyleBackColor = true;
            this.BtnBkupFld.Click += new System.EventHandler(this.BtnBkupFld_Click);
            // 
            // TbxBkupFld
            // 
            this.TbxBkupFld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxBkupFld.Location = new System.Drawing.Point(125, 40);
            this.TbxBkupFld.Name = "TbxBkupFld";
            this.TbxBkupFld.Size = new System.Drawing.Size(400, 19);
            this.TbxBkupFld.TabIndex = 7;
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox7.Controls.Add(this.label65);
            this.groupBox7.Controls.Add(this.BtnMemEnv);
            this.groupBox7.Controls.Add(this.PnlColPicOpt);
            this.groupBox7.Controls.Add(this.ChkUseColPic);
            this.groupBox7.Controls.Add(this.ChkUseVolCtrl);
            this.groupBox7.Controls.Add(this.ChkUseMemo);
            this.groupBox7.Controls.Add(this.ChkUseTaskList);
            this.groupBox7.Controls.Add(this.ChkUseResMon);
            this.groupBox7.Location = new System.Drawing.Point(10, 10);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(615, 145);
            this.groupBox7.TabIndex = 5;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "その他内蔵機能";
            // 
            // label65
            // 
            this.label65.Location = new System.Drawing.Point(75, 115);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(165, 20);
            this.label65.TabIndex = 6;
            this.label65.Text = "キャプチャー画像保存フォルダ";
            this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnMemEnv
            // 
            this.BtnMemEnv.Location = new System.Drawing.Point(245, 35);
            this.BtnMemEnv.Name = "BtnMemEnv";
            this.BtnMemEnv.Size = new System.Drawing.Size(140, 20);
            this.BtnMemEnv.TabIndex = 2;
            this.BtnMemEnv.Text = "付箋メモ設定";
            this.BtnMemEnv.UseVisualStyleBackColor = true;
            this.BtnMemEnv.Click += new System.EventHandler(this.BtnMemEnv_Click);
            // 
            // PnlColPicOpt
            // 
            this.PnlColPicOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlColPicOpt.Controls.Add(this.ChkOpenEditor);
            this.PnlColPicOpt.Controls.Add(this.BtnColPicImgFldCls);
            this.PnlColPicOpt.Controls.Add(this.BtnColPicImgFld);
            this.PnlColPicOpt.Controls.Add(this.TbxColPicImgFld);
            this.PnlColPicOpt.Controls.Add(this.BtnColPicSoftCls);
            this.PnlColPicOpt.Controls.Add(this.BtnColPicSoft);
            this.PnlColPicOpt.Controls.Add(this.TbxColPicSoft);
            this.PnlColPicOpt.Location = new System.Drawing.Point(245, 75);
            this.PnlColPicOpt.Name = "PnlColPicOpt";
            this.PnlColPicOpt.Size = new System.Drawing.Size(360, 60);
            this.PnlColPicOpt.TabIndex = 10;
            // 
            // ChkOpenEditor
            // 
            this.ChkOpenEditor.Location = new System.Drawing.Point(0, 0);
            this.ChkOpenEditor.Name = "ChkOpenEditor";
            this.ChkOpenEditor.Size = new System.Drawing.Size(175, 20);
            this.ChkOpenEditor.TabIndex = 11;
            this.ChkOpenEditor.Text = "キャプチャー後、下記ソフトで開く";
            this.ChkOpenEditor.UseVisualStyleBackColor = true;
            // 
            // BtnColPicImgFldCls
            // 
            this.BtnColPicImgFldCls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnColPicImgFldCls.Location = new System.Drawing.Point(320, 40);
            this.BtnColPicImgFldCls.Name = "BtnColPicImgFldCls";
            this.BtnColPicImgFldCls.Size = new System.Drawing.Size(40, 20);
            this.BtnColPicImgFldCls.TabIndex = 6;
            this.BtnColPicImgFldCls.Text = "クリア";
            this.BtnColPicImgFldCls.UseVisualStyleBackColor = true;
            this.BtnColPicImgFldCls.Click += new System.EventHandler(this.BtnColPicImgFldCls_Click);
            // 
            // BtnColPicImgFld
            // 
            this.BtnColPicImgFld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnColPicImgFld.Location = new System.Drawing.Point(280, 40);
            this.BtnColPicImgFld.Name = "BtnColPicImgFld";
            this.BtnColPicImgFld.Size = new System.Drawing.Size(40, 20);
            this.BtnColPicImgFld.TabIndex = 5;
            this.BtnColPicImgFld.Text = "...";
            this.BtnColPicImgFld.UseVisualStyleBackColor = true;
            this.BtnColPicImgFld.Click += new System.EventHandler(this.BtnColPicImgFld_Click);
            // 
            // TbxColPicImgFld
            // 
            this.TbxColPicImgFld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxColPicImgFld.Location = new System.Drawing.Point(0, 40);
            this.TbxColPicImgFld.Name = "TbxColPicImgFld";
            this.TbxColPicImgFld.Size = new System.Drawing.Size(280, 19);
            this.TbxColPicImgFld.TabIndex = 4;
            // 
            // BtnColPicSoftCls
            // 
            this.BtnColPicSoftCls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnColPicSoftCls.Location = new System.Drawing.Point(320, 20);
            this.BtnColPicSoftCls.Name = "BtnColPicSoftCls";
            this.BtnColPicSoftCls.Size = new System.Drawing.Size(40, 20);
            this.BtnColPicSoftCls.TabIndex = 3;
            this.BtnColPicSoftCls.Text = "クリア";
            this.BtnColPicSoftCls.UseVisualStyleBackColor = true;
            this.BtnColPicSoftCls.Click += new System.EventHandler(this.BtnColPicSoftCls_Click);
            // 
            // BtnColPicSoft
            // 
            this.BtnColPicSoft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnColPicSoft.Location = new System.Drawing.Point(280, 20);
            this.BtnColPicSoft.Name = "BtnColPicSoft";
            this.BtnColPicSoft.Size = new System.Drawing.Size(40, 20);
            this.BtnColPicSoft.TabIndex = 2;
            this.BtnColPicSoft.Text = "...";
            this.BtnColPicSoft.UseVisualStyleBackColor = true;
            this.BtnColPicSoft.Click += new System.EventHandler(this.BtnColPicSoft_Click);
            // 
            // TbxColPicSoft
            // 
            this.TbxColPicSoft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxColPicSoft.Location = new System.Drawing.Point(0, 20);
            this.TbxColPicSoft.Name = "TbxColPicSoft";
            this.TbxColPicSoft.Size = new System.Drawing.Size(280, 19);
            this.TbxColPicSoft.TabIndex = 1;
            // 
            // ChkUseColPic
            // 
            this.ChkUseColPic.Location = new System.Drawing.Point(20, 95);
            this.ChkUseColPic.Name = "ChkUseColPic";
            this.ChkUseColPic.Size = new System.Drawing.Size(205, 20);
            this.ChkUseColPic.TabIndex = 5;
            this.ChkUseColPic.Text = "スクリーンキャプチャー機能を使用する";
            this.ChkUseColPic.UseVisualStyleBackColor = true;
            this.ChkUseColPic.CheckedChanged += new System.EventHandler(this.ChkUseColPic_CheckedChanged);
            // 
            // ChkUseVolCtrl
            // 
            this.ChkUseVolCtrl.Location = new System.Drawing.Point(20, 15);
            this.ChkUseVolCtrl.Name = "ChkUseVolCtrl";
            this.ChkUseVolCtrl.Size = new System.Drawing.Size(205, 20);
            this.ChkUseVolCtrl.TabIndex = 0;
            this.ChkUseVolCtrl.Text = "ボリュームコントロール機能を使用する";
            this.ChkUseVolCtrl.UseVisualStyleBackColor = true;
            // 
            // ChkUseMemo
            // 
            this.ChkUseMemo.Location = new System.Drawing.Point(20, 35);
            this.ChkUseMemo.Name = "ChkUseMemo";
            this.ChkUseMemo.Size = new System.Drawing.Size(145, 20);
            this.ChkUseMemo.TabIndex = 1;
            this.ChkUseMemo.Text = "付箋メモ機能を使用する";
            this.ChkUseMemo.UseVisualStyleBackColor = true;
            this.ChkUseMemo.CheckedChanged += new System.EventHandler(this.ChkUseMemo_CheckedChanged);
            // 
            // ChkUseTaskList
            // 
            this.ChkUseTaskList.Location = new System.Drawing.Point(20, 55);
            this.ChkUseTaskList.Name = "ChkUseTaskList";
            this.ChkUseTaskList.Size = new System.Drawing.Size(155, 20);
            this.ChkUseTaskList.TabIndex = 3;
            this.ChkUseTaskList.Text = "タスクリスト機能を使用する";
            this.ChkUseTaskList.UseVisualStyleBackColor = true;
            // 
            // ChkUseResMon
            // 
            this.ChkUseResMon.Location = new System.Drawing.Point(20, 75);
            this.ChkUseResMon.Name = "ChkUseResMon";
            this.ChkUseResMon.Size = new System.Drawing.Size(180, 20);
            this.ChkUseResMon.TabIndex = 4;
            this.ChkUseResMon.Text = "リソースモニター機能を使用する";
            this.ChkUseResMon.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.BtnEnvPath);
            this.groupBox6.Controls.Add(this.TbxEnvPath);
            this.groupBox6.Controls.Add(this.RbtEnvPathUser);
            this.groupBox6.Controls.Add(this.RbtEnvPathExe);
            this.groupBox6.Controls.Add(this.label12);
            this.groupBox6.Location = new System.Drawing.Point(10, 270);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(615, 65);
            this.groupBox6.TabIndex = 8;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "設定ファイル保存先";
            // 
            // BtnEnvPath
            // 
            this.BtnEnvPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEnvPath.Location = new System.Drawing.Point(525, 35);
            this.BtnEnvPath.Name = "BtnEnvPath";
            this.BtnEnvPath.Size = new System.Drawing.Size(80, 20);
            this.BtnEnvPath.TabIndex = 4;
            this.BtnEnvPath.Text = "フォルダを開く";
            this.BtnEnvPath.UseVisualStyleBackColor = true;
            this.BtnEnvPath.Click += new System.EventHandler(this.BtnEnvPath_Click);
            // 
            // TbxEnvPath
            // 
            this.TbxEnvPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxEnvPath.Location = new System.Drawing.Point(20, 35);
            this.TbxEnvPath.Name = "TbxEnvPath";
            this.TbxEnvPath.ReadOnly = true;
            this.TbxEnvPath.Size = new System.Drawing.Size(505, 19);
            this.TbxEnvPath.TabIndex = 3;
            // 
            // RbtEnvPathUser
            // 
            this.RbtEnvPathUser.Location = new System.Drawing.Point(115, 15);
            this.RbtEnvPathUser.Name = "RbtEnvPathUser";
            this.RbtEnvPathUser.Size = new System.Drawing.Size(140, 20);
            this.RbtEnvPathUser.TabIndex = 1;
            this.RbtEnvPathUser.TabStop = true;
            this.RbtEnvPathUser.Text = "ログインユーザーフォルダ";
            this.RbtEnvPathUser.UseVisualStyleBackColor = true;
            this.RbtEnvPathUser.CheckedChanged += new System.EventHandler(this.RbtEnvPath_CheckedChanged);
            // 
            // RbtEnvPathExe
            // 
            this.RbtEnvPathExe.Location = new System.Drawing.Point(20, 15);
            this.RbtEnvPathExe.Name = "RbtEnvPathExe";
            this.RbtEnvPathExe.Size = new System.Drawing.Size(90, 20);
            this.RbtEnvPathExe.TabIndex = 0;
            this.RbtEnvPathExe.TabStop = true;
            this.RbtEnvPathExe.Text = "本体フォルダ";
            this.RbtEnvPathExe.UseVisualStyleBackColor = true;
            this.RbtEnvPathExe.CheckedChanged += new System.EventHandler(this.RbtEnvPath_CheckedChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(260, 15);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(320, 20);
            this.label12.TabIndex = 2;
            this.label12.Text = "※反映には再起動が必要です（現在の設定は引き継ぎません）";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.ChkNoScrCap);
            this.groupBox4.Controls.Add(this.BtnOpenSendto);
            this.groupBox4.Controls.Add(this.BtnOpenStartup);
            this.groupBox4.Controls.Add(this.ChkNewVer);
            this.groupBox4.Controls.Add(this.ChkRegSendto);
            this.groupBox4.Controls.Add(this.ChkRegStartup);
            this.groupBox4.Location = new System.Drawing.Point(10, 160);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(615, 105);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "その他設定";
            // 
            // ChkNoScrCap
            // 
            this.ChkNoScrCap.Location = new System.Drawing.Point(20, 15);
            this.ChkNoScrCap.Name = "ChkNoScrCap";
            this.ChkNoScrCap.Size = new System.Drawing.Size(365, 20);
            this.ChkNoScrCap.TabIndex = 8;
            this.ChkNoScrCap.Text = "スクリーンキャプチャ時、ClockLauncher2ウインドウを非表示にする";
            this.ChkNoScrCap.UseVisualStyleBackColor = true;
            // 
            // BtnOpenSendto
            // 
            this.BtnOpenSendto.Location = new System.Drawing.Point(245, 75);
            this.BtnOpenSendto.Name = "BtnOpenSendto";
            this.BtnOpenSendto.Size = new System.Drawing.Size(140, 20);
            this.BtnOpenSendto.TabIndex = 6;
            this.BtnOpenSendto.Text = "送るフォルダを開く";
            this.BtnOpenSendto.UseVisualStyleBackColor = true;
            this.BtnOpenSendto.Click += new System.EventHandler(this.BtnOpenSendto_Click);
            // 
            // BtnOpenStartup
            // 
            this.BtnOpenStartup.Location = new System.Drawing.Point(245, 55);
            this.BtnOpenStartup.Name = "BtnOpenStartup";
            this.BtnOpenStartup.Size = new System.Drawing.Size(140, 20);
            this.BtnOpenStartup.TabIndex = 4;
            this.BtnOpenStartup.Text = "スタートアップフォルダを開く";
            this.BtnOpenStartup.UseVisualStyleBackColor = true;
            this.BtnOpenStartup.Click += new System.EventHandler(this.BtnOpenStartup_Click);
            // 
            // ChkNewVer
            // 
            this.ChkNewVer.Location = new System.Drawing.Point(20, 35);
            this.ChkNewVer.Name = "ChkNewVer";
            this.ChkNewVer.Size = new System.Drawing.Size(215, 20);
            this.ChkNewVer.TabIndex = 7;
            this.ChkNewVer.Text = "起動時に最新バージョンのチェックを行う";
            this.ChkNewVer.UseVisualStyleBackColor = true;
            // 
            // ChkRegSendto
            // 
            this.ChkRegSendto.Location = new System.Drawing.Point(20, 75);
            this.ChkRegSendto.Name = "ChkRegSendto";
            this.ChkRegSendto.Size = new System.Drawing.Size(190, 20);
            this.ChkRegSendto.TabIndex = 5;
            this.ChkRegSendto.Text = "ClockLauncher2を送るに登録する";
            this.ChkRegSendto.UseVisualStyleBackColor = true;
            this.ChkRegSendto.CheckedChanged += new System.EventHandler(this.ChkRegSendto_CheckedChanged);
            // 
            // ChkRegStartup
            // 
            this.ChkRegStartup.Location = new System.Drawing.Point(20, 55);
            this.ChkRegStartup.Name = "ChkRegStartup";
            this.ChkRegStartup.Size = new System.Drawing.Size(230, 20);
            this.ChkRegStartup.TabIndex = 3;
            this.ChkRegStartup.Text = "ClockLauncher2をスタートアップに登録する";
            this.ChkRegStartup.UseVisualStyleBackColor = true;
            this.ChkRegStartup.CheckedChanged += new System.EventHandler(this.ChkRegStartup_CheckedChanged);
            // 
            // EnvPageEtc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox4);
            this.Name = "EnvPageEtc";
            this.Controls.SetChildIndex(this.groupBox4, 0);
            this.Controls.SetChildIndex(this.groupBox6, 0);
            this.Controls.SetChildIndex(this.groupBox7, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.PnlFixViewPoint, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.PnlColPicOpt.ResumeLayout(false);
            this.PnlColPicOpt.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button BtnOpenBkup;
        private System.Windows.Forms.Button BtnManBkup;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.CheckBox ChkAutoBkup;
        private System.Windows.Forms.Button BtnBkupFldCls;
        private System.Windows.Forms.Button BtnBkupFld;
        private System.Windows.Forms.TextBox TbxBkupFld;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Button BtnMemEnv;
        private System.Windows.Forms.Panel PnlColPicOpt;
        private System.Windows.Forms.Button BtnColPicImgFldCls;
        private System.Windows.Forms.Button BtnColPicImgFld;
        private System.Windows.Forms.TextBox TbxColPicImgFld;
        private System.Windows.Forms.Button BtnColPicSoftCls;
        private System.Windows.Forms.Button BtnColPicSoft;
        private System.Windows.Forms.TextBox TbxColPicSoft;
        private System.Windows.Forms.CheckBox ChkUseColPic;
        private System.Windows.Forms.CheckBox ChkUseVolCtrl;
        private System.Windows.Forms.CheckBox ChkUseMemo;
        private System.Windows.Forms.CheckBox ChkUseTaskList;
        private System.Windows.Forms.CheckBox ChkUseResMon;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button BtnEnvPath;
        private System.Windows.Forms.TextBox TbxEnvPath;
        private System.Windows.Forms.RadioButton RbtEnvPathUser;
        private System.Windows.Forms.RadioButton RbtEnvPathExe;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button BtnOpenSendto;
        private System.Windows.Forms.Button BtnOpenStartup;
        private System.Windows.Forms.CheckBox ChkNewVer;
        private System.Windows.Forms.CheckBox ChkRegSendto;
        private System.Windows.Forms.CheckBox ChkRegStartup;
        private System.Windows.Forms.CheckBox ChkNoScrCap;
        private System.Windows.Forms.CheckBox ChkOpenEditor;
	}
}
