/*
 * Copies the command-launcher options between a CLaunchEnv and this page's controls. SetEnv keeps
 * the object it is given and fills the four checkboxes and the search-URL box from it. GetEnv
 * later writes the controls back into that same object, so SetEnv must run first. The button puts
 * the built-in search URL back into the box without touching the environment until GetEnv runs.
 */
using System;
using System.Windows.Forms;
using CLaunch2.Item;


namespace CLaunch2.EnvPage
{
	public partial class EnvPageCmd : EnvPageBase
	{
		public EnvPageCmd(DlgEnv de, CLaunchForm cf)
		{
			InitializeComponent();
			PnlFixViewPoint.SendToBack();	// SplitterDistanceのかわりに固定エリアコントロールの表示順位制御で代用

			_DlgEnv		= de;
			_CForm		= cf;
		}

		public override bool SetEnv(CLaunchEnv env)
		{
			_CEnv = env;
			// The flag is cleared in finally so it drops back to false even when an assignment
			// throws.
			_IsSetup = true;

			try {
				ChkDispCmdIcon.Checked	= _CEnv.DispCmdIcon;		// コマンド候補にアイコンを表示する
				ChkCmdAutoReg.Checked	= _CEnv.CmdAutoReg;			// コマンドらしきものは自動登録する
				ChkCmdRecentReg.Checked	= _CEnv.CmdRecentReg;		// 最近使った項目はコマンドとして自動登録する
				ChkCmdGglSearch.Checked	= _CEnv.CmdGglSearch;		// コマンドでないものはググる
				TbxCmdSearchUrl.Text	= _CEnv.CmdSearchUrl;		// 検索サイトURL
			} catch (Exception e) {
				// On failure, controls already assigned keep their new values while the caller
				// gets false.
				Util.WriteErr($"{GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name}", e, null, false);
				return false;
			} finally {
				_IsSetup = false;
			}

			return true;
		}

		public override bool GetEnv()
		{
			// GetEnv has no target before SetEnv has stored an environment.
			if (_CEnv == null) {
				return false;
			}

			_CEnv.DispCmdIcon	= ChkDispCmdIcon.Checked;		// コマンド候補にアイコンを表示する
			_CEnv.CmdAutoReg	= ChkCmdAutoReg.Checked;		// コマンドらしきものは自動登録する
			_CEnv.CmdRecentReg	= ChkCmdRecentReg.Checked;		// 最近使った項目はコマンドとして自動登録する
			_CEnv.CmdGglSearch	= ChkCmdGglSearch.Checked;		// コマンドでないものはググる
			_CEnv.CmdSearchUrl	= TbxCmdSearchUrl.Text;			// 検索サイトURL

			return true;
		}

		// 検索サイトの初期化
		private void BtnBtnCmdSearchUrl_Click(object sender, EventArgs e)
		{
			// Only the text box changes here; the value reaches CmdSearchUrl when GetEnv copies
			// it.
			TbxCmdSearchUrl.Text = "https://www.google.com/search?q=%s";
		}
	}
}
