/*
 * A Windows Forms dialog that lists launcher items and hands the user's choice back to the caller.
 * The constructor fills the list from the caller's list, or from a built-in catalog when none is
 * given, or leaves it empty when storeapp is true. Each row is built by AddLvwItm, then InsLvwItm,
 * then SetLvwItm, which puts the BaseItem in the row's Tag and adds its icon to the shared image
 * list. After the dialog closes, the caller reads CheckedItems in multi-select mode or
 * SelectedItem in single-select mode. The unselect button returns OK but makes SelectedItem yield
 * null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2
{
    /// <summary>
    /// A modal picker whose outcome is the DialogResult set by the three button handlers, plus
    /// whatever CheckedItems or SelectedItem report afterwards.
    /// </summary>
    public class DlgFunc : System.Windows.Forms.Form
    {
        #region プロパティ

        /// <summary>
        /// 親フォームオブジェクト
        /// </summary>
        private CLaunchForm _CForm;

        /// <summary>
        /// 選択解除フラグ
        /// </summary>
        private bool _UnSelectFlag;
        /// <summary>
        /// チェックされたアイテムのリスト
        /// </summary>
        /// <returns></returns>
        public List<BaseItem> CheckedItems
        {
            // Builds a fresh list on every read by scanning all rows, so the result follows
            // display order.
            get
            {
                List<BaseItem> li = new List<BaseItem>();

                foreach (ListViewItem lvi in LvwItm.Items)
                    if (lvi.Checked) li.Add(lvi.Tag as BaseItem);

                // Returns an empty list, not null, when no row is checked.
                return li;
            }
        }

        /// <summary>
        /// Gives the item of the first selected row. MultiSelect is false in the designer, so at
        /// most one row can be selected.
        /// </summary>
        public BaseItem SelectedItem
        {
            get
            {
                // The flag set by BtnUnsel_Click takes priority over any actual selection, so the
                // caller gets DialogResult.OK together with null.
                if (_UnSelectFlag) return null;

                // Returns null when the user closed without selecting a row.
                if (LvwItm.SelectedItems == null || LvwItm.SelectedItems.Count == 0) return null;

                return LvwItm.SelectedItems[0].Tag as BaseItem;


            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// multiselectmode switches between check boxes and single selection. storeapp true skips
        /// adding items entirely. A null itmlist falls back to the built-in catalog below.
        /// </summary>
        public DlgFunc(CLaunchForm cf, List<BaseItem> itmlist = null, bool multiselectmode = true, bool storeapp = false)
        {
            // Must run first, because LvwItm, BtnUnsel and the image list are created inside
            // InitializeComponent.
            InitializeComponent();

            // Clones the shared application icon so this form holds its own Icon instance.
            this.Icon = (System.Drawing.Icon)Util.ICON_APP.Clone();
            this.Font = Util.DLG_FONT;
            //フォーム
            _CForm = cf;

            // In multi-select mode the user picks rows by ticking them. Otherwise the user picks
            // by selecting a single row.
            LvwItm.CheckBoxes = multiselectmode;

            // The unselect button only appears in single-select mode, where SelectedItem is the
            // result the caller reads.
            BtnUnsel.Visible = !multiselectmode;

            //アイテムの追加
            if (!storeapp)
            {
                // Caller items are added in the caller's order. The same BaseItem references
                // become the row Tags, so CheckedItems returns those objects.
                if (itmlist != null)
                {

                    foreach (BaseItem bi in itmlist)
                        AddLvwItm(bi);
                }
                else

                {
                    // Each catalog entry passes a type code cast to int, a display name, then
                    // three strings. Entries below put a path in the first string, a "file|number"
                    // icon spec in the second and arguments in the third.
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.CONTROL_ENV_FORM, "環境設定", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.CONTROL_TRIMMING_FORM, "トリミングツール", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.CONTROL_COLORPICKER_FORM, "スポイトツール", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.CONTROL_PAINTTOOLS_FORM, "ペイントツール", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.CONTROL_RULER_FORM, "定規ツール", "", "", ""));

                    //終了メニュー
                    BaseItem biG1 = new BaseItem(cf, (int)BaseItem.ECOMTYPE.MENU_POPUP, "Windows終了メニュー", "", "", "");
                    // ItemList must be assigned before children can be added. The children live
                    // only inside biG1, which becomes a single row.
                    biG1.ItemList = new List<BaseItem>();
                    biG1.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_SHUTDOWN, "シャットダウン", "", "", ""));
                    biG1.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.SEPARATOR, "───（区切り）───", "", "", ""));
                    biG1.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_REBOOT, "再起動", "", "", ""));
                    biG1.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_LOGOFF, "ログオフ", "", "", ""));
                    biG1.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_SLEEP, "スリープ", "", "", ""));
                    biG1.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_HIBERNATE, "休止状態", "", "", ""));
                    // Adds the popup together with its child list as one row.
                    AddLvwItm(biG1);


                    // The same Windows functions also appear as standalone rows, so they can be
                    // picked individually.
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_SHUTDOWN, "シャットダウン", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_REBOOT, "再起動", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_LOGOFF, "ログオフ", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_SLEEP, "スリープ", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_HIBERNATE, "休止状態", "", "", ""));
                    // Only the icon-spec string is filled here. The path and arguments stay empty.
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_FILERUN, "ファイル名を指定して実行", "", "shell32.dll|24", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_LOCKSCREEN, "ロック画面を表示", "", "shell32.dll|47", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_SCREENSEVER, "スクリーンセーバー", "", "shell32.dll|25", ""));


                    // This item carries both an icon spec and a child list. It becomes one row,
                    // like biG1.
                    BaseItem biEG = new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_OPTIMIZE, "ごみファイル掃除", "", "cleanmgr.exe|0", "");
                    biEG.ItemList = new List<BaseItem>();
                    biEG.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_EMPTYRECYCLEBIN, "ごみ箱を空にする", "", "", ""));
                    biEG.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_CLEARRECENT, "最近使った項目のクリア", "", "", ""));
                    // EXECUTE_FILE entries put the executable in the path slot and the command
                    // line in the last slot.
                    biEG.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "ディスククリーンアップ", "cleanmgr.exe", "cleanmgr.exe|0", "/verylowdisk"));
                    biEG.ItemList.Add(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "一時ファイル削除", "cmd.exe", "cmd.exe|0", @"/c ""del %temp%\*.* /s /q"""));
                    AddLvwItm(biEG);

                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_EMPTYRECYCLEBIN, "ごみ箱を空にする", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_CLEARRECENT, "最近使った項目のクリア", "", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "ディスククリーンアップ", "cleanmgr.exe", "cleanmgr.exe|0", "/verylowdisk"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "一時ファイル削除", "cmd.exe", "cmd.exe|0", @"/c ""del %temp%\*.* /s /q"""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.WINFUNC_CLIPSEARCH, "クリップサーチ", "", "shell32.dll|22", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.SEPARATOR, "───（区切り）───", "", "", ""));
                    AddLvwItm(new BaseItem(cf, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));

                    //フォルダ類
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "デスクトップ", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "", ""));
                    // Folder paths are resolved for the current user when the dialog is
                    // constructed. GetFolderPath returns an empty string for a folder that does
                    // not exist.
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "マイドキュメント", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "マイピクチャ", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "マイビデオ", Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "マイミュージック", Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "お気に入り", Environment.GetFolderPath(Environment.SpecialFolder.Favorites), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "送る", Environment.GetFolderPath(Environment.SpecialFolder.SendTo), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "スタートアップ", Environment.GetFolderPath(Environment.SpecialFolder.Startup), "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_KNOWNDIR, "最近使った項目", Environment.GetFolderPath(Environment.SpecialFolder.Recent), "", ""));

                    //システムフォルダ類
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_SHELLFOLDER, "マイコンピュータ", @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_SHELLFOLDER, "コントロールパネル", @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{21EC2020-3AEA-1069-A2DD-08002B30309D}", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_SHELLFOLDER, "プリンタ", @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\::{2227A280-3AEA-1069-A2DE-08002B30309D}", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_SHELLFOLDER, "ごみ箱", @"::{645FF040-5081-101B-9F08-00AA002F954E}", "", ""));

                    //管理ツール

                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "コマンドプロンプト", @"%windir%\system32\cmd.exe", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "リモートデスクトップ接続", @"%windir%\system32\mstsc.exe", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "デバイスマネージャー", @"%windir%\system32\devmgmt.msc", "", ""));
                    // The "/s" in the last slot is passed as the argument string, separately from
                    // the .msc path.
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "コンピューターの管理", @"%windir%\system32\compmgmt.msc", "", "/s"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "イベントビューアー", @"%windir%\system32\eventvwr.msc", "", "/s"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "サービス", @"%windir%\system32\services.msc", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "タスクマネージャー", @"%windir%\system32\taskmgr.exe", "", ""));
                    // The same executable appears in two entries, told apart only by the argument
                    // string ("/res" here, "/rel" next).
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "リソースモニター", @"%windir%\system32\perfmon.exe", "", "/res"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "信頼性モニター", @"%windir%\system32\perfmon.exe", "", "/rel"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "パフォーマンスモニター", @"%windir%\system32\perfmon.msc", "", "/s"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "タスクスケジューラ", @"%windir%\system32\taskschd.msc", "", "/s"));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "システム構成", @"%windir%\system32\msconfig.exe", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "システム情報", @"%windir%\system32\msinfo32.exe", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "レジストリエディター", @"%windir%\regedit.exe", "", ""));

                    //代表的なWindows設定
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "設定", @"ms-settings:home", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "システム＞ストレージ", @"ms-settings:storagesense", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "システム＞マルチタスク", @"ms-settings:multitasking", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "ネットワークとインターネット", @"ms-settings:network", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "個人用設定", @"ms-settings:personalization", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "アクセシビリティ", @"ms-settings:easeofaccess", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "プライバシーとセキュリティ", @"ms-settings:privacy", "", ""));
                    AddLvwItm(new BaseItem(cf, (int)BaseItem.ECOMTYPE.EXECUTE_FILE, "Windows Update", @"ms-settings:windowsupdate", "", ""));
                }
            }

        }

        /// <summary>
        /// 指定したアイテムをリストビューにセットし、そのインデックスを返す。
        /// </summary>
        /// <param name="itm">追加するあいてむ</param>
        /// <returns></returns>
        private int AddLvwItm(BaseItem itm)
        {
            // Inserting at the current Count is an append, so the returned index is that of the
            // new last row. For example, with 5 rows the new row gets index 5.
            return InsLvwItm(LvwItm.Items.Count, itm);
        }

        /// <summary>
        /// 指定した位置に指定したアイテムをリストビューにセットし、そのインデックスを返す。
        /// </summary>
        /// <param name="itm">追加するあいてむ</param>
        /// <returns></returns>
        private int InsLvwItm(int iidx, BaseItem itm)
        {
            //指定位置に挿入する。
            ListViewItem lvi = new ListViewItem(itm.Name);
            // The Tag and image index are set before the row is inserted, so the row shows its
            // icon as soon as it is added.
            SetLvwItm(lvi, itm);

            // An index greater than Items.Count makes Insert throw ArgumentOutOfRangeException.
            LvwItm.Items.Insert(iidx, lvi);
            // Returns the requested index as given, without reading the position back from the
            // list.
            return iidx;
        }


        /// <summary>
        /// 指定した作成途中のリストビューアイテムにアイテムデータから情報を設定する。
        /// </summary>
        /// <param name="lvi"></param>
        /// <param name="itm"></param>
        private void SetLvwItm(ListViewItem lvi, BaseItem itm)
        {
            // When either argument is null, the row is left unchanged: no Tag, no icon.
            if (lvi == null || itm == null) return;

            lvi.Text = itm.Name;
            lvi.Tag = itm;

            //アイコンを設定
            System.Drawing.Bitmap ib = itm.GetIcon(Util.ToDpiInt(16));
            if (ib == null) ib = itm.GetlviIcon(Util.ToDpiInt(16));
            // When both icon calls return null, ImageIndex keeps its default and the row shows no
            // image.
            if (ib != null)
            {
                // Takes the index as Count before adding, so it points at the image about to be
                // appended. For example, with 3 images the index is 3, and after Add the count is
                // 4. The image list is set to 16×16, so a larger DPI-scaled bitmap is resized to
                // that.
                lvi.ImageIndex = LvwItmImglist.Images.Count;
                LvwItmImglist.Images.Add(ib);
            }
        }
        #endregion
        #region イベント
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it.
            DialogResult = DialogResult.OK;
        }
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Closes with Cancel. The selection properties are not cleared and still reflect the
            // list's state.
            DialogResult = DialogResult.Cancel;
        }

        private void BtnUnsel_Click(object sender, EventArgs e)
        {
            // The flag is set before DialogResult, so it is already in place when the caller reads
            // SelectedItem after ShowDialog returns. Nothing resets it on this instance.
            _UnSelectFlag = true;
            DialogResult = DialogResult.OK;
        }




        #endregion

        #region デザイナ
        /// <summary>
        /// 必要なデザイナの変数
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the image list, because the list was constructed with
            // it. Disposing the container therefore releases the list's bitmaps.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Lets the base Form release its own handles and child controls.
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.LvwItmImglist = new System.Windows.Forms.ImageList(this.components);
            this.LvwItm = new CLaunch2.ListViewEx();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.BtnUnsel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(455, 320);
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
            this.BtnOk.Location = new System.Drawing.Point(365, 320);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(80, 30);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // LvwItmImglist
            // 
            this.LvwItmImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.LvwItmImglist.ImageSize = new System.Drawing.Size(16, 16);
            this.LvwItmImglist.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // LvwItm
            // 
            this.LvwItm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvwItm.CheckBoxes = true;
            this.LvwItm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColName});
            this.LvwItm.FullRowSelect = true;
            this.LvwItm.HideSelection = false;
            this.LvwItm.Location = new System.Drawing.Point(10, 10);
            this.LvwItm.MultiSelect = false;
            this.LvwItm.Name = "LvwItm";
            this.LvwItm.Size = new System.Drawing.Size(535, 300);
            this.LvwItm.SmallImageList = this.LvwItmImglist;
            this.LvwItm.TabIndex = 0;
            this.LvwItm.UseCompatibleStateImageBehavior = false;
            this.LvwItm.View = System.Windows.Forms.View.List;
            // 
            // ColName
            // 
            this.ColName.Text = "表示名";
            this.ColName.Width = 200;
            // 
            // BtnUnsel
            // 
            this.BtnUnsel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnUnsel.ForeColor = System.Drawing.Color.Red;
            this.BtnUnsel.Location = new System.Drawing.Point(20, 320);
            this.BtnUnsel.Name = "BtnUnsel";
            this.BtnUnsel.Size = new System.Drawing.Size(80, 30);
            this.BtnUnsel.TabIndex = 3;
            this.BtnUnsel.Text = "選択解除";
            this.BtnUnsel.UseVisualStyleBackColor = true;
            this.BtnUnsel.Click += new System.EventHandler(this.BtnUnsel_Click);
            // 
            // DlgFunc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 361);
            this.Controls.Add(this.BtnUnsel);
            this.Controls.Add(this.LvwItm);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgFunc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アイテム選択";
            this.ResumeLayout(false);

        }



        #endregion
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        /// <summary>
        /// The list view whose row Tags hold the BaseItem objects that the result properties
        /// return.
        /// </summary>
        private ListViewEx LvwItm;
        private System.Windows.Forms.ColumnHeader ColName;
        /// <summary>
        /// Row ImageIndex values are positions in this list, assigned in the order icons were added
        /// by SetLvwItm.
        /// </summary>
        private System.Windows.Forms.ImageList LvwItmImglist;
        /// <summary>
        /// Shown only in single-select mode. It closes the dialog with OK and a null SelectedItem.
        /// </summary>
        private System.Windows.Forms.Button BtnUnsel;
        #endregion
    }
}
