namespace CLaunch2.EnvPage
{
	partial class EnvPageCmd
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.ChkCmdRecentReg = new System.Windows.Forms.CheckBox();
			this.ChkDispCmdIcon = new System.Windows.Forms.CheckBox();
			this.ChkCmdAutoReg = new System.Windows.Forms.CheckBox();
			this.ChkCmdGglSearch = new System.Windows.Forms.CheckBox();
			this.BtnCmdSearchUrl = new System.Windows.Forms.Button();
			this.TbxCmdSearchUrl = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBox5.Controls.Add(this.ChkCmdRecentReg);
			this.groupBox5.Controls.Add(this.ChkDispCmdIcon);
			this.groupBox5.Controls.Add(this.ChkCmdAutoReg);
			this.groupBox5.Controls.Add(this.ChkCmdGglSearch);
			this.groupBox5.Location = new System.Drawing.Point(10, 10);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(615, 110);
			this.groupBox5.TabIndex = 6;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "コマンドランチャー（※キーマウ／ホットキーに「コマンドランチャー」を割り当て使用して下さい）";
			// 
			// ChkCmdRecentReg
			// 
			this.ChkCmdRecentReg.Location = new System.Drawing.Point(20, 60);
			this.ChkCmdRecentReg.Name = "ChkCmdRecentReg";
			this.ChkCmdRecentReg.Size = new System.Drawing.Size(315, 20);
			this.ChkCmdRecentReg.TabIndex = 6;
			this.ChkCmdRecentReg.Text = "「最近使った項目」を実行可能なコマンドとして自動登録する";
			this.ChkCmdRecentReg.UseVisualStyleBackColor = true;
			// 
			// ChkDispCmdIcon
			// 
			this.ChkDispCmdIcon.Location = new System.Drawing.Point(20, 20);
			this.ChkDispCmdIcon.Name = "ChkDispCmdIcon";
			this.ChkDispCmdIcon.Size = new System.Drawing.Size(250, 20);
			this.ChkDispCmdIcon.TabIndex = 0;
			this.ChkDispCmdIcon.Text = "コマンド候補リストの先頭にアイコンを表示する";
			this.ChkDispCmdIcon.UseVisualStyleBackColor = true;
			// 
			// ChkCmdAutoReg
			// 
			this.ChkCmdAutoReg.Location = new System.Drawing.Point(20, 40);
			this.ChkCmdAutoReg.Name = "ChkCmdAutoReg";
			this.ChkCmdAutoReg.Size = new System.Drawing.Size(550, 20);
			this.ChkCmdAutoReg.TabIndex = 1;
			this.ChkCmdAutoReg.Text = "「コマンド登録していないランチャーアイテム」および「ファイル名を指定して実行」可能なコマンドを自動登録する";
			this.ChkCmdAutoReg.UseVisualStyleBackColor = true;
			// 
			// ChkCmdGglSearch
			// 
			this.ChkCmdGglSearch.Location = new System.Drawing.Point(20, 80);
			this.ChkCmdGglSearch.Name = "ChkCmdGglSearch";
			this.ChkCmdGglSearch.Size = new System.Drawing.Size(580, 20);
			this.ChkCmdGglSearch.TabIndex = 2;
			this.ChkCmdGglSearch.Text = "該当しないコマンドはGoogle検索サイト等で検索する（検索サイトURL内の %s 部分に検索文字列として渡されます）";
			this.ChkCmdGglSearch.UseVisualStyleBackColor = true;
			// 
			// BtnCmdSearchUrl
			// 
			this.BtnCmdSearchUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnCmdSearchUrl.Location = new System.Drawing.Point(525, 20);
			this.BtnCmdSearchUrl.Name = "BtnCmdSearchUrl";
			this.BtnCmdSearchUrl.Size = new System.Drawing.Size(80, 20);
			this.BtnCmdSearchUrl.TabIndex = 5;
			this.BtnCmdSearchUrl.Text = "初期値に戻す";
			this.BtnCmdSearchUrl.UseVisualStyleBackColor = true;
			this.BtnCmdSearchUrl.Click += new System.EventHandler(this.BtnBtnCmdSearchUrl_Click);
			// 
			// TbxCmdSearchUrl
			// 
			this.TbxCmdSearchUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.TbxCmdSearchUrl.Location = new System.Drawing.Point(20, 20);
			this.TbxCmdSearchUrl.Name = "TbxCmdSearchUrl";
			this.TbxCmdSearchUrl.Size = new System.Drawing.Size(505, 19);
			this.TbxCmdSearchUrl.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.TbxCmdSearchUrl);
			this.groupBox1.Controls.Add(this.BtnCmdSearchUrl);
			this.groupBox1.Location = new System.Drawing.Point(10, 125);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(615, 80);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "検索サイトURL";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(505, 35);
			this.label1.TabIndex = 6;
			this.label1.Text = "※この検索サイトURLは、おまけアイテム「クリップサーチ」や\r\n\u3000クリップ履歴メニュー右クリックメニューの「検索サイトで検索」でも使われます";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EnvPageCmd
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox5);
			this.Name = "EnvPageCmd";
			this.groupBox5.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox ChkDispCmdIcon;
		private System.Windows.Forms.CheckBox ChkCmdAutoReg;
		private System.Windows.Forms.Button BtnCmdSearchUrl;
		private System.Windows.Forms.TextBox TbxCmdSearchUrl;
		private System.Windows.Forms.CheckBox ChkCmdGglSearch;
		private System.Windows.Forms.CheckBox ChkCmdRecentReg;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
	}
}
