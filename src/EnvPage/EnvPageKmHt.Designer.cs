namespace CLaunch2.EnvPage
{
	partial class EnvPageKmHt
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
			this.GbxNgList = new System.Windows.Forms.GroupBox();
			this.ChkNgPgInvisi = new System.Windows.Forms.CheckBox();
			this.LvwNgPgList = new ListViewEx();
			this.ColNgPgPath = new System.Windows.Forms.ColumnHeader();
			this.ColNgPgMemo = new System.Windows.Forms.ColumnHeader();
			this.BtnDownNgPg = new System.Windows.Forms.Button();
			this.BtnUpNgPg = new System.Windows.Forms.Button();
			this.BtnAddNgPg = new System.Windows.Forms.Button();
			this.BtnDelNgPg = new System.Windows.Forms.Button();
			this.label64 = new System.Windows.Forms.Label();
			this.ChkDispMouPos = new System.Windows.Forms.CheckBox();
			this.GbxNgList.SuspendLayout();
			this.SuspendLayout();
			// 
			// GbxNgList
			// 
			this.GbxNgList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.GbxNgList.Controls.Add(this.ChkNgPgInvisi);
			this.GbxNgList.Controls.Add(this.LvwNgPgList);
			this.GbxNgList.Controls.Add(this.BtnDownNgPg);
			this.GbxNgList.Controls.Add(this.BtnUpNgPg);
			this.GbxNgList.Controls.Add(this.BtnAddNgPg);
			this.GbxNgList.Controls.Add(this.BtnDelNgPg);
			this.GbxNgList.Controls.Add(this.label64);
			this.GbxNgList.Location = new System.Drawing.Point(10, 35);
			this.GbxNgList.Name = "GbxNgList";
			this.GbxNgList.Size = new System.Drawing.Size(615, 440);
			this.GbxNgList.TabIndex = 6;
			this.GbxNgList.TabStop = false;
			this.GbxNgList.Text = "キーマウ／ホットキー無効プログラムリスト";
			// 
			// ChkNgPgInvisi
			// 
			this.ChkNgPgInvisi.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.ChkNgPgInvisi.Location = new System.Drawing.Point(15, 410);
			this.ChkNgPgInvisi.Name = "ChkNgPgInvisi";
			this.ChkNgPgInvisi.Size = new System.Drawing.Size(310, 20);
			this.ChkNgPgInvisi.TabIndex = 9;
			this.ChkNgPgInvisi.Text = "キーマウ／ホットキー無効時、ランチャー本体を非表示にする";
			this.ChkNgPgInvisi.UseVisualStyleBackColor = true;
			// 
			// LvwNgPgList
			// 
			this.LvwNgPgList.AllowDrop = true;
			this.LvwNgPgList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.LvwNgPgList.CheckBoxes = true;
			this.LvwNgPgList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColNgPgPath,
				this.ColNgPgMemo});
			this.LvwNgPgList.FullRowSelect = true;
			this.LvwNgPgList.HideSelection = false;
			this.LvwNgPgList.Location = new System.Drawing.Point(15, 20);
			this.LvwNgPgList.MultiSelect = false;
			this.LvwNgPgList.Name = "LvwNgPgList";
			this.LvwNgPgList.Size = new System.Drawing.Size(490, 350);
			this.LvwNgPgList.TabIndex = 0;
			this.LvwNgPgList.UseCompatibleStateImageBehavior = false;
			this.LvwNgPgList.View = System.Windows.Forms.View.Details;
			this.LvwNgPgList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwNgPgList_ItemCheck);
			this.LvwNgPgList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvwNgPgList_ItemChecked);
			this.LvwNgPgList.DragDrop += new System.Windows.Forms.DragEventHandler(this.LvwNgPgList_DragDrop);
			this.LvwNgPgList.DragEnter += new System.Windows.Forms.DragEventHandler(this.LvwNgPgList_DragEnter);
			this.LvwNgPgList.DragOver += new System.Windows.Forms.DragEventHandler(this.LvwNgPgList_DragOver);
			this.LvwNgPgList.DragLeave += new System.EventHandler(this.LvwNgPgList_DragLeave);
			this.LvwNgPgList.DoubleClick += new System.EventHandler(this.LvwNgPgList_DoubleClick);
			this.LvwNgPgList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvwNgPgList_MouseDown);
			// 
			// ColNgPgPath
			// 
			this.ColNgPgPath.Text = "パス";
			this.ColNgPgPath.Width = 300;
			// 
			// ColNgPgMemo
			// 
			this.ColNgPgMemo.Text = "";
			this.ColNgPgMemo.Width = 200;
			// 
			// BtnDownNgPg
			// 
			this.BtnDownNgPg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnDownNgPg.Location = new System.Drawing.Point(515, 80);
			this.BtnDownNgPg.Name = "BtnDownNgPg";
			this.BtnDownNgPg.Size = new System.Drawing.Size(90, 25);
			this.BtnDownNgPg.TabIndex = 3;
			this.BtnDownNgPg.Text = "↓下へ移動";
			this.BtnDownNgPg.UseVisualStyleBackColor = true;
			this.BtnDownNgPg.Click += new System.EventHandler(this.BtnDownNgPg_Click);
			// 
			// BtnUpNgPg
			// 
			this.BtnUpNgPg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnUpNgPg.Location = new System.Drawing.Point(515, 50);
			this.BtnUpNgPg.Name = "BtnUpNgPg";
			this.BtnUpNgPg.Size = new System.Drawing.Size(90, 25);
			this.BtnUpNgPg.TabIndex = 2;
			this.BtnUpNgPg.Text = "↑上へ移動";
			this.BtnUpNgPg.UseVisualStyleBackColor = true;
			this.BtnUpNgPg.Click += new System.EventHandler(this.BtnUpNgPg_Click);
			// 
			// BtnAddNgPg
			// 
			this.BtnAddNgPg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnAddNgPg.Location = new System.Drawing.Point(515, 20);
			this.BtnAddNgPg.Name = "BtnAddNgPg";
			this.BtnAddNgPg.Size = new System.Drawing.Size(90, 25);
			this.BtnAddNgPg.TabIndex = 1;
			this.BtnAddNgPg.Text = "プログラム追加";
			this.BtnAddNgPg.UseVisualStyleBackColor = true;
			this.BtnAddNgPg.Click += new System.EventHandler(this.BtnAddNgPg_Click);
			// 
			// BtnDelNgPg
			// 
			this.BtnDelNgPg.AllowDrop = true;
			this.BtnDelNgPg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BtnDelNgPg.ForeColor = System.Drawing.Color.Red;
			this.BtnDelNgPg.Location = new System.Drawing.Point(515, 110);
			this.BtnDelNgPg.Name = "BtnDelNgPg";
			this.BtnDelNgPg.Size = new System.Drawing.Size(90, 25);
			this.BtnDelNgPg.TabIndex = 4;
			this.BtnDelNgPg.Text = "削除";
			this.BtnDelNgPg.UseVisualStyleBackColor = true;
			this.BtnDelNgPg.Click += new System.EventHandler(this.BtnDelNgPg_Click);
			// 
			// label64
			// 
			this.label64.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.label64.Location = new System.Drawing.Point(15, 375);
			this.label64.Name = "label64";
			this.label64.Size = new System.Drawing.Size(505, 25);
			this.label64.TabIndex = 5;
			this.label64.Text = "※ここに登録されたプログラムが起動中の場合、キーマウ／ホットキーアクションを一時的に無効にします\r\n \u3000ゲーム中などに、キーマウ／ホットキーアクションを実行したくない場合に登録してください";
			this.label64.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ChkDispMouPos
			// 
			this.ChkDispMouPos.Location = new System.Drawing.Point(20, 10);
			this.ChkDispMouPos.Name = "ChkDispMouPos";
			this.ChkDispMouPos.Size = new System.Drawing.Size(385, 15);
			this.ChkDispMouPos.TabIndex = 8;
			this.ChkDispMouPos.Text = "キーマウ／ホットキーで本体表示する場合、マウスカーソルの位置に表示する";
			this.ChkDispMouPos.UseVisualStyleBackColor = true;
			// 
			// EnvPageKmHt
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ChkDispMouPos);
			this.Controls.Add(this.GbxNgList);
			this.Name = "EnvPageKmHt";
			this.GbxNgList.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox GbxNgList;
		private ListViewEx LvwNgPgList;
		private System.Windows.Forms.ColumnHeader ColNgPgPath;
		private System.Windows.Forms.Button BtnDownNgPg;
		private System.Windows.Forms.Button BtnUpNgPg;
		private System.Windows.Forms.Button BtnAddNgPg;
		private System.Windows.Forms.Button BtnDelNgPg;
		private System.Windows.Forms.Label label64;
		private System.Windows.Forms.CheckBox ChkDispMouPos;
		private System.Windows.Forms.CheckBox ChkNgPgInvisi;
		private System.Windows.Forms.ColumnHeader ColNgPgMemo;
	}
}
