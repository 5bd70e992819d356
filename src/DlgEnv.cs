/*
 * Runs the settings dialog: a tree of page names on the left selects which settings page is shown
 * in the panel on the right. The constructor builds a preview launcher form, menu and calendar,
 * and clones the given settings bound to that preview form, so every page edits the clone rather
 * than the caller's object. Pages are created only when first selected, and each loads its values
 * from the clone once. GetEnv pulls values back from the pages that exist and returns a fresh
 * clone bound to the real form. FormClosing tears down the previews and then reports OK or Cancel
 * to the owning form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CLaunch2.Lib;


namespace CLaunch2
{
    /// <summary>
    /// 環境設定ダイアログ
    /// </summary>
    public partial class DlgEnv : Form
    {
        //セットアップ中フラグ
        private bool _IsSetup;

        //CLaunchEnvクラス
        private CLaunchEnv _CEnv;

        //CLaunchFormクラス
        private CLaunchForm _CForm;

        //CLaunchFormクラス（プレビュー用）
        private CLaunchForm _PrevCForm;

        //CLaunchMenuクラス（プレビュー用）
        private CLaunchMenu _PrevCMenu;

        //CLaunchCalクラス（プレビュー用）
        private CLaunchCal _PrevCal;
        /// <summary>
        /// Returns the preview form built in the constructor; FormClosing sets the field to null,
        /// so after closing this returns null.
        /// </summary>
        public CLaunchForm PrevCForm
        {
            get { return _PrevCForm; }
        }
        /// <summary>
        /// The preview menu is built on the preview form and, like it, becomes null once the dialog
        /// has closed.
        /// </summary>
        public CLaunchMenu PrevCMenu
        {
            get { return _PrevCMenu; }
        }
        /// <summary>
        /// The preview calendar is also built on the preview form and is null after closing.
        /// </summary>
        public CLaunchCal PrevCal
        {
            get { return _PrevCal; }
        }

        //定数
        //環境設定ページ名
        public const string EPNAME_CLITEM   = "ランチャーアイテム";
        /// <summary>
        /// Each page name is used three ways: as tree node text in InitTvwEnv, as a switch case in
        /// ChangeEnvPage, and as the match key in EnvPageName, so renaming one constant changes all
        /// three together.
        /// </summary>
        public const string EPNAME_DESIGN   = "デザイン";
        public const string EPNAME_DESIGN_BODY  = "ランチャー本体";
        public const string EPNAME_DESIGN_MENU  = "ランチャーメニュー";
        public const string EPNAME_HOOK         = "キーマウ";
        public const string EPNAME_HOOK_KMH     = "キーマウフック";
        public const string EPNAME_HOOK_GES     = "マウスジェスチャー";
        public const string EPNAME_HOOK_NVM     = "ナビマウス";
        public const string EPNAME_HOTKEY   = "ホットキー";
        public const string EPNAME_HOOKHKY  = "キーマウ／ホットキー共通";
        public const string EPNAME_CLIP     = "クリップボード";
        public const string EPNAME_CAL      = "カレンダー";
        public const string EPNAME_ALARM    = "アラーム";
        public const string EPNAME_MAIL     = "メールチェック";
        public const string EPNAME_CMD      = "コマンドランチャー";
        public const string EPNAME_ETC      = "その他";
        public const string EPNAME_OMK      = "おまけ";


        //環境設定ページ
        EnvPage.EnvPageItem     EPItem;
        /// <summary>
        /// Each page field stays null until its page is first selected in ChangeEnvPage;
        /// ChangeEnvPage and GetEnv test every one for null. EPNgpg holds the EnvPageKmHt page
        /// shown for EPNAME_HOOKHKY.
        /// </summary>
        EnvPage.EnvPageDesign   EPDesign;
        EnvPage.EnvPageHook     EPHook;
        EnvPage.EnvPageHotkey   EPHotkey;
        EnvPage.EnvPageKmHt     EPNgpg;
        EnvPage.EnvPageClip     EPClip;
        EnvPage.EnvPageCal      EPCal;
        EnvPage.EnvPageAlarm    EPAlarm;
        EnvPage.EnvPageMail     EPMail;
        EnvPage.EnvPageCmd      EPCmd;
        EnvPage.EnvPageEtc      EPEtc;
        EnvPage.EnvPageOmk      EPOmk;

        //環境設定ページ名
        public string EnvPageName
        {
            // Assumes a node is selected; SelectedNode is null before any selection is made.
            get { return TvwEnv.SelectedNode.Text; }
            set {
                // Searches only the top-level nodes and their direct children, the two levels
                // InitTvwEnv builds, and selects the first node whose text matches; a change of
                // selection raises AfterSelect, which leads to ChangeEnvPage.
                foreach (TreeNode n in TvwEnv.Nodes) {
                    if (n.Text == value) {
                        TvwEnv.SelectedNode = n;
                        return;
                    }
                    foreach (TreeNode cn in n.Nodes) {
                        if (cn.Text == value) {
                            TvwEnv.SelectedNode = cn;
                            return;
                        }
                    }
                }
                // A name that matches no node falls back to the first node, the launcher item
                // page.
                TvwEnv.SelectedNode = TvwEnv.Nodes[0];
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cf">CLaunchFormクラス</param>
        /// <param name="ce">CLaunchEnvクラス</param>
        public DlgEnv(CLaunchForm cf, CLaunchEnv ce)
        {
            // The designer controls must exist before InitTvwEnv fills the image list and tree
            // below.
            InitializeComponent();
            Icon = (Icon)Util.ICON_APP.Clone();
            Font = Util.DLG_FONT;
            DoubleBuffered = true;

            //プロパティセット
            _CForm  = cf;
            // The preview menu and calendar are both constructed on this preview form, which
            // FormClosing closes after them.
            _PrevCForm = new CLaunchForm(true);
            _PrevCMenu = new CLaunchMenu(_PrevCForm);
            _PrevCal = new CLaunchCal(_PrevCForm);
            // The pages edit this clone, not ce, so the caller's settings stay untouched unless
            // the owner takes the result of GetEnv after OK.
            _CEnv   = ce.Clone(_PrevCForm);   //プレビュー用

            // The preview form reads the same settings object that the pages edit.
            _PrevCForm.CEnv = _CEnv;  //プレビュー用

            //TreeView初期化
            InitTvwEnv();
        }

        /// <summary>
        /// Message 1025 is WM_USER + 1 (0x400 + 1); it brings this window to the foreground and is
        /// not passed on to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //他プロセスからのアクティベート要求（WM_USER + 1）
            if (m.Msg == 1025) {
                Util.SetForceForegroundWindow(m.HWnd);
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// [EnvDlg]Shown処理
        /// </summary>
        private void DlgEnvEx_Shown(object sender, EventArgs e)
        {
            // An empty saved rectangle means no saved bounds, so the dialog is centred on the
            // cursor instead.
            if (_CEnv.EnvDlgExRect != Rectangle.Empty) {
                // A saved size below 800x600 is not applied: for example a saved 700x650 rectangle
                // at (100,50) only moves the dialog to (100,50) and keeps the designer size.
                if (_CEnv.EnvDlgExRect.Width < 800 ||
                    _CEnv.EnvDlgExRect.Height < 600) {   //サイズが異常；位置のみ設定
                    Location = new Point(_CEnv.EnvDlgExRect.X, _CEnv.EnvDlgExRect.Y);
                }
                else {  //サイズ設定
                    this.Bounds = _CEnv.EnvDlgExRect;
                }
            }
            else {
                // Centres the dialog around the current mouse position.
                Util.CenterForm(this, Cursor.Position);
            }

            //画面内に収まるように調整
            Util.InnerDesktop(this, true, 0);

            // Focus starts in the tree so the keyboard can move between pages straight away.
            TvwEnv.Focus();
        }

        /// <summary>
        /// [EnvDlgEx]FormClosing処理
        /// </summary>
        private void DlgEnv_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DesignPage アンインストール
            EPDesign?.Uninit();

            //プレビュー用CLaunchForm破棄
            if (_PrevCal != null) {
                // The calendar and menu are closed before the preview form they were built on, and
                // each field is nulled so the public properties return null afterwards.
                _PrevCal.Close();
                _PrevCal = null;
            }
            if (_PrevCMenu != null) {
                _PrevCMenu.Close();
                _PrevCMenu = null;
            }
            if (_PrevCForm != null) {
                _PrevCForm.Close();
                _PrevCForm = null;
            }

            // Only BtnOk sets DialogResult to OK; every other way of closing reports Cancel to the
            // owning form, which is passed this dialog in both cases.
            if (DialogResult == DialogResult.OK)
                _CForm.DlgCEnv_Ok(this);
            else
                _CForm.DlgCEnv_Cancel(this);
        }

        //パブリックメソッド
        /// <summary>
        /// 環境設定ダイアログから入力した環境設定情報を取得
        /// </summary>
        /// <returns>CLaunchEnvクラス</returns>
        public CLaunchEnv GetEnv()
        {
            //各ページの設定取得
            EPItem?.GetEnv();
            // Each page that was ever opened writes its control values into _CEnv; pages never
            // opened are null and skipped, leaving their settings as cloned. The returned object
            // is a new clone bound to _CForm, separate from the preview-bound _CEnv.
            EPDesign?.GetEnv();
            EPHook?.GetEnv();
            EPHotkey?.GetEnv();
            EPNgpg?.GetEnv();
            EPClip?.GetEnv();
            EPCal?.GetEnv();
            EPAlarm?.GetEnv();
            EPMail?.GetEnv();
            EPCmd?.GetEnv();
            EPEtc?.GetEnv();
            EPOmk?.GetEnv();

            //CLaunchEnvのクローンを取得
            return _CEnv.Clone(_CForm);
        }

        /// <summary>
        /// オンラインヘルプリンク処理
        /// </summary>
        private void LnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Help is handled by the owning launcher form.
            _CForm.AppHelp();
        }

        /// <summary>
        /// 確定ボタンクリック処理
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so FormClosing sees OK and calls DlgCEnv_Ok.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 閉じるボタンクリック処理
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Sets Cancel before Close so FormClosing calls DlgCEnv_Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// TreeView初期化
        /// </summary>
        private void InitTvwEnv()
        {
            //ライブラリからアイコン画像を取得
            TvwEnvImglist.Images.Clear();
            // The order of these 17 icons fixes their indexes 0 to 16, which the TreeNode
            // constructors below use for image and selected image; clearing first keeps the
            // indexes correct if the list already had images.
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_clitem.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_design.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_design_body.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_design_menu.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_hook.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_hook_kmh.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_hook_ges.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_hook_nvm.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_hotkey.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_hookhky.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_clip.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_cal.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_alarm.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_mail.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_cmd.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_etc.ico"));
            TvwEnvImglist.Images.Add(Util.GetResIcon("CLaunch2.Res.env_omk.ico"));

            //TreeViewにツリーノードを追加
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_CLITEM, 0, 0));
            // The design and hook nodes each hold child nodes; parent and children all lead to one
            // shared page, opened on the tab named by the node.
            TreeNode tvn = new TreeNode(EPNAME_DESIGN, 1, 1);
            tvn.Nodes.Add(new TreeNode(EPNAME_DESIGN_BODY, 2, 2));
            tvn.Nodes.Add(new TreeNode(EPNAME_DESIGN_MENU, 3, 3));
            TvwEnv.Nodes.Add(tvn);
            tvn = new TreeNode(EPNAME_HOOK, 4, 4);
            tvn.Nodes.Add(new TreeNode(EPNAME_HOOK_KMH, 5, 5));
            tvn.Nodes.Add(new TreeNode(EPNAME_HOOK_GES, 6, 6));
            tvn.Nodes.Add(new TreeNode(EPNAME_HOOK_NVM, 7, 7));
            TvwEnv.Nodes.Add(tvn);
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_HOTKEY, 8, 8));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_HOOKHKY, 9, 9));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_CLIP, 10, 10));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_CAL, 11, 11));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_ALARM, 12, 12));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_MAIL, 13, 13));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_CMD, 14, 14));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_ETC, 15, 15));
            TvwEnv.Nodes.Add(new TreeNode(EPNAME_OMK, 16, 16));
            // Expanding every node keeps the child pages visible and clickable from the start.
            TvwEnv.ExpandAll();
        }

        /// <summary>
        /// TreeView変更時処理
        /// </summary>
        private void TvwEnv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //セットアップ中ならリターン
            if (_IsSetup) return;

            //選択ノードなしならリターン
            if (TvwEnv.SelectedNode == null) return;

            //ページを変更
            ChangeEnvPage(TvwEnv.SelectedNode.Text);
        }

        /// <summary>
        /// ページを変更；外部からの変更要求用
        /// </summary>
        /// <param name="epname">変更先ページ名</param>
        public void ChangeEnvPage(string epname)
        {
            //既存のページをクリア
            if (EPItem != null)   EPItem.Visible       = false;
            // Every page created so far is hidden first, so after a known name exactly one page is
            // visible; a name not in the switch leaves all pages hidden.
            if (EPDesign != null) EPDesign.Visible     = false;
            if (EPHook != null)   EPHook.Visible       = false;
            if (EPHotkey != null) EPHotkey.Visible     = false;
            if (EPNgpg != null)   EPNgpg.Visible       = false;
            if (EPClip != null)   EPClip.Visible       = false;
            if (EPCal != null)    EPCal.Visible        = false;
            if (EPAlarm != null)  EPAlarm.Visible      = false;
            if (EPMail != null)   EPMail.Visible       = false;
            if (EPCmd != null)    EPCmd.Visible        = false;
            if (EPEtc != null)    EPEtc.Visible        = false;
            if (EPOmk != null)    EPOmk.Visible        = false;

            //選択された項目のページを開く
            switch (epname)
            {
                // First selection creates the page, docks it to fill PnlEnvPage and loads it from
                // _CEnv once; later selections only show it again, so edits kept in its controls
                // survive switching pages until GetEnv reads them.
                case EPNAME_CLITEM:
                    if (EPItem == null) {
                        EPItem = new EnvPage.EnvPageItem(this, _CForm);
                        EPItem.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPItem);

                        //環境設定情報をセット
                        EPItem.SetEnv(_CEnv);
                    }
                    EPItem.Visible = true;
                    break;

                // The parent name and both child names reach the same page; ChangeTabPage is given
                // the exact name so the page can pick the matching tab.
                case EPNAME_DESIGN:
                case EPNAME_DESIGN_BODY:
                case EPNAME_DESIGN_MENU:
                    if (EPDesign == null) {
                        EPDesign = new EnvPage.EnvPageDesign(this, _CForm);
                        EPDesign.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPDesign);

                        //環境設定情報をセット
                        EPDesign.SetEnv(_CEnv);
                    }
                    EPDesign.ChangeTabPage(epname);
                    EPDesign.Visible = true;
                    break;

                // All four hook names share one page, and ChangeTabPage receives the selected name
                // to choose the tab.
                case EPNAME_HOOK:
                case EPNAME_HOOK_KMH:
                case EPNAME_HOOK_GES:
                case EPNAME_HOOK_NVM:
                    if (EPHook == null) {
                        EPHook = new EnvPage.EnvPageHook(this, _CForm);
                        EPHook.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPHook);

                        //環境設定情報をセット
                        EPHook.SetEnv(_CEnv);
                    }
                    // ChangeTabPage is called on every selection, not only on creation, so moving
                    // between child nodes switches tabs on the existing page.
                    EPHook.ChangeTabPage(epname); 
                    EPHook.Visible = true;
                    break;

                case EPNAME_HOTKEY:
                    if (EPHotkey == null) {
                        EPHotkey = new EnvPage.EnvPageHotkey(this, _CForm);
                        EPHotkey.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPHotkey);

                        //環境設定情報をセット
                        EPHotkey.SetEnv(_CEnv);
                    }
                    EPHotkey.Visible = true;
                    break;

                // The shared key/mouse and hotkey name maps to EnvPageKmHt, stored in EPNgpg.
                case EPNAME_HOOKHKY:
                    if (EPNgpg == null) {
                        EPNgpg = new EnvPage.EnvPageKmHt(this, _CForm);
                        EPNgpg.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPNgpg);

                        //環境設定情報をセット
                        EPNgpg.SetEnv(_CEnv);
                    }
                    EPNgpg.Visible = true;
                    break;

                case EPNAME_CLIP:
                    if (EPClip == null) {
                        EPClip = new EnvPage.EnvPageClip(this, _CForm);
                        EPClip.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPClip);

                        //環境設定情報をセット
                        EPClip.SetEnv(_CEnv);
                    }
                    EPClip.Visible = true;
                    break;

                case EPNAME_CAL:
                    if (EPCal == null) {
                        EPCal = new EnvPage.EnvPageCal(this, _CForm);
                        EPCal.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPCal);

                        //環境設定情報をセット
                        EPCal.SetEnv(_CEnv);
                    }
                    EPCal.Visible = true;
                    break;

                case EPNAME_ALARM:
                    if (EPAlarm == null) {
                        EPAlarm = new EnvPage.EnvPageAlarm(this, _CForm);
                        EPAlarm.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPAlarm);

                        //環境設定情報をセット
                        EPAlarm.SetEnv(_CEnv);
                    }
                    EPAlarm.Visible = true;
                    break;

                case EPNAME_MAIL:
                    if (EPMail == null) {
                        EPMail = new EnvPage.EnvPageMail(this, _CForm);
                        EPMail.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPMail);

                        //環境設定情報をセット
                        EPMail.SetEnv(_CEnv);
                    }
                    EPMail.Visible = true;
                    break;

                case EPNAME_CMD:
                    if (EPCmd == null) {
                        EPCmd = new EnvPage.EnvPageCmd(this, _CForm);
                        EPCmd.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPCmd);

                        //環境設定情報をセット
                        EPCmd.SetEnv(_CEnv);
                    }
                    EPCmd.Visible = true;
                    break;

                case EPNAME_ETC:
                    if (EPEtc == null) {
                        EPEtc = new EnvPage.EnvPageEtc(this, _CForm);
                        EPEtc.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPEtc);

                        //環境設定情報をセット
                        EPEtc.SetEnv(_CEnv);
                    }
                    EPEtc.Visible = true;
                    break;

                case EPNAME_OMK:
                    if (EPOmk == null) {
                        EPOmk = new EnvPage.EnvPageOmk(this, _CForm);
                        EPOmk.Dock = DockStyle.Fill;
                        PnlEnvPage.Controls.Add(EPOmk);

                        //環境設定情報をセット
                        EPOmk.SetEnv(_CEnv);
                    }
                    EPOmk.Visible = true;
                    break;

                // A name with no case, such as one passed from outside that matches no constant,
                // leaves the panel empty.
                default:
                    break;
            }
        }   //end of ChangeEnvPage()
    }
}
