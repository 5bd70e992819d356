/*
 * Offers a settings page that switches the Windows 11 right-click menu between its own style and
 * the Windows 10 style. Each button asks for confirmation, then runs reg.exe to add or delete one
 * per-user registry key. If reg.exe succeeds, it asks whether to restart Explorer so the change
 * takes effect.
 */
using System;
using System.Windows.Forms;

namespace CLaunch2.EnvPage
{
    public class EnvPageOmk :EnvPageBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox GbxWin11Menu;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Button BtnSysW10Menu;
        private System.Windows.Forms.Button BtnSysW11Menu;

		public EnvPageOmk(DlgEnv de ,CLaunchForm cf)
		{
			InitializeComponent();
			PnlFixViewPoint.SendToBack();

			//初期処理
			_DlgEnv	= de;
			_CForm	= cf;
		}

		/// <summary>
		/// Stores env for GetEnv; no control here reads from it, so the setup flag is raised and
		/// cleared with nothing in between.
		/// </summary>
		public override bool SetEnv(CLaunchEnv env)
		{
			_CEnv     = env;
			_IsSetup  = true;

			_IsSetup  = false;

			return true;
		}

		public override bool GetEnv()
		{
			// Returns false until SetEnv has supplied an environment; this page has no values to
			// write back.
			if(_CEnv == null)
			{
				return false;
			}

			return true;
		}

		private void BtnSysW10Menu_Click(object sender, EventArgs e)
		{
			// メッセージ ボックスを表示
			if( MsgBox.ShowDialog(ParentForm ,"Win11の右クリックメニューを、Win10以前の仕様に変更します。\r\nよろしいですか？" ,"Win11右クリックメニュー",MsgBox.IconStat.Question) != DialogResult.Yes ) return;

			// Adds the key with an empty default value (/ve), and /f skips reg.exe's overwrite
			// prompt; the Explorer restart is offered only if ProcessStart reports success.
			if(	Util.ProcessStart( "reg.exe" ,@"add ""HKCU\Software\Classes\CLSID\{86ca1aa0-34aa-4e8b-a509-50c905bae2a2}\InprocServer32"" /f /ve" ,true) )
			{
				// メッセージ ボックスを表示
				if( MsgBox.ShowDialog(ParentForm ,"直ちに設定を反映させるためには、エクスプローラー再起動が必要です。\r\nエクスプローラーを再起動してもよろしいですか？" ,"エクスプローラー再起動",MsgBox.IconStat.Question) != DialogResult.Yes )	return;

				// エクスプローラ再起動
				Util.RestartExplorer();
			}
		}

		
		private void BtnSysW11Menu_Click(object sender, EventArgs e)
		{
			// メッセージ ボックスを表示
			if( MsgBox.ShowDialog(ParentForm ,"Win11の右クリックメニューを、Win11の仕様に戻します。\r\nよろしいですか？" ,"Win11右クリックメニュー",MsgBox.IconStat.Question) != DialogResult.Yes ) return;

			// Deletes the same key that BtnSysW10Menu_Click adds, with /f suppressing the
			// confirmation prompt.
			if(	Util.ProcessStart( "reg.exe" ,@"delete ""HKCU\Software\Classes\CLSID\{86ca1aa0-34aa-4e8b-a509-50c905bae2a2}\InprocServer32"" /f" ,true) )
			{
				// メッセージ ボックスを表示
				if( MsgBox.ShowDialog(ParentForm ,"直ちに設定を反映させるためには、エクスプローラー再起動が必要です。\r\nエクスプローラーを再起動してもよろしいですか？" ,"エクスプローラー再起動",MsgBox.IconStat.Question) != DialogResult.Yes )	return;

				// エクスプローラ再起動
				Util.RestartExplorer();
			}
		}


		#region Compornent Designer generated code

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.GbxWin11Menu = new System.Windows.Forms.GroupBox();
			this.label52 = new System.Windows.Forms.Label();
			this.BtnSysW10Menu = new System.Windows.Forms.Button();
			this.BtnSysW11Menu = new System.Windows.Forms.Button();
			this.GbxWin11Menu.SuspendLayout();
			this.SuspendLayout();
			// 
			// GbxWin11Menu
			// 
			this.GbxWin11Menu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GbxWin11Menu.Controls.Add(this.label52);
			this.GbxWin11Menu.Controls.Add(this.BtnSysW10Menu);
			this.GbxWin11Menu.Controls.Add(this.BtnSysW11Menu);
			this.GbxWin11Menu.Location = new System.Drawing.Point(10, 10);
			this.GbxWin11Menu.Name = "GbxWin11Menu";
			this.GbxWin11Menu.Size = new System.Drawing.Size(615, 55);
			this.GbxWin11Menu.TabIndex = 5;
			this.GbxWin11Menu.TabStop = false;
			this.GbxWin11Menu.Text = "Windows11の右クリックメニュー";
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(320, 20);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(255, 25);
			this.label52.TabIndex = 2;
			this.label52.Text = "※レジストリを更新し、エクスプローラを再起動します";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BtnSysW10Menu
			// 
			this.BtnSysW10Menu.Location = new System.Drawing.Point(15, 20);
			this.BtnSysW10Menu.Name = "BtnSysW10Menu";
			this.BtnSysW10Menu.Size = new System.Drawing.Size(170, 25);
			this.BtnSysW10Menu.TabIndex = 0;
			this.BtnSysW10Menu.Text = "Win10以前の仕様に変更する";
			this.BtnSysW10Menu.UseVisualStyleBackColor = true;
			this.BtnSysW10Menu.Click += new System.EventHandler(this.BtnSysW10Menu_Click);
			// 
			// BtnSysW11Menu
			// 
			this.BtnSysW11Menu.Location = new System.Drawing.Point(195, 20);
			this.BtnSysW11Menu.Name = "BtnSysW11Menu";
			this.BtnSysW11Menu.Size = new System.Drawing.Size(120, 25);
			this.BtnSysW11Menu.TabIndex = 1;
			this.BtnSysW11Menu.Text = "Win11の仕様に戻す";
			this.BtnSysW11Menu.UseVisualStyleBackColor = true;
			this.BtnSysW11Menu.Click += new System.EventHandler(this.BtnSysW11Menu_Click);
			// 
			// EnvPageOmk
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GbxWin11Menu);
			this.Name = "EnvPageOmk";
			this.GbxWin11Menu.ResumeLayout(false);
			this.ResumeLayout(false);

		}




		#endregion
	
	}
}
