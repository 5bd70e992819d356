/*
 * Edits one AlarmItem.Alarm, in either full alarm mode or countdown-timer mode. SetEnv copies the
 * alarm's fields into the controls and, for a timer, hides the enable and day rows and shifts the
 * rest up. GetEnv writes the controls back into a caller-supplied alarm. SetEnv has to run first,
 * because the _IsCdt flag it sets decides both the layout and which fields GetEnv writes. While
 * SetEnv fills the controls, _IsSetup mutes the change handlers, and SetEnable recomputes the
 * enabled states and labels once at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    /// <summary>
    /// アラーム設定ダイアログクラス
    /// </summary>
    public class DlgAlarm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button BtnClose;

        private System.Windows.Forms.Button BtnOk;

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.CheckBox ChkEnable;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Panel PnlDay;

        private System.Windows.Forms.RadioButton RdoDayEvery;

        private System.Windows.Forms.RadioButton RdoDayWeek;

        private System.Windows.Forms.RadioButton RdoDayDate;

        private System.Windows.Forms.DateTimePicker DtpDate;

        private System.Windows.Forms.Panel PnlWeek;

        private System.Windows.Forms.CheckBox ChkWeek0;

        private System.Windows.Forms.CheckBox ChkWeek1;

        private System.Windows.Forms.CheckBox ChkWeek2;

        private System.Windows.Forms.CheckBox ChkWeek3;

        private System.Windows.Forms.CheckBox ChkWeek4;

        private System.Windows.Forms.CheckBox ChkWeek5;

        private System.Windows.Forms.CheckBox ChkWeek6;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Panel PnlTime;

        private System.Windows.Forms.RadioButton RdoTimeAt;

        private System.Windows.Forms.RadioButton RdoTimeSpan;

        private System.Windows.Forms.RadioButton RdoTimeStart;

        private System.Windows.Forms.NumericUpDown NudHour;

        private System.Windows.Forms.Label LblHour;

        private System.Windows.Forms.NumericUpDown NudMin;

        private System.Windows.Forms.Label LblMin;

        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.Panel PnlAct;

        private System.Windows.Forms.ComboBox CmbAct;

        private System.Windows.Forms.TextBox TbxActPath;

        private System.Windows.Forms.Button BtnActPath;

        private System.Windows.Forms.Label LblActPath;

        /// <summary>
        /// Holds the seven day checkboxes so they can be matched index by index with al.Weeks in
        /// SetEnv and GetEnv.
        /// </summary>
        private CheckBox[] _ChkWeeks;

        /// <summary>
        /// True only while SetEnv is assigning control values, so the CheckedChanged and
        /// SelectedIndexChanged handlers do not run SetEnable against a half-filled form.
        /// </summary>
        private bool _IsSetup;

        /// <summary>
        /// タイマー（カウントダウン）設定のとき true
        /// </summary>
        private bool _IsCdt;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DlgAlarm(CLaunchForm cf)
        {
            // Must run first, because the checkbox array and CmbAct below are created here and
            // would be null before it.
            this.InitializeComponent();

            //アイコン
            this.Icon = (Icon)Util.ICON_APP.Clone();

            //フォント設定
            this.Font = Util.DLG_FONT;

            // Weeks[i] follows DayOfWeek order, 0 = Sunday.
            _ChkWeeks = new CheckBox[] { ChkWeek0, ChkWeek1, ChkWeek2, ChkWeek3, ChkWeek4, ChkWeek5, ChkWeek6 };
            for (int i = 0; i < _ChkWeeks.Length; i++)
            {
                _ChkWeeks[i].Text = AlarmItem.Alarm.WeekStr(i);
            }

            // The combo's item positions are stored directly as ActId, and SetEnable and
            // BtnActPath_Click test those positions (0 to 4), so this order carries meaning.
            CmbAct.Items.AddRange(AlarmItem.Alarm.ACT_STRS);
        }

        /// <summary>
        /// 環境設定
        /// </summary>
        /// <param name="al">アラーム</param>
        /// <param name="cdt">タイマー（カウントダウン）設定の場合 true</param>
        public void SetEnv(AlarmItem.Alarm al, bool cdt)
        {
            // A null alarm leaves the dialog in its designer state with _IsCdt false.
            if (al == null)
            {
                return;
            }

            _IsSetup = true;
            _IsCdt   = cdt;

            if (cdt)
            {
                // The timer needs only the minutes and the action: the enable box and the day row
                // are hidden and the rows below move up into their place.
                this.Text = "タイマー設定";
                ChkEnable.Visible    = false;
                label1.Visible       = false;
                PnlDay.Visible       = false;
                RdoTimeAt.Visible    = false;
                RdoTimeSpan.Visible  = false;
                RdoTimeStart.Visible = false;
                NudHour.Visible      = false;
                LblHour.Visible      = false;
                // NudMin takes the place where the hidden time-type radio buttons began, and its
                // range widens to 1..9999 minutes.
                NudMin.Left          = RdoTimeAt.Left;
                LblMin.Left          = NudMin.Right + 2;
                LblMin.Text          = "分後";
                label2.Text          = "時間";
                NudMin.Minimum       = 1;
                NudMin.Maximum       = 9999;

                // With the designer layout this is 105 - 30 = 75, so the time row moves from 105
                // to 30 and the action row from 130 to 55, filling the gap left by the hidden
                // rows.
                int dy = label2.Top - ChkEnable.Top;
                label2.Top     -= dy;
                PnlTime.Top    -= dy;
                label3.Top     -= dy;
                PnlAct.Top     -= dy;
                LblActPath.Top -= dy;
                // The form shrinks by the same amount; the buttons are anchored bottom-right and
                // move up with it, and the all-anchored group box shrinks too.
                this.Height    -= dy;
            }

            // Filled even in timer mode, where the box is hidden and GetEnv does not read it.
            ChkEnable.Checked = al.Chk;

            switch (al.DayId)
            {
                case AlarmItem.Alarm.DAY_WEEK: RdoDayWeek.Checked  = true; break;
                case AlarmItem.Alarm.DAY_DATE: RdoDayDate.Checked  = true; break;
                default:                       RdoDayEvery.Checked = true; break;
            }
            // Bounded by both lengths, so a Weeks array that is not exactly seven long cannot
            // index past either array.
            for (int i = 0; i < _ChkWeeks.Length && i < al.Weeks.Length; i++)
            {
                _ChkWeeks[i].Checked = al.Weeks[i];
            }
            // The picker refuses dates outside its range (an unset date is MinValue).
            DtpDate.Value = (al.Date < DtpDate.MinDate || al.Date > DtpDate.MaxDate) ? DateTime.Today : al.Date.Date;

            // In timer mode the time-type radios are hidden and GetEnv ignores them, so they are
            // left as they are.
            if (!cdt)
            {
                switch (al.TimeId)
                {
                    case AlarmItem.Alarm.TM_SPAN:  RdoTimeSpan.Checked  = true; break;
                    case AlarmItem.Alarm.TM_START: RdoTimeStart.Checked = true; break;
                    default:                       RdoTimeAt.Checked    = true; break;
                }
            }
            // NumericUpDown throws on a Value outside Minimum..Maximum, so stored values are
            // clamped first; for example, a timer with Min 0 shows 1, and an hour of 30 shows 23.
            NudHour.Value = Math.Min(Math.Max(al.Hour, (int)NudHour.Minimum), (int)NudHour.Maximum);
            NudMin.Value  = Math.Min(Math.Max(al.Min,  (int)NudMin.Minimum),  (int)NudMin.Maximum);

            // An out-of-range ActId, such as -1, falls back to the first action.
            CmbAct.SelectedIndex = (al.ActId >= 0 && al.ActId < CmbAct.Items.Count) ? al.ActId : 0;
            TbxActPath.Text      = al.ActPath ?? "";

            // Cleared before SetEnable so that later user edits reach the handlers again.
            _IsSetup = false;
            SetEnable();
        }

        /// <summary>
        /// 環境取得
        /// </summary>
        /// <param name="al">書き込み先のアラーム</param>
        public bool GetEnv(AlarmItem.Alarm al)
        {
            // Returns false and writes nothing when there is no alarm to fill.
            if (al == null)
            {
                return false;
            }

            // A timer writes only TimeId, Min, ActId and ActPath; DayId, Weeks and Hour keep
            // whatever values the alarm already had.
            if (_IsCdt)
            {
                // Chk and Date of a timer are set when it is started.
                al.TimeId = AlarmItem.Alarm.TM_CDT;
            }
            else
            {
                al.Chk = ChkEnable.Checked;
                if (RdoDayWeek.Checked)
                {
                    al.DayId = AlarmItem.Alarm.DAY_WEEK;
                }
                else if (RdoDayDate.Checked)
                {
                    al.DayId = AlarmItem.Alarm.DAY_DATE;
                }
                else
                {
                    al.DayId = AlarmItem.Alarm.DAY_EVERY;
                }
                for (int i = 0; i < _ChkWeeks.Length && i < al.Weeks.Length; i++)
                {
                    al.Weeks[i] = _ChkWeeks[i].Checked;
                }
                // Only the date part is kept; the picker's time of day is dropped.
                al.Date = DtpDate.Value.Date;

                if (RdoTimeSpan.Checked)
                {
                    al.TimeId = AlarmItem.Alarm.TM_SPAN;
                }
                else if (RdoTimeStart.Checked)
                {
                    al.TimeId = AlarmItem.Alarm.TM_START;
                }
                else
                {
                    al.TimeId = AlarmItem.Alarm.TM_TIME;
                }
                al.Hour = (int)NudHour.Value;
            }
            al.Min     = (int)NudMin.Value;
            // Stored as the item position, matching how SetEnv selects it.
            al.ActId   = CmbAct.SelectedIndex;
            al.ActPath = TbxActPath.Text;

            return true;
        }

        /// <summary>
        /// 使用可能切替
        /// </summary>
        private void SetEnable()
        {
            // Skipped for a timer so that the 分後 label set by SetEnv is not overwritten with 分 or
            // 分毎, and because the controls handled here are hidden then.
            if (!_IsCdt)
            {
                // Start-up alarms fire once when the program starts, whatever the day and time.
                PnlDay.Enabled  = !RdoTimeStart.Checked;
                // PnlWeek sits inside PnlDay, so it is disabled whenever PnlDay is, whatever this
                // line sets.
                PnlWeek.Enabled = RdoDayWeek.Checked;
                DtpDate.Enabled = RdoDayDate.Checked;
                NudHour.Enabled = !RdoTimeStart.Checked;
                NudMin.Enabled  = !RdoTimeStart.Checked;
                LblHour.Text    = RdoTimeSpan.Checked ? "時間" : "時";
                LblMin.Text     = RdoTimeSpan.Checked ? "分毎" : "分";
            }

            // Messages take their text from the path box; the other actions take a file.
            int act = CmbAct.SelectedIndex;
            LblActPath.Text     = (act == 0 || act == 4) ? "メッセージ" : "ファイル";
            // The browse button is enabled exactly for the actions BtnActPath_Click has a file
            // filter for (1 to 3).
            BtnActPath.Enabled  = (act >= 1 && act <= 3);
        }

        #region ■■■ イベント ■■■

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult on a modally shown form closes it with that result.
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
        /// 選択変更
        /// </summary>
        private void Rdo_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the changes SetEnv makes itself; SetEnv calls SetEnable once when it
            // finishes.
            if (_IsSetup)
            {
                return;
            }
            SetEnable();
        }

        /// <summary>
        /// 動作コンボボックス変更
        /// </summary>
        private void CmbAct_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_IsSetup)
            {
                return;
            }
            SetEnable();
        }

        /// <summary>
        /// ファイル選択ボタンクリック
        /// </summary>
        private void BtnActPath_Click(object sender, EventArgs e)
        {
            System.IO.FileInfo fi = null;
            // Action 1 browses for a program, and actions 2 and 3 for a sound file; any other
            // action leaves fi null, so the text box stays unchanged.
            switch (CmbAct.SelectedIndex)
            {
                case 1:
                    fi = Util.OpenFileDialog(this, "プログラム選択",
                        "プログラム (*.exe)|*.exe|ショートカットファイル (*.lnk)|*.lnk|すべてのファイル (*.*)|*.*",
                        TbxActPath.Text);
                    break;

                case 2:
                case 3:
                    fi = Util.OpenFileDialog(this, "音声ファイル選択",
                        "音声ファイル (*.wav;*.mp3;*.mid)|*.wav;*.mp3;*.mid|すべてのファイル (*.*)|*.*",
                        TbxActPath.Text);
                    break;
            }
            if (fi == null)
            {
                return;
            }
            // The full path replaces any text typed by hand.
            TbxActPath.Text = fi.FullName;
        }

        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// SetEnv's timer layout works out its shift from the Top values given here for label2 and
        /// ChkEnable, so moving those rows changes how far the lower rows move up.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ChkEnable = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PnlDay = new System.Windows.Forms.Panel();
            this.RdoDayEvery = new System.Windows.Forms.RadioButton();
            this.RdoDayWeek = new System.Windows.Forms.RadioButton();
            this.RdoDayDate = new System.Windows.Forms.RadioButton();
            this.DtpDate = new System.Windows.Forms.DateTimePicker();
            this.PnlWeek = new System.Windows.Forms.Panel();
            this.ChkWeek0 = new System.Windows.Forms.CheckBox();
            this.ChkWeek1 = new System.Windows.Forms.CheckBox();
            this.ChkWeek2 = new System.Windows.Forms.CheckBox();
            this.ChkWeek3 = new System.Windows.Forms.CheckBox();
            this.ChkWeek4 = new System.Windows.Forms.CheckBox();
            this.ChkWeek5 = new System.Windows.Forms.CheckBox();
            this.ChkWeek6 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.PnlTime = new System.Windows.Forms.Panel();
            this.RdoTimeAt = new System.Windows.Forms.RadioButton();
            this.RdoTimeSpan = new System.Windows.Forms.RadioButton();
            this.RdoTimeStart = new System.Windows.Forms.RadioButton();
            this.NudHour = new System.Windows.Forms.NumericUpDown();
            this.LblHour = new System.Windows.Forms.Label();
            this.NudMin = new System.Windows.Forms.NumericUpDown();
            this.LblMin = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.PnlAct = new System.Windows.Forms.Panel();
            this.CmbAct = new System.Windows.Forms.ComboBox();
            this.TbxActPath = new System.Windows.Forms.TextBox();
            this.BtnActPath = new System.Windows.Forms.Button();
            this.LblActPath = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.PnlDay.SuspendLayout();
            this.PnlWeek.SuspendLayout();
            this.PnlTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudMin)).BeginInit();
            this.PnlAct.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(390, 190);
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
            this.BtnOk.Location = new System.Drawing.Point(300, 190);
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
            this.groupBox1.Controls.Add(this.LblActPath);
            this.groupBox1.Controls.Add(this.PnlAct);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.PnlTime);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.PnlDay);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ChkEnable);
            this.groupBox1.Location = new System.Drawing.Point(-5, -10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(495, 190);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // ChkEnable
            // 
            this.ChkEnable.Location = new System.Drawing.Point(100, 30);
            this.ChkEnable.Name = "ChkEnable";
            this.ChkEnable.Size = new System.Drawing.Size(150, 20);
            this.ChkEnable.TabIndex = 0;
            this.ChkEnable.Text = "この設定を有効にする";
            this.ChkEnable.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "日付";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PnlDay
            // 
            this.PnlDay.Controls.Add(this.PnlWeek);
            this.PnlDay.Controls.Add(this.DtpDate);
            this.PnlDay.Controls.Add(this.RdoDayDate);
            this.PnlDay.Controls.Add(this.RdoDayWeek);
            this.PnlDay.Controls.Add(this.RdoDayEvery);
            this.PnlDay.Location = new System.Drawing.Point(100, 55);
            this.PnlDay.Name = "PnlDay";
            this.PnlDay.Size = new System.Drawing.Size(385, 45);
            this.PnlDay.TabIndex = 2;
            // 
            // RdoDayEvery
            // 
            this.RdoDayEvery.Location = new System.Drawing.Point(0, 0);
            this.RdoDayEvery.Name = "RdoDayEvery";
            this.RdoDayEvery.Size = new System.Drawing.Size(60, 20);
            this.RdoDayEvery.TabIndex = 0;
            this.RdoDayEvery.Text = "毎日";
            this.RdoDayEvery.UseVisualStyleBackColor = true;
            this.RdoDayEvery.CheckedChanged += new System.EventHandler(this.Rdo_CheckedChanged);
            // 
            // RdoDayWeek
            // 
            this.RdoDayWeek.Location = new System.Drawing.Point(65, 0);
            this.RdoDayWeek.Name = "RdoDayWeek";
            this.RdoDayWeek.Size = new System.Drawing.Size(60, 20);
            this.RdoDayWeek.TabIndex = 1;
            this.RdoDayWeek.Text = "曜日";
            this.RdoDayWeek.UseVisualStyleBackColor = true;
            this.RdoDayWeek.CheckedChanged += new System.EventHandler(this.Rdo_CheckedChanged);
            // 
            // RdoDayDate
            // 
            this.RdoDayDate.Location = new System.Drawing.Point(130, 0);
            this.RdoDayDate.Name = "RdoDayDate";
            this.RdoDayDate.Size = new System.Drawing.Size(60, 20);
            this.RdoDayDate.TabIndex = 2;
            this.RdoDayDate.Text = "日付";
            this.RdoDayDate.UseVisualStyleBackColor = true;
            this.RdoDayDate.CheckedChanged += new System.EventHandler(this.Rdo_CheckedChanged);
            // 
            // DtpDate
            // 
            this.DtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpDate.Location = new System.Drawing.Point(195, 0);
            this.DtpDate.Name = "DtpDate";
            this.DtpDate.Size = new System.Drawing.Size(120, 19);
            this.DtpDate.TabIndex = 3;
            // 
            // PnlWeek
            // 
            this.PnlWeek.Controls.Add(this.ChkWeek6);
            this.PnlWeek.Controls.Add(this.ChkWeek5);
            this.PnlWeek.Controls.Add(this.ChkWeek4);
            this.PnlWeek.Controls.Add(this.ChkWeek3);
            this.PnlWeek.Controls.Add(this.ChkWeek2);
            this.PnlWeek.Controls.Add(this.ChkWeek1);
            this.PnlWeek.Controls.Add(this.ChkWeek0);
            this.PnlWeek.Location = new System.Drawing.Point(15, 23);
            this.PnlWeek.Name = "PnlWeek";
            this.PnlWeek.Size = new System.Drawing.Size(320, 20);
            this.PnlWeek.TabIndex = 4;
            // 
            // ChkWeek0
            // 
            this.ChkWeek0.Location = new System.Drawing.Point(0, 0);
            this.ChkWeek0.Name = "ChkWeek0";
            this.ChkWeek0.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek0.TabIndex = 0;
            this.ChkWeek0.UseVisualStyleBackColor = true;
            // 
            // ChkWeek1
            // 
            this.ChkWeek1.Location = new System.Drawing.Point(45, 0);
            this.ChkWeek1.Name = "ChkWeek1";
            this.ChkWeek1.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek1.TabIndex = 1;
            this.ChkWeek1.UseVisualStyleBackColor = true;
            // 
            // ChkWeek2
            // 
            this.ChkWeek2.Location = new System.Drawing.Point(90, 0);
            this.ChkWeek2.Name = "ChkWeek2";
            this.ChkWeek2.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek2.TabIndex = 2;
            this.ChkWeek2.UseVisualStyleBackColor = true;
            // 
            // ChkWeek3
            // 
            this.ChkWeek3.Location = new System.Drawing.Point(135, 0);
            this.ChkWeek3.Name = "ChkWeek3";
            this.ChkWeek3.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek3.TabIndex = 3;
            this.ChkWeek3.UseVisualStyleBackColor = true;
            // 
            // ChkWeek4
            // 
            this.ChkWeek4.Location = new System.Drawing.Point(180, 0);
            this.ChkWeek4.Name = "ChkWeek4";
            this.ChkWeek4.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek4.TabIndex = 4;
            this.ChkWeek4.UseVisualStyleBackColor = true;
            // 
            // ChkWeek5
            // 
            this.ChkWeek5.Location = new System.Drawing.Point(225, 0);
            this.ChkWeek5.Name = "ChkWeek5";
            this.ChkWeek5.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek5.TabIndex = 5;
            this.ChkWeek5.UseVisualStyleBackColor = true;
            // 
            // ChkWeek6
            // 
            this.ChkWeek6.Location = new System.Drawing.Point(270, 0);
            this.ChkWeek6.Name = "ChkWeek6";
            this.ChkWeek6.Size = new System.Drawing.Size(43, 20);
            this.ChkWeek6.TabIndex = 6;
            this.ChkWeek6.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 105);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "時刻";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PnlTime
            // 
            this.PnlTime.Controls.Add(this.LblMin);
            this.PnlTime.Controls.Add(this.NudMin);
            this.PnlTime.Controls.Add(this.LblHour);
            this.PnlTime.Controls.Add(this.NudHour);
            this.PnlTime.Controls.Add(this.RdoTimeStart);
            this.PnlTime.Controls.Add(this.RdoTimeSpan);
            this.PnlTime.Controls.Add(this.RdoTimeAt);
            this.PnlTime.Location = new System.Drawing.Point(100, 105);
            this.PnlTime.Name = "PnlTime";
            this.PnlTime.Size = new System.Drawing.Size(385, 20);
            this.PnlTime.TabIndex = 4;
            // 
            // RdoTimeAt
            // 
            this.RdoTimeAt.Location = new System.Drawing.Point(0, 0);
            this.RdoTimeAt.Name = "RdoTimeAt";
            this.RdoTimeAt.Size = new System.Drawing.Size(55, 20);
            this.RdoTimeAt.TabIndex = 0;
            this.RdoTimeAt.Text = "時刻";
            this.RdoTimeAt.UseVisualStyleBackColor = true;
            this.RdoTimeAt.CheckedChanged += new System.EventHandler(this.Rdo_CheckedChanged);
            // 
            // RdoTimeSpan
            // 
            this.RdoTimeSpan.Location = new System.Drawing.Point(60, 0);
            this.RdoTimeSpan.Name = "RdoTimeSpan";
            this.RdoTimeSpan.Size = new System.Drawing.Size(55, 20);
            this.RdoTimeSpan.TabIndex = 1;
            this.RdoTimeSpan.Text = "間隔";
            this.RdoTimeSpan.UseVisualStyleBackColor = true;
            this.RdoTimeSpan.CheckedChanged += new System.EventHandler(this.Rdo_CheckedChanged);
            // 
            // RdoTimeStart
            // 
            this.RdoTimeStart.Location = new System.Drawing.Point(120, 0);
            this.RdoTimeStart.Name = "RdoTimeStart";
            this.RdoTimeStart.Size = new System.Drawing.Size(65, 20);
            this.RdoTimeStart.TabIndex = 2;
            this.RdoTimeStart.Text = "起動時";
            this.RdoTimeStart.UseVisualStyleBackColor = true;
            this.RdoTimeStart.CheckedChanged += new System.EventHandler(this.Rdo_CheckedChanged);
            // 
            // NudHour
            // 
            this.NudHour.Location = new System.Drawing.Point(190, 0);
            this.NudHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.NudHour.Name = "NudHour";
            this.NudHour.Size = new System.Drawing.Size(45, 19);
            this.NudHour.TabIndex = 3;
            // 
            // LblHour
            // 
            this.LblHour.Location = new System.Drawing.Point(237, 0);
            this.LblHour.Name = "LblHour";
            this.LblHour.Size = new System.Drawing.Size(35, 20);
            this.LblHour.TabIndex = 4;
            this.LblHour.Text = "時";
            this.LblHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NudMin
            // 
            this.NudMin.Location = new System.Drawing.Point(275, 0);
            this.NudMin.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.NudMin.Name = "NudMin";
            this.NudMin.Size = new System.Drawing.Size(55, 19);
            this.NudMin.TabIndex = 5;
            // 
            // LblMin
            // 
            this.LblMin.Location = new System.Drawing.Point(332, 0);
            this.LblMin.Name = "LblMin";
            this.LblMin.Size = new System.Drawing.Size(50, 20);
            this.LblMin.TabIndex = 6;
            this.LblMin.Text = "分";
            this.LblMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "動作";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PnlAct
            // 
            this.PnlAct.Controls.Add(this.BtnActPath);
            this.PnlAct.Controls.Add(this.TbxActPath);
            this.PnlAct.Controls.Add(this.CmbAct);
            this.PnlAct.Location = new System.Drawing.Point(100, 130);
            this.PnlAct.Name = "PnlAct";
            this.PnlAct.Size = new System.Drawing.Size(385, 45);
            this.PnlAct.TabIndex = 6;
            // 
            // CmbAct
            // 
            this.CmbAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbAct.FormattingEnabled = true;
            this.CmbAct.Location = new System.Drawing.Point(0, 0);
            this.CmbAct.Name = "CmbAct";
            this.CmbAct.Size = new System.Drawing.Size(200, 20);
            this.CmbAct.TabIndex = 0;
            this.CmbAct.SelectedIndexChanged += new System.EventHandler(this.CmbAct_SelectedIndexChanged);
            // 
            // TbxActPath
            // 
            this.TbxActPath.Location = new System.Drawing.Point(0, 25);
            this.TbxActPath.Name = "TbxActPath";
            this.TbxActPath.Size = new System.Drawing.Size(340, 19);
            this.TbxActPath.TabIndex = 2;
            // 
            // BtnActPath
            // 
            this.BtnActPath.Location = new System.Drawing.Point(345, 25);
            this.BtnActPath.Name = "BtnActPath";
            this.BtnActPath.Size = new System.Drawing.Size(35, 20);
            this.BtnActPath.TabIndex = 3;
            this.BtnActPath.Text = "...";
            this.BtnActPath.UseVisualStyleBackColor = true;
            this.BtnActPath.Click += new System.EventHandler(this.BtnActPath_Click);
            // 
            // LblActPath
            // 
            this.LblActPath.Location = new System.Drawing.Point(5, 155);
            this.LblActPath.Name = "LblActPath";
            this.LblActPath.Size = new System.Drawing.Size(90, 20);
            this.LblActPath.TabIndex = 7;
            this.LblActPath.Text = "メッセージ";
            this.LblActPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DlgAlarm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 231);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAlarm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アラーム設定";
            this.groupBox1.ResumeLayout(false);
            this.PnlDay.ResumeLayout(false);
            this.PnlWeek.ResumeLayout(false);
            this.PnlTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NudHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudMin)).EndInit();
            this.PnlAct.ResumeLayout(false);
            this.PnlAct.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
