using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2
{
	partial class DlgSelFont
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (_PreviewFont != null)
				{
					_PreviewFont.Dispose();
					_PreviewFont = null;
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.BtnClose = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LbxFont = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.CmbSize = new System.Windows.Forms.ComboBox();
			this.ChkBold = new System.Windows.Forms.CheckBox();
			this.ChkItalic = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.LblPreview = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(350, 350);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(80, 30);
			this.BtnClose.TabIndex = 2;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.UseVisualStyleBackColor = true;
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnOk.ForeColor = System.Drawing.Color.Blue;
			this.BtnOk.Location = new System.Drawing.Point(260, 350);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 30);
			this.BtnOk.TabIndex = 1;
			this.BtnOk.Text = "確定";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
			this.groupBox1.Controls.Add(this.LblPreview);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ChkItalic);
			this.groupBox1.Controls.Add(this.ChkBold);
			this.groupBox1.Controls.Add(this.CmbSize);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.LbxFont);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(-5, -10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(465, 350);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "フォント名";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LbxFont
			// 
			this.LbxFont.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LbxFont.FormattingEnabled = true;
			this.LbxFont.IntegralHeight = false;
			this.LbxFont.ItemHeight = 12;
			this.LbxFont.Location = new System.Drawing.Point(20, 40);
			this.LbxFont.Name = "LbxFont";
			this.LbxFont.Size = new System.Drawing.Size(290, 200);
			this.LbxFont.TabIndex = 4;
			this.LbxFont.SelectedIndexChanged += new System.EventHandler(this.LbxFont_SelectedIndexChanged);
			this.LbxFont.DoubleClick += new System.EventHandler(this.LbxFont_DoubleClick);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(325, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(110, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "サイズ（ポイント）";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CmbSize
			// 
			this.CmbSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CmbSize.FormattingEnabled = true;
			this.CmbSize.Location = new System.Drawing.Point(325, 40);
			this.CmbSize.MaxDropDownItems = 12;
			this.CmbSize.Name = "CmbSize";
			this.CmbSize.Size = new System.Drawing.Size(110, 20);
			this.CmbSize.TabIndex = 6;
			this.CmbSize.TextChanged += new System.EventHandler(this.CmbSize_TextChanged);
			// 
			// ChkBold
			// 
			this.ChkBold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ChkBold.Location = new System.Drawing.Point(325, 75);
			this.ChkBold.Name = "ChkBold";
			this.ChkBold.Size = new System.Drawing.Size(110, 20);
			this.ChkBold.TabIndex = 7;
			this.ChkBold.Text = "太字";
			this.ChkBold.UseVisualStyleBackColor = true;
			this.ChkBold.CheckedChanged += new System.EventHandler(this.ChkStyle_CheckedChanged);
			// 
			// ChkItalic
			// 
			this.ChkItalic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ChkItalic.Location = new System.Drawing.Point(325, 100);
			this.ChkItalic.Name = "ChkItalic";
			this.ChkItalic.Size = new System.Drawing.Size(110, 20);
			this.ChkItalic.TabIndex = 8;
			this.ChkItalic.Text = "斜体";
			this.ChkItalic.UseVisualStyleBackColor = true;
			this.ChkItalic.CheckedChanged += new System.EventHandler(this.ChkStyle_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Location = new System.Drawing.Point(20, 245);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 20);
			this.label3.TabIndex = 9;
			this.label3.Text = "プレビュー";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblPreview
			// 
			this.LblPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LblPreview.AutoEllipsis = true;
			this.LblPreview.BackColor = System.Drawing.SystemColors.Window;
			this.LblPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblPreview.Location = new System.Drawing.Point(20, 265);
			this.LblPreview.Name = "LblPreview";
			this.LblPreview.Size = new System.Drawing.Size(415, 70);
			this.LblPreview.TabIndex = 10;
			this.LblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DlgSelFont
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(454, 391);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.BtnClose);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 350);
			this.Name = "DlgSelFont";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "フォント選択";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox LbxFont;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox CmbSize;
		private System.Windows.Forms.CheckBox ChkBold;
		private System.Windows.Forms.CheckBox ChkItalic;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label LblPreview;
	}
}
