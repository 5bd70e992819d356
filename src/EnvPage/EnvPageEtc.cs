/*
 * Connects the "etc." settings page to a CLaunchEnv object. SetEnv copies the stored values into
 * the controls, and GetEnv copies them back and either creates or deletes the marker file at
 * CLaunchEnv.GlobalEnvPath that decides where the settings file is kept. Around these, handlers
 * enable or disable dependent controls, pick files and folders, open folders, and run a manual
 * backup. Two handlers create or remove shortcuts in the Startup and SendTo folders as soon as
 * their checkbox changes. The _IsSetup flag is true only while SetEnv runs, and it stops those
 * shortcut handlers from acting on values SetEnv assigns. Handlers that use _CEnv expect SetEnv to
 * have run first.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace CLaunch2.EnvPage
{
    /// <summary>
    /// 環境設定 - その他ページクラス
    /// </summary>
    public partial class EnvPageEtc : EnvPageBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="de"></param>
        /// <param name="cf"></param>
        public EnvPageEtc(DlgEnv de, CLaunchForm cf)
            : base()
        {
            InitializeComponent();

            // This runs after InitializeComponent because the designer code gives PnlFixViewPoint
            // child index 0, which puts it in front of the group boxes. SendToBack moves it behind
            // them.
            PnlFixViewPoint.SendToBack();

            // _CForm is later handed to DlgMemoEnv when the memo settings button is clicked.
            _DlgEnv = de;
            _CForm = cf;
        }


        /// <summary>
        /// 環境情報の設定
        /// </summary>
        /// <param name="env"></param>
        /// <returns></returns>
        public override bool SetEnv(CLaunchEnv env)
        {
            _CEnv = env;
            // While this is true, the shortcut handlers return at once, so values assigned below
            // cannot touch the Startup or SendTo folders.
            this._IsSetup = true;

            try
            {
                //======================================================
                // その他内蔵機能
                //======================================================

                ChkUseVolCtrl.Checked = _CEnv.UseVolCtrl;
                ChkUseMemo.Checked = _CEnv.UseMemo;
                ChkUseTaskList.Checked = _CEnv.UseTaskList;
                ChkUseResMon.Checked = _CEnv.UseResMon;
                ChkUseColPic.Checked = _CEnv.UseColPic;

                TbxColPicSoft.Text = _CEnv.ColPicSoft;
                TbxColPicImgFld.Text = _CEnv.ColPicImgFld;

                //======================================================
                // 設定ファイルバックアップ
                //======================================================

                ChkAutoBkup.Checked = _CEnv.AutoBackup;
                TbxBkupFld.Text = _CEnv.BackupFld;

                //======================================================
                ChkNewVer.Checked = _CEnv.ChkNewVer;
                ChkNoScrCap.Checked = _CEnv.NoScrCap;

                // 環境設定ファイルのパス
                if (System.IO.File.Exists(CLaunchEnv.GlobalEnvPath))
                {
                    // The marker file's existence decides which radio button is selected. Setting
                    // Checked raises RbtEnvPath_CheckedChanged, which fills TbxEnvPath; that
                    // handler ignores _IsSetup.
                    this.RbtEnvPathUser.Checked = true;
                }
                else
                {
                    this.RbtEnvPathExe.Checked = true;
                }

                // These are called by hand because assigning Checked raises CheckedChanged only
                // when the value actually changes. If a box already held the stored value, the
                // dependent controls' Enabled state would otherwise stay stale.
                ChkUseMemo_CheckedChanged(null, System.EventArgs.Empty);
                ChkUseColPic_CheckedChanged(null, System.EventArgs.Empty);
                ChkAutoBkup_CheckedChanged(null, System.EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex);
                // Any failure is logged and reported as false. The finally block still clears
                // _IsSetup, so the shortcut checkboxes work afterwards.
                return false;
            }
            finally
            {
                this._IsSetup = false;
            }

            return true;
        }


        /// <summary>
        /// 環境情報の取得
        /// </summary>
        /// <returns></returns>
        public override bool GetEnv()
        {
            // Returns false only when SetEnv never supplied an environment; nothing is written in
            // that case.
            if (null == _CEnv)
            {
                // 設定対象がなければ無視
                return false;
            }

            //======================================================
            // その他内蔵機能
            //======================================================

            _CEnv.UseVolCtrl = ChkUseVolCtrl.Checked;
            _CEnv.UseMemo = ChkUseMemo.Checked;
            _CEnv.UseTaskList = ChkUseTaskList.Checked;
            _CEnv.UseResMon = ChkUseResMon.Checked;
            _CEnv.UseColPic = ChkUseColPic.Checked;

            _CEnv.ColPicSoft = TbxColPicSoft.Text;
            _CEnv.ColPicImgFld = TbxColPicImgFld.Text;

            //======================================================
            // 設定ファイルバックアップ
            //======================================================

            _CEnv.AutoBackup = ChkAutoBkup.Checked;
            _CEnv.BackupFld = TbxBkupFld.Text;

            //======================================================

            _CEnv.ChkNewVer = ChkNewVer.Checked;
            _CEnv.NoScrCap = ChkNoScrCap.Checked;

            // Selecting the program folder deletes the marker file, and selecting the user folder
            // creates it. An existing marker file is left as it is. Errors here are only logged,
            // and the method still returns true because the values above are already copied. The
            // change takes effect only after a restart, as the label on this page says.
            try
            {
                if (this.RbtEnvPathExe.Checked)
                {
                    if (System.IO.File.Exists(CLaunchEnv.GlobalEnvPath))
                    {
                        System.IO.File.Delete(CLaunchEnv.GlobalEnvPath);
                    }
                }
                else
                {
                    // ユーザーフォルダに設定ファイルを作成する
                    if (!System.IO.File.Exists(CLaunchEnv.GlobalEnvPath))
                    {
                        using (StreamWriter sw = new StreamWriter(CLaunchEnv.GlobalEnvPath, false, Encoding.UTF8))
                        {
                            // Only the file's existence matters here; its one UTF-8 line just
                            // explains that existence.
                            sw.WriteLine("<comment>このファイルが存在する場合、設定はユーザーフォルダに保存されます</comment>");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex);
            }

            return true;
        }


        /// <summary>
        /// [付箋メモ設定]ボタン
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMemEnv_Click(object sender, EventArgs e)
        {
            // The dialog edits the same _CEnv instance, and values are written back through GetEnv
            // only when the dialog returns OK.
            DlgMemoEnv dlg = new DlgMemoEnv(this._CForm, null, _CEnv);
            dlg.SetEnv(null, this._CEnv);
            if (DialogResult.OK == dlg.ShowDialog(this))
            {
                dlg.GetEnv(null, this._CEnv);
            }
        }


        /// <summary>
        /// [付箋メモ機能を使用する]チェックボックスの状態
        /// 変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkUseMemo_CheckedChanged(object sender, EventArgs e)
        {
            // The memo settings button follows the memo checkbox. It is also resynced by SetEnv.
            BtnMemEnv.Enabled = ChkUseMemo.Checked;
        }


        /// <summary>
        /// [スクリーンキャプチャー機能を使用する]チェックボックスの状態
        /// 変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkUseColPic_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling the panel enables or disables all of its children at once: the
            // open-in-editor checkbox and both path rows.
            PnlColPicOpt.Enabled = ChkUseColPic.Checked;
        }


        /// <summary>
        /// [...]ボタン(キャプチャー後に開くソフトを選択)
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnColPicSoft_Click(object sender, EventArgs e)
        {
            // The current text is passed as the starting point. A null result means the dialog was
            // cancelled, and the text box stays unchanged.
            FileInfo fi = Util.OpenFileDialog(this.ParentForm, "プログラム選択", "プログラム (*.exe)|*.exe|ショートカットファイル (*.lnk)|*.lnk|すべてのファイル (*.*)|*.*", TbxColPicSoft.Text, false);
            if (null == fi)
            {
                return;
            }

            TbxColPicSoft.Text = fi.FullName;
        }


        /// <summary>
        /// [クリア]ボタン(キャプチャー後に開くソフトを選択)
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnColPicSoftCls_Click(object sender, EventArgs e)
        {
            // The empty string is stored into ColPicSoft by the next GetEnv.
            TbxColPicSoft.Text = "";
        }


        /// <summary>
        /// [...]ボタン(キャプチャー画像保存フォルダ)
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnColPicImgFld_Click(object sender, EventArgs e)
        {
            // A null result means cancellation, and the folder text is then left as it was.
            DirectoryInfo di = Util.FolderBrowserDialog(this.ParentForm, "キャプチャー画像を保存するフォルダを選択してください。", TbxColPicImgFld.Text);
            if (null == di)
            {
                return;
            }

            TbxColPicImgFld.Text = di.FullName;
        }


        /// <summary>
        /// [クリア]ボタン(キャプチャー画像保存フォルダ)
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnColPicImgFldCls_Click(object sender, EventArgs e)
        {
            TbxColPicImgFld.Text = "";
        }


        /// <summary>
        /// [本体フォルダ/ログインユーザーフォルダ]ラジオボタン
        /// CheckedChanged イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbtEnvPath_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and switching raises CheckedChanged on each
            // of them. For example, going from program folder to user folder fires first for
            // RbtEnvPathExe, which is now unchecked and returns here, and then for RbtEnvPathUser,
            // which sets the path. The text is therefore updated once.
            RadioButton rbt = sender as RadioButton;
            if (null == rbt || !rbt.Checked)
            {
                return;
            }

            // 本体フォルダ
            if (this.RbtEnvPathExe.Checked)
            {
                TbxEnvPath.Text = Application.StartupPath;
            }
            // ユーザーフォルダ
            else
            {
                // This gives the per-user local application data folder with a CLaunch2 subfolder.
                TbxEnvPath.Text = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "CLaunch2");
            }
        }


        /// <summary>
        /// [フォルダを開く]ボタン
        /// Click イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnvPath_Click(object sender, EventArgs e)
        {
            // The user-folder path may not exist yet, so it is created before being opened.
            if (!Directory.Exists(TbxEnvPath.Text))
            {
                Directory.CreateDirectory(TbxEnvPath.Text);
            }
            Util.ProcessStart(TbxEnvPath.Text, "");
        }


        /// <summary>
        /// [環境設定確定時に設定をバックアップする]チェックボックス
        /// 変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkAutoBkup_CheckedChanged(object sender, EventArgs e)
        {
            // Manual backup is available only while automatic backup is off.
            this.BtnManBkup.Enabled = (!ChkAutoBkup.Checked);
        }


        /// <summary>
        /// [手動バックアップ]ボタン Click イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnManBkup_Click(object sender, EventArgs e)
        {
            // This acts on _CEnv directly, so a backup folder chosen with the buttons below is
            // already in effect because those buttons write to _CEnv immediately.
            _CEnv.BackupXml(true);
        }


        /// <summary>
        /// [バックアップフォルダを開く]ボタン Click イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenBkup_Click(object sender, EventArgs e)
        {
            // This opens _CEnv.BackupPath as it stands; no existence check is made here.
            Util.ProcessStart(_CEnv.BackupPath, "");
        }


        /// <summary>
        /// [...]ボタン(バックアップ先フォルダ)
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBkupFld_Click(object sender, EventArgs e)
        {
            DirectoryInfo di = Util.FolderBrowserDialog(this.ParentForm, "設定ファイルのバックアップ先フォルダを選択してください。", TbxBkupFld.Text);
            if (null == di)
            {
                return;
            }

            TbxBkupFld.Text = di.FullName;
            // Unlike the capture fields, the backup folder is also written to _CEnv straight away.
            // Manual backup and the open-backup button then use it before GetEnv runs.
            _CEnv.BackupFld = TbxBkupFld.Text;
        }


        /// <summary>
        /// [クリア]ボタン(バックアップ先フォルダ)
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBkupFldCls_Click(object sender, EventArgs e)
        {
            TbxBkupFld.Text = "";
            // Clearing is mirrored into _CEnv in the same way as choosing a folder.
            _CEnv.BackupFld = TbxBkupFld.Text;
        }


        /// <summary>
        /// [ClockLauncher2をスタートアップに登録する] チェックボックス
        /// 変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkRegStartup_CheckedChanged(object sender, EventArgs e)
        {
            // Outside SetEnv, each toggle acts on the filesystem at once rather than waiting for
            // GetEnv. It passes the checked state, the executable path and ClockLauncher2.lnk in
            // the Startup folder, with no arguments.
            if (this._IsSetup)
            {
                return;
            }

            Util.RemakeShortcut(ChkRegStartup.Checked
                , Application.ExecutablePath
                , Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "ClockLauncher2.lnk")
                , null);
        }


        /// <summary>
        /// [ClockLauncher2を送るに登録する] チェックボックス
        /// 変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkRegSendto_CheckedChanged(object sender, EventArgs e)
        {
            if (this._IsSetup)
            {
                return;
            }

            // Same as the startup shortcut, but it targets the SendTo folder and passes "/sendto"
            // as the shortcut's argument.
            Util.RemakeShortcut(ChkRegSendto.Checked
                , Application.ExecutablePath
                , Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), "ClockLauncher2.lnk")
                , "/sendto");
        }


        /// <summary>
        /// スタートアップフォルダを開く
        /// Click イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenStartup_Click(object sender, EventArgs e)
        {
            // Opens the current user's Startup folder so the shortcut can be checked there.
            Util.ProcessStart(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "");
        }


        /// <summary>
        /// 送るフォルダを開く
        /// Click イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenSendto_Click(object sender, EventArgs e)
        {
            // Opens the current user's SendTo folder.
            Util.ProcessStart(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), "");
        }

    }
}
