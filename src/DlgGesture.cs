/*
 * Edits one GestureItem in one of two modes, chosen by the item's Corner value: corner mode shows
 * a grid of corner and edge toggles, and gesture mode edits an arrow string, a right-button flag
 * and a wheel direction. SetEnv loads the item into the controls, and GetEnv writes the controls
 * back into an item, picking the mode again from that item's Corner. The constructor hides the
 * corner panel, so only SetEnv can switch the dialog into corner mode. While code changes controls
 * itself, the shared _IsSetup flag makes the change handlers return early. SetEnable keeps the
 * wheel panel and the gesture panel from both being active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    /// <summary>
    /// マウスジェスチャー設定ダイアログクラス
    /// </summary>
    public class DlgGesture : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button BtnClose;

        private System.Windows.Forms.Button BtnOk;

        private System.Windows.Forms.CheckBox ChkEnable;

        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.TextBox TbxGesture;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button BtnUp;

        private System.Windows.Forms.Button BtnLeft;

        private System.Windows.Forms.Button BtnDown;

        private System.Windows.Forms.Button BtnRight;

        private System.Windows.Forms.Button BtnClsGesture;

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.ComboBox CmbPreset;

        private System.Windows.Forms.CheckBox ChkRbtnClick;

        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Holds the action type, path and option; SetEnv fills it through SetClActCtrl and GetEnv
        /// copies its three properties back into the item.
        /// </summary>
        private ClActCtrl CacAct;

        /// <summary>
        /// Its Visible flag also serves as the mode flag that SetEnable reads.
        /// </summary>
        private System.Windows.Forms.Panel PnlCorner;

        private System.Windows.Forms.CheckBox ChkCnrCLK;

        private System.Windows.Forms.CheckBox ChkCnrB;

        private System.Windows.Forms.CheckBox ChkCnrT;

        private System.Windows.Forms.CheckBox ChkCnrRB;

        private System.Windows.Forms.CheckBox ChkCnrR;

        private System.Windows.Forms.CheckBox ChkCnrRT;

        private System.Windows.Forms.CheckBox ChkCnrLB;

        private System.Windows.Forms.CheckBox ChkCnrL;

        private System.Windows.Forms.CheckBox ChkCnrLT;

        private System.Windows.Forms.CheckBox ChkWheelDown;

        private System.Windows.Forms.CheckBox ChkWheelUp;

        private System.Windows.Forms.Panel PnlWheel;

        private System.Windows.Forms.Panel PnlGes;

        private System.Windows.Forms.Label label2;

        private CLaunchForm _CForm;

        private CLaunchEnv _CEnv;

        /// <summary>
        /// True while code updates controls, so the CheckedChanged and TextChanged handlers skip
        /// their own logic until the caller runs SetEnable once at the end.
        /// </summary>
        private bool _IsSetup;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DlgGesture(CLaunchForm cf, CLaunchEnv ce)
        {
            this.InitializeComponent();

            //アイコン
            this.Icon = (Icon)Util.ICON_APP.Clone();

            //フォント設定
            this.Font = Util.DLG_FONT;

            _CForm            = cf;
            _CEnv             = ce;
            // Index 0 is the placeholder entry, and the preset handler returns at once for it, so
            // this only sets what the box shows.
            CmbPreset.SelectedIndex = 0;
            // Gesture mode is the default; SetEnv shows this panel only for items whose Corner is
            // above zero.
            PnlCorner.Visible = false;
        }

        /// <summary>
        /// 環境設定
        /// </summary>
        public void SetEnv(GestureItem gi)
        {
            // A null item leaves every control at its default.
            if (gi == null)
            {
                return;
            }

            _IsSetup = true;

            // In corner mode the item's gesture, right-button and wheel fields are neither shown
            // nor changed.
            if (gi.Corner > 0)
            {
                PnlCorner.Visible = true;
                this.Text = "コーナーマウス設定";

                // Each corner and edge box maps to one bit of Corner, from CM_LT to CM_CLK. Bit
                // CM_ON only marks the entry as a corner entry and has no box.
                ChkCnrLT.Checked = (gi.Corner & GestureItem.CM_LT) > 0;
                ChkCnrL .Checked = (gi.Corner & GestureItem.CM_L) > 0;
                ChkCnrLB.Checked = (gi.Corner & GestureItem.CM_LB) > 0;
                ChkCnrB .Checked = (gi.Corner & GestureItem.CM_B) > 0;
                ChkCnrRB.Checked = (gi.Corner & GestureItem.CM_RB) > 0;
                ChkCnrR .Checked = (gi.Corner & GestureItem.CM_R) > 0;
                ChkCnrRT.Checked = (gi.Corner & GestureItem.CM_RT) > 0;
                ChkCnrT .Checked = (gi.Corner & GestureItem.CM_T) > 0;
                ChkCnrCLK.Checked = (gi.Corner & GestureItem.CM_CLK) > 0;
            }
            else
            {
                // These assignments raise their change handlers, which return early because
                // _IsSetup is set.
                ChkRbtnClick.Checked = gi.RbtnClick;
                TbxGesture.Text      = gi.Gesture;

                //ジェスチャーTBフォーカス設定
                if (TbxGesture.Text.Length > 0)
                {
                    // Puts the caret at the end so that arrow buttons append to the loaded
                    // gesture.
                    TbxGesture.SelectionStart = TbxGesture.Text.Length;
                }

                //ホイール設定
                if (gi.Wheel == 1)
                {
                    ChkWheelUp.Checked = true;
                }
                else if (gi.Wheel == 2)
                {
                    ChkWheelDown.Checked = true;
                }
            }

            ChkEnable.Checked = gi.Chk;
            // The form and environment objects are passed on to the action control together with
            // the item's action values.
            CacAct.SetClActCtrl(gi.ActType, gi.ActPath, gi.OptType, _CForm, _CEnv);

            // Needed here because the handlers skipped SetEnable during loading.
            SetEnable();

            _IsSetup = false;
        }

        /// <summary>
        /// 環境取得
        /// </summary>
        public bool GetEnv(GestureItem gi)
        {
            if (gi == null)
            {
                // Null is the only case that returns false.
                return false;
            }

            // Mode comes from the item's current Corner, not from panel visibility, so passing the
            // same item that went to SetEnv keeps the two in step.
            if (gi.Corner > 0)
            {
                // CM_ON is always set, so Corner stays above zero and the entry remains a
                // corner entry even when no box is checked. Example: only top-left checked gives
                // CM_ON | CM_LT = 3.
                gi.Corner = GestureItem.CM_ON |
                            (ChkCnrLT.Checked ? GestureItem.CM_LT : 0) |
                            (ChkCnrL .Checked ? GestureItem.CM_L : 0) |
                            (ChkCnrLB.Checked ? GestureItem.CM_LB : 0) |
                            (ChkCnrB .Checked ? GestureItem.CM_B : 0) |
                            (ChkCnrRB.Checked ? GestureItem.CM_RB : 0) |
                            (ChkCnrR .Checked ? GestureItem.CM_R : 0) |
                            (ChkCnrRT.Checked ? GestureItem.CM_RT : 0) |
                            (ChkCnrT .Checked ? GestureItem.CM_T : 0) |
                            (ChkCnrCLK.Checked? GestureItem.CM_CLK : 0);
            }
            else
            {
                gi.RbtnClick = ChkRbtnClick.Checked;
                gi.Gesture   = TbxGesture.Text;

                //ホイール設定
                if (ChkWheelUp.Checked)
                {
                    // Wheel is stored as 1 for up, 2 for down and 0 for none; the wheel handlers
                    // keep at most one box checked.
                    gi.Wheel = 1;
                }
                else if (ChkWheelDown.Checked)
                {
                    gi.Wheel = 2;
                }
                else
                {
                    gi.Wheel = 0;
                }
            }

            gi.Chk     = ChkEnable.Checked;
            gi.ActType = CacAct.ActType;
            gi.ActPath = CacAct.ActPath;
            gi.OptType = CacAct.OptType;

            return true;
        }

        /// <summary>
        /// 使用可能切替
        /// </summary>
        private void SetEnable()
        {
            if (PnlCorner.Visible == false)
            {
                // Wheel is allowed only with right-click on and an empty gesture; for example,
                // right-click checked and text "" enables it, and typing one arrow disables it
                // again.
                PnlWheel.Enabled = (ChkRbtnClick.Checked && TbxGesture.Text.Length == 0);
                // Checking either wheel box locks the arrow input, so one entry never has both a
                // gesture and a wheel direction.
                PnlGes.Enabled   = (ChkWheelUp.Checked == false && ChkWheelDown.Checked == false);
            }
        }

        #region ■■■ イベント ■■■

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and hands this value to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// プリセットコンボボックス変更
        /// </summary>
        private void CmbPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also reached when the handler itself resets the index to 0 at its end, which makes
            // that nested call a no-op.
            if (CmbPreset.SelectedIndex == 0)
            {
                return;
            }

            // セットアップ中
            _IsSetup = true;

            // With _IsSetup already set, these clears do not run the wheel handlers.
            ChkWheelUp.Checked   = false;
            ChkWheelDown.Checked = false;

            switch (CmbPreset.SelectedIndex)
            {
                // Presets 1 to 10 each put a fixed arrow sequence into the text box, and their
                // order must match the combo items built in InitializeComponent.
                case  1: TbxGesture.Text = "→↓←↑→";           break;
                case  2: TbxGesture.Text = "→↓←↑→↓←↑→";       break;
                case  3: TbxGesture.Text = "←↓→↑←";           break;
                case  4: TbxGesture.Text = "←↓→↑←↓→↑←";       break;
                case  5: TbxGesture.Text = "→←→←→";           break;
                case  6: TbxGesture.Text = "↑↓↑↓↑";           break;
                case  7: TbxGesture.Text = "→←";               break;
                case  8: TbxGesture.Text = "←→";               break;
                case  9: TbxGesture.Text = "↑↓";               break;
                case 10: TbxGesture.Text = "↓↑";               break;
                // Presets 11 and 12 clear the text and pick a wheel direction instead.
                case 11: TbxGesture.Text = ""; ChkWheelUp.Checked   = true; break;
                case 12: TbxGesture.Text = ""; ChkWheelDown.Checked = true; break;
                case 0: break; // 処理なし
            }

            // Items 7 to 12 are the right-click presets, so this gives true for them and false for
            // 1 to 6; because _IsSetup is set, the right-click handler does not clear the wheel
            // box just chosen by 11 or 12.
            ChkRbtnClick.Checked = (CmbPreset.SelectedIndex < 7 ? false : true);

            // Only arrow presets move focus to the text box; wheel presets leave it empty.
            if (CmbPreset.SelectedIndex <= 10)
            {
                // ジェスチャーTBフォーカス設定
                TbxGesture.SelectionStart = TbxGesture.Text.Length;
                TbxGesture.Focus();
            }

            // Resetting to the placeholder lets the user pick the same preset again and still
            // raise a change.
            CmbPreset.SelectedIndex = 0;
            _IsSetup                = false;
            SetEnable();
        }

        /// <summary>
        /// ジェスチャーTB KeyPress
        /// </summary>
        private void TbxGesture_KeyPress(object sender, KeyPressEventArgs e)
        {
            //制御文字とジェスチャー有効文字以外の入力時 イベントキャンセル
            switch (e.KeyChar)
            {
                // Only backspace and these five characters pass; any other key is swallowed, so
                // arrow glyphs are meant to come from the buttons.
                case '\b': case '%': case '&':
                case '\'':case '(' : case '.': break;
                default: e.Handled = true; break;
            }
        }

        /// <summary>
        /// ジェスチャーキー ボタンクリック
        /// </summary>
        private void BtnGesKey_Click(object sender, EventArgs e)
        {
            try
            {
                // Senderチェック
                Button b = sender as Button;
                // Shared by the four arrow buttons, and the button's own Text is the glyph
                // inserted.
                if (b == null)
                {
                    return;
                }

                // 入力文字列制限
                if (TbxGesture.Text.Length >= 20)
                {
                    return;
                }

                // 挿入ポイント
                int ip = TbxGesture.SelectionStart;

                // 文字重複不可
                if (ip > 0)
                {
                    if (TbxGesture.Text.Substring(ip - 1, 1) == b.Text)
                    {
                        return;
                    }
                }
                if (ip < TbxGesture.Text.Length)
                {
                    if (TbxGesture.Text.Substring(ip, 1) == b.Text)
                    {
                        return;
                    }
                }

                // 文字列挿入
                TbxGesture.Text           = TbxGesture.Text.Insert(TbxGesture.SelectionStart, b.Text);
                // Assigning Text moves the caret, so it is put back just after the inserted glyph;
                // the text change also runs SetEnable through TextChanged.
                TbxGesture.SelectionStart = ip + 1;
            }
            finally
            {
                // Focus returns to the text box even on the early returns.
                TbxGesture.Focus();
            }
        }

        /// <summary>
        /// クリアボタンクリック
        /// </summary>
        private void BtnClsGesture_Click(object sender, EventArgs e)
        {
            TbxGesture.Text = "";
            SetEnable();
        }

        /// <summary>
        /// 右クリック押しながらジェスチャー ClickChanged
        /// </summary>
        private void ChkRbtnClick_CheckedChanged(object sender, EventArgs e)
        {
            if (_IsSetup)
            {
                return;
            }

            // 右クリックなしの場合、タイヤ回転の設定はできない
            if (ChkRbtnClick.Checked == false)
            {
                // Wheel input needs the right button, so turning it off clears both wheel boxes;
                // their own handlers then run as well.
                ChkWheelUp.Checked   = false;
                ChkWheelDown.Checked = false;
            }

            SetEnable();
        }

        /// <summary>
        /// ホイール「↑」チェックチェンジ
        /// </summary>
        private void ChkWheelUp_CheckedChanged(object sender, EventArgs e)
        {
            if (_IsSetup)
            {
                return;
            }

            if (ChkWheelUp.Checked)
            {
                // Guarding the uncheck keeps the other box's handler from running, which makes the
                // two wheel boxes behave like a radio pair.
                _IsSetup = true;
                ChkWheelDown.Checked = false;
                _IsSetup = false;
            }

            SetEnable();
        }

        /// <summary>
        /// ホイール「↓」チェックチェンジ
        /// </summary>
        private void ChkWheelDown_CheckedChanged(object sender, EventArgs e)
        {
            if (_IsSetup)
            {
                return;
            }

            if (ChkWheelDown.Checked)
            {
                // Same radio-pair rule as the up handler, from the other side.
                _IsSetup = true;
                ChkWheelUp.Checked = false;
                _IsSetup = false;
            }

            SetEnable();
        }

        /// <summary>
        /// ジェスチャーテキストボックス TextChanged
        /// </summary>
        private void TbxGesture_TextChanged(object sender, EventArgs e)
        {
            if (_IsSetup)
            {
                return;
            }

            SetEnable();
        }

        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, then lets the base form dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// Builds the layout and wires the handlers; PnlCorner is added to groupBox1 first, which
        /// places it at the front of the z-order over the right-click box, the preset list and both
        /// the gesture and wheel panels whenever it is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.ChkEnable = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TbxGesture = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnUp = new System.Windows.Forms.Button();
            this.BtnLeft = new System.Windows.Forms.Button();
            this.BtnDown = new System.Windows.Forms.Button();
            this.BtnRight = new System.Windows.Forms.Button();
            this.BtnClsGesture = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PnlCorner = new System.Windows.Forms.Panel();
            this.ChkCnrCLK = new System.Windows.Forms.CheckBox();
            this.ChkCnrB = new System.Windows.Forms.CheckBox();
            this.ChkCnrT = new System.Windows.Forms.CheckBox();
            this.ChkCnrRB = new System.Windows.Forms.CheckBox();
            this.ChkCnrR = new System.Windows.Forms.CheckBox();
            this.ChkCnrRT = new System.Windows.Forms.CheckBox();
            this.ChkCnrLB = new System.Windows.Forms.CheckBox();
            this.ChkCnrL = new System.Windows.Forms.CheckBox();
            this.ChkCnrLT = new System.Windows.Forms.CheckBox();
            this.PnlWheel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.ChkWheelUp = new System.Windows.Forms.CheckBox();
            this.ChkWheelDown = new System.Windows.Forms.CheckBox();
            this.PnlGes = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.ChkRbtnClick = new System.Windows.Forms.CheckBox();
            this.CmbPreset = new System.Windows.Forms.ComboBox();
            this.CacAct = new ClActCtrl();
            this.groupBox1.SuspendLayout();
            this.PnlCorner.SuspendLayout();
            this.PnlWheel.SuspendLayout();
            this.PnlGes.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(450, 200);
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
            this.BtnOk.Location = new System.Drawing.Point(360, 200);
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
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.TabIndex = 10;
            this.label4.Text = "アクション";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbxGesture
            // 
            this.TbxGesture.Location = new System.Drawing.Point(0, 0);
            this.TbxGesture.Name = "TbxGesture";
            this.TbxGesture.Size = new System.Drawing.Size(255, 19);
            this.TbxGesture.TabIndex = 3;
            this.TbxGesture.TextChanged += new System.EventHandler(this.TbxGesture_TextChanged);
            this.TbxGesture.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TbxGesture_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "マウスジェスチャー";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnUp
            // 
            this.BtnUp.Location = new System.Drawing.Point(295, 0);
            this.BtnUp.Name = "BtnUp";
            this.BtnUp.Size = new System.Drawing.Size(35, 20);
            this.BtnUp.TabIndex = 6;
            this.BtnUp.Text = "↑";
            this.BtnUp.UseVisualStyleBackColor = true;
            this.BtnUp.Click += new System.EventHandler(this.BtnGesKey_Click);
            // 
            // BtnLeft
            // 
            this.BtnLeft.Location = new System.Drawing.Point(260, 0);
            this.BtnLeft.Name = "BtnLeft";
            this.BtnLeft.Size = new System.Drawing.Size(35, 20);
            this.BtnLeft.TabIndex = 5;
            this.BtnLeft.Text = "←";
            this.BtnLeft.UseVisualStyleBackColor = true;
            this.BtnLeft.Click += new System.EventHandler(this.BtnGesKey_Click);
            // 
            // BtnDown
            // 
            this.BtnDown.Location = new System.Drawing.Point(365, 0);
            this.BtnDown.Name = "BtnDown";
            this.BtnDown.Size = new System.Drawing.Size(35, 20);
            this.BtnDown.TabIndex = 8;
            this.BtnDown.Text = "↓";
            this.BtnDown.UseVisualStyleBackColor = true;
            this.BtnDown.Click += new System.EventHandler(this.BtnGesKey_Click);
            // 
            // BtnRight
            // 
            this.BtnRight.Location = new System.Drawing.Point(330, 0);
            this.BtnRight.Name = "BtnRight";
            this.BtnRight.Size = new System.Drawing.Size(35, 20);
            this.BtnRight.TabIndex = 7;
            this.BtnRight.Text = "→";
            this.BtnRight.UseVisualStyleBackColor = true;
            this.BtnRight.Click += new System.EventHandler(this.BtnGesKey_Click);
            // 
            // BtnClsGesture
            // 
            this.BtnClsGesture.Location = new System.Drawing.Point(405, 0);
            this.BtnClsGesture.Name = "BtnClsGesture";
            this.BtnClsGesture.Size = new System.Drawing.Size(40, 20);
            this.BtnClsGesture.TabIndex = 4;
            this.BtnClsGesture.Text = "クリア";
            this.BtnClsGesture.UseVisualStyleBackColor = true;
            this.BtnClsGesture.Click += new System.EventHandler(this.BtnClsGesture_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.groupBox1.Controls.Add(this.PnlCorner);
            this.groupBox1.Controls.Add(this.PnlWheel);
            this.groupBox1.Controls.Add(this.PnlGes);
            this.groupBox1.Controls.Add(this.CacAct);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ChkRbtnClick);
            this.groupBox1.Controls.Add(this.CmbPreset);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.ChkEnable);
            this.groupBox1.Location = new System.Drawing.Point(-5, -10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(565, 200);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // PnlCorner
            // 
            this.PnlCorner.Controls.Add(this.ChkCnrCLK);
            this.PnlCorner.Controls.Add(this.ChkCnrB);
            this.PnlCorner.Controls.Add(this.ChkCnrT);
            this.PnlCorner.Controls.Add(this.ChkCnrRB);
            this.PnlCorner.Controls.Add(this.ChkCnrR);
            this.PnlCorner.Controls.Add(this.ChkCnrRT);
            this.PnlCorner.Controls.Add(this.ChkCnrLB);
            this.PnlCorner.Controls.Add(this.ChkCnrL);
            this.PnlCorner.Controls.Add(this.ChkCnrLT);
            this.PnlCorner.Location = new System.Drawing.Point(5, 55);
            this.PnlCorner.Name = "PnlCorner";
            this.PnlCorner.Size = new System.Drawing.Size(555, 75);
            this.PnlCorner.TabIndex = 19;
            // 
            // ChkCnrCLK
            // 
            this.ChkCnrCLK.Location = new System.Drawing.Point(230, 30);
            this.ChkCnrCLK.Name = "ChkCnrCLK";
            this.ChkCnrCLK.Size = new System.Drawing.Size(130, 15);
            this.ChkCnrCLK.TabIndex = 20;
            this.ChkCnrCLK.Text = "クリックしたらアクション";
            this.ChkCnrCLK.UseVisualStyleBackColor = true;
            // 
            // ChkCnrB
            // 
            this.ChkCnrB.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrB.Location = new System.Drawing.Point(110, 60);
            this.ChkCnrB.Name = "ChkCnrB";
            this.ChkCnrB.Size = new System.Drawing.Size(95, 15);
            this.ChkCnrB.TabIndex = 8;
            this.ChkCnrB.UseVisualStyleBackColor = true;
            // 
            // ChkCnrT
            // 
            this.ChkCnrT.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrT.Location = new System.Drawing.Point(110, 0);
            this.ChkCnrT.Name = "ChkCnrT";
            this.ChkCnrT.Size = new System.Drawing.Size(95, 15);
            this.ChkCnrT.TabIndex = 7;
            this.ChkCnrT.UseVisualStyleBackColor = true;
            // 
            // ChkCnrRB
            // 
            this.ChkCnrRB.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrRB.Location = new System.Drawing.Point(205, 60);
            this.ChkCnrRB.Name = "ChkCnrRB";
            this.ChkCnrRB.Size = new System.Drawing.Size(15, 15);
            this.ChkCnrRB.TabIndex = 6;
            this.ChkCnrRB.UseVisualStyleBackColor = true;
            // 
            // ChkCnrR
            // 
            this.ChkCnrR.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrR.Location = new System.Drawing.Point(205, 15);
            this.ChkCnrR.Name = "ChkCnrR";
            this.ChkCnrR.Size = new System.Drawing.Size(15, 45);
            this.ChkCnrR.TabIndex = 5;
            this.ChkCnrR.UseVisualStyleBackColor = true;
            // 
            // ChkCnrRT
            // 
            this.ChkCnrRT.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrRT.Location = new System.Drawing.Point(205, 0);
            this.ChkCnrRT.Name = "ChkCnrRT";
            this.ChkCnrRT.Size = new System.Drawing.Size(15, 15);
            this.ChkCnrRT.TabIndex = 4;
            this.ChkCnrRT.UseVisualStyleBackColor = true;
            // 
            // ChkCnrLB
            // 
            this.ChkCnrLB.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrLB.Location = new System.Drawing.Point(95, 60);
            this.ChkCnrLB.Name = "ChkCnrLB";
            this.ChkCnrLB.Size = new System.Drawing.Size(15, 15);
            this.ChkCnrLB.TabIndex = 3;
            this.ChkCnrLB.UseVisualStyleBackColor = true;
            // 
            // ChkCnrL
            // 
            this.ChkCnrL.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrL.Location = new System.Drawing.Point(95, 15);
            this.ChkCnrL.Name = "ChkCnrL";
            this.ChkCnrL.Size = new System.Drawing.Size(15, 45);
            this.ChkCnrL.TabIndex = 2;
            this.ChkCnrL.UseVisualStyleBackColor = true;
            // 
            // ChkCnrLT
            // 
            this.ChkCnrLT.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkCnrLT.Location = new System.Drawing.Point(95, 0);
            this.ChkCnrLT.Name = "ChkCnrLT";
            this.ChkCnrLT.Size = new System.Drawing.Size(15, 15);
            this.ChkCnrLT.TabIndex = 1;
            this.ChkCnrLT.UseVisualStyleBackColor = true;
            // 
            // PnlWheel
            // 
            this.PnlWheel.Controls.Add(this.label2);
            this.PnlWheel.Controls.Add(this.ChkWheelUp);
            this.PnlWheel.Controls.Add(this.ChkWheelDown);
            this.PnlWheel.Location = new System.Drawing.Point(100, 105);
            this.PnlWheel.Name = "PnlWheel";
            this.PnlWheel.Size = new System.Drawing.Size(455, 20);
            this.PnlWheel.TabIndex = 25;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(135, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(300, 20);
            this.label2.TabIndex = 26;
            this.label2.Text = "※ホイール↑↓は右クリック押しながらの時のみ有効です";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChkWheelUp
            // 
            this.ChkWheelUp.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkWheelUp.Location = new System.Drawing.Point(0, 0);
            this.ChkWheelUp.Name = "ChkWheelUp";
            this.ChkWheelUp.Size = new System.Drawing.Size(65, 20);
            this.ChkWheelUp.TabIndex = 22;
            this.ChkWheelUp.Text = "ホイール↑";
            this.ChkWheelUp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ChkWheelUp.UseVisualStyleBackColor = true;
            this.ChkWheelUp.CheckedChanged += new System.EventHandler(this.ChkWheelUp_CheckedChanged);
            // 
            // ChkWheelDown
            // 
            this.ChkWheelDown.Appearance = System.Windows.Forms.Appearance.Button;
            this.ChkWheelDown.Location = new System.Drawing.Point(65, 0);
            this.ChkWheelDown.Name = "ChkWheelDown";
            this.ChkWheelDown.Size = new System.Drawing.Size(65, 20);
            this.ChkWheelDown.TabIndex = 23;
            this.ChkWheelDown.Text = "ホイール↓";
            this.ChkWheelDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ChkWheelDown.UseVisualStyleBackColor = true;
            this.ChkWheelDown.CheckedChanged += new System.EventHandler(this.ChkWheelDown_CheckedChanged);
            // 
            // PnlGes
            // 
            this.PnlGes.Controls.Add(this.TbxGesture);
            this.PnlGes.Controls.Add(this.BtnLeft);
            this.PnlGes.Controls.Add(this.BtnUp);
            this.PnlGes.Controls.Add(this.BtnDown);
            this.PnlGes.Controls.Add(this.BtnRight);
            this.PnlGes.Controls.Add(this.BtnClsGesture);
            this.PnlGes.Location = new System.Drawing.Point(100, 80);
            this.PnlGes.Name = "PnlGes";
            this.PnlGes.Size = new System.Drawing.Size(455, 20);
            this.PnlGes.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(100, 155);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(405, 20);
            this.label3.TabIndex = 16;
            this.label3.Text = "※「プログラム実行」 の場合 「ファイルパス|パラメータ」 でパラメータを指定できます";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChkRbtnClick
            // 
            this.ChkRbtnClick.Location = new System.Drawing.Point(100, 55);
            this.ChkRbtnClick.Name = "ChkRbtnClick";
            this.ChkRbtnClick.Size = new System.Drawing.Size(195, 20);
            this.ChkRbtnClick.TabIndex = 1;
            this.ChkRbtnClick.Text = "右クリック押しながらジェスチャーする";
            this.ChkRbtnClick.UseVisualStyleBackColor = true;
            this.ChkRbtnClick.CheckedChanged += new System.EventHandler(this.ChkRbtnClick_CheckedChanged);
            // 
            // CmbPreset
            // 
            this.CmbPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbPreset.FormattingEnabled = true;
            this.CmbPreset.Items.AddRange(new object[] {
            "（プリセットから選択）",
            "→↓←↑→（時計回り）",
            "→↓←↑→↓←↑→（時計回り 2周）",
            "←↓→↑←（反時計回り）",
            "←↓→↑←↓→↑←（反時計回り 2周）",
            "→←→←→（右左じぐざぐ）",
            "↑↓↑↓↑（上下じぐざぐ）",
            "R→←（右クリック押しながら右左）",
            "R←→（右クリック押しながら左右）",
            "R↑↓（右クリック押しながら上下）",
            "R↓↑（右クリック押しながら下上）",
            "R ホイール↑（右クリック押しながらホイール上）",
            "R ホイール↓（右クリック押しながらホイール下）"});
            this.CmbPreset.Location = new System.Drawing.Point(360, 55);
            this.CmbPreset.Name = "CmbPreset";
            this.CmbPreset.Size = new System.Drawing.Size(185, 20);
            this.CmbPreset.TabIndex = 9;
            this.CmbPreset.SelectedIndexChanged += new System.EventHandler(this.CmbPreset_SelectedIndexChanged);
            // 
            // CacAct
            // 
            this.CacAct.ActType = 0;
            this.CacAct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CacAct.Location = new System.Drawing.Point(100, 135);
            this.CacAct.Name = "CacAct";
            this.CacAct.Size = new System.Drawing.Size(440, 20);
            this.CacAct.TabIndex = 18;
            // 
            // DlgGesture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 241);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGesture";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "マウスジェスチャー設定";
            this.groupBox1.ResumeLayout(false);
            this.PnlCorner.ResumeLayout(false);
            this.PnlWheel.ResumeLayout(false);
            this.PnlGes.ResumeLayout(false);
            this.PnlGes.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
