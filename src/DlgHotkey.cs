/*
 * Provides a modal dialog that edits one hotkey entry, an ActionItem holding an enabled flag, a
 * key combination and an action. SetEnv copies the item's fields into the check box, the hotkey
 * control and the action control. GetEnv copies the same fields back in the same order. The two
 * buttons only set DialogResult, which ends a modal dialog and leaves reading the values to the
 * caller. The form and environment passed to the constructor are kept only so SetEnv can pass them
 * to the action control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    /// <summary>
    /// ホットキー設定ダイアログクラス
    /// </summary>
    public class DlgHotkey : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button BtnClose;

        private System.Windows.Forms.Button BtnOk;

        private System.Windows.Forms.CheckBox ChkEnable;

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.Label label4;

        private HotKeyCtrl HkcHotkey;

        private ClActCtrl CacAct;

        /// <summary>
        /// Not used by this dialog itself; held until SetEnv hands it to CacAct.SetClActCtrl.
        /// </summary>
        private CLaunchForm _CForm;

        private CLaunchEnv _CEnv;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DlgHotkey(CLaunchForm cf, CLaunchEnv ce)
        {
            this.InitializeComponent();

            //アイコン
            this.Icon = (Icon)Util.ICON_APP.Clone();

            //フォント設定
            this.Font = Util.DLG_FONT;

            _CForm = cf;
            _CEnv  = ce;
        }

        /// <summary>
        /// 環境設定
        /// </summary>
        public void SetEnv(ActionItem ai)
        {
            // A null item leaves the controls at their designer defaults.
            if (ai == null)
            {
                return;
            }

            ChkEnable.Checked = ai.Chk;
            HkcHotkey.SetHotKey(ai.HkMod, ai.HkKey);
            // The action control gets the form and environment as well as the stored action type,
            // path and option.
            CacAct.SetClActCtrl(ai.ActType, ai.ActPath, ai.OptType, _CForm, _CEnv);
        }

        /// <summary>
        /// 環境取得
        /// </summary>
        public bool GetEnv(ActionItem ai)
        {
            // With a null item nothing is written, and the caller gets false.
            if (ai == null)
            {
                return false;
            }

            ai.Chk     = ChkEnable.Checked;
            ai.HkMod   = HkcHotkey.HkMod;
            ai.HkKey   = HkcHotkey.HkKey;
            ai.ActType = CacAct.ActType;
            ai.ActPath = CacAct.ActPath;
            ai.OptType = CacAct.OptType;

            return true;
        }

        #region ■■■ イベント ■■■

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes a dialog shown with ShowDialog and returns this value
            // to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout, with both buttons anchored bottom-right and the group box anchored on
        /// all sides so it stretches when the form is resized.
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
            this.HkcHotkey = new HotKeyCtrl();
            this.CacAct = new ClActCtrl();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(450, 170);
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
            this.BtnOk.Location = new System.Drawing.Point(360, 170);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(80, 30);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // ChkEnable
            // 
            this.ChkEnable.Location = new System.Drawing.Point(100, 30);
            this.ChkEnable.Name = "ChkEnable";
            this.ChkEnable.Size = new System.Drawing.Size(130, 20);
            this.ChkEnable.TabIndex = 0;
            this.ChkEnable.Text = "この設定を有効にする";
            this.ChkEnable.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.groupBox1.Controls.Add(this.CacAct);
            this.groupBox1.Controls.Add(this.HkcHotkey);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ChkEnable);
            this.groupBox1.Location = new System.Drawing.Point(-5, -10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(565, 170);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "ホットキー";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // HkcHotkey
            // 
            this.HkcHotkey.Location = new System.Drawing.Point(100, 55);
            this.HkcHotkey.Name = "HkcHotkey";
            this.HkcHotkey.Size = new System.Drawing.Size(250, 20);
            this.HkcHotkey.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(100, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(440, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "※ボタンを選択してキーを押してください（Delete・BackSpaceキーで解除）";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.TabIndex = 5;
            this.label4.Text = "アクション";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CacAct
            // 
            this.CacAct.ActType = 0;
            this.CacAct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CacAct.Location = new System.Drawing.Point(100, 105);
            this.CacAct.Name = "CacAct";
            this.CacAct.Size = new System.Drawing.Size(440, 20);
            this.CacAct.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(100, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(405, 20);
            this.label3.TabIndex = 7;
            this.label3.Text = "※「プログラム実行」 の場合 「ファイルパス|パラメータ」 でパラメータを指定できます";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DlgHotkey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 211);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgHotkey";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ホットキー設定";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
