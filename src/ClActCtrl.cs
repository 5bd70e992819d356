/*
 * Edits one KeyMouAct setting. An action-type combo decides which other inputs are shown: a path
 * box with a browse button, an option combo, and a hotkey control for the KeyCmd hotkey option.
 * SetClActCtrl loads a setting by first selecting the type, which refills the option list, and
 * then the option and hotkey. GetClActCtrl reads the controls back into a new KeyMouAct. OptType
 * holds the chosen option id, and for KeyCmd hotkeys the hotkey as well, as comma-separated text.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using CLaunch2.Item;

namespace CLaunch2
{
    public class ClActCtrl : UserControl
    {
        #region プロパティ
        /// <summary>
        /// Returns 0 when nothing is selected. The setter selects the first item with a matching
        /// Type and leaves the selection unchanged if none matches.
        /// </summary>
        public int ActType
        {
            get
            {
                if (CmbAct.SelectedItem == null)
                    return 0;
                return ((Util.TypeItem)CmbAct.SelectedItem).Type;
            }
            set
            {
                foreach (object item in CmbAct.Items)
                {
                    if (((Util.TypeItem)item).Type == value)
                    {
                        CmbAct.SelectedItem = item;
                        break;
                    }
                }
            }
        }
        public string ActPath
        {
            get { return TbxPath.Text; }
        }
        /// <summary>
        /// Holds the option as the decimal text of the item's Type, or "0" with no selection. The
        /// setter parses the value with Util.ToInt and ignores ids that are not in the current
        /// list.
        /// </summary>
        private string OptId
        {
            get
            {
                if (CmbOptId.SelectedItem == null)
                    return 0.ToString();
                return ((Util.TypeItem)CmbOptId.SelectedItem).Type.ToString();
            }
            set
            {
                foreach (object item in CmbOptId.Items)
                {
                    if (((Util.TypeItem)item).Type == Util.ToInt(value))
                    {
                        CmbOptId.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        // OptTypeが要らなくなったので、その場しのぎの実装です。
        public string OptType
        {
            get
            { 
                // Only the eight types listed here and KeyCmd store an option. For KeyCmd with the
                // Hotkey option, HkcHky.HkKeyStr is appended after a comma; every other type
                // stores an empty string.
                if (ActType == (int)KeyMouAct.ActTypeList.Clipboard || 
                    ActType == (int)KeyMouAct.ActTypeList.FunctionMenu ||
                    ActType == (int)KeyMouAct.ActTypeList.WndCtrl ||
                    ActType == (int)KeyMouAct.ActTypeList.VolCtrl ||
                    ActType == (int)KeyMouAct.ActTypeList.Memo ||
                    ActType == (int)KeyMouAct.ActTypeList.Calendar ||
                    ActType == (int)KeyMouAct.ActTypeList.ColorPicker ||
                    ActType == (int)KeyMouAct.ActTypeList.MoveMPointer)
                    return OptId;
                if (ActType == (int)KeyMouAct.ActTypeList.KeyCmd)
                {
                    if (OptId == ((int)Util.KeyCmdAct.Hotkey).ToString())
                        return OptId + "," + HkcHky.HkKeyStr;
                    return OptId;
                }
                return "";
            }
        }
        #endregion

        public ClActCtrl()
        {
            // The option combo and hotkey control stay hidden until a type selection makes
            // CmbAct_SelectedIndexChanged show them.
            InitializeComponent();
            CmbAct.Items.AddRange(Util.KM_TYPE_LIST);
            CmbOptId.Visible = false;
            HkcHky.Visible = false;
        }
        public KeyMouAct GetClActCtrl()
        {
            return new KeyMouAct()
            {
                ActType = ActType,
                ActPath = ActPath,
                OptType = OptType
            };
        }
        // 動作設定設定
        public void SetClActCtrl(KeyMouAct kma, CLaunchForm cf = null, CLaunchEnv ce = null)
        {
            SetClActCtrl(kma.ActType, kma.ActPath, kma.OptType, cf, ce);
        }
        /// <summary>
        /// The form and environment arguments are kept only for the Function browse dialog. Any
        /// exception is logged, which can leave the controls partly set.
        /// </summary>
        public void SetClActCtrl(int type, string path, string opttype = "", CLaunchForm cf = null, CLaunchEnv ce = null)
        {
            try
            {
                _CForm = cf;
                _CEnv = ce;
                // Must come before OptId. Changing the selection raises
                // CmbAct_SelectedIndexChanged, which clears and refills CmbOptId and selects its
                // first item, so an option set earlier would be lost.
                ActType = type;
                TbxPath.Text = path;
                if (ActType == (int)KeyMouAct.ActTypeList.Clipboard ||
                    ActType == (int)KeyMouAct.ActTypeList.FunctionMenu ||
                    ActType == (int)KeyMouAct.ActTypeList.WndCtrl ||
                    ActType == (int)KeyMouAct.ActTypeList.VolCtrl ||
                    ActType == (int)KeyMouAct.ActTypeList.Memo ||
                    ActType == (int)KeyMouAct.ActTypeList.Calendar ||
                    ActType == (int)KeyMouAct.ActTypeList.ColorPicker ||
                    ActType == (int)KeyMouAct.ActTypeList.MoveMPointer)
                {
                    OptId = opttype;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.KeyCmd)
                {
                    string cmd = "";
                    int key = 0;
                    int mod = 0;
                    // Splits text of the form "command,key,modifier", with missing parts left as
                    // "" or 0. For example, "5,65,2" gives command "5", key 65 and modifier 2,
                    // while an empty string selects no matching option and clears the hotkey to
                    // 0,0.
                    if (opttype != null && opttype.Length > 0)
                    {
                        string[] opttypes = opttype.Split(',');
                        if (opttypes.Length >= 1)
                            cmd = opttypes[0];
                        if (opttypes.Length >= 2)
                            key = Util.ToInt(opttypes[1]);
                        if (opttypes.Length >= 3)
                            mod = Util.ToInt(opttypes[2]);
                    }
                    OptId = cmd;
                    HkcHky.SetHotKey(key, mod);
                }
            }
            catch (Exception ex)
            {
                Util.WriteErr(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        // 動作選択変更
        private void CmbAct_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Path表示
            if (ActType == (int)KeyMouAct.ActTypeList.File ||
                ActType == (int)KeyMouAct.ActTypeList.Function ||
                ActType == (int)KeyMouAct.ActTypeList.FolderMenu)
            {
                // The path box and browse button appear only for File, Function and FolderMenu,
                // the same three types that BtnPath_Click handles.
                TbxPath.Visible = true;
                BtnPath.Visible = true;
            }
            else
            {
                TbxPath.Visible = false;
                BtnPath.Visible = false;
            }
            // CmbOptId表示
            if (ActType == (int)KeyMouAct.ActTypeList.Clipboard ||
                ActType == (int)KeyMouAct.ActTypeList.KeyCmd ||
                ActType == (int)KeyMouAct.ActTypeList.FunctionMenu ||
                ActType == (int)KeyMouAct.ActTypeList.WndCtrl ||
                ActType == (int)KeyMouAct.ActTypeList.VolCtrl ||
                ActType == (int)KeyMouAct.ActTypeList.Memo ||
                ActType == (int)KeyMouAct.ActTypeList.Calendar ||
                ActType == (int)KeyMouAct.ActTypeList.ColorPicker ||
                ActType == (int)KeyMouAct.ActTypeList.MoveMPointer)
            {
                // Refills the option list for the new type and selects its first entry, so any
                // option chosen under the previous type is dropped.
                CmbOptId.Items.Clear();
                if (ActType == (int)KeyMouAct.ActTypeList.Clipboard)
                {
                    CmbOptId.Items.AddRange(Util.KM_CLIP_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.FunctionMenu)
                {
                    CmbOptId.Items.AddRange(Util.KM_FUNCMENU_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.KeyCmd)
                {
                    CmbOptId.Items.AddRange(Util.KM_KEYCMD_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.WndCtrl)
                {
                    CmbOptId.Items.AddRange(Util.KM_WNDCTRL_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.VolCtrl)
                {
                    CmbOptId.Items.AddRange(Util.KM_VOL_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.Memo)
                {
                    CmbOptId.Items.AddRange(Util.KM_MEMO_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.Calendar)
                {
                    CmbOptId.Items.AddRange(Util.KM_CAL_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.ColorPicker)
                {
                    CmbOptId.Items.AddRange(Util.KM_COLPIC_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                else if (ActType == (int)KeyMouAct.ActTypeList.MoveMPointer)
                {
                    CmbOptId.Items.AddRange(Util.KM_MVMP_LIST);
                    CmbOptId.SelectedIndex = 0;
                }
                CmbOptId.Visible = true;
            }
            else
            {
                CmbOptId.Visible = false;
            }
            // HkcHky表示
            if (ActType == (int)KeyMouAct.ActTypeList.KeyCmd && OptId == ((int)Util.KeyCmdAct.Hotkey).ToString())
            {
                // This check is repeated in CmbOptId_SelectedIndexChanged, so the hotkey control
                // follows changes to either combo.
                HkcHky.Visible = true;
            }
            else
            {
                HkcHky.Visible = false;
            }
        }
        // DDL変更
        private void CmbOptId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // HkcHky表示
            if (ActType == (int)KeyMouAct.ActTypeList.KeyCmd && OptId == ((int)Util.KeyCmdAct.Hotkey).ToString())
            {
                HkcHky.Visible = true;
            }
            else
            {
                HkcHky.Visible = false;
            }
        }
        // パス指定ボタン
        private void BtnPath_Click(object sender, EventArgs e)
        {
            // Each branch writes to TbxPath only after a confirmed choice; cancelling any dialog
            // leaves the existing path as it is.
            switch (ActType)
            {
                case (int)KeyMouAct.ActTypeList.File:
                    // exeファイル
                    FileInfo fi = Util.OpenFileDialog(ParentForm, "プログラム選択",
                        "プログラム (*.exe)|*.exe|ショートカットファイル (*.lnk)|*.lnk|すべてのファイル (*.*)|*.*", TbxPath.Text);
                    if (fi == null)
                        return;
                    TbxPath.Text = fi.FullName;
                    break;

                case (int)KeyMouAct.ActTypeList.Function:
                    if (_CForm == null)
                        return;
                    if (_CEnv == null)
                        return;
                    // Does nothing unless SetClActCtrl was given both a form and an environment.
                    // The dialog lists the grouped items from the environment's ItemList.
                    DlgFunc df = new DlgFunc(_CForm, _CEnv.GetGrpItems(_CEnv.ItemList), false);
                    if (df.ShowDialog(this) != DialogResult.OK)
                        return;
                    // An OK with no item selected clears the path instead of keeping the old
                    // value.
                    if (df.SelectedItem != null)
                        TbxPath.Text = df.SelectedItem.Name;
                    else
                        TbxPath.Text = "";
                    break;

                case (int)KeyMouAct.ActTypeList.FolderMenu:
                    // フォルダ
                    DirectoryInfo di = Util.FolderBrowserDialog(ParentForm, "フォルダメニューに登録するフォルダを選択してください。");
                    if (di == null )
                        return;
                    TbxPath.Text = di.FullName;
                    break;

            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox CmbAct;
        private System.Windows.Forms.Button BtnPath;
        private System.Windows.Forms.TextBox TbxPath;
        private System.Windows.Forms.ComboBox CmbOptId;
        private HotKeyCtrl HkcHky;
        /// <summary>
        /// Set on every SetClActCtrl call, so omitting the arguments clears them and disables the
        /// Function browse.
        /// </summary>
        private CLaunchForm _CForm;
        private CLaunchEnv _CEnv;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.CmbAct = new System.Windows.Forms.ComboBox();
            this.BtnPath = new System.Windows.Forms.Button();
            this.TbxPath = new System.Windows.Forms.TextBox();
            this.CmbOptId = new System.Windows.Forms.ComboBox();
            this.HkcHky = new CLaunch2.HotKeyCtrl();
            this.SuspendLayout();
            // 
            // CmbAct
            // 
            this.CmbAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbAct.FormattingEnabled = true;
            this.CmbAct.Location = new System.Drawing.Point(0, 0);
            this.CmbAct.Name = "CmbAct";
            this.CmbAct.Size = new System.Drawing.Size(125, 20);
            this.CmbAct.TabIndex = 0;
            this.CmbAct.SelectedIndexChanged += new System.EventHandler(this.CmbAct_SelectedIndexChanged);
            // 
            // BtnPath
            // 
            this.BtnPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnPath.Location = new System.Drawing.Point(415, 0);
            this.BtnPath.Name = "BtnPath";
            this.BtnPath.Size = new System.Drawing.Size(40, 20);
            this.BtnPath.TabIndex = 2;
            this.BtnPath.Text = "...";
            this.BtnPath.UseVisualStyleBackColor = true;
            this.BtnPath.Click += new System.EventHandler(this.BtnPath_Click);
            // 
            // TbxPath
            // 
            this.TbxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxPath.Location = new System.Drawing.Point(125, 0);
            this.TbxPath.Name = "TbxPath";
            this.TbxPath.Size = new System.Drawing.Size(290, 19);
            this.TbxPath.TabIndex = 1;
            // 
            // CmbOptId
            // 
            this.CmbOptId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbOptId.FormattingEnabled = true;
            this.CmbOptId.Location = new System.Drawing.Point(125, 0);
            this.CmbOptId.Name = "CmbOptId";
            this.CmbOptId.Size = new System.Drawing.Size(150, 20);
            this.CmbOptId.TabIndex = 3;
            this.CmbOptId.SelectedIndexChanged += new System.EventHandler(this.CmbOptId_SelectedIndexChanged);
            // 
            // HkcHky
            // 
            this.HkcHky.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HkcHky.Location = new System.Drawing.Point(275, 0);
            this.HkcHky.Name = "HkcHky";
            this.HkcHky.Size = new System.Drawing.Size(180, 20);
            this.HkcHky.TabIndex = 4;
            // 
            // ClActCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.HkcHky);
            this.Controls.Add(this.CmbOptId);
            this.Controls.Add(this.CmbAct);
            this.Controls.Add(this.BtnPath);
            this.Controls.Add(this.TbxPath);
            this.Name = "ClActCtrl";
            this.Size = new System.Drawing.Size(455, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

    }
}
