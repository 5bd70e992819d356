/*
 * An About dialog that shows the app name, version and owner, the change history read from
 * ReadMe.txt, and a log tab built from the tab-separated log file. The first constructor starts a
 * background task that runs Util.ChkNewVer and then posts WM_UPDATECHK to this window. WndProc
 * handles that message on the UI thread and reveals LnkNewVer. The log is read into _LogList only
 * the first time the log tab is shown. FillLvwLog rebuilds the list view from that cache whenever
 * a level checkbox changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Linq;

namespace CLaunch2
{
  /// <summary>
  /// CLaunch2のバージョン情報
  /// </summary>
  public class DlgVerInfo:Form
  {
    /// <summary>
    /// 新しいバージョンチェック完了メッセージ
    /// </summary>
    const int WM_UPDATECHK = 0x0400 + 4;

    public DlgVerInfo(bool displogtab)
    {
      InitializeComponent();
      Init();

      // The check runs off the UI thread, so its result comes back only through the posted
      // message, never by touching controls directly.
      Task.Run(() =>
      {
        // 少し待ってから、新しいバージョンをチェックする
        Thread.Sleep(1000);
        Util.ChkNewVer();
        Util.PostMessage(this.Handle, WM_UPDATECHK, IntPtr.Zero, IntPtr.Zero);
      });

      if(displogtab)
      {
        // The handler is also called directly so the log is read before the dialog is shown. Its
        // null check on _LogList keeps the log from being read twice if the change event also
        // fires.
        TabInfo.SelectedIndex = 1;
        TabInfo_SelectedIndexChanged(TabInfo, EventArgs.Empty);
      }
    }

    /// <summary>
    /// スキップ：この時に新しいバージョンありのダイアログ
    /// </summary>
    /// <param name="chkverinfo">バージョン情報</param>
    public DlgVerInfo(string chkverinfo)
    {
      InitializeComponent();
      Init();

      // This constructor starts no version check. The caller's text is shown at once and stays
      // visible.
      LnkNewVer.Text = chkverinfo;
      LnkNewVer.Visible = true;
    }


    /// <summary>
    /// 初期化
    /// </summary>
    void Init()
    {
      this.Icon = (Icon)Util.ICON_APP.Clone();
      this.Font = Util.DLG_FONT;

      // 情報
      PbxAppIcon.Image = Util.ICON_APP.ToBitmap();
      // This overwrites the placeholder text set by the designer.
      LblAppName.Text = $"{Util.CL2_TITLE}" + $"  Version: {Util.CL2_VER}";
      LblAppOwner.Text = Util.CL2_OWNER;

      // ReadMe
      string filenm = Application.StartupPath + @"\ReadMe.txt";
      try
      {
        using(StreamReader rd =  new StreamReader(filenm, Encoding.UTF8))
        {
          string s = rd.ReadToEnd();
          int i = s.IndexOf("©galterex");
          // The history starts 12 characters past the start of the marker. If the marker is
          // missing, i is -1 and the text starts at index 11. A file shorter than that makes
          // Substring throw, which lands in the catch below.
          TbxHistory.Text = s.Substring(i + 12);
        }
      }
      catch(Exception e)
      {
        Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
        TbxHistory.Text = $"{filenm} 読み込みに失敗しました。";
      }

      // ログのイメージリスト
      LvwLogImglist.Images.Add(Util.GetIcon(@"imageres.dll|76", 16));  // 通知
      // The order of these Add calls sets image indexes 0 to 3, in the order notice, error, alert,
      // debug. FillLvwLog depends on this order when it sets icon to 0, 1, 2 or 3.
      LvwLogImglist.Images.Add(Util.GetIcon(@"imageres.dll|93", 16));  // エラー
      LvwLogImglist.Images.Add(Util.GetIcon(@"imageres.dll|79", 16));  // 警告
      LvwLogImglist.Images.Add(Util.GetIcon(@"imageres.dll|64", 16));  // デバック

      // The designer checks these boxes, so they are unchecked and hidden here. As a result
      // FillLvwLog always skips Alert and Debug records, and only Notice and Error can be toggled.
      ChkAlert.Checked = false;
      ChkAlert.Visible = false;

      ChkDebug.Checked = false;
      ChkDebug.Visible = false;
    }


    /// <summary>
    /// メッセージ処理
    /// </summary>
    /// <param name="m">メッセージ</param>
    protected override void WndProc(ref Message m)
    {
      // The custom message is consumed here and not passed on to base.WndProc.
      if(m.Msg == WM_UPDATECHK)
      {
        // 新しいバージョン情報
        if(Util.CL2_CHKVER_INFO != null && Util.CL2_CHKVER_INFO.Length > 0)
        {
          // A null or empty CL2_CHKVER_INFO leaves the link hidden.
          LnkNewVer.Text = Util.CL2_CHKVER_INFO;
          LnkNewVer.Visible = true;
        }
      }
      else
      {
        base.WndProc(ref m);
      }
    }


    /// <summary>
    /// 閉じるボタン処理
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void BtnOk_Click(object sender, EventArgs e)
    {
      DialogResult  = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// 閉じるボタンクリック
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void BtnClose_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// HPボタン処理
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void LnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Util.ProcessStart(LnkWebsite.Text, "", false);
      Close();
    }

    /// <summary>
    /// 新しいバージョンのボタン処理
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void LnkNewVer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // This opens Util.CL2_DL_URL, not the link's own text.
      Util.ProcessStart(Util.CL2_DL_URL, "", false);
      Close();
    }


    /// <summary>
    /// ログタブがクリックされたら、ログを表示
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void TabInfo_SelectedIndexChanged(object sender, EventArgs e)
    {
      switch(TabInfo.SelectedIndex)
      {
        case 0:
          break;

        // Index 1 is TpLog. A null _LogList means the log has never been loaded. After a clear the
        // list is empty but not null, so the file is not read again.
        case 1:
          // ログが未表示だったら、ログを表示する
          if(_LogList == null)
          {
            ReadLog();
            FillLvwLog();
          }
          break;
      }
    }


    /// <summary>
    /// ログをクリアするボタン処理
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void BtnClsLog_Click(object sender, EventArgs e)
    {
      // The file is deleted only on Yes. The cache and the view are then emptied to match.
      if(MsgBox.ShowDialog(this, "ログファイルを削除します。\r\nよろしいですか？", "ログファイル削除確認", MsgBox.IconStat.Question, 0) ==  DialogResult.Yes)
      {
        string path = Path.Combine(CLaunchEnv.LogPath, CLaunchEnv.LogFilenm);
        if(File.Exists(path))
        {
          File.Delete(path);
        }
        _LogList?.Clear();
        LvwLog.Items.Clear();
      }
    }


    /// <summary>
    /// ログファイル読み込み
    /// </summary>
    void ReadLog()
    {
      // An existing list is reused and cleared, so rereading never keeps stale records.
      if(_LogList == null)
      {
        _LogList = new List<string[]>();
      }
      else
      {
        _LogList.Clear();
      }

      // ログファイル
      string path = Path.Combine(CLaunchEnv.LogPath, CLaunchEnv.LogFilenm);
      try
      {
        // エラーログ読み込み
        if(File.Exists(path))
        {
          // ファイルが存在していたら読み込み
          using(StreamReader sr = new StreamReader(path, Encoding.GetEncoding("UTF-8")))
          {
            // 読み込めるデータが無くなる(Peek() == -1)まで
            while(sr.Peek() != -1)
            {
              // ログを読み込んで、リストに入れる
              string s = sr.ReadLine();
              if(s != null)
              {
                string[] rec = s.Split('\t');
                // Only lines with exactly six tab-separated fields are kept; all others are
                // dropped without notice. Field 0 is the timestamp, field 1 is the level name, and
                // fields 2 to 5 fill the remaining columns.
                if(rec != null && rec.Length == 6)
                {
                  _LogList.Add(rec);
                }
              }
            }
          }
        }
      }
      catch(Exception e)
      {
        // Records read before the exception stay in _LogList.
        Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
      }
    }


    /// <summary>
    /// エラーログをリストビューに表示
    /// </summary>
    void FillLvwLog()
    {
      LvwLog.Items.Clear();
      if(_LogList == null || _LogList.Count == 0)
      {
        return;
      }

			LvwLog.BeginUpdate();
			// Reversing the list shows the last lines of the file first.
			foreach(string[] s in _LogList.Reverse<string[]>())
      {
        int icon;

        // Levels are matched against the Util.LogStat enum names. Any other text in field 1 is
        // treated as a notice.
        if(s[1] == Util.LogStat.Error.ToString())
        {
          if(ChkError.Checked == false)
          {
            continue;
          }
          icon = 1;
        }
        else if(s[1] == Util.LogStat.Alert.ToString())
        {
          if(ChkAlert.Checked == false)
          {
            continue;
          }
          icon = 2;
        }
        else if(s[1] == Util.LogStat.Debug.ToString())
        {
          if(ChkDebug.Checked == false)
          {
            continue;
          }
          icon = 3;
        }
        else
        {
          if(ChkNotice.Checked == false)
          {
            continue;
          }
          icon = 0;
        }

        var item = new ListViewItem();
        // Only the first 19 characters of the timestamp are shown. Field 0 must be at least that
        // long, or Substring throws.
        item.Text = s[0].Substring(0, 19);
        item.ImageIndex = icon;
        // These fill ColVer, ColMeth, ColLib and ColText in that order. ColVer and ColLib are only
        // 3 pixels wide.
        item.SubItems.AddRange(new string[] {s[2], s[3], s[4], s[5]});
        LvwLog.Items.Add(item);
      }
			LvwLog.EndUpdate();
		}
    /// <summary>
    /// All four level checkboxes share this handler. Each toggle re-filters the cached records and
    /// does not reread the file.
    /// </summary>
    private void ChkNotice_CheckedChanged(object sender, EventArgs e)
    {
      FillLvwLog();
    }



    /// <summary>
    /// リストビューダブルクリックで、ログファイルを開く
    /// </summary>
    /// <param name="sender">イベント発生オブジェクト</param>
    /// <param name="e">イベント</param>
    void LvwLog_DoubleClick(object sender, EventArgs e)
    {
      // Double-clicking opens the whole log file through Util.ProcessStart, whichever row is
      // selected.
      Util.ProcessStart(Path.Combine(CLaunchEnv.LogPath, CLaunchEnv.LogFilenm), "", false);
    }


    /// <summary>
    /// リソースの解放
    /// </summary>
    /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.BtnClose = new System.Windows.Forms.Button();
      this.LblAppOwner = new System.Windows.Forms.Label();
      this.LnkWebsite = new System.Windows.Forms.LinkLabel();
      this.PbxAppIcon = new System.Windows.Forms.PictureBox();
      this.LblAppName = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.LnkNewVer = new System.Windows.Forms.LinkLabel();
      this.TabInfo = new System.Windows.Forms.TabControl();
      this.TpHis = new System.Windows.Forms.TabPage();
      this.TbxHistory = new System.Windows.Forms.TextBox();
      this.TpLog = new System.Windows.Forms.TabPage();
      this.BtnClsLog = new System.Windows.Forms.Button();
      this.ChkDebug = new System.Windows.Forms.CheckBox();
      this.LvwLogImglist = new System.Windows.Forms.ImageList(this.components);
      this.ChkAlert = new System.Windows.Forms.CheckBox();
      this.ChkNotice = new System.Windows.Forms.CheckBox();
      this.ChkError = new System.Windows.Forms.CheckBox();
      this.LvwLog = new CLaunch2.ListViewEx();
      this.ColDate = new System.Windows.Forms.ColumnHeader();
      this.ColVer = new System.Windows.Forms.ColumnHeader();
      this.ColMeth = new System.Windows.Forms.ColumnHeader();
      this.ColLib = new System.Windows.Forms.ColumnHeader();
      this.ColText = new System.Windows.Forms.ColumnHeader();
      ((System.ComponentModel.ISupportInitialize)(this.PbxAppIcon)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.TabInfo.SuspendLayout();
      this.TpHis.SuspendLayout();
      this.TpLog.SuspendLayout();
      this.SuspendLayout();
      // 
      // BtnClose
      // 
      this.BtnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.BtnClose.Location = new System.Drawing.Point(235, 340);
      this.BtnClose.Name = "BtnClose";
      this.BtnClose.Size = new System.Drawing.Size(80, 30);
      this.BtnClose.TabIndex = 0;
      this.BtnClose.Text = "閉じる";
      this.BtnClose.UseVisualStyleBackColor = true;
      this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
      // 
      // LblAppOwner
      // 
      this.LblAppOwner.Location = new System.Drawing.Point(85, 30);
      this.LblAppOwner.Name = "LblAppOwner";
      this.LblAppOwner.Size = new System.Drawing.Size(190, 15);
      this.LblAppOwner.TabIndex = 1;
      this.LblAppOwner.Text = "© galterex";
      this.LblAppOwner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LnkWebsite
      // 
      this.LnkWebsite.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.LnkWebsite.Location = new System.Drawing.Point(85, 45);
      this.LnkWebsite.Name = "LnkWebsite";
      this.LnkWebsite.Size = new System.Drawing.Size(190, 15);
      this.LnkWebsite.TabIndex = 2;
      this.LnkWebsite.TabStop = true;
      this.LnkWebsite.Text = "https://www.homepage.example/";
      this.LnkWebsite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LnkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkWebsite_LinkClicked);
      // 
      // PbxAppIcon
      // 
      this.PbxAppIcon.Location = new System.Drawing.Point(35, 25);
      this.PbxAppIcon.Name = "PbxAppIcon";
      this.PbxAppIcon.Size = new System.Drawing.Size(32, 32);
      this.PbxAppIcon.TabIndex = 5;
      this.PbxAppIcon.TabStop = false;
      // 
      // LblAppName
      // 
      this.LblAppName.Location = new System.Drawing.Point(85, 15);
      this.LblAppName.Name = "LblAppName";
      this.LblAppName.Size = new System.Drawing.Size(190, 15);
      this.LblAppName.TabIndex = 0;
      this.LblAppName.Text = "ClockLauncer2  Version: 1.0.0.0";
      this.LblAppName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
      this.groupBox1.Controls.Add(this.LnkNewVer);
      this.groupBox1.Controls.Add(this.LblAppOwner);
      this.groupBox1.Controls.Add(this.LnkWebsite);
      this.groupBox1.Controls.Add(this.LblAppName);
      this.groupBox1.Controls.Add(this.PbxAppIcon);
      this.groupBox1.Controls.Add(this.TabInfo);
      this.groupBox1.Location = new System.Drawing.Point(-5, -10);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(560, 345);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      // 
      // LnkNewVer
      // 
      this.LnkNewVer.ActiveLinkColor = System.Drawing.Color.Red;
      this.LnkNewVer.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.LnkNewVer.LinkColor = System.Drawing.Color.Red;
      this.LnkNewVer.Location = new System.Drawing.Point(280, 45);
      this.LnkNewVer.Name = "LnkNewVer";
      this.LnkNewVer.Size = new System.Drawing.Size(220, 15);
      this.LnkNewVer.TabIndex = 6;
      this.LnkNewVer.TabStop = true;
      this.LnkNewVer.Text = "新しいバージョンがあります（Ver 1.1）";
      this.LnkNewVer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LnkNewVer.Visible = false;
      this.LnkNewVer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkNewVer_LinkClicked);
      // 
      // TabInfo
      // 
      this.TabInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.TabInfo.Controls.Add(this.TpHis);
      this.TabInfo.Controls.Add(this.TpLog);
      this.TabInfo.Location = new System.Drawing.Point(10, 65);
      this.TabInfo.Name = "TabInfo";
      this.TabInfo.SelectedIndex = 0;
      this.TabInfo.Size = new System.Drawing.Size(540, 270);
      this.TabInfo.TabIndex = 8;
      this.TabInfo.SelectedIndexChanged += new System.EventHandler(this.TabInfo_SelectedIndexChanged);
      // 
      // TpHis
      // 
      this.TpHis.Controls.Add(this.TbxHistory);
      this.TpHis.Location = new System.Drawing.Point(4, 22);
      this.TpHis.Name = "TpHis";
      this.TpHis.Size = new System.Drawing.Size(532, 244);
      this.TpHis.TabIndex = 0;
      this.TpHis.Text = "更新履歴";
      this.TpHis.UseVisualStyleBackColor = true;
      // 
      // TbxHistory
      // 
      this.TbxHistory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
      this.TbxHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.TbxHistory.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TbxHistory.Location = new System.Drawing.Point(0, 0);
      this.TbxHistory.Multiline = true;
      this.TbxHistory.Name = "TbxHistory";
      this.TbxHistory.ReadOnly = true;
      this.TbxHistory.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.TbxHistory.Size = new System.Drawing.Size(532, 244);
      this.TbxHistory.TabIndex = 7;
      // 
      // TpLog
      // 
      this.TpLog.Controls.Add(this.BtnClsLog);
      this.TpLog.Controls.Add(this.ChkDebug);
      this.TpLog.Controls.Add(this.LvwLog);
      this.TpLog.Controls.Add(this.ChkAlert);
      this.TpLog.Controls.Add(this.ChkNotice);
      this.TpLog.Controls.Add(this.ChkError);
      this.TpLog.Location = new System.Drawing.Point(4, 22);
      this.TpLog.Name = "TpLog";
      this.TpLog.Size = new System.Drawing.Size(532, 244);
      this.TpLog.TabIndex = 1;
      this.TpLog.Text = "ログ";
      this.TpLog.UseVisualStyleBackColor = true;
      // 
      // BtnClsLog
      // 
      this.BtnClsLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnClsLog.Location = new System.Drawing.Point(460, 220);
      this.BtnClsLog.Name = "BtnClsLog";
      this.BtnClsLog.Size = new System.Drawing.Size(65, 20);
      this.BtnClsLog.TabIndex = 9;
      this.BtnClsLog.Text = "ログクリア";
      this.BtnClsLog.UseVisualStyleBackColor = true;
      this.BtnClsLog.Click += new System.EventHandler(this.BtnClsLog_Click);
      // 
      // ChkDebug
      // 
      this.ChkDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ChkDebug.Checked = true;
      this.ChkDebug.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChkDebug.Location = new System.Drawing.Point(165, 220);
      this.ChkDebug.Name = "ChkDebug";
      this.ChkDebug.Size = new System.Drawing.Size(60, 20);
      this.ChkDebug.TabIndex = 3;
      this.ChkDebug.Text = "デバッグ";
      this.ChkDebug.UseVisualStyleBackColor = true;
      this.ChkDebug.CheckedChanged += new System.EventHandler(this.ChkNotice_CheckedChanged);
      // 
      // LvwLogImglist
      // 
      this.LvwLogImglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      this.LvwLogImglist.ImageSize = new System.Drawing.Size(16, 16);
      this.LvwLogImglist.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // ChkAlert
      // 
      this.ChkAlert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ChkAlert.Checked = true;
      this.ChkAlert.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChkAlert.Location = new System.Drawing.Point(115, 220);
      this.ChkAlert.Name = "ChkAlert";
      this.ChkAlert.Size = new System.Drawing.Size(50, 20);
      this.ChkAlert.TabIndex = 2;
      this.ChkAlert.Text = "警告";
      this.ChkAlert.UseVisualStyleBackColor = true;
      this.ChkAlert.CheckedChanged += new System.EventHandler(this.ChkNotice_CheckedChanged);
      // 
      // ChkNotice
      // 
      this.ChkNotice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ChkNotice.Checked = true;
      this.ChkNotice.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChkNotice.Location = new System.Drawing.Point(10, 220);
      this.ChkNotice.Name = "ChkNotice";
      this.ChkNotice.Size = new System.Drawing.Size(50, 20);
      this.ChkNotice.TabIndex = 0;
      this.ChkNotice.Text = "通知";
      this.ChkNotice.UseVisualStyleBackColor = true;
      this.ChkNotice.CheckedChanged += new System.EventHandler(this.ChkNotice_CheckedChanged);
      // 
      // ChkError
      // 
      this.ChkError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.ChkError.Checked = true;
      this.ChkError.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChkError.Location = new System.Drawing.Point(60, 220);
      this.ChkError.Name = "ChkError";
      this.ChkError.Size = new System.Drawing.Size(55, 20);
      this.ChkError.TabIndex = 1;
      this.ChkError.Text = "エラー";
      this.ChkError.UseVisualStyleBackColor = true;
      this.ChkError.CheckedChanged += new System.EventHandler(this.ChkNotice_CheckedChanged);
      // 
      // LvwLog
      // 
      this.LvwLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.LvwLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDate,
            this.ColVer,
            this.ColMeth,
            this.ColLib,
            this.ColText});
      this.LvwLog.FullRowSelect = true;
      this.LvwLog.HideSelection = false;
      this.LvwLog.Location = new System.Drawing.Point(5, 5);
      this.LvwLog.MultiSelect = false;
      this.LvwLog.Name = "LvwLog";
      this.LvwLog.Size = new System.Drawing.Size(520, 210);
      this.LvwLog.SmallImageList = this.LvwLogImglist;
      this.LvwLog.TabIndex = 4;
      this.LvwLog.UseCompatibleStateImageBehavior = false;
      this.LvwLog.View = System.Windows.Forms.View.Details;
      this.LvwLog.DoubleClick += new System.EventHandler(this.LvwLog_DoubleClick);
      // 
      // ColDate
      // 
      this.ColDate.Text = "日時";
      this.ColDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.ColDate.Width = 140;
      // 
      // ColVer
      // 
      this.ColVer.Text = "バージョン";
      this.ColVer.Width = 3;
      // 
      // ColMeth
      // 
      this.ColMeth.Text = "メソッド";
      this.ColMeth.Width = 120;
      // 
      // ColLib
      // 
      this.ColLib.Text = "例外発生個所";
      this.ColLib.Width = 3;
      // 
      // ColText
      // 
      this.ColText.Text = "メッセージ";
      this.ColText.Width = 320;
      // 
      // DlgVerInfo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(549, 381);
      this.Controls.Add(this.BtnClose);
      this.Controls.Add(this.groupBox1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgVerInfo";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "バージョン情報";
      ((System.ComponentModel.ISupportInitialize)(this.PbxAppIcon)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.TabInfo.ResumeLayout(false);
      this.TpHis.ResumeLayout(false);
      this.TpHis.PerformLayout();
      this.TpLog.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Null means the log has not been loaded yet. Otherwise it holds one six-field array per valid
    /// log line, in file order.
    /// </summary>
    private List<string[]> _LogList;

    #endregion
    /// <summary>
    /// This container owns LvwLogImglist and is disposed in Dispose.
    /// </summary>
    private IContainer components;
    private Button BtnClose;
    private Label LblAppName;
    private PictureBox PbxAppIcon;
    private LinkLabel LnkWebsite;
    private Label LblAppOwner;
    private GroupBox groupBox1;
    private LinkLabel LnkNewVer;
    private TextBox TbxHistory;
    private TabControl TabInfo;
    private TabPage TpHis;
    private TabPage TpLog;
    private ListViewEx LvwLog;
    private ColumnHeader ColDate;
    private ColumnHeader ColVer;
    private ColumnHeader ColMeth;
    private ColumnHeader ColLib;
    private ColumnHeader ColText;
    private ImageList LvwLogImglist;
    private CheckBox ChkDebug;
    private CheckBox ChkAlert;
    private CheckBox ChkError;
    private CheckBox ChkNotice;
    private Button BtnClsLog;
  }
}
