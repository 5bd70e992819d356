using System.ComponentModel;

namespace CLaunch2.EnvPage {
    partial class EnvPageAlarm {
        private IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ChkUseAlarm = new System.Windows.Forms.CheckBox();
            this.GbxAlarm = new System.Windows.Forms.GroupBox();
            this.BtnAddAlarm = new System.Windows.Forms.Button();
            this.LvwAlarm = new CLaunch2.ListViewEx();
            this.ColAlmDtm = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColAlmAct = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColAlmPg = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.BtnDelAlarm = new System.Windows.Forms.Button();
            this.BtnUpAlarm = new System.Windows.Forms.Button();
            this.BtnDownAlarm = new System.Windows.Forms.Button();
            this.BtnCpyAlarm = new System.Windows.Forms.Button();
            this.GbxAlarm.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChkUseAlarm
            // 
            this.ChkUseAlarm.Location = new System.Drawing.Point(20, 10);
            this.ChkUseAlarm.Name = "ChkUseAlarm";
            this.ChkUseAlarm.Size = new System.Drawing.Size(140, 15);
            this.ChkUseAlarm.TabIndex = 3;
            this.ChkUseAlarm.Text = "アラーム機能を使用する";
            this.ChkUseAlarm.UseVisualStyleBackColor = true;
            this.ChkUseAlarm.CheckedChanged += new System.EventHandler(this.ChkUseAlarm_CheckedChanged);
            // 
            // GbxAlarm
            // 
            this.GbxAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GbxAlarm.Controls.Add(this.BtnAddAlarm);
            this.GbxAlarm.Controls.Add(this.LvwAlarm);
            this.GbxAlarm.Controls.Add(this.BtnDelAlarm);
            this.GbxAlarm.Controls.Add(this.BtnUpAlarm);
            this.GbxAlarm.Controls.Add(this.BtnDownAlarm);
            this.GbxAlarm.Controls.Add(this.BtnCpyAlarm);
            this.GbxAlarm.Location = new System.Drawing.Point(10, 10);
            this.GbxAlarm.Name = "GbxAlarm";
            this.GbxAlarm.Size = new System.Drawing.Size(615, 465);
            this.GbxAlarm.TabIndex = 2;
            this.GbxAlarm.TabStop = false;
            // 
            // BtnAddAlarm
            // 
            this.BtnAddAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddAlarm.Location = new System.Drawing.Point(515, 20);
            this.BtnAddAlarm.Name = "BtnAddAlarm";
            this.BtnAddAlarm.Size = new System.Drawing.Size(90, 25);
            this.BtnAddAlarm.TabIndex = 1;
            this.BtnAddAlarm.Text = "アラーム追加";
            this.BtnAddAlarm.UseVisualStyleBackColor = true;
            this.BtnAddAlarm.Click += new System.EventHandler(this.BtnAddAlarm_Click);
            // 
            // LvwAlarm
            // 
            this.LvwAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvwAlarm.CheckBoxes = true;
            this.LvwAlarm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColAlmDtm,
            this.ColAlmAct,
            this.ColAlmPg});
            this.LvwAlarm.FullRowSelect = true;
            this.LvwAlarm.HideSelection = false;
            this.LvwAlarm.Location = new System.Drawing.Point(15, 20);
            this.LvwAlarm.MultiSelect = false;
            this.LvwAlarm.Name = "LvwAlarm";
            this.LvwAlarm.Size = new System.Drawing.Size(490, 430);
            this.LvwAlarm.TabIndex = 0;
            this.LvwAlarm.UseCompatibleStateImageBehavior = false;
            this.LvwAlarm.View = System.Windows.Forms.View.Details;
            this.LvwAlarm.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwAlarm_ItemCheck);
            this.LvwAlarm.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvwAlarm_ItemChecked);
            this.LvwAlarm.DoubleClick += new System.EventHandler(this.LvwAlarm_DoubleClick);
            this.LvwAlarm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvwAlarm_MouseDown);
            // 
            // ColAlmDtm
            // 
            this.ColAlmDtm.Text = "日時間隔";
            this.ColAlmDtm.Width = 200;
            // 
            // ColAlmAct
            // 
            this.ColAlmAct.Text = "動作";
            this.ColAlmAct.Width = 120;
            // 
            // ColAlmPg
            // 
            this.ColAlmPg.Text = "パス等";
            this.ColAlmPg.Width = 200;
            // 
            // BtnDelAlarm
            // 
            this.BtnDelAlarm.AllowDrop = true;
            this.BtnDelAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelAlarm.ForeColor = System.Drawing.Color.Red;
            this.BtnDelAlarm.Location = new System.Drawing.Point(515, 140);
            this.BtnDelAlarm.Name = "BtnDelAlarm";
            this.BtnDelAlarm.Size = new System.Drawing.Size(90, 25);
            this.BtnDelAlarm.TabIndex = 5;
            this.BtnDelAlarm.Text = "削除";
            this.BtnDelAlarm.UseVisualStyleBackColor = true;
            this.BtnDelAlarm.Click += new System.EventHandler(this.BtnDelAlarm_Click);
            // 
            // BtnUpAlarm
            // 
            this.BtnUpAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnUpAlarm.Location = new System.Drawing.Point(515, 80);
            this.BtnUpAlarm.Name = "BtnUpAlarm";
            this.BtnUpAlarm.Size = new System.Drawing.Size(90, 25);
            this.BtnUpAlarm.TabIndex = 3;
            this.BtnUpAlarm.Text = "↑上へ移動";
            this.BtnUpAlarm.UseVisualStyleBackColor = true;
            this.BtnUpAlarm.Click += new System.EventHandler(this.BtnUpAlarm_Click);
            // 
            // BtnDownAlarm
            // 
            this.BtnDownAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDownAlarm.Location = new System.Drawing.Point(515, 110);
            this.BtnDownAlarm.Name = "BtnDownAlarm";
            this.BtnDownAlarm.Size = new System.Drawing.Size(90, 25);
            this.BtnDownAlarm.TabIndex = 4;
            this.BtnDownAlarm.Text = "↓下へ移動";
            this.BtnDownAlarm.UseVisualStyleBackColor = true;
            this.BtnDownAlarm.Click += new System.EventHandler(this.BtnDownAlarm_Click);
            // 
            // BtnCpyAlarm
            // 
            this.BtnCpyAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCpyAlarm.Location = new System.Drawing.Point(515, 50);
            this.BtnCpyAlarm.Name = "BtnCpyAlarm";
            this.BtnCpyAlarm.Size = new System.Drawing.Size(90, 25);
            this.BtnCpyAlarm.TabIndex = 2;
            this.BtnCpyAlarm.Text = "コピー";
            this.BtnCpyAlarm.UseVisualStyleBackColor = true;
            this.BtnCpyAlarm.Click += new System.EventHandler(this.BtnCpyAlarm_Click);
            // 
            // EnvPageAlarm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChkUseAlarm);
            this.Controls.Add(this.GbxAlarm);
            this.Name = "EnvPageAlarm";
            this.GbxAlarm.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox ChkUseAlarm;
        private System.Windows.Forms.GroupBox GbxAlarm;
        private System.Windows.Forms.Button BtnAddAlarm;
        private System.Windows.Forms.Button BtnDelAlarm;
        private ListViewEx LvwAlarm;
        private System.Windows.Forms.ColumnHeader ColAlmDtm;
        private System.Windows.Forms.ColumnHeader ColAlmAct;
        private System.Windows.Forms.ColumnHeader ColAlmPg;
        private System.Windows.Forms.Button BtnCpyAlarm;
        private System.Windows.Forms.Button BtnUpAlarm;
        private System.Windows.Forms.Button BtnDownAlarm;
    }
}
