/*
 * A user control for choosing a hotkey. Pressing a key on the button records that key together
 * with Ctrl, Shift and Alt, while the Win modifier comes only from the check box. The combination
 * is shown on the button and read back as a modifier bit mask and a key code.
 */
using System;
using System.Windows.Forms;

namespace CLaunch2
{
	/// <summary>
	/// ホットキー設定用コントロール
	/// </summary>
	public class HotKeyCtrl : UserControl
	{
		/// <summary>
		/// Bits are Alt 1, Ctrl 2, Shift 4, Win 8. Ctrl+Shift gives 6, and with A (Keys.A is 65)
		/// HkKeyStr is "6,65".
		/// </summary>
		public int HkMod { get { return (_HkCtrl ? 2 : 0) + (_HkShift ? 4 : 0) + (_HkAlt ? 1 : 0) + (_HkWin ? 8 : 0); } }
		public int HkKey { get { return _HkKey; } }
		public string HkKeyStr { get { return HkMod.ToString() + "," + HkKey.ToString(); } }
		private int _HkKey = 0;
		private bool _HkCtrl = false;
		private bool _HkShift = false;
		private bool _HkAlt = false;
		private bool _HkWin = false;

		public HotKeyCtrl()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		public void SetHotKey(int hkmod, int hkkey)
		{
			_HkKey = hkkey;
			_HkCtrl = (hkmod & 2) > 0;
			_HkShift = (hkmod & 4) > 0;
			_HkAlt = (hkmod & 1) > 0;
			_HkWin = (hkmod & 8) > 0;
			// Setting the check box may raise CheckedChanged, which writes the same value back and
			// redraws.
			ChkWin.Checked = _HkWin;
			SetBtnHotkeyText();
		}
		#region イベント
		private void BtnHotkey_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Delete or Backspace clears the key and Ctrl, Shift and Alt, but leaves Win as
			// checked.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) {
				_HkKey = 0;
				_HkCtrl = _HkShift = _HkAlt = false;
			} else {
				// Keys outside these ranges, including a lone modifier, store key 0 while the
				// modifiers are kept; that case draws the button text in red.
				if ((e.KeyCode >= Keys.IMEConvert && e.KeyCode <= Keys.IMENonconvert)
					|| (e.KeyCode >= Keys.Space && e.KeyCode <= Keys.Down)
					|| (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
					|| (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
					|| (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.F24)
					|| (e.KeyCode >= Keys.OemSemicolon && e.KeyCode <= Keys.Oem102)
				) {
					_HkKey = (int)e.KeyCode;
				} else {
					_HkKey = 0;
				}
				_HkCtrl = e.Control;
				_HkShift = e.Shift;
				_HkAlt = e.Alt;
			}
			SetBtnHotkeyText();
		}
		private void BtnHotkey_KeyDown(object sender, KeyEventArgs e)
		{
			// Suppressing the key press keeps the captured key from being passed on as input.
			e.SuppressKeyPress = true;
		}
		private void ChkWin_CheckedChanged(object sender, EventArgs e)
		{
			_HkWin = ChkWin.Checked;
			SetBtnHotkeyText();
		}
		private void SetBtnHotkeyText()
		{
			BtnHotkey.Text = Util.HotkeyStr(HkMod, _HkKey, "なし");
			if (HkMod != 0 && _HkKey == 0) {
				BtnHotkey.ForeColor = System.Drawing.Color.Red;
			} else {
				BtnHotkey.ForeColor = System.Drawing.SystemColors.ControlText;
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			ChkWin = new System.Windows.Forms.CheckBox();
			BtnHotkey = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// ChkWin
			// 
			ChkWin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			ChkWin.Location = new System.Drawing.Point(140, 0);
			ChkWin.Name = "ChkWin";
			ChkWin.Size = new System.Drawing.Size(70, 20);
			ChkWin.TabIndex = 42;
			ChkWin.Text = "Winキー";
			ChkWin.UseVisualStyleBackColor = true;
			ChkWin.CheckedChanged += new EventHandler(ChkWin_CheckedChanged);
			// 
			// BtnHotkey
			// 
			this.BtnHotkey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			BtnHotkey.Location = new System.Drawing.Point(0, 0);
			BtnHotkey.Name = "BtnHotkey";
			BtnHotkey.Size = new System.Drawing.Size(135, 20);
			BtnHotkey.TabIndex = 43;
			BtnHotkey.TabStop = false;
			BtnHotkey.UseVisualStyleBackColor = true;
			BtnHotkey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			BtnHotkey.PreviewKeyDown += new PreviewKeyDownEventHandler(BtnHotkey_PreviewKeyDown);
			BtnHotkey.KeyDown += new KeyEventHandler(BtnHotkey_KeyDown);
			// 
			// HotKeyCtrl
			// 
			AutoScaleMode = AutoScaleMode.Font;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			Controls.Add(BtnHotkey);
			Controls.Add(ChkWin);
			Name = "HotKeyCtrl";
			Size = new System.Drawing.Size(200, 20);
			ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private CheckBox ChkWin;
		private Button BtnHotkey;
	}
}
