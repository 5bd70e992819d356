/*
 * Mail-check settings page: SetEnv copies a CLaunchEnv into the controls, the user edits them, and
 * GetEnv writes them back into that same env object. Each account row stores its
 * MailChkItem.MailAcc in Tag, so the add and edit dialogs and GetLvwMailAcc all work on those
 * instances. The alert-type combo index decides which path controls are enabled, which file dialog
 * opens and what the test button does. GetEnv returns false until SetEnv has stored an env.
 */
using CLaunch2.Item;

namespace CLaunch2.EnvPage {

// メール設定ページクラス

public class EnvPageMail : EnvPageBase {		// ----- ver 1.65.0 -----

  private System.ComponentModel.IContainer components;

  private System.Windows.Forms.GroupBox GbxMailAcc;
  private System.Windows.Forms.Button    BtnDownMailAcc;
  private System.Windows.Forms.Button    BtnUpMailAcc;
  private System.Windows.Forms.Button    BtnAddMailAcc;
  private System.Windows.Forms.Button    BtnDelMailAcc;
  private ListViewEx    LvwMailAcc;
  private System.Windows.Forms.ColumnHeader ColMailSrv;
  private System.Windows.Forms.ColumnHeader ColMailAcc;
  private System.Windows.Forms.ColumnHeader ColMailPort;
  private System.Windows.Forms.ColumnHeader ColMailSet;
  private System.Windows.Forms.CheckBox  ChkUseMailChk;
  private System.Windows.Forms.GroupBox  GbxMailChk;
  private System.Windows.Forms.TextBox  TbxMailAlertPath;
  private System.Windows.Forms.Button    BtnMailAlertTest;
  private System.Windows.Forms.Button    BtnMailAlertPath;
  private System.Windows.Forms.Label    label42;
  private System.Windows.Forms.ComboBox  CmbMailAlertType;
  private System.Windows.Forms.TextBox  TbxMailSoft;
  private System.Windows.Forms.Button    BtnMailSoft;
  private System.Windows.Forms.Label    label15;
  private System.Windows.Forms.NumericUpDown  NudMailChkMin;
  private System.Windows.Forms.Label    label16;


// ***** 初期化 *****

  public EnvPageMail (DlgEnv de, CLaunchForm cf) {
    // InitializeComponent must run first because it creates every control the later lines and
    // handlers touch.
    InitializeComponent();
    PnlFixViewPoint.SendToBack();
    _DlgEnv = de;
    _CForm = cf;
  }

  // 環境設定のセットアップ
  public override bool SetEnv (CLaunchEnv env) {
    // 保存
    _CEnv = env;  _IsSetup = true;
    // Any exception while filling controls is logged and turns into a false result. For example, a
    // MailChkMin above 1440 makes NudMailChkMin.Value throw, and a MailAlertType outside -1..6
    // makes SelectedIndex throw. The finally block clears _IsSetup in both cases.
    try {
      ChkUseMailChk.Checked = _CEnv.UseMailChk;
      NudMailChkMin.Value = _CEnv.MailChkMin;
      CmbMailAlertType.SelectedIndex = _CEnv.MailAlertType;
      TbxMailAlertPath.Text = _CEnv.MailAlertPath;
      TbxMailSoft.Text = _CEnv.MailSoft;
      FillLvwMailAcc(_CEnv.MailAccList);
      // The handler is called directly because setting Checked to its current value raises no
      // CheckedChanged. With UseMailChk false on a fresh page, no event would fire and both group
      // boxes would stay enabled.
      ChkUseMailChk_CheckedChanged(null, System.EventArgs.Empty);
      return true;
    }
    catch (System.Exception ex) {
      Util.WriteErr(this.GetType().Name +"."+ System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
      return false;
    }
    finally { _IsSetup = false; }
  }

  // 環境設定の取得
  public override bool GetEnv() {		// ダイアログの内容を環境に保存
    if (_CEnv == null) return false;
    _CEnv.UseMailChk = ChkUseMailChk.Checked;
    // The up-down has no decimal places and a designer range of 0..1440, so the conversion yields
    // a whole number of minutes.
    _CEnv.MailChkMin = System.Convert.ToInt32(NudMailChkMin.Value);
    _CEnv.MailAlertType = CmbMailAlertType.SelectedIndex;
    _CEnv.MailAlertPath = TbxMailAlertPath.Text;
    _CEnv.MailSoft = TbxMailSoft.Text;
    // The list holds the same MailAcc objects that sit in the row Tags, in the order shown, with
    // Chk taken from each row's checkbox.
    _CEnv.MailAccList = GetLvwMailAcc();
    return true;
  }


// ***** コントロール制御とイベント処理 *****

  // チェック使用切替
  private void ChkUseMailChk_CheckedChanged (object sender, System.EventArgs e) {
    // Disabling a group box also disables every control inside it.
    GbxMailChk.Enabled = ChkUseMailChk.Checked;
    GbxMailAcc.Enabled = ChkUseMailChk.Checked;
  }

  // 新着メール通知方法
  private void CmbMailAlertType_SelectedIndexChanged (object sender, System.EventArgs e) {
    // All path controls start disabled. Only the program, sound, and sound-plus-message types (2,
    // 3, 4) re-enable them. The test button is disabled only for index 0.
    TbxMailAlertPath.Enabled = false;
    BtnMailAlertPath.Enabled = false;
    BtnMailAlertTest.Enabled = (CmbMailAlertType.SelectedIndex == 0 ? false : true);
    switch (CmbMailAlertType.SelectedIndex) {
    case 0: break;
    case 1: break;
    case 5: break;
    case 6: break;

    case 2:
    case 3:
    case 4:
      TbxMailAlertPath.Enabled = true;
      BtnMailAlertPath.Enabled = true;
      break;
    }
  }

  // 新着メール通知フォルダ選択
  private void BtnMailAlertPath_Click (object sender, System.EventArgs e) {
    System.IO.FileInfo fi;
    // Program type opens an executable/shortcut filter, both sound types open an audio filter.
    // Other indices do nothing here.
    switch (CmbMailAlertType.SelectedIndex) {
    case 0: break;
    case 1: break;
    case 5: break;

    case 2:
      fi = Util.OpenFileDialog(this.ParentForm, "プログラム選択",
      "プログラム (*.exe)|*.exe|ショートカットファイル (*.lnk)|*.lnk|すべてのファイル (*.*)|*.*",
      TbxMailAlertPath.Text);
      // A cancelled dialog leaves the existing path untouched.
      if (fi == null) return;
      TbxMailAlertPath.Text = fi.FullName;
      break;

    case 3:
    case 4:
      fi = Util.OpenFileDialog(this.ParentForm, "音声ファイル選択",
      "音声ファイル (*.wav;*.mp3;*.mid)|*.wav;*.mp3;*.mid|すべてのファイル (*.*)|*.*",
      TbxMailAlertPath.Text);
      if (fi == null) return;
      TbxMailAlertPath.Text = fi.FullName;
      break;
    }
  }

  // 新着メール通知テスト
  private void BtnMailAlertTest_Click (object sender, System.EventArgs e) {
    switch (CmbMailAlertType.SelectedIndex) {
    case 0: break;

    case 1:		// メッセージボックス
    case 4:		// 音声＋メッセージボックス
      // Type 4 starts the sound file and then shows the same sample message box as type 1. The
      // sample text carries the current time and a literal "n" in place of a count.
      if (CmbMailAlertType.SelectedIndex == 4) { Util.WmpPlay(TbxMailAlertPath.Text); }
      MsgBox.ShowMailAlert(_CForm, System.DateTime.Now.ToString("[HH: mm] ") + "n 件のメールが届いています", "新着メール");
      break;

    case 2:		// プログラム実行
      Util.ProcessStart(TbxMailAlertPath.Text);
      break;

    case 3:		// 音声ファイル再生
      Util.WmpPlay(TbxMailAlertPath.Text);
      break;

    case 5:		// 内蔵メールビューア表示
      // Type 5 runs the form's real mail check rather than showing a sample.
      _CForm.MailChk();
      break;

    case 6:		// 通知メッセージ表示
      TipWnd.ShowTipWnd(System.DateTime.Now.ToString("[HH: mm] ") + "n 件のメールが届いています", 5000,
        Util.ICON_MAIL.ToBitmap());
      break;

    }
  }

  // メールソフトの選択
  private void BtnMailsoft_Click (object sender, System.EventArgs e) {
    System.IO.FileInfo fi = Util.OpenFileDialog(this.ParentForm, "プログラム選択",
    "プログラム (*.exe)|*.exe|ショートカットファイル (*.lnk)|*.lnk|すべてのファイル (*.*)|*.*",
    TbxMailSoft.Text);
    if (fi == null) return;
    TbxMailSoft.Text = fi.FullName;
  }

  // メールアカウントリストの取得
  private System.Collections.Generic.List<MailChkItem.MailAcc> GetLvwMailAcc() {
    var mlist = new System.Collections.Generic.List<MailChkItem.MailAcc>();
    // An empty list returns a new empty list, never null. Rows whose Tag is not a MailAcc are
    // skipped.
    if (LvwMailAcc.Items.Count == 0) return mlist;
    MailChkItem.MailAcc ma;
    foreach (System.Windows.Forms.ListViewItem lvi in LvwMailAcc.Items) {
      ma = lvi.Tag as MailChkItem.MailAcc;
      // Chk is refreshed here because rows can be toggled in the list without reopening the
      // account dialog.
      if (ma != null) { ma.Chk = lvi.Checked;  mlist.Add(ma); }
    }
    return mlist;
  }

  // メールアカウントリストを表示
  private void FillLvwMailAcc (System.Collections.Generic.List<MailChkItem.MailAcc> marr) {
    // Clearing first keeps a repeated SetEnv from duplicating rows. A null or empty list leaves
    // the view empty.
    LvwMailAcc.Items.Clear();
    if (marr == null || marr.Count == 0) return;
    System.Windows.Forms.ListViewItem lvi;
    foreach (var ma in marr) {
      lvi = new System.Windows.Forms.ListViewItem();
      SetLvwMailAcc(lvi, ma);
      LvwMailAcc.Items.Add(lvi);
    }
  }


// ----- 監視対象アカウントリスト -----

  // 監視対象アカウントの追加
  private void BtnAddMailAcc_Click (object sender, System.EventArgs e) {
    var dlg = new DlgMailAcc();
    System.Windows.Forms.ListViewItem lvi;
    // The fresh account is added only when the dialog returns OK. A cancel discards it.
    MailChkItem.MailAcc ma = new MailChkItem.MailAcc();
    dlg.SetEnv(ma);
    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
      dlg.GetEnv(ma);
      lvi = new System.Windows.Forms.ListViewItem();
      SetLvwMailAcc(lvi, ma);
      LvwMailAcc.Items.Add(lvi);
      LvwMailAcc.SelectItem(lvi);
    }
  }


// ----- 監視対象アカウントリスト -----

  // 監視対象アカウント設定をリストビュー項目にセット
  private void SetLvwMailAcc (System.Windows.Forms.ListViewItem lvi, MailChkItem.MailAcc ma) {
    if (lvi == null || ma == null) return;
    var sb = new System.Text.StringBuilder();
    // メールサーバの種類
    if (ma.Prt == 1) { sb.Append("IMAP"); }
	// POP
    else {
      sb.Append("POP3");
      if (ma.Apop) { if (sb.Length > 0) sb.Append(", ");  sb.Append("APOP"); }
    }
    if (ma.Ssl) { if (sb.Length > 0) sb.Append(", ");  sb.Append("SSL"); }
    // The subitems are cleared before refilling so an edited row is rebuilt rather than extended.
    // Text fills the server column, and the three strings fill account, port and settings.
    lvi.SubItems.Clear();
    lvi.Text = ma.Srv;
    lvi.SubItems.AddRange(new string[]{ ma.Acc, ma.Port.ToString(), sb.ToString() });
    lvi.Checked = ma.Chk;
    // The row keeps the account object itself, so an edit through the dialog changes the instance
    // GetLvwMailAcc later returns.
    lvi.Tag = ma;
  }

  // リスト項目上へ移動
  private void BtnUpMailAcc_Click (object sender, System.EventArgs e) {
    LvwMailAcc.UpItem();
  }
  // リスト項目下へ移動
  private void BtnDownMailAcc_Click (object sender, System.EventArgs e) {
    LvwMailAcc.DownItem();
  }
  // 監視対象アカウントの削除
  private void BtnDelMailAcc_Click (object sender, System.EventArgs e) {
    LvwMailAcc.DeleteItem();
  }
  // 監視対象アカウント編集
  private void LvwMailAcc_DoubleClick (object sender, System.EventArgs e) {
    if (LvwMailAcc.SelectedItems.Count == 0) return;
    var lvi = LvwMailAcc.SelectedItems[0];
    if (lvi == null) return;
    MailChkItem.MailAcc ma = lvi.Tag as MailChkItem.MailAcc;
    if (ma == null) return;
    // The row's current checkbox is copied in first, so the dialog and the refilled row keep the
    // state the user set in the list.
    ma.Chk = lvi.Checked;
    var dlg = new DlgMailAcc();
    dlg.SetEnv(ma);
    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
      dlg.GetEnv(ma);
      SetLvwMailAcc(lvi, ma);
    }
  }

  // ダブルクリックフラグの更新
  private void LvwMailAcc_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e) {
    // Records whether this press is part of a double click, i.e. two or more clicks.
    LvwMailAcc.DoubleClickFlag = (2 <= e.Clicks ? true : false);
  }

  // ダブルクリックで開いている時はリストの［□］チェックは変更しない
  private void LvwMailAcc_ItemCheck (object sender, System.Windows.Forms.ItemCheckEventArgs e) {
    // ItemCheck fires before the change, so setting NewValue back to CurrentValue cancels a toggle
    // caused by a double click or made while two or more rows are selected. The flag is then reset
    // so the next single click toggles normally.
    if (LvwMailAcc.DoubleClickFlag || 2 <= LvwMailAcc.SelectedIndices.Count) {
      e.NewValue = e.CurrentValue;  LvwMailAcc.DoubleClickFlag = false;
    }
  }

  // 監視対象アカウントのチェックの有無で色を変更
  private void LvwMailAcc_ItemChecked (object sender, System.Windows.Forms.ItemCheckedEventArgs e) {
    // Checked accounts use normal text and unchecked ones are grayed.
    e.Item.ForeColor = (e.Item.Checked ?
      System.Drawing.SystemColors.ControlText : System.Drawing.SystemColors.GrayText);
  }


// ***** Windowsフォームデザイナで生成されたコード *****

  // 使用されている物すべてのリソースをクリーンアップ
  protected override void Dispose (bool disposing) {
    // Disposes the designer component container, if there is one, before the base cleanup.
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Designer layout. The order of CmbMailAlertType items defines the alert-type indices used by
  /// the handlers above. NudMailChkMin allows 0..1440 with a default of 10.
  /// </summary>
  private void InitializeComponent() {
    this.GbxMailAcc = new System.Windows.Forms.GroupBox();
    this.BtnDownMailAcc = new System.Windows.Forms.Button();
    this.BtnUpMailAcc = new System.Windows.Forms.Button();
    this.BtnAddMailAcc = new System.Windows.Forms.Button();
    this.BtnDelMailAcc = new System.Windows.Forms.Button();
    this.LvwMailAcc = new ListViewEx();
    this.ColMailSrv = new System.Windows.Forms.ColumnHeader();
    this.ColMailAcc = new System.Windows.Forms.ColumnHeader();
    this.ColMailPort = new System.Windows.Forms.ColumnHeader();
    this.ColMailSet = new System.Windows.Forms.ColumnHeader();
    this.ChkUseMailChk = new System.Windows.Forms.CheckBox();
    this.GbxMailChk = new System.Windows.Forms.GroupBox();
    this.TbxMailAlertPath = new System.Windows.Forms.TextBox();
    this.BtnMailAlertTest = new System.Windows.Forms.Button();
    this.BtnMailAlertPath = new System.Windows.Forms.Button();
    this.label42 = new System.Windows.Forms.Label();
    this.CmbMailAlertType = new System.Windows.Forms.ComboBox();
    this.TbxMailSoft = new System.Windows.Forms.TextBox();
    this.BtnMailSoft = new System.Windows.Forms.Button();
    this.label15 = new System.Windows.Forms.Label();
    this.NudMailChkMin = new System.Windows.Forms.NumericUpDown();
    this.label16 = new System.Windows.Forms.Label();
    this.GbxMailAcc.SuspendLayout();
    this.GbxMailChk.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.NudMailChkMin)).BeginInit();
    this.SuspendLayout();
    // 
    // GbxMailAcc
    // 
    this.GbxMailAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
    this.GbxMailAcc.Controls.Add(this.BtnDownMailAcc);
    this.GbxMailAcc.Controls.Add(this.BtnUpMailAcc);
    this.GbxMailAcc.Controls.Add(this.BtnAddMailAcc);
    this.GbxMailAcc.Controls.Add(this.BtnDelMailAcc);
    this.GbxMailAcc.Controls.Add(this.LvwMailAcc);
    this.GbxMailAcc.Location = new System.Drawing.Point(10, 140);
    this.GbxMailAcc.Name = "GbxMailAcc";
    this.GbxMailAcc.Size = new System.Drawing.Size(615, 335);
    this.GbxMailAcc.TabIndex = 5;
    this.GbxMailAcc.TabStop = false;
    this.GbxMailAcc.Text = "メールアカウント";
    // 
    // BtnDownMailAcc
    // 
    this.BtnDownMailAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.BtnDownMailAcc.Location = new System.Drawing.Point(515, 80);
    this.BtnDownMailAcc.Name = "BtnDownMailAcc";
    this.BtnDownMailAcc.Size = new System.Drawing.Size(90, 25);
    this.BtnDownMailAcc.TabIndex = 3;
    this.BtnDownMailAcc.Text = "↓下へ移動";
    this.BtnDownMailAcc.UseVisualStyleBackColor = true;
    this.BtnDownMailAcc.Click += new System.EventHandler(this.BtnDownMailAcc_Click);
    // 
    // BtnUpMailAcc
    // 
    this.BtnUpMailAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.BtnUpMailAcc.Location = new System.Drawing.Point(515, 50);
    this.BtnUpMailAcc.Name = "BtnUpMailAcc";
    this.BtnUpMailAcc.Size = new System.Drawing.Size(90, 25);
    this.BtnUpMailAcc.TabIndex = 2;
    this.BtnUpMailAcc.Text = "↑上へ移動";
    this.BtnUpMailAcc.UseVisualStyleBackColor = true;
    this.BtnUpMailAcc.Click += new System.EventHandler(this.BtnUpMailAcc_Click);
    // 
    // BtnAddMailAcc
    // 
    this.BtnAddMailAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.BtnAddMailAcc.Location = new System.Drawing.Point(515, 20);
    this.BtnAddMailAcc.Name = "BtnAddMailAcc";
    this.BtnAddMailAcc.Size = new System.Drawing.Size(90, 25);
    this.BtnAddMailAcc.TabIndex = 1;
    this.BtnAddMailAcc.Text = "アカウント追加";
    this.BtnAddMailAcc.UseVisualStyleBackColor = true;
    this.BtnAddMailAcc.Click += new System.EventHandler(this.BtnAddMailAcc_Click);
    // 
    // BtnDelMailAcc
    // 
    this.BtnDelMailAcc.AllowDrop = true;
    this.BtnDelMailAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.BtnDelMailAcc.ForeColor = System.Drawing.Color.Red;
    this.BtnDelMailAcc.Location = new System.Drawing.Point(515, 110);
    this.BtnDelMailAcc.Name = "BtnDelMailAcc";
    this.BtnDelMailAcc.Size = new System.Drawing.Size(90, 25);
    this.BtnDelMailAcc.TabIndex = 4;
    this.BtnDelMailAcc.Text = "削除";
    this.BtnDelMailAcc.UseVisualStyleBackColor = true;
    this.BtnDelMailAcc.Click += new System.EventHandler(this.BtnDelMailAcc_Click);
    // 
    // LvwMailAcc
    // 
    this.LvwMailAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
    this.LvwMailAcc.CheckBoxes = true;
    this.LvwMailAcc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColMailSrv,
            this.ColMailAcc,
            this.ColMailPort,
            this.ColMailSet});
    this.LvwMailAcc.FullRowSelect = true;
    this.LvwMailAcc.HideSelection = false;
    this.LvwMailAcc.Location = new System.Drawing.Point(15, 20);
    this.LvwMailAcc.MultiSelect = false;
    this.LvwMailAcc.Name = "LvwMailAcc";
    this.LvwMailAcc.Size = new System.Drawing.Size(490, 300);
    this.LvwMailAcc.TabIndex = 0;
    this.LvwMailAcc.UseCompatibleStateImageBehavior = false;
    this.LvwMailAcc.View = System.Windows.Forms.View.Details;
    this.LvwMailAcc.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.LvwMailAcc_ItemCheck);
    this.LvwMailAcc.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LvwMailAcc_ItemChecked);
    this.LvwMailAcc.DoubleClick += new System.EventHandler(this.LvwMailAcc_DoubleClick);
    this.LvwMailAcc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvwMailAcc_MouseDown);
    // 
    // ColMailSrv
    // 
    this.ColMailSrv.Text = "メールサーバ";
    this.ColMailSrv.Width = 160;
    // 
    // ColMailAcc
    // 
    this.ColMailAcc.Text = "アカウント";
    this.ColMailAcc.Width = 160;
    // 
    // ColMailPort
    // 
    this.ColMailPort.Text = "ポート";
    this.ColMailPort.Width = 50;
    // 
    // ColMailSet
    // 
    this.ColMailSet.Text = "";
    this.ColMailSet.Width = 120;
    // 
    // ChkUseMailChk
    // 
    this.ChkUseMailChk.Location = new System.Drawing.Point(20, 10);
    this.ChkUseMailChk.Name = "ChkUseMailChk";
    this.ChkUseMailChk.Size = new System.Drawing.Size(160, 15);
    this.ChkUseMailChk.TabIndex = 4;
    this.ChkUseMailChk.Text = "メールチェック機能を使用する";
    this.ChkUseMailChk.UseVisualStyleBackColor = true;
    this.ChkUseMailChk.CheckedChanged += new System.EventHandler(this.ChkUseMailChk_CheckedChanged);
    // 
    // GbxMailChk
    // 
    this.GbxMailChk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
    this.GbxMailChk.Controls.Add(this.TbxMailAlertPath);
    this.GbxMailChk.Controls.Add(this.BtnMailAlertTest);
    this.GbxMailChk.Controls.Add(this.BtnMailAlertPath);
    this.GbxMailChk.Controls.Add(this.label42);
    this.GbxMailChk.Controls.Add(this.CmbMailAlertType);
    this.GbxMailChk.Controls.Add(this.TbxMailSoft);
    this.GbxMailChk.Controls.Add(this.BtnMailSoft);
    this.GbxMailChk.Controls.Add(this.label15);
    this.GbxMailChk.Controls.Add(this.NudMailChkMin);
    this.GbxMailChk.Controls.Add(this.label16);
    this.GbxMailChk.Location = new System.Drawing.Point(10, 10);
    this.GbxMailChk.Name = "GbxMailChk";
    this.GbxMailChk.Size = new System.Drawing.Size(615, 125);
    this.GbxMailChk.TabIndex = 3;
    this.GbxMailChk.TabStop = false;
    // 
    // TbxMailAlertPath
    // 
    this.TbxMailAlertPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
    this.TbxMailAlertPath.Location = new System.Drawing.Point(125, 70);
    this.TbxMailAlertPath.Name = "TbxMailAlertPath";
    this.TbxMailAlertPath.Size = new System.Drawing.Size(395, 19);
    this.TbxMailAlertPath.TabIndex = 5;
    // 
    // BtnMailAlertTest
    // 
    this.BtnMailAlertTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.BtnMailAlertTest.Location = new System.Drawing.Point(560, 70);
    this.BtnMailAlertTest.Name = "BtnMailAlertTest";
    this.BtnMailAlertTest.Size = new System.Drawing.Size(40, 20);
    this.BtnMailAlertTest.TabIndex = 7;
    this.BtnMailAlertTest.Text = "テスト";
    this.BtnMailAlertTest.UseVisualStyleBackColor = true;
    this.BtnMailAlertTest.Click += new System.EventHandler(this.BtnMailAlertTest_Click);
    // 
    // BtnMailAlertPath
    // 
    this.BtnMailAlertPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.BtnMailAlertPath.Location = new System.Drawing.Point(520, 70);
    this.BtnMailAlertPath.Name = "BtnMailAlertPath";
    this.BtnMailAlertPath.Size = new System.Drawing.Size(40, 20);
    this.BtnMailAlertPath.TabIndex = 6;
    this.BtnMailAlertPath.Text = "...";
    this.BtnMailAlertPath.UseVisualStyleBackColor = true;
    this.BtnMailAlertPath.Click += new System.EventHandler(this.BtnMailAlertPath_Click);
    // 
    // label42
    // 
    this.label42.Location = new System.Drawing.Point(10, 45);
    this.label42.Name = "label42";
    this.label42.Size = new System.Drawing.Size(110, 20);
    this.label42.TabIndex = 3;
    this.label42.Text = "新着メール通知";
    this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    // 
    // CmbMailAlertType
    // 
    this.CmbMailAlertType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.CmbMailAlertType.FormattingEnabled = true;
    this.CmbMailAlertType.Items.AddRange(new object[] {
            "（通知しない）",
            "メッセージボックス表示",
            "プログラム実行",
            "音声ファイル再生",
            "音声＋メッセージボックス表示",
            "内蔵メーラーで表示",
            "通知メッセージ表示（自動消去）"});
    this.CmbMailAlertType.Location = new System.Drawing.Point(125, 45);
    this.CmbMailAlertType.Name = "CmbMailAlertType";
    this.CmbMailAlertType.Size = new System.Drawing.Size(155, 20);
    this.CmbMailAlertType.TabIndex = 4;
    this.CmbMailAlertType.SelectedIndexChanged += new System.EventHandler(this.CmbMailAlertType_SelectedIndexChanged);
    // 
    // TbxMailSoft
    // 
    this.TbxMailSoft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
    this.TbxMailSoft.Location = new System.Drawing.Point(125, 95);
    this.TbxMailSoft.Name = "TbxMailSoft";
    this.TbxMailSoft.Size = new System.Drawing.Size(480, 19);
    this.TbxMailSoft.TabIndex = 9;
    // 
    // BtnMailSoft
    // 
    this.BtnMailSoft.Location = new System.Drawing.Point(15, 95);
    this.BtnMailSoft.Name = "BtnMailSoft";
    this.BtnMailSoft.Size = new System.Drawing.Size(105, 20);
    this.BtnMailSoft.TabIndex = 8;
    this.BtnMailSoft.Text = "メールソフト";
    this.BtnMailSoft.UseVisualStyleBackColor = true;
    this.BtnMailSoft.Click += new System.EventHandler(this.BtnMailsoft_Click);
    // 
    // label15
    // 
    this.label15.Location = new System.Drawing.Point(195, 20);
    this.label15.Name = "label15";
    this.label15.Size = new System.Drawing.Size(210, 20);
    this.label15.TabIndex = 2;
    this.label15.Text = "分間隔でチェック（0は定期チェックしない）";
    this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // 
    // NudMailChkMin
    // 
    this.NudMailChkMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
    this.NudMailChkMin.Location = new System.Drawing.Point(125, 20);
    this.NudMailChkMin.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
    this.NudMailChkMin.Name = "NudMailChkMin";
    this.NudMailChkMin.Size = new System.Drawing.Size(65, 19);
    this.NudMailChkMin.TabIndex = 1;
    this.NudMailChkMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    this.NudMailChkMin.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
    // 
    // label16
    // 
    this.label16.Location = new System.Drawing.Point(10, 20);
    this.label16.Name = "label16";
    this.label16.Size = new System.Drawing.Size(110, 20);
    this.label16.TabIndex = 0;
    this.label16.Text = "チェック間隔";
    this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    // 
    // EnvPageMail
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.GbxMailAcc);
    this.Controls.Add(this.ChkUseMailChk);
    this.Controls.Add(this.GbxMailChk);
    this.Name = "EnvPageMail";
    this.GbxMailAcc.ResumeLayout(false);
    this.GbxMailChk.ResumeLayout(false);
    this.GbxMailChk.PerformLayout();
    ((System.ComponentModel.ISupportInitialize)(this.NudMailChkMin)).EndInit();
    this.ResumeLayout(false);

  }

} // class

} // namespace
