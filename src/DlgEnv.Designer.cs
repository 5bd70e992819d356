namespace CLaunch2
{
    partial class DlgEnv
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
            this.components = new System.ComponentModel.Container();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnClose = new System.Windows.Forms.Button();
            this.TvwEnv = new System.Windows.Forms.TreeView();
            this.TvwEnvImglist = new System.Windows.Forms.ImageList(this.components);
            this.PnlEnvPage = new System.Windows.Forms.Panel();
            this.LnkWebsite = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.ForeColor = System.Drawing.Color.Blue;
            this.BtnOk.Location = new System.Drawing.Point(620, 5);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(80, 30);
            this.BtnOk.TabIndex = 3;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(710, 5);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(80, 30);
            this.BtnClose.TabIndex = 4;
            this.BtnClose.Text = "閉じる";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // TvwEnv
            // 
            this.TvwEnv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.TvwEnv.HideSelection = false;
            this.TvwEnv.ImageIndex = 0;
            this.TvwEnv.ImageList = this.TvwEnvImglist;
            this.TvwEnv.Location = new System.Drawing.Point(15, 10);
            this.TvwEnv.Name = "TvwEnv";
            this.TvwEnv.SelectedImageIndex = 0;
            this.TvwEnv.Size = new System.Drawing.Size(145, 475);
            this.TvwEnv.TabIndex = 5;
            this.TvwEnv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvwEnv_AfterSelect);
            // 
            // TvwEnvImglist
            // 
            this.TvwEnvImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.TvwEnvImglist.ImageSize = new System.Drawing.Size(16, 16);
            this.TvwEnvImglist.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PnlEnvPage
            // 
            this.PnlEnvPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlEnvPage.Location = new System.Drawing.Point(165, 5);
            this.PnlEnvPage.Name = "PnlEnvPage";
            this.PnlEnvPage.Size = new System.Drawing.Size(635, 485);
            this.PnlEnvPage.TabIndex = 6;
            // 
            // LnkWebsite
            // 
            this.LnkWebsite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LnkWebsite.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.LnkWebsite.Location = new System.Drawing.Point(515, 5);
            this.LnkWebsite.Name = "LnkWebsite";
            this.LnkWebsite.Size = new System.Drawing.Size(100, 30);
            this.LnkWebsite.TabIndex = 8;
            this.LnkWebsite.TabStop = true;
            this.LnkWebsite.Text = "オンラインマニュアル";
            this.LnkWebsite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LnkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkWebsite_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.panel1.Controls.Add(this.PnlEnvPage);
            this.panel1.Controls.Add(this.TvwEnv);
            this.panel1.Location = new System.Drawing.Point(-5, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(815, 505);
            this.panel1.TabIndex = 9;
            // 
            // DlgEnv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 541);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.LnkWebsite);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgEnv";
            this.Text = "環境設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgEnv_FormClosing);
            this.Shown += new System.EventHandler(this.DlgEnvEx_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.TreeView TvwEnv;
        private System.Windows.Forms.Panel PnlEnvPage;
        private System.Windows.Forms.LinkLabel LnkWebsite;
        private System.Windows.Forms.ImageList TvwEnvImglist;
        private System.Windows.Forms.Panel panel1;
    }
}
