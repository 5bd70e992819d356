/*
 * Provides a modal dialog that edits one mail account: enabled flag, POP3 or IMAP, server,
 * account, password, port, APOP and SSL. SetEnv loads a MailAcc into the controls and GetEnv
 * writes them back. _IsSetup is set while SetEnv loads the controls, so the change handler stays
 * silent during loading. SetEnv then applies the enable rule itself once at the end. That rule, in
 * SetEnable, enables the APOP option only while POP3 is selected.
 */
using System;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    /// <summary>
    /// メールアカウント設定ダイアログクラス
    /// </summary>
    public class DlgMailAcc : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.CheckBox ChkEnable;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton RdoPop3;
        private System.Windows.Forms.RadioButton RdoImap;
        private System.Windows.Forms.TextBox TbxSrv;
        private System.Windows.Forms.TextBox TbxAcc;
        private System.Windows.Forms.TextBox TbxPwd;
        private System.Windows.Forms.NumericUpDown NudPort;
        private System.Windows.Forms.CheckBox ChkApop;
        private System.Windows.Forms.CheckBox ChkSsl;

        /// <summary>
        /// True only while SetEnv is filling the controls.
        /// </summary>
        private bool _IsSetup;

        /// <summary>
        /// Maps the radio buttons to the stored protocol code: 1 for IMAP, 0 for POP3.
        /// </summary>
        private int Prt { get { return RdoImap.Checked ? 1 : 0; } }

        public DlgMailAcc()
        {
            InitializeComponent();
            this.Icon = (System.Drawing.Icon)Util.ICON_APP.Clone();
            this.Font = Util.DLG_FONT;
        }

        /// <summary>
        /// 環境設定
        /// </summary>
        public void SetEnv(MailChkItem.MailAcc ma)
        {
            if (ma == null)
            {
                return;
            }

            _IsSetup = true;

            ChkEnable.Checked = ma.Chk;
            // Any code other than 1 selects POP3, so a stored 2 is shown as POP3 and is saved back
            // as 0 by GetEnv.
            RdoImap.Checked   = (ma.Prt == 1);
            RdoPop3.Checked   = (ma.Prt != 1);
            TbxSrv.Text       = ma.Srv;
            TbxAcc.Text       = ma.Acc;
            TbxPwd.Text       = ma.Pwd;
            // Clamps the stored port into the control's 1 to 65535 range before assigning it,
            // because NumericUpDown.Value throws when given a value outside its range; 0 becomes 1
            // and 70000 becomes 65535.
            NudPort.Value     = Math.Max(NudPort.Minimum, Math.Min(NudPort.Maximum, ma.Port));
            ChkApop.Checked   = ma.Apop;
            ChkSsl.Checked    = ma.Ssl;

            SetEnable();

            _IsSetup = false;
        }

        /// <summary>
        /// 環境取得
        /// </summary>
        public bool GetEnv(MailChkItem.MailAcc ma)
        {
            if (ma == null)
            {
                return false;
            }

            ma.Chk  = ChkEnable.Checked;
            ma.Prt  = Prt;
            // Server and account are trimmed, but the password is kept exactly as typed, spaces
            // included.
            ma.Srv  = TbxSrv.Text.Trim();
            ma.Acc  = TbxAcc.Text.Trim();
            ma.Pwd  = TbxPwd.Text;
            ma.Port = (int)NudPort.Value;
            // APOP is a POP3 login, so it is never kept for IMAP.
            ma.Apop = (Prt == 0 && ChkApop.Checked);
            ma.Ssl  = ChkSsl.Checked;

            return true;
        }

        /// <summary>
        /// 使用可能切替
        /// </summary>
        private void SetEnable()
        {
            // APOP can be ticked only while POP3 is selected.
            ChkApop.Enabled = (Prt == 0);
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// プロトコル・SSL変更
        /// </summary>
        private void Protocol_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped during SetEnv so that SetEnable runs once, after every control has its
            // loaded value.
            if (_IsSetup)
            {
                return;
            }

            // Wired to RdoPop3 and ChkSsl; RdoImap has no handler because switching to IMAP also
            // unchecks RdoPop3, which raises this event.
            SetEnable();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer defaults are POP3 selected and port 110, which apply when SetEnv is given
        /// null.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.ChkEnable = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.RdoPop3 = new System.Windows.Forms.RadioButton();
            this.RdoImap = new System.Windows.Forms.RadioButton();
            this.TbxSrv = new System.Windows.Forms.TextBox();
            this.TbxAcc = new System.Windows.Forms.TextBox();
            this.TbxPwd = new System.Windows.Forms.TextBox();
            this.NudPort = new System.Windows.Forms.NumericUpDown();
            this.ChkApop = new System.Windows.Forms.CheckBox();
            this.ChkSsl = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(450, 225);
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
            this.BtnOk.Location = new System.Drawing.Point(360, 225);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(80, 30);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // ChkEnable
            // 
            this.ChkEnable.Location = new System.Drawing.Point(120, 30);
            this.ChkEnable.Name = "ChkEnable";
            this.ChkEnable.Size = new System.Drawing.Size(165, 20);
            this.ChkEnable.TabIndex = 0;
            this.ChkEnable.Text = "この設定を有効にする";
            this.ChkEnable.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.groupBox1.Controls.Add(this.ChkSsl);
            this.groupBox1.Controls.Add(this.ChkApop);
            this.groupBox1.Controls.Add(this.NudPort);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.TbxPwd);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.TbxAcc);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.TbxSrv);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.RdoImap);
            this.groupBox1.Controls.Add(this.RdoPop3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ChkEnable);
            this.groupBox1.Location = new System.Drawing.Point(-5, -10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(565, 225);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "受信方式";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RdoPop3
            // 
            this.RdoPop3.Checked = true;
            this.RdoPop3.Location = new System.Drawing.Point(120, 55);
            this.RdoPop3.Name = "RdoPop3";
            this.RdoPop3.Size = new System.Drawing.Size(70, 20);
            this.RdoPop3.TabIndex = 4;
            this.RdoPop3.TabStop = true;
            this.RdoPop3.Text = "POP3";
            this.RdoPop3.UseVisualStyleBackColor = true;
            this.RdoPop3.CheckedChanged += new System.EventHandler(this.Protocol_CheckedChanged);
            // 
            // RdoImap
            // 
            this.RdoImap.Location = new System.Drawing.Point(195, 55);
            this.RdoImap.Name = "RdoImap";
            this.RdoImap.Size = new System.Drawing.Size(70, 20);
            this.RdoImap.TabIndex = 5;
            this.RdoImap.Text = "IMAP";
            this.RdoImap.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.TabIndex = 6;
            this.label2.Text = "受信サーバー";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbxSrv
            // 
            this.TbxSrv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxSrv.Location = new System.Drawing.Point(120, 80);
            this.TbxSrv.Name = "TbxSrv";
            this.TbxSrv.Size = new System.Drawing.Size(420, 19);
            this.TbxSrv.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(15, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "アカウント";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbxAcc
            // 
            this.TbxAcc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxAcc.Location = new System.Drawing.Point(120, 105);
            this.TbxAcc.Name = "TbxAcc";
            this.TbxAcc.Size = new System.Drawing.Size(420, 19);
            this.TbxAcc.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.TabIndex = 10;
            this.label4.Text = "パスワード";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbxPwd
            // 
            this.TbxPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxPwd.Location = new System.Drawing.Point(120, 130);
            this.TbxPwd.Name = "TbxPwd";
            this.TbxPwd.PasswordChar = '*';
            this.TbxPwd.Size = new System.Drawing.Size(420, 19);
            this.TbxPwd.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(15, 155);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 20);
            this.label5.TabIndex = 12;
            this.label5.Text = "ポート番号";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // NudPort
            // 
            this.NudPort.Location = new System.Drawing.Point(120, 155);
            this.NudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.NudPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NudPort.Name = "NudPort";
            this.NudPort.Size = new System.Drawing.Size(70, 19);
            this.NudPort.TabIndex = 13;
            this.NudPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NudPort.Value = new decimal(new int[] { 110, 0, 0, 0 });
            // 
            // ChkApop
            // 
            this.ChkApop.Location = new System.Drawing.Point(120, 180);
            this.ChkApop.Name = "ChkApop";
            this.ChkApop.Size = new System.Drawing.Size(150, 20);
            this.ChkApop.TabIndex = 14;
            this.ChkApop.Text = "APOP認証を使用する";
            this.ChkApop.UseVisualStyleBackColor = true;
            // 
            // ChkSsl
            // 
            this.ChkSsl.Location = new System.Drawing.Point(275, 180);
            this.ChkSsl.Name = "ChkSsl";
            this.ChkSsl.Size = new System.Drawing.Size(150, 20);
            this.ChkSsl.TabIndex = 15;
            this.ChkSsl.Text = "SSLを使用する";
            this.ChkSsl.UseVisualStyleBackColor = true;
            this.ChkSsl.CheckedChanged += new System.EventHandler(this.Protocol_CheckedChanged);
            // 
            // DlgMailAcc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 266);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMailAcc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "メールアカウント設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudPort)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
