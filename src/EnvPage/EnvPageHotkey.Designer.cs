namespace CLaunch2.EnvPage {
	partial class EnvPageHotkey {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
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
			this.ChkUseHotkey = new System.Windows.Forms.CheckBox();
			this.GbxHotkey = new System.Windows.Forms.GroupBox();
			this.BtnCopyHky = new System.Windows.Forms.Button();
			this.BtnDownHky = new System.Windows.Forms.Button();
			this.BtnUpHky = new System.Windows.Forms.Button();
			this.BtnAddHky = new System.Windows.Forms.Button();
			this.BtnDelHky = new System.Windows.Forms.Button();
			this.LvwHotkey = new CLaunch2.ListViewEx();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.GbxHotkey.SuspendLayout();
			this.SuspendLayout();
			// 
			// ChkUseHotkey
			// 
			this.ChkUseHotkey.Location = new System.Drawing.Point(20, 10);
			this.ChkUseHotkey.Name = "ChkUseHotkey";
			this.ChkUseHotkey.Size = new System.Drawing.Size(125, 15);
			this.ChkUseHotkey.TabIndex = 5;
			this.ChkUseHotkey.Text = "ホットキーを使用する";
			this.ChkUseHotkey.UseVisualStyleBackColor = true;
			this.ChkUseHotkey.CheckedChanged += new System.EventHandler(this.ChkUseHotkey_CheckedChanged);
			// 
			// GbxHotkey
			// 
			this.GbxHotkey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GbxHotkey.Controls.Add(this.BtnCopyHky);
			this.GbxHotkey.Controls.Add(this.BtnDownHky);
			this.GbxHotkey.Controls.Add(this.BtnUpHky);
			this.GbxHotkey.Controls.Add(this.BtnAddHky);
			this.GbxHotkey.Controls.Add(this.BtnDelHky);
			this.GbxHotkey.Controls.Add(this.LvwHotkey);
			this.GbxHotkey.Location = new System.Drawing.Point(10, 10);
			this.GbxHotkey.Name = "GbxHotkey";
			this.GbxHotkey.Size = new System.Drawing.Size(615, 465);
			this.GbxHotkey.TabIndex = 4;
			this.GbxHotkey.TabStop = false;
			// 
			// BtnCopyHky
			// 
			this.BtnCopyHky.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnCopyHky.Location = new System.Drawing.Point(515, 50);
			this.BtnCopyHky.Name = "BtnCopyHky";
			this.BtnCopyHky.Size = new System.Drawing.Size(90, 25);
			this.BtnCopyHky.TabIndex = 2;
			this.BtnCopyHky.Text = "コピー";
			this.BtnCopyHky.UseVisualStyleBackColor = true;
			this.BtnCopyHky.Click += new System.EventHandler(this.BtnCopyHky_Click);
			// 
			// BtnDownHky
			// 
			this.BtnDownHky.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnDownHky.Location = new System.Drawing.Point(515, 110);
			this.BtnDownHky.Name = "BtnDownHky";
			this.BtnDownHky.Size = new System.Drawing.Size(90, 25);
			this.BtnDownHky.TabIndex = 4;
			this.BtnDownHky.Text = "↓下へ移動";
			this.BtnDownHky.UseVisualStyleBackColor = true;
			this.BtnDownHky.Click += new System.EventHandler(this.BtnDownHky_Click);
			// 
			// BtnUpHky
			// 
			this.BtnUpHky.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnUpHky.Location = new System.Drawing.Point(515, 80);
			this.BtnUpHky.Name = "BtnUpHky";
			this.BtnUpHky.Size = new System.Drawing.Size(90, 25);
			this.BtnUpHky.TabIndex = 3;
			this.BtnUpHky.Text = "↑上へ移動";
			this.BtnUpHky.UseVisualStyleBackColor = true;
			this.BtnUpHky.Click += new System.EventHandler(this.BtnUpHky_Click);
			// 
			// BtnAddHky
			// 
			this.BtnAddHky.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnAddHky.Location = new System.Drawing.Point(515, 20);
			this.BtnAddHky.Name = "BtnAddHky";
			this.BtnAddHky.Size = new System.Drawing.Size(90, 25);
			this.BtnAddHky.TabIndex = 1;
			this.BtnAddHky.Text = "ホットキー追加";
			this.BtnAddHky.UseVisualStyleBackColor = true;
			this.BtnAddHky.Click += new System.EventHandler(this.BtnAddHky_Click);
			// 
			// BtnDelHky
			// 
			this.BtnDelHky.AllowDrop = true;
			this.BtnDelHky.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnDelHky.ForeColor = System.Drawing.Color.Red;
			this.BtnDelHky.Location = new System.Drawing.Point(515, 140);
			this.BtnDelHky.Name = "BtnDelHky";
			this.BtnDelHky.Size = new System.Drawing.Size(90, 25);
			this.BtnDelHky.TabIndex = 5;
			this.BtnDelHky.Text = "削除";
			this.BtnDelHky.UseVisualStyleBackColor = true;
			this.BtnDelHky.Click += new System.EventHandler(this.BtnDelHky_Click);
			// 
			// LvwHotkey
			// 
			this.LvwHotkey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LvwHotkey.CheckBoxes = true;
			this.LvwHotkey.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.LvwHotkey.FullRowSelect = true;
			this.LvwHotkey.HideSelection = false;
			this.LvwHotkey.Location = new System.Drawing.Point(15, 20);
			this.LvwHotkey.MultiSelect = false;
			this.LvwHotkey.Name = "LvwHotkey";
			this.LvwHotkey.Size = new System.Drawing.Size(490, 430);
			this.LvwHotkey.TabIndex = 0;
			this.LvwHotkey.UseCompatibleStateImageBehavior = false;
			this.LvwHotkey.View = System.Windows.Forms.View.Details;
			this.LvwHotkey.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwHotkey_ItemCheck);
			this.LvwHotkey.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvwHotkey_ItemChecked);
			this.LvwHotkey.DoubleClick += new System.EventHandler(this.LvwHotkey_DoubleClick);
			this.LvwHotkey.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvwHotkey_MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "ホットキー";
			this.columnHeader1.Width = 160;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "アクション";
			this.columnHeader2.Width = 120;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "パス等";
			this.columnHeader3.Width = 260;
			// 
			// EnvPageHotkey
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ChkUseHotkey);
			this.Controls.Add(this.GbxHotkey);
			this.Name = "EnvPageHotkey";
			this.GbxHotkey.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.CheckBox ChkUseHotkey;
		private System.Windows.Forms.GroupBox GbxHotkey;
		private System.Windows.Forms.Button BtnCopyHky;
		private System.Windows.Forms.Button BtnDownHky;
		private System.Windows.Forms.Button BtnUpHky;
		private System.Windows.Forms.Button BtnAddHky;
		private System.Windows.Forms.Button BtnDelHky;
		private ListViewEx LvwHotkey;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		#endregion
	}
}
