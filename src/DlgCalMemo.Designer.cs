namespace CLaunch2 {
    /// <summary>カレンダーメモダイアログ</summary>
    partial class DlgCalMemo {
        /// <summary>必要なデザイナ変数です。</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.BtnClose = new System.Windows.Forms.Button();
            this.DtpDate = new System.Windows.Forms.DateTimePicker();
            this.BtnPrev = new System.Windows.Forms.Button();
            this.BtnNext = new System.Windows.Forms.Button();
            this.TbxMemo = new System.Windows.Forms.TextBox();
            this.SplitCalMemo = new System.Windows.Forms.Splitter();
            this.PnlHead = new System.Windows.Forms.Panel();
            this.BtnResetCol = new System.Windows.Forms.Button();
            this.LblCalColorBack = new System.Windows.Forms.Label();
            this.LblCalColorText = new System.Windows.Forms.Label();
            this.ChkHoliday = new System.Windows.Forms.CheckBox();
            this.BtnGglHoliday = new System.Windows.Forms.Button();
            this.BtnGgl = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblHoliday = new System.Windows.Forms.Label();
            this.LblGgl = new System.Windows.Forms.Label();
            this.LvwMemo = new CLaunch2.ListViewEx();
            this.ColDate = new System.Windows.Forms.ColumnHeader();
            this.ColLocal = new System.Windows.Forms.ColumnHeader();
            this.ColOuter = new System.Windows.Forms.ColumnHeader();
            this.PnlHead.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(475, 0);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(65, 20);
            this.BtnClose.TabIndex = 4;
            this.BtnClose.Text = "閉じる";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // DtpDate
            // 
            this.DtpDate.Location = new System.Drawing.Point(30, 0);
            this.DtpDate.Name = "DtpDate";
            this.DtpDate.Size = new System.Drawing.Size(110, 19);
            this.DtpDate.TabIndex = 1;
            this.DtpDate.ValueChanged += new System.EventHandler(this.DtpDate_ValueChanged);
            // 
            // BtnPrev
            // 
            this.BtnPrev.Location = new System.Drawing.Point(0, 0);
            this.BtnPrev.Name = "BtnPrev";
            this.BtnPrev.Size = new System.Drawing.Size(30, 20);
            this.BtnPrev.TabIndex = 0;
            this.BtnPrev.Text = "<";
            this.BtnPrev.UseVisualStyleBackColor = true;
            this.BtnPrev.Click += new System.EventHandler(this.BtnPrev_Click);
            // 
            // BtnNext
            // 
            this.BtnNext.Location = new System.Drawing.Point(140, 0);
            this.BtnNext.Name = "BtnNext";
            this.BtnNext.Size = new System.Drawing.Size(30, 20);
            this.BtnNext.TabIndex = 2;
            this.BtnNext.Text = ">";
            this.BtnNext.UseVisualStyleBackColor = true;
            this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // TbxMemo
            // 
            this.TbxMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TbxMemo.Location = new System.Drawing.Point(5, 30);
            this.TbxMemo.Multiline = true;
            this.TbxMemo.Name = "TbxMemo";
            this.TbxMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TbxMemo.Size = new System.Drawing.Size(544, 146);
            this.TbxMemo.TabIndex = 0;
            this.TbxMemo.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TbxMemo_PreviewKeyDown);
            // 
            // SplitCalMemo
            // 
            this.SplitCalMemo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SplitCalMemo.Location = new System.Drawing.Point(5, 176);
            this.SplitCalMemo.Name = "SplitCalMemo";
            this.SplitCalMemo.Size = new System.Drawing.Size(544, 5);
            this.SplitCalMemo.TabIndex = 4;
            this.SplitCalMemo.TabStop = false;
            // 
            // PnlHead
            // 
            this.PnlHead.Controls.Add(this.BtnResetCol);
            this.PnlHead.Controls.Add(this.LblCalColorBack);
            this.PnlHead.Controls.Add(this.LblCalColorText);
            this.PnlHead.Controls.Add(this.ChkHoliday);
            this.PnlHead.Controls.Add(this.BtnClose);
            this.PnlHead.Controls.Add(this.BtnPrev);
            this.PnlHead.Controls.Add(this.DtpDate);
            this.PnlHead.Controls.Add(this.BtnNext);
            this.PnlHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlHead.Location = new System.Drawing.Point(5, 5);
            this.PnlHead.Name = "PnlHead";
            this.PnlHead.Size = new System.Drawing.Size(544, 25);
            this.PnlHead.TabIndex = 0;
            // 
            // BtnResetCol
            // 
            this.BtnResetCol.Location = new System.Drawing.Point(350, 0);
            this.BtnResetCol.Name = "BtnResetCol";
            this.BtnResetCol.Size = new System.Drawing.Size(60, 20);
            this.BtnResetCol.TabIndex = 12;
            this.BtnResetCol.Text = "色リセット";
            this.BtnResetCol.UseVisualStyleBackColor = true;
            this.BtnResetCol.Click += new System.EventHandler(this.BtnResetCol_Click);
            // 
            // LblCalColorBack
            // 
            this.LblCalColorBack.BackColor = System.Drawing.SystemColors.Window;
            this.LblCalColorBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblCalColorBack.Location = new System.Drawing.Point(290, 0);
            this.LblCalColorBack.Name = "LblCalColorBack";
            this.LblCalColorBack.Size = new System.Drawing.Size(60, 20);
            this.LblCalColorBack.TabIndex = 11;
            this.LblCalColorBack.Text = "背景色...";
            this.LblCalColorBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblCalColorBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblCalColorBack_MouseUp);
            // 
            // LblCalColorText
            // 
            this.LblCalColorText.BackColor = System.Drawing.SystemColors.WindowText;
            this.LblCalColorText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblCalColorText.ForeColor = System.Drawing.Color.White;
            this.LblCalColorText.Location = new System.Drawing.Point(230, 0);
            this.LblCalColorText.Name = "LblCalColorText";
            this.LblCalColorText.Size = new System.Drawing.Size(60, 20);
            this.LblCalColorText.TabIndex = 10;
            this.LblCalColorText.Text = "文字色...";
            this.LblCalColorText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblCalColorText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblCalColorText_MouseUp);
            // 
            // ChkHoliday
            // 
            this.ChkHoliday.Location = new System.Drawing.Point(175, 0);
            this.ChkHoliday.Name = "ChkHoliday";
            this.ChkHoliday.Size = new System.Drawing.Size(50, 20);
            this.ChkHoliday.TabIndex = 3;
            this.ChkHoliday.Text = "祝日";
            this.ChkHoliday.UseVisualStyleBackColor = true;
            // 
            // BtnGglHoliday
            // 
            this.BtnGglHoliday.Location = new System.Drawing.Point(245, 5);
            this.BtnGglHoliday.Name = "BtnGglHoliday";
            this.BtnGglHoliday.Size = new System.Drawing.Size(120, 20);
            this.BtnGglHoliday.TabIndex = 2;
            this.BtnGglHoliday.Text = "Google祝日取込";
            this.BtnGglHoliday.UseVisualStyleBackColor = true;
            this.BtnGglHoliday.Click += new System.EventHandler(this.BtnGglHoliday_Click);
            // 
            // BtnGgl
            // 
            this.BtnGgl.Location = new System.Drawing.Point(0, 5);
            this.BtnGgl.Name = "BtnGgl";
            this.BtnGgl.Size = new System.Drawing.Size(120, 20);
            this.BtnGgl.TabIndex = 0;
            this.BtnGgl.Text = "Googleカレンダー取込";
            this.BtnGgl.UseVisualStyleBackColor = true;
            this.BtnGgl.Click += new System.EventHandler(this.BtnGgl_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblHoliday);
            this.panel1.Controls.Add(this.LblGgl);
            this.panel1.Controls.Add(this.BtnGglHoliday);
            this.panel1.Controls.Add(this.BtnGgl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 431);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(544, 25);
            this.panel1.TabIndex = 2;
            // 
            // LblHoliday
            // 
            this.LblHoliday.Location = new System.Drawing.Point(370, 5);
            this.LblHoliday.Name = "LblHoliday";
            this.LblHoliday.Size = new System.Drawing.Size(120, 20);
            this.LblHoliday.TabIndex = 3;
            this.LblHoliday.Text = "yyyy.MM.dd hh.mi";
            this.LblHoliday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblGgl
            // 
            this.LblGgl.Location = new System.Drawing.Point(125, 5);
            this.LblGgl.Name = "LblGgl";
            this.LblGgl.Size = new System.Drawing.Size(120, 20);
            this.LblGgl.TabIndex = 1;
            this.LblGgl.Text = "yyyy.MM.dd hh.mi";
            this.LblGgl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LvwMemo
            // 
            this.LvwMemo.AllowDrop = true;
            this.LvwMemo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDate,
            this.ColLocal,
            this.ColOuter});
            this.LvwMemo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LvwMemo.FullRowSelect = true;
            this.LvwMemo.HideSelection = false;
            this.LvwMemo.Location = new System.Drawing.Point(5, 181);
            this.LvwMemo.MultiSelect = false;
            this.LvwMemo.Name = "LvwMemo";
            this.LvwMemo.Size = new System.Drawing.Size(544, 250);
            this.LvwMemo.TabIndex = 1;
            this.LvwMemo.UseCompatibleStateImageBehavior = false;
            this.LvwMemo.View = System.Windows.Forms.View.Details;
            this.LvwMemo.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LvwMemo_ItemSelectionChanged);
            this.LvwMemo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LvwMemo_MouseUp);
            // 
            // ColDate
            // 
            this.ColDate.Text = "日付";
            this.ColDate.Width = 50;
            // 
            // ColLocal
            // 
            this.ColLocal.Text = "メモ";
            this.ColLocal.Width = 270;
            // 
            // ColOuter
            // 
            this.ColOuter.Text = "外部メモ";
            this.ColOuter.Width = 270;
            // 
            // DlgCalMemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 461);
            this.Controls.Add(this.TbxMemo);
            this.Controls.Add(this.SplitCalMemo);
            this.Controls.Add(this.PnlHead);
            this.Controls.Add(this.LvwMemo);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCalMemo";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "カレンダーメモ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCalMemo_FormClosing);
            this.Shown += new System.EventHandler(this.DlgCalMemo_Shown);
            this.PnlHead.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.DateTimePicker DtpDate;
        private System.Windows.Forms.Button BtnPrev;
        private System.Windows.Forms.Button BtnNext;
        private ListViewEx LvwMemo;
        private System.Windows.Forms.ColumnHeader ColDate;
        private System.Windows.Forms.ColumnHeader ColLocal;
        private System.Windows.Forms.TextBox TbxMemo;
        private System.Windows.Forms.Splitter SplitCalMemo;
        private System.Windows.Forms.Panel PnlHead;
        private System.Windows.Forms.ColumnHeader ColOuter;
        private System.Windows.Forms.Button BtnGgl;
        private System.Windows.Forms.Button BtnGglHoliday;
        private System.Windows.Forms.CheckBox ChkHoliday;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblHoliday;
        private System.Windows.Forms.Label LblGgl;
        private System.Windows.Forms.Label LblCalColorBack;
        private System.Windows.Forms.Label LblCalColorText;
        private System.Windows.Forms.Button BtnResetCol;
    }
}
