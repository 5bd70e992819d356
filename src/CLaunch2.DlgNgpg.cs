/*
 * Defines a modal settings dialog for a program path with enable and active-window-only flags, and
 * KeyMouAct, a small record of an action type, a path and an option string. The dialog only
 * mirrors its controls through properties: the caller fills them, shows the dialog and reads them
 * back when the result is OK. KeyMouAct turns its numeric type into display text through Util
 * lookup tables and copies itself. It also round-trips type, path and option through XmlDocEx
 * attributes, converting type-10 entries into newer type and option pairs on read.
 */
using System;
using System.Windows.Forms;

namespace CLaunch2
{
    public class DlgNgpg : Form
    {
        private CLaunchForm _CForm;
        private CLaunchEnv _CEnv;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.CheckBox ChkEnable;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button BtnPath;
        private System.Windows.Forms.TextBox TbxPath;
        private System.Windows.Forms.CheckBox ChkOnlyActive;

        /// <summary>
        /// These properties read and write control state directly, so values set before ShowDialog
        /// appear in the form and values read afterwards reflect the user's edits, whatever the
        /// dialog result.
        /// </summary>
        public bool Chked
        {
            get { return this.ChkEnable.Checked; }
            set { this.ChkEnable.Checked = value; }
        }

        public string Fullpath
        {
            get { return this.TbxPath.Text; }
            set { this.TbxPath.Text = value; }
        }

        public bool OnlyActive
        {
            get { return this.ChkOnlyActive.Checked; }
            set { this.ChkOnlyActive.Checked = value; }
        }

        public DlgNgpg(CLaunchForm cf, CLaunchEnv ce)
        {
            InitializeComponent();
            // Clones the shared application icon so this form holds its own Icon instance.
            this.Icon = (System.Drawing.Icon)Util.ICON_APP.Clone();
            this.Font = Util.DLG_FONT;

            this._CForm = cf;
            this._CEnv = ce;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it and returns OK to ShowDialog;
            // no field is validated first.
            this.DialogResult = DialogResult.OK;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Opens a picker for exe, lnk or any file, starting from the current text with environment
        /// variables expanded by Util.GetEnvexpPath; cancelling returns null and leaves the text
        /// unchanged, otherwise the chosen file's full path replaces it.
        /// </summary>
        private void BtnPath_Click(object sender, EventArgs e)
        {
            System.IO.FileInfo ofinf;
            ofinf = Util.OpenFileDialog(this, "プログラム選択",
                "プログラム (*.exe)|*.exe" +
                "|ショートカットファイル (*.lnk)|*.lnk" +
                "|すべてのファイル (*.*)|*.*",
                Util.GetEnvexpPath(this.TbxPath.Text), true);
            if (ofinf == null) return;
            this.TbxPath.Text = ofinf.FullName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.ChkEnable = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ChkOnlyActive = new System.Windows.Forms.CheckBox();
            this.TbxPath = new System.Windows.Forms.TextBox();
            this.BtnPath = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(450, 150);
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
            this.BtnOk.Location = new System.Drawing.Point(360, 150);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(80, 30);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // ChkEnable
            // 
            this.ChkEnable.Location = new System.Drawing.Point(120, 30);
            this.ChkEnable.Name = "ChkEnable";
            this.ChkEnable.Size = new System.Drawing.Size(165, 20);
            this.ChkEnable.TabIndex = 0;
            this.ChkEnable.Text = "この設定を有効にする";
            this.ChkEnable.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.groupBox1.Controls.Add(this.ChkOnlyActive);
            this.groupBox1.Controls.Add(this.TbxPath);
            this.groupBox1.Controls.Add(this.BtnPath);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ChkEnable);
            this.groupBox1.Location = new System.Drawing.Point(-5, -10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(565, 150);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // ChkOnlyActive
            // 
            this.ChkOnlyActive.Location = new System.Drawing.Point(120, 55);
            this.ChkOnlyActive.Name = "ChkOnlyActive";
            this.ChkOnlyActive.Size = new System.Drawing.Size(265, 20);
            this.ChkOnlyActive.TabIndex = 19;
            this.ChkOnlyActive.Text = "アクティブ（最前面ウインドウ）の時のみ有効にする";
            this.ChkOnlyActive.UseVisualStyleBackColor = true;
            // 
            // TbxPath
            // 
            this.TbxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TbxPath.Location = new System.Drawing.Point(120, 80);
            this.TbxPath.Name = "TbxPath";
            this.TbxPath.Size = new System.Drawing.Size(420, 19);
            this.TbxPath.TabIndex = 18;
            // 
            // BtnPath
            // 
            this.BtnPath.Location = new System.Drawing.Point(25, 80);
            this.BtnPath.Name = "BtnPath";
            this.BtnPath.Size = new System.Drawing.Size(90, 20);
            this.BtnPath.TabIndex = 17;
            this.BtnPath.Text = "プログラム選択";
            this.BtnPath.UseVisualStyleBackColor = true;
            this.BtnPath.Click += new System.EventHandler(this.BtnPath_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(120, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(330, 20);
            this.label3.TabIndex = 16;
            this.label3.Text = "※完全一致だけでなく、ワイルドカード（*）を使うこともできます";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DlgNgpg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 191);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgNgpg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "無効プログラム設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>コマンドの拡張情報</summary>
    public class KeyMouAct
    {
        /// <summary>
        /// Names for some ActType codes; ActType itself is a plain int, and codes such as 2, 5, 6,
        /// 7, 12, 15, 17 and 18 used by PathStr and TypeConvert have no name here.
        /// </summary>
        public enum ActTypeList
        {
            Function = 1,
            File = 3,
            Clipboard = 4,
            KeyCmd = 8,
            WndCtrl = 9,
            FunctionMenu = 10,
            FolderMenu = 11,
            VolCtrl = 13,
            Memo = 14,
            Calendar = 16,
            ColorPicker = 19,
            MoveMPointer = 20,
        }

        /// <summary>
        /// Action kind; 0 means the action is unused, as IsUse reports.
        /// </summary>
        public int ActType;
        public string ActPath = "";
        /// <summary>
        /// Option key looked up in a per-type Util list by PathStr, or a key command for type 8.
        /// </summary>
        public string OptType = "";
        /// <summary>
        /// ClsPopm and Tag are held in memory only; WriteXml and ReadXml do not touch them.
        /// </summary>
        public bool ClsPopm;
        public object Tag;

        public bool IsUse { get { return (this.ActType != 0); } }
        public string ActStr { get { return Util.KMTypeStr(this.ActType); } }
        /// <summary>
        /// Display text for the action's target: types 2, 5, 6, 7, 12, 15, 17 and 18 have none,
        /// option types map OptType through their Util list, type 8 formats a key command, and
        /// every other type, such as 1 or 3, shows ActPath.
        /// </summary>
        public string PathStr
        {
            get
            {
                switch (this.ActType)
                {
                    case 2:
                    case 5:
                    case 6:
                    case 7:
                    case 12:
                    case 15:
                    case 17:
                    case 18:
                        return "";
                    case 20:
                        return Util.KMOptStr(this.OptType, Util.KM_MVMP_LIST);
                    case 16:
                        return Util.KMOptStr(this.OptType, Util.KM_CAL_LIST);
                    case 19:
                        return Util.KMOptStr(this.OptType, Util.KM_COLPIC_LIST);
                    case 4:
                        return Util.KMOptStr(this.OptType, Util.KM_CLIP_LIST);
                    case 9:
                        return Util.KMOptStr(this.OptType, Util.KM_WNDCTRL_LIST);
                    case 10:
                        return Util.KMOptStr(this.OptType, Util.KM_FUNCMENU_LIST);
                    case 13:
                        return Util.KMOptStr(this.OptType, Util.KM_VOL_LIST);
                    case 14:
                        return Util.KMOptStr(this.OptType, Util.KM_MEMO_LIST);
                    case 8:
                        return Util.KMKeyCmdStr(this.OptType);
                }
                return this.ActPath;
            }
        }
        public string ActPathStr
        {
            get
            {
                // Types 3, 4, 8, 9 and 10 show their target text from PathStr; every other type
                // shows its type name from ActStr.
                if (this.ActType == 3
                        || this.ActType == 4
                        || this.ActType == 8
                        || this.ActType == 9
                        || this.ActType == 10)
                    return this.PathStr;
                else
                    return this.ActStr;
            }
        }

        /// <summary>
        /// new
        /// </summary>
        public KeyMouAct()
        {
        }

        /// <summary>
        /// new
        /// </summary>
        public KeyMouAct(int acttype, string actpath = "", string opttype = "", bool clspopm = false, object tag = null)
        {
            this.ActType = acttype;
            this.ActPath = actpath;
            this.OptType = opttype;
            this.ClsPopm = clspopm;
            this.Tag = tag;
        }

        /// <summary>
        /// コマンドの拡張情報を複製する
        /// </summary>
        public KeyMouAct Clone()
        {
            // Shallow copy: the strings are immutable, but Tag refers to the same object as in the
            // source.
            return new KeyMouAct()
            {
                ActType = this.ActType,
                ActPath = this.ActPath,
                OptType = this.OptType,
                ClsPopm = this.ClsPopm,
                Tag = this.Tag
            };
        }
        public void WriteXml(XmlDocEx doc, System.Xml.XmlElement el)
        {
            // Persists only type, path and opt as attributes of el.
            doc.SetAttributeInt(el, "type", this.ActType);
            doc.SetAttributeStr(el, "path", this.ActPath, "");
            doc.SetAttributeStr(el, "opt", this.OptType, "");
        }
        public void ReadXml(XmlDocEx doc, System.Xml.XmlNode nd)
        {
            // Missing attributes default to 0 and empty strings; the values then pass through
            // TypeConvert, so a stored type 10 never remains 10 after reading.
            this.ActType = doc.GetAttributeInt(nd, "type", 0);
            this.ActPath = doc.GetAttributeStr(nd, "path", "");
            this.OptType = doc.GetAttributeStr(nd, "opt", "");
            this.TypeConvert();
        }

        /// <summary>
        /// 旧型式のコマンドタイプ定義をタイプとオプションに分割する
        /// </summary>
        public void TypeConvert()
        {
            // Only type 10 is rewritten, with each known option mapped to a new type and option:
            // for example opt "8" becomes type 14 with opt "1", and "10" becomes type 16 with opt
            // "1".
            if (this.ActType == 10)
            {
                switch (this.OptType)
                {
                    case "1":
                        this.ActType = 12;
                        this.OptType = "";
                        break;
                    case "2":
                        this.ActType = 13;
                        this.OptType = "0";
                        break;
                    case "3":
                        this.ActType = 14;
                        this.OptType = "0";
                        break;
                    case "8":
                        this.ActType = 14;
                        this.OptType = "1";
                        break;
                    case "9":
                        this.ActType = 14;
                        this.OptType = "2";
                        break;
                    case "4":
                        this.ActType = 15;
                        this.OptType = "";
                        break;
                    case "5":
                        this.ActType = 16;
                        this.OptType = "0";
                        break;
                    case "10":
                        this.ActType = 16;
                        this.OptType = "1";
                        break;
                    case "6":
                        this.ActType = 17;
                        this.OptType = "";
                        break;
                    case "7":
                        this.ActType = 18;
                        this.OptType = "";
                        break;
                    case "11":
                        this.ActType = 19;
                        this.OptType = "0";
                        break;
                    case "12":
                        this.ActType = 19;
                        this.OptType = "1";
                        break;
                    case "13":
                        this.ActType = 19;
                        this.OptType = "2";
                        break;
                    case "14":
                        this.ActType = 19;
                        this.OptType = "3";
                        break;
                    case "15":
                        this.ActType = 19;
                        this.OptType = "4";
                        break;
                    default:
                        // Unknown options, including an empty one, set the type to 0, so IsUse
                        // turns false.
                        this.ActType = 0;
                        this.OptType = "";
                        break;
                }
            }
        }
    }
}
