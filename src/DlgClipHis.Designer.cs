using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2
{
	partial class DlgClipHis
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private IContainer components = null;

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
			components = new System.ComponentModel.Container();
			this.BtnClose = new System.Windows.Forms.Button();
			this.BtnChkDel = new System.Windows.Forms.Button();
			this.BtnAllunchk = new System.Windows.Forms.Button();
			this.BtnAllchk = new System.Windows.Forms.Button();
			this.TbxClipText = new System.Windows.Forms.TextBox();
			this.BtnDebug = new System.Windows.Forms.Button();
			this.TbxSearch = new System.Windows.Forms.TextBox();
			this.BtnSearchCls = new System.Windows.Forms.Button();
			this.BtnUpdtClip = new System.Windows.Forms.Button();
			this.PnlClipImg = new System.Windows.Forms.Panel();
			this.LvwClip = new CLaunch2.ListViewEx();
			this.ColDate = new System.Windows.Forms.ColumnHeader();
			this.ColText = new System.Windows.Forms.ColumnHeader();
			this.ColSize = new System.Windows.Forms.ColumnHeader();
			this.LvwClipImglist = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(495, 420);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(80, 30);
			this.BtnClose.TabIndex = 2;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.UseVisualStyleBackColor = true;
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// BtnChkDel
			// 
			this.BtnChkDel.ForeColor = System.Drawing.Color.Red;
			this.BtnChkDel.Location = new System.Drawing.Point(170, 10);
			this.BtnChkDel.Name = "BtnChkDel";
			this.BtnChkDel.Size = new System.Drawing.Size(155, 20);
			this.BtnChkDel.TabIndex = 2;
			this.BtnChkDel.Text = "チェックした項目を削除";
			this.BtnChkDel.UseVisualStyleBackColor = true;
			this.BtnChkDel.Click += new System.EventHandler(this.BtnChkDel_Click);
			// 
			// BtnAllunchk
			// 
			this.BtnAllunchk.Location = new System.Drawing.Point(70, 10);
			this.BtnAllunchk.Name = "BtnAllunchk";
			this.BtnAllunchk.Size = new System.Drawing.Size(60, 20);
			this.BtnAllunchk.TabIndex = 1;
			this.BtnAllunchk.Text = "全解除";
			this.BtnAllunchk.UseVisualStyleBackColor = true;
			this.BtnAllunchk.Click += new System.EventHandler(this.BtnAllunchk_Click);
			// 
			// BtnAllchk
			// 
			this.BtnAllchk.Location = new System.Drawing.Point(10, 10);
			this.BtnAllchk.Name = "BtnAllchk";
			this.BtnAllchk.Size = new System.Drawing.Size(60, 20);
			this.BtnAllchk.TabIndex = 0;
			this.BtnAllchk.Text = "全チェック";
			this.BtnAllchk.UseVisualStyleBackColor = true;
			this.BtnAllchk.Click += new System.EventHandler(this.BtnAllchk_Click);
			// 
			// TbxClipText
			// 
			this.TbxClipText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxClipText.Location = new System.Drawing.Point(330, 55);
			this.TbxClipText.Multiline = true;
			this.TbxClipText.Name = "TbxClipText";
			this.TbxClipText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TbxClipText.Size = new System.Drawing.Size(245, 355);
			this.TbxClipText.TabIndex = 7;
			this.TbxClipText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbxClipText_KeyDown);
			// 
			// BtnDebug
			// 
			this.BtnDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnDebug.Location = new System.Drawing.Point(10, 430);
			this.BtnDebug.Name = "BtnDebug";
			this.BtnDebug.Size = new System.Drawing.Size(60, 20);
			this.BtnDebug.TabIndex = 8;
			this.BtnDebug.Text = "デバッグ";
			this.BtnDebug.UseVisualStyleBackColor = true;
			this.BtnDebug.Click += new System.EventHandler(this.BtnDebug_Click);
			// 
			// TbxSearch
			// 
			this.TbxSearch.Location = new System.Drawing.Point(10, 35);
			this.TbxSearch.Name = "TbxSearch";
			this.TbxSearch.Size = new System.Drawing.Size(275, 19);
			this.TbxSearch.TabIndex = 9;
			this.TbxSearch.TextChanged += new System.EventHandler(this.TbxSearch_TextChanged);
			// 
			// BtnSearchCls
			// 
			this.BtnSearchCls.Location = new System.Drawing.Point(285, 35);
			this.BtnSearchCls.Name = "BtnSearchCls";
			this.BtnSearchCls.Size = new System.Drawing.Size(40, 19);
			this.BtnSearchCls.TabIndex = 10;
			this.BtnSearchCls.Text = "クリア";
			this.BtnSearchCls.UseVisualStyleBackColor = true;
			this.BtnSearchCls.Click += new System.EventHandler(this.BtnSearchCls_Click);
			// 
			// BtnUpdtClip
			// 
			this.BtnUpdtClip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnUpdtClip.Location = new System.Drawing.Point(445, 35);
			this.BtnUpdtClip.Name = "BtnUpdtClip";
			this.BtnUpdtClip.Size = new System.Drawing.Size(130, 19);
			this.BtnUpdtClip.TabIndex = 11;
			this.BtnUpdtClip.Text = "クリップ履歴内容を更新";
			this.BtnUpdtClip.UseVisualStyleBackColor = true;
			this.BtnUpdtClip.Click += new System.EventHandler(this.BtnUpdtClip_Click);
			// 
			// PnlClipImg
			// 
			this.PnlClipImg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.PnlClipImg.Location = new System.Drawing.Point(330, 55);
			this.PnlClipImg.Name = "PnlClipImg";
			this.PnlClipImg.Size = new System.Drawing.Size(245, 355);
			this.PnlClipImg.TabIndex = 12;
			this.PnlClipImg.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlClipImg_Paint);
			// 
			// LvwClip
			// 
			this.LvwClip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
			this.LvwClip.CheckBoxes = true;
			this.LvwClip.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDate,
            this.ColText,
            this.ColSize});
			this.LvwClip.FullRowSelect = true;
			this.LvwClip.HideSelection = false;
			this.LvwClip.Location = new System.Drawing.Point(10, 55);
			this.LvwClip.MultiSelect = false;
			this.LvwClip.Name = "LvwClip";
			this.LvwClip.Size = new System.Drawing.Size(315, 355);
			this.LvwClip.SmallImageList = this.LvwClipImglist;
			this.LvwClip.TabIndex = 3;
			this.LvwClip.UseCompatibleStateImageBehavior = false;
			this.LvwClip.View = System.Windows.Forms.View.Details;
			this.LvwClip.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwClip_ItemCheck);
			this.LvwClip.SelectedIndexChanged += new System.EventHandler(this.LvwClip_SelectedIndexChanged);
			// 
			// ColDate
			// 
			this.ColDate.Text = "No";
			this.ColDate.Width = 70;
			// 
			// ColText
			// 
			this.ColText.Text = "クリップボード履歴";
			this.ColText.Width = 215;
			// 
			// ColSize
			// 
			this.ColSize.Text = "文字数";
			this.ColSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ColSize.Width = 55;
			// 
			// LvwClipImglist
			// 
			this.LvwClipImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.LvwClipImglist.ImageSize = new System.Drawing.Size(16, 16);
			this.LvwClipImglist.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// DlgClipHis
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 461);
			this.Controls.Add(this.BtnUpdtClip);
			this.Controls.Add(this.BtnSearchCls);
			this.Controls.Add(this.TbxSearch);
			this.Controls.Add(this.BtnDebug);
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.BtnChkDel);
			this.Controls.Add(this.LvwClip);
			this.Controls.Add(this.BtnAllunchk);
			this.Controls.Add(this.BtnAllchk);
			this.Controls.Add(this.TbxClipText);
			this.Controls.Add(this.PnlClipImg);
			this.MinimizeBox = false;
			this.Name = "DlgClipHis";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "クリップボード履歴編集";
			this.Shown += new System.EventHandler(this.DlgClipHis_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private Button BtnClose;
		private Button BtnChkDel;
		private Button BtnAllunchk;
		private Button BtnAllchk;
		private TextBox TbxClipText;
		private ListViewEx LvwClip;
		private ColumnHeader ColText;
		private ColumnHeader ColDate;
		private ColumnHeader ColSize;
		private Button BtnDebug;
		private TextBox TbxSearch;
		private Button BtnSearchCls;
		private Button BtnUpdtClip;
		private Panel PnlClipImg;
		private ImageList LvwClipImglist;
	}
}
