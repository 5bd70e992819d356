/*
 * Shows a settings dialog for one launcher item. SetEnv loads a cloned working item into the
 * controls, the user edits it, and GetEnv writes the controls back into an item the caller passes
 * in. Which controls appear depends on the numeric item type held on the working copy. SetEnable
 * recalculates that layout whenever the type changes, such as after a shortcut target is resolved
 * or a file is dropped. The three bottom buttons end the dialog with OK, Cancel or Abort, and
 * Abort is used only after the user confirms deletion. The 32 and 16 pixel icon previews are
 * rebuilt after the path or icon path is set by a button or a drop, or after the group flag
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using CLaunch2.Item;

namespace CLaunch2
{
	#region "DlgItem"
	/// <summary>
	/// アイテム設定クラス
	/// </summary>
	public class DlgItem : Form
	{
		#region "フィールド"
		/// <summary>
		/// アイテム情報
		/// </summary>
		BaseItem _Itm;
		#endregion


		#region "コントロールのフィールド"
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 閉じるボタンオブジェクト
		/// </summary>
		private System.Windows.Forms.Button BtnClose;

		/// <summary>
		/// 更新ボタンオブジェクト
		/// </summary>
		private System.Windows.Forms.Button BtnOk;

		/// <summary>
		/// パス選択ボタンオブジェクト
		/// </summary>
		private System.Windows.Forms.Button BtnPath;

		/// <summary>
		/// パス入力欄オブジェクト
		/// </summary>
		private System.Windows.Forms.TextBox TbxPath;

		/// <summary>
		/// グループボックスオブジェクト
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// ボタン配置チェックボックス
		/// </summary>
		private CheckBox ChkBtn;

		/// <summary>
		/// アイコンのパス選択ボタン
		/// </summary>
		private Button BtnIPath;

		/// <summary>
		/// アイコンのパスを入力する欄
		/// </summary>
		private TextBox TbxIPath;

		/// <summary>
		/// プログラムのパラメータラベル
		/// </summary>
		private Label LblPrm;

		/// <summary>
		/// プログラムのパラメータ入力欄
		/// </summary>
		private TextBox TbxPrm;

		/// <summary>
		/// 名称入力欄
		/// </summary>
		private TextBox TbxName;

		/// <summary>
		/// 名称ラベル
		/// </summary>
		private Label LblName;

		/// <summary>
		/// ファイラのオプション
		/// </summary>
		private ComboBox CmbPrm;

		/// <summary>
		/// パス・パラメータパネル
		/// </summary>
		private Panel PnlPgPrm;

		/// <summary>
		/// ホットキー入力欄
		/// </summary>
		private HotKeyCtrl HkcItm;

		/// <summary>
		/// ホットキーラベル
		/// </summary>
		private Label LblHkcItm;

		/// <summary>
		/// ショートカットリンク先ボタン
		/// </summary>
		private Button BtnLink;

		/// <summary>
		/// 削除ボタンオブジェクト
		/// </summary>
		private Button BtnDel;

		/// <summary>
		/// コマンド入力欄
		/// </summary>
		private TextBox TbxCommand;

		/// <summary>
		/// コマンドラベル
		/// </summary>
		private Label label1;

		/// <summary>
		/// 同時実行チェックボックス
		/// </summary>
		private CheckBox ChkMultiExec;

		/// <summary>
		/// iconのクリアボタン
		/// </summary>
		private Button BtnIPathCls;

		/// <summary>
		/// 16px大アイコン
		/// </summary>
		private PictureBox PbxIcon16;

		/// <summary>
		/// 32px大アイコン
		/// </summary>
		private PictureBox PbxIcon32;

		/// <summary>
		/// ソート順コンボボックス
		/// </summary>
		private ComboBox CmbSort;

		/// <summary>
		/// 実行タイミングコンボボックス
		/// </summary>
		private ComboBox CmbTrimPrm;

		/// <summary>
		/// オプション格納ペイン
		/// </summary>
		private Panel PnlOpt;

		/// <summary>
		/// 相対パス/絶対パス変換ボタン
		/// </summary>
		private Button BtnPathRel;

		/// <summary>
		/// 管理者として実行
		/// </summary>
		private CheckBox ChkAdm;

		/// <summary>
		/// 実行回数
		/// </summary>
		private TextBox TbxCnt;

		/// <summary>
		/// カウントラベル
		/// </summary>
		private Label label2;

		/// <summary>
		/// 最終実行日時
		/// </summary>
		private TextBox TbxDtm;

		/// <summary>
		/// 最終実行日時ラベル
		/// </summary>
		private Label label3;
		#endregion


		#region "コンストラクタ・デストラクタ"
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="blNew">新規アイテム設定かどうか</param>
		public DlgItem(Boolean blNew = false)
		{
			// Creates every control field. The lines below read CmbPrm and HkcItm, so they must
			// follow this call.
			InitializeComponent();
			// Each dialog gets its own Icon cloned from Util.ICON_APP instead of holding the
			// shared instance.
			this.Icon = (Icon)Util.ICON_APP.Clone();
			this.Font = Util.DLG_FONT;
			
			//DPIスケーリングをしている場合
			if (Util.IsDpiScale) {
				// Only the hotkey control's width is rescaled here; its designer width of 200
				// becomes whatever Util.ToDpiInt returns for the current scale.
				HkcItm.Width = Util.ToDpiInt(HkcItm.Width);
			}
			
			//新規アイテム設定の場合
			if (blNew) {
				//削除ボタンを非表示
				this.BtnDel.Visible = false;
			}
			
			//ファイラコンボボックス初期化
			this.CmbPrm.Items.Clear();
			// The designer's option list is replaced with these three entries.
			this.CmbPrm.Items.Add("サブメニューに展開");
			// Entry order carries meaning: index i stands for item type 2 + i in SetEnable and
			// GetEnv, so index 1 pairs with type 3.
			this.CmbPrm.Items.Add("このフォルダを開く");
			this.CmbPrm.Items.Add("エクスプローラ風に使う");
		}
		#endregion


		#region "メソッド"
		/// <summary>
		/// アイテム情報設定
		/// </summary>
		/// <param name="itm">アイテム情報</param>
		public void SetEnv(BaseItem itm)
		{
			// A null item leaves _Itm unset, but GetEnv and several handlers read _Itm, so they
			// rely on an earlier call with a real item.
			if (itm == null) {
				return;
			}
			// The dialog keeps the result of Clone as its working item. Below this line, itm
			// itself is read again only for Type and Prm.
			_Itm = itm.Clone(itm.CForm);
			this.TbxName.Text         = _Itm.Name;                    //アイテム名
			this.TbxPath.Text         = _Itm.Path;                    //アイテムパス
			this.TbxIPath.Text        = _Itm.IPath;                   //表示アイコンファイルパス
			this.ChkBtn.Checked       = _Itm.Btn;                     //ボタン配置
			this.ChkAdm.Checked       = _Itm.Adm;                     //管理者として起動
			this.TbxCommand.Text      = _Itm.Command;                 //コマンドライン
			this.TbxCnt.Text          = _Itm.Cnt.ToString();          //実行回数
			this.TbxDtm.Text          = _Itm.DtmStr;                  //最終実行日時
			this.HkcItm.SetHotKey(_Itm.HkMod, _Itm.HkKey);            //ホットキー
			
			//アイテム種別判定
			_Itm.Type               = _Itm.TypeChk();               //アイテム種別
			// Type is recomputed by TypeChk before anything depends on it, and the concurrent box
			// starts ticked only when that result is 51.
			this.ChkMultiExec.Checked = (_Itm.Type == 51) ? true : false; //同時実行設定
			
			//アイテム種別が272の場合は実行タイミングを配置
			if (_Itm.Type == 272) {
				// For type 272 the stored Prm string is the timing combo index; for example "2"
				// selects the third entry, and GetEnv writes the index back the same way.
				this.CmbTrimPrm.SelectedIndex = Util.ToInt(itm.Prm);    //実行タイミング
			} else {
				// Any other type resets the timing combo to its first entry, which SetEnable keeps
				// hidden.
				this.CmbTrimPrm.SelectedIndex = 0; //実行タイミング
			}
			
			//アイテム種別がファイラの場合
			if (itm.Type == 2 || itm.Type == 3 || itm.Type == 4) {
				// Filer types keep the sort combo index in Prm ("3" selects the fourth sort
				// entry), so TbxPrm is not filled with that number. This branch tests the incoming
				// itm.Type, not the recomputed _Itm.Type.
				this.CmbSort.SelectedIndex = Util.ToInt(itm.Prm);
			} else {
				// Other types show Prm as free text, which GetEnv copies back for types whose
				// switch case does not overwrite Prm.
				this.TbxPrm.Text      = _Itm.Prm;                     //実行パラメータ
			}
			
			//画面表示・非表示設定
			this.SetEnable(_Itm);
			
			//アイコン設定
			this.SetIcon();
		}
		
		/// <summary>
		/// ファイラ画面表示/非表示とかのセット
		/// </summary>
		/// <param name="itm">アイテム情報</param>
		private void SetEnable(BaseItem itm)
		{
			// This method reads most type checks from itm, but the timing combo and path buttons
			// from _Itm. Every call site passes _Itm, so both sources agree.
			if(itm == null){
				return;
			}
			
			//アイテム種別がプログラム・ファイラの場合
			if (itm.Type == 1 || itm.Type == 2 ||
			    itm.Type == 3 || itm.Type == 4) {
				// Program and the three filer types need the path and parameter row. Other types
				// hide it unless the separator rule below turns it back on.
				PnlPgPrm.Visible = true;
			} else {
				PnlPgPrm.Visible = false;
			}
			
			//アイテム種別がプログラムの場合
			if (itm.Type == 1) {
				ChkAdm.Visible = true;
			} else {
				ChkAdm.Visible = false;
			}
			
			//アイテム種別がグループの場合
			ChkMultiExec.Visible = itm.IsGrp;
			
			//アイテム種別が272の場合は実行タイミングを表示
			CmbTrimPrm.Visible = (_Itm.Type == 272) ? true : false;
			
			//アイテム種別がファイラの場合
			if (itm.Type == 2 ||
			    itm.Type == 3 ||
			    itm.Type == 4) {
				BtnPath.Text = "フォルダ選択";
				CmbPrm.Visible = true;
				CmbSort.Visible = true;
				TbxPrm.Visible = false;
				// Maps type to combo index; for example type 4 becomes index 2. Setting it raises
				// CmbPrm_SelectedIndexChanged, which sets CmbSort.Enabled first.
				CmbPrm.SelectedIndex = itm.Type - 2; //ファイラオプションセット
				// This line runs after that event, so on load its rule wins. Only type 3 disables
				// sorting here, although the event alone would also disable it for index 2.
				CmbSort.Enabled = (itm.Type == 3) ? false : true; //フォルダを開くの場合はソート順を無効にする
				// Runs after the index is set so that a path containing "::" leaves the option
				// combo disabled.
				SetEnable_CmbPrm();
			} else {
				BtnPath.Text = "プログラム選択";
				CmbPrm.Visible = false;
				CmbSort.Visible = false;
				TbxPrm.Visible = true;
			}
			
			//アイテム種別が特殊セパレーター以下の場合
			if (itm.IsSepBreak) {
				// Runs last so it overrides the visibility chosen above. The row is shown, but
				// neither it nor the option panel can be edited.
				PnlPgPrm.Visible = true;
				PnlPgPrm.Enabled = false;
				PnlOpt.Enabled = false;
			}
			
			//相対パス表示設定
			SetEnable_BtnPathRelLink();
		}
		
		/// <summary>
		/// 相対パス表示設定
		/// </summary>
		private void SetEnable_BtnPathRelLink() {
			// Both buttons start hidden, so a change from program to any other type removes them.
			BtnPathRel.Visible = false;
			BtnLink.Visible = false;
			
			//アイテム種別が相対パス対象外であれば終了
			if (_Itm.Type != 1) {
				return;
			}
			
			//相対パス変換ボタンのを表示
			BtnPathRel.Visible = true;
			
			//ショートカットファイルの場合はショートカットリンク取得ボタンを表示
			try {
				// GetExtension may throw on characters that are invalid in a path, and the empty
				// catch then leaves BtnLink hidden. ToLower makes "A.LNK" match as well.
				if (System.IO.Path.GetExtension(TbxPath.Text).ToLower() == ".lnk") {
					BtnLink.Visible = true;
				}
			} catch {}
		}
		
		/// <summary>
		/// ファイラコンボボックスの有効無効
		/// </summary>
		private void SetEnable_CmbPrm() {
			//仮想フォルダの場合は無効
			if (TbxPath.Text != null && TbxPath.Text.IndexOf("::") != -1) {
				// Only Enabled changes; CmbPrm stays visible, so the current option is still
				// shown.
				CmbPrm.Enabled = false;
				CmbPrm.Enabled = false;
				return;
			}
			
			//フォルダの場合は有効
			CmbPrm.Enabled = true;
			CmbPrm.Enabled = true;
		}
		
		/// <summary>
		/// アイテム情報取得
		/// </summary>
		/// <param name="itm">アイテム情報</param>
		/// <returns>True:正常/False:異常</returns>
		public Boolean GetEnv(BaseItem itm)
		{
			//入力チェック
			if (itm == null) {
				// Returns false only for a null target; otherwise every field below is overwritten
				// and the result is true.
				return false;
			}
			// The saved type starts from the working copy, which ChkMultiExec and drops may have
			// changed since SetEnv. The switch below can refine it further.
			itm.Type        = _Itm.Type;                     //アイテム種別
			itm.Name        = TbxName.Text;                  //アイテム名
			itm.Path        = TbxPath.Text;                  //アイテムパス
			itm.Prm         = TbxPrm.Text;                   //実行パラメータ
			itm.IPath       = TbxIPath.Text;                 //表示アイコンファイルパス
			itm.Btn         = ChkBtn.Checked;                //ボタン配置
			itm.Adm         = ChkAdm.Checked;                //管理者として起動
			itm.Command     = TbxCommand.Text;               //コマンドライン
			itm.HkMod       = HkcItm.HkMod;                  //修飾キー
			itm.HkKey       = HkcItm.HkKey;                  //キー
			// Both cached images are set to null, so icons built for the old paths do not stay on
			// the item.
			itm.BtnIcon     = null;                          //ボタンアイコンイメージ
			itm.MenuIcon    = null;                          //メニューアイコンイメージ
			
			//アイテム種別ごとに処理を分ける
			switch (_Itm.Type) {
					//ファイラの場合
				case 2: //サブメニューに展開
				// For any filer type the combo decides the saved type; for example index 1 saves
				// type 3, whose Prm keeps the TbxPrm text. Types 2 and 4 store the sort index as
				// Prm instead.
				case 3: //このフォルダを開く
				case 4: //エクスプローラ風
					//ファイラのオプションを保存
					itm.Type = 2 + CmbPrm.SelectedIndex;
					//フォルダを開く以外の場合
					if (itm.Type != 3) {
						//ソート方法を処理
						itm.Prm = CmbSort.SelectedIndex.ToString();
					}
					break;
					
					//グループの場合
				case 50: //グループ
				// Type 50 or 51 is chosen from the checkbox alone, so the stored value follows the
				// box.
				case 51: //同時実行グループ
					//同時実行チェック
					itm.Type = ChkMultiExec.Checked ? 51 : 50;
					break;
					
					//実行タイミング指定の場合
				case 272:
					//実行タイミングを処理
					itm.Prm = CmbTrimPrm.SelectedIndex.ToString();
					// The timing index replaces the TbxPrm text; for example the third timing
					// entry saves "2".
					break;
			}
			return true;
		}
		#endregion


		#region "イベント"
		/// <summary>
		/// 更新ボタン押下イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a modally shown form. Nothing is copied back here;
			// reading the edits needs a separate GetEnv call.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// 閉じるボタン押下イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// 削除ボタン押下イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnDel_Click(object sender, System.EventArgs e)
		{
			// Any answer other than Yes keeps the dialog open. Yes closes it with Abort, the
			// result this dialog uses for delete.
			if (MsgBox.ShowDialog(this, "削除してもよろしいですか？", "アイテム削除", MsgBox.IconStat.Question) != System.Windows.Forms.DialogResult.Yes) {
				return;
			}
			this.DialogResult = System.Windows.Forms.DialogResult.Abort;
		}

		/// <summary>
		/// パス選択ボタン押下イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnPath_Click(object sender, System.EventArgs e)
		{
			//アイテム種別がファイラの場合
			if (_Itm.Type == 2 ||
			    _Itm.Type == 3 ||
			    _Itm.Type == 4) {
				//フォルダパス取得ダイアログ
				System.IO.DirectoryInfo di = Util.FolderBrowserDialog(this, "フォルダを選択してください。", _Itm.Path);
				// A cancelled folder dialog returns null and leaves the path, combo state and
				// icons unchanged.
				if (di == null) {
					return;
				}
				
				//パスを保存する
				TbxPath.Text = di.FullName;
				
				//ファイラコンボボックスの有効無効設定
				SetEnable_CmbPrm();
			} else {
				//プログラムパス取得ダイアログ
				System.IO.FileInfo fi = Util.OpenFileDialog(
					this, "プログラム選択", "プログラム (*.exe)|*.exe|ショートカットファイル (*.lnk)|*.lnk|すべてのファイル (*.*)|*.*", Util.GetEnvexpPath(TbxPath.Text), false
				);

				if (fi == null) {
					return;
				}
				
				//パスを保存する
				TbxPath.Text = fi.FullName;
				
				// The display name is the chosen file name minus a four-character extension.
				// ".lnk", ".url" and ".exe" each have length 4, so "tool.url" becomes "tool";
				// other files keep the full name.
				string buf = fi.Extension.ToLower();
				if (buf == ".lnk" || buf == ".url") {
					TbxName.Text = fi.Name.Substring(0, fi.Name.Length - ".lnk".Length);
				} else if(buf == ".exe"){
					TbxName.Text = fi.Name.Substring(0, fi.Name.Length - ".exe".Length);
				} else {
					TbxName.Text = fi.Name;
				}
				
				//相対パス表示設定
				SetEnable_BtnPathRelLink();
			}
			
			//アイコン表示設定
			SetIcon();
		}
		
		/// <summary>
		/// アイコン設定
		/// </summary>
		private void SetIcon()
		{
			// Both sizes come from the current text boxes rather than saved item data, so the
			// preview shows unsaved edits. A null bitmap clears the picture box.
			Bitmap b = BaseItem.GetIconS(_Itm.Type, TbxPath.Text, TbxIPath.Text, 32);
			Bitmap bs = BaseItem.GetIconS(_Itm.Type, TbxPath.Text, TbxIPath.Text, 16);
			this.PbxIcon32.Image = (b != null) ? b : null;
			this.PbxIcon16.Image = (bs != null) ? bs : null;
		}

		/// <summary>
		/// アイコンパス選択ボタン押下イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnIPath_Click(object sender, System.EventArgs e)
		{
			//アイコンのパスに入力がなければアイテムのパスを初期値にセットする
			string strInitPath = TbxIPath.Text;
			if (strInitPath == null || strInitPath.Length == 0) {
				strInitPath = TbxPath.Text;
			}
			
			//ファイル選択ダイアログから取得したパスを保存する
			string path = Util.SHChangeIconDialog(this, strInitPath);
			
			// A cancelled or empty result keeps the old icon path, but the preview is still
			// refreshed.
			if (path != null && path.Length > 0) {
				TbxIPath.Text = path;
			}
			
			//アイコン表示設定
			SetIcon();
		}
		
		/// <summary>
		/// アイコンクリアボタン押下イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnIPathCls_Click(object sender, System.EventArgs e)
		{
			//アイコンパスを空にする
			TbxIPath.Text = "";
			
			//アイコン表示設定
			SetIcon();
		}

		/// <summary>
		/// 同時実行チェック変更イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void ChkMultiExec_CheckedChanged(object sender, System.EventArgs e)
		{
			//アイテム種別がグループ
			if (_Itm.IsGrp) {
				// Only group types switch between 50 and 51; other types still get an icon
				// refresh.
				_Itm.Type = (ChkMultiExec.Checked) ? 51 : 50;
			}
			
			//アイコン設定
			SetIcon();
		}

		/// <summary>
		/// ショートカットリンク取得イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnLink_Click(object sender, System.EventArgs e)
		{
			//リンク先を取得する
			string path = Util.GetLinktargetPath(TbxPath.Text);
			// A null target leaves the path untouched and only informs the user.
			if (path == null) {
				MsgBox.Show(this, "リンク先を取得できませんでした。", "リンク先取得");
				return;
			}
			TbxPath.Text = path;
			
			//情報に反映して更新する
			GetEnv(_Itm);
			// GetEnv has just copied every field, including the new path, into the working item so
			// that TypeChk can classify the target. SetEnable then rebuilds the layout; for
			// example, it hides the link button when the target is not another .lnk file.
			_Itm.Type = _Itm.TypeChk();
			SetEnable(_Itm);
		}

		/// <summary>
		/// 相対パス/絶対パス変換ボタン押下処理
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		private void BtnPathRel_Click(object sender, EventArgs e)
		{
			// A path starting with '.' counts as relative and is resolved against the application
			// folder, as with ".\tools\a.exe". Anything else, including an empty box, is made
			// relative to that folder.
			try {
				//空白でなく'.'始まりの場合
				if (TbxPath.Text != null && TbxPath.Text.Length > 0 && TbxPath.Text.IndexOf('.') == 0) {
					//相対パスを絶対パスに変換する
					TbxPath.Text = Util.GetAbsolutePath(Application.StartupPath, TbxPath.Text);
				} else {
					//絶対パスを相対パスに変換する
					TbxPath.Text = Util.GetRelativePath(Application.StartupPath, TbxPath.Text);
				}
			} catch(Exception ex) {
				// Failures are only logged under DlgItem.BtnPathRel_Click, and the text box keeps
				// its previous value.
				Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex);
			}
		}
		
		/// <summary>
		/// 格納アイテム順設定コンボボックスの変更イベント
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		void CmbPrm_SelectedIndexChanged(object sender, EventArgs e)
		{
			//サブメニューに展開の場合は有効
			//それ以外の場合は無効
			CmbSort.Enabled = (CmbPrm.SelectedIndex == 0) ? true : false;
		}
		#endregion
		

		#region "アイテム登録"
		/// <summary>
		/// ドラッグオーバー
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		void DlgItem_DragOver(object sender, DragEventArgs e)
		{
			// Drop feedback is shown only for file lists and URLs, the two formats
			// DlgItem_DragDrop turns into an item.
			if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("UniformResourceLocator")) {
				Util.DDHSetDropDescription(e.Data, Util.DropImageType.DROPIMAGE_COPY, "アイテム登録", null);
				Util.DDHDragOver(e.Effect);
			}
		}
		
		/// <summary>
		/// ドラッグエンター
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		void DlgItem_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ListViewItem[]))) {
				e.Effect = DragDropEffects.Move;
				
			} else if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("UniformResourceLocator")) {
				e.Effect = DragDropEffects.Copy;
				// Only file and URL drags start the Util drag-helper calls that the DragOver,
				// DragLeave and DragDrop handlers continue.
				Util.DDHDragEnter(Handle, e.Data, e.Effect);
				
			} else {
				// Other payloads get None, so no drop is accepted for them.
				e.Effect = DragDropEffects.None;
			}
		}
		
		/// <summary>
		/// ドラッグリーブ
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		void DlgItem_DragLeave(object sender, EventArgs e)
		{
			Util.DDHDragLeave();
		}
		
		/// <summary>
		/// ドラッグドロップ
		/// </summary>
		/// <param name="sender">コントロールオブジェクト</param>
		/// <param name="e">イベント</param>
		void DlgItem_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("UniformResourceLocator")) {
				Util.DDHDragDrop(e.Data, e.Effect);
			}
			BaseItem itm = null;
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// A null array ends the drop. Otherwise the loop breaks after the first entry, so
				// only the first dropped file is used.
				string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				if (fileNames == null) {
					return;
				}
				foreach (string fileName in fileNames) {
					itm = new BaseItem(_Itm.CForm, fileName);
					break;
				}
			} else if (e.Data.GetDataPresent("UniformResourceLocator")) {
				// A URL drop is read through the text format and becomes a type 1 item whose name
				// and path are both the URL.
				string path = e.Data.GetData(DataFormats.Text).ToString();
				itm = new BaseItem(_Itm.CForm, 1, path, path, "", "");
			}
			// Only name, path and type are taken from the dropped item; the other fields keep
			// their edited values.
			if (itm != null) {
				this.TbxName.Text = itm.Name;
				this.TbxPath.Text = itm.Path;
				_Itm.Type = itm.Type;
				SetEnable(_Itm);
				SetIcon();
			}
		}
		#endregion











		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true, and the base form then releases
			// its own resources in either case.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.BtnClose = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.BtnPath = new System.Windows.Forms.Button();
			this.TbxPath = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.TbxDtm = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.TbxCnt = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ChkAdm = new System.Windows.Forms.CheckBox();
			this.PnlOpt = new System.Windows.Forms.Panel();
			this.BtnPathRel = new System.Windows.Forms.Button();
			this.BtnIPath = new System.Windows.Forms.Button();
			this.TbxIPath = new System.Windows.Forms.TextBox();
			this.LblHkcItm = new System.Windows.Forms.Label();
			this.HkcItm = new CLaunch2.HotKeyCtrl();
			this.BtnIPathCls = new System.Windows.Forms.Button();
			this.BtnLink = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.TbxCommand = new System.Windows.Forms.TextBox();
			this.PnlPgPrm = new System.Windows.Forms.Panel();
			this.CmbSort = new System.Windows.Forms.ComboBox();
			this.CmbPrm = new System.Windows.Forms.ComboBox();
			this.TbxPrm = new System.Windows.Forms.TextBox();
			this.LblPrm = new System.Windows.Forms.Label();
			this.PbxIcon16 = new System.Windows.Forms.PictureBox();
			this.PbxIcon32 = new System.Windows.Forms.PictureBox();
			this.ChkMultiExec = new System.Windows.Forms.CheckBox();
			this.ChkBtn = new System.Windows.Forms.CheckBox();
			this.TbxName = new System.Windows.Forms.TextBox();
			this.LblName = new System.Windows.Forms.Label();
			this.CmbTrimPrm = new System.Windows.Forms.ComboBox();
			this.BtnDel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.PnlOpt.SuspendLayout();
			this.PnlPgPrm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PbxIcon16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PbxIcon32)).BeginInit();
			this.SuspendLayout();
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(450, 250);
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
			this.BtnOk.Location = new System.Drawing.Point(360, 250);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 30);
			this.BtnOk.TabIndex = 1;
			this.BtnOk.Text = "確定";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// BtnPath
			// 
			this.BtnPath.Location = new System.Drawing.Point(15, 0);
			this.BtnPath.Name = "BtnPath";
			this.BtnPath.Size = new System.Drawing.Size(90, 20);
			this.BtnPath.TabIndex = 0;
			this.BtnPath.Text = "プログラム選択";
			this.BtnPath.UseVisualStyleBackColor = true;
			this.BtnPath.Click += new System.EventHandler(this.BtnPath_Click);
			// 
			// TbxPath
			// 
			this.TbxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxPath.Location = new System.Drawing.Point(110, 0);
			this.TbxPath.Name = "TbxPath";
			this.TbxPath.Size = new System.Drawing.Size(355, 19);
			this.TbxPath.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
			this.groupBox1.Controls.Add(this.TbxDtm);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.TbxCnt);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ChkAdm);
			this.groupBox1.Controls.Add(this.PnlOpt);
			this.groupBox1.Controls.Add(this.PnlPgPrm);
			this.groupBox1.Controls.Add(this.PbxIcon16);
			this.groupBox1.Controls.Add(this.PbxIcon32);
			this.groupBox1.Controls.Add(this.ChkMultiExec);
			this.groupBox1.Controls.Add(this.ChkBtn);
			this.groupBox1.Controls.Add(this.TbxName);
			this.groupBox1.Controls.Add(this.LblName);
			this.groupBox1.Controls.Add(this.CmbTrimPrm);
			this.groupBox1.Location = new System.Drawing.Point(-5, -10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(565, 250);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// TbxDtm
			// 
			this.TbxDtm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxDtm.Location = new System.Drawing.Point(350, 205);
			this.TbxDtm.Name = "TbxDtm";
			this.TbxDtm.ReadOnly = true;
			this.TbxDtm.Size = new System.Drawing.Size(135, 19);
			this.TbxDtm.TabIndex = 48;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(260, 205);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(85, 20);
			this.label3.TabIndex = 47;
			this.label3.Text = "最終実行日時";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TbxCnt
			// 
			this.TbxCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxCnt.Location = new System.Drawing.Point(420, 180);
			this.TbxCnt.Name = "TbxCnt";
			this.TbxCnt.ReadOnly = true;
			this.TbxCnt.Size = new System.Drawing.Size(65, 19);
			this.TbxCnt.TabIndex = 46;
			this.TbxCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(315, 180);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.TabIndex = 45;
			this.label2.Text = "実行回数";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChkAdm
			// 
			this.ChkAdm.Location = new System.Drawing.Point(130, 205);
			this.ChkAdm.Name = "ChkAdm";
			this.ChkAdm.Size = new System.Drawing.Size(115, 20);
			this.ChkAdm.TabIndex = 44;
			this.ChkAdm.Text = "管理者として実行";
			this.ChkAdm.UseVisualStyleBackColor = true;
			// 
			// PnlOpt
			// 
			this.PnlOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.PnlOpt.Controls.Add(this.BtnPathRel);
			this.PnlOpt.Controls.Add(this.BtnIPath);
			this.PnlOpt.Controls.Add(this.TbxIPath);
			this.PnlOpt.Controls.Add(this.LblHkcItm);
			this.PnlOpt.Controls.Add(this.HkcItm);
			this.PnlOpt.Controls.Add(this.BtnIPathCls);
			this.PnlOpt.Controls.Add(this.BtnLink);
			this.PnlOpt.Controls.Add(this.label1);
			this.PnlOpt.Controls.Add(this.TbxCommand);
			this.PnlOpt.Location = new System.Drawing.Point(20, 105);
			this.PnlOpt.Name = "PnlOpt";
			this.PnlOpt.Size = new System.Drawing.Size(510, 70);
			this.PnlOpt.TabIndex = 43;
			// 
			// BtnPathRel
			// 
			this.BtnPathRel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnPathRel.Location = new System.Drawing.Point(325, 25);
			this.BtnPathRel.Name = "BtnPathRel";
			this.BtnPathRel.Size = new System.Drawing.Size(140, 20);
			this.BtnPathRel.TabIndex = 44;
			this.BtnPathRel.Text = "相対パス絶対パス変換";
			this.BtnPathRel.UseVisualStyleBackColor = true;
			this.BtnPathRel.Click += new System.EventHandler(this.BtnPathRel_Click);
			// 
			// BtnIPath
			// 
			this.BtnIPath.Location = new System.Drawing.Point(15, 0);
			this.BtnIPath.Name = "BtnIPath";
			this.BtnIPath.Size = new System.Drawing.Size(90, 20);
			this.BtnIPath.TabIndex = 3;
			this.BtnIPath.Text = "アイコン選択";
			this.BtnIPath.UseVisualStyleBackColor = true;
			this.BtnIPath.Click += new System.EventHandler(this.BtnIPath_Click);
			// 
			// TbxIPath
			// 
			this.TbxIPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxIPath.Location = new System.Drawing.Point(110, 0);
			this.TbxIPath.Name = "TbxIPath";
			this.TbxIPath.Size = new System.Drawing.Size(355, 19);
			this.TbxIPath.TabIndex = 4;
			// 
			// LblHkcItm
			// 
			this.LblHkcItm.Location = new System.Drawing.Point(5, 25);
			this.LblHkcItm.Name = "LblHkcItm";
			this.LblHkcItm.Size = new System.Drawing.Size(100, 20);
			this.LblHkcItm.TabIndex = 8;
			this.LblHkcItm.Text = "ホットキー";
			this.LblHkcItm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// HkcItm
			// 
			this.HkcItm.Location = new System.Drawing.Point(110, 25);
			this.HkcItm.Name = "HkcItm";
			this.HkcItm.Size = new System.Drawing.Size(200, 20);
			this.HkcItm.TabIndex = 10;
			// 
			// BtnIPathCls
			// 
			this.BtnIPathCls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnIPathCls.Location = new System.Drawing.Point(465, 0);
			this.BtnIPathCls.Name = "BtnIPathCls";
			this.BtnIPathCls.Size = new System.Drawing.Size(40, 20);
			this.BtnIPathCls.TabIndex = 39;
			this.BtnIPathCls.Text = "クリア";
			this.BtnIPathCls.UseVisualStyleBackColor = true;
			this.BtnIPathCls.Click += new System.EventHandler(this.BtnIPathCls_Click);
			// 
			// BtnLink
			// 
			this.BtnLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnLink.Location = new System.Drawing.Point(325, 50);
			this.BtnLink.Name = "BtnLink";
			this.BtnLink.Size = new System.Drawing.Size(140, 20);
			this.BtnLink.TabIndex = 7;
			this.BtnLink.Text = "ショートカットリンク先取得";
			this.BtnLink.UseVisualStyleBackColor = true;
			this.BtnLink.Click += new System.EventHandler(this.BtnLink_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.TabIndex = 5;
			this.label1.Text = "コマンド";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TbxCommand
			// 
			this.TbxCommand.Location = new System.Drawing.Point(110, 50);
			this.TbxCommand.Name = "TbxCommand";
			this.TbxCommand.Size = new System.Drawing.Size(135, 19);
			this.TbxCommand.TabIndex = 6;
			// 
			// PnlPgPrm
			// 
			this.PnlPgPrm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.PnlPgPrm.Controls.Add(this.CmbSort);
			this.PnlPgPrm.Controls.Add(this.CmbPrm);
			this.PnlPgPrm.Controls.Add(this.BtnPath);
			this.PnlPgPrm.Controls.Add(this.TbxPath);
			this.PnlPgPrm.Controls.Add(this.TbxPrm);
			this.PnlPgPrm.Controls.Add(this.LblPrm);
			this.PnlPgPrm.Location = new System.Drawing.Point(20, 55);
			this.PnlPgPrm.Name = "PnlPgPrm";
			this.PnlPgPrm.Size = new System.Drawing.Size(470, 45);
			this.PnlPgPrm.TabIndex = 2;
			// 
			// CmbSort
			// 
			this.CmbSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbSort.FormattingEnabled = true;
			this.CmbSort.Items.AddRange(new object[] {
									"名前：昇順",
									"名前：降順",
									"更新日時：昇順",
									"更新日時：降順"});
			this.CmbSort.Location = new System.Drawing.Point(250, 25);
			this.CmbSort.Name = "CmbSort";
			this.CmbSort.Size = new System.Drawing.Size(165, 20);
			this.CmbSort.TabIndex = 5;
			// 
			// CmbPrm
			// 
			this.CmbPrm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbPrm.FormattingEnabled = true;
			this.CmbPrm.Items.AddRange(new object[] {
									"サブメニューに展開",
									"このフォルダを開く",
									"エクスプローラ風に使う"});
			this.CmbPrm.Location = new System.Drawing.Point(110, 25);
			this.CmbPrm.Name = "CmbPrm";
			this.CmbPrm.Size = new System.Drawing.Size(135, 20);
			this.CmbPrm.TabIndex = 3;
			this.CmbPrm.SelectedIndexChanged += new System.EventHandler(this.CmbPrm_SelectedIndexChanged);
			// 
			// TbxPrm
			// 
			this.TbxPrm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxPrm.Location = new System.Drawing.Point(110, 25);
			this.TbxPrm.Name = "TbxPrm";
			this.TbxPrm.Size = new System.Drawing.Size(355, 19);
			this.TbxPrm.TabIndex = 4;
			// 
			// LblPrm
			// 
			this.LblPrm.Location = new System.Drawing.Point(5, 25);
			this.LblPrm.Name = "LblPrm";
			this.LblPrm.Size = new System.Drawing.Size(100, 20);
			this.LblPrm.TabIndex = 2;
			this.LblPrm.Text = "パラメータ";
			this.LblPrm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PbxIcon16
			// 
			this.PbxIcon16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PbxIcon16.Location = new System.Drawing.Point(525, 30);
			this.PbxIcon16.Name = "PbxIcon16";
			this.PbxIcon16.Size = new System.Drawing.Size(16, 16);
			this.PbxIcon16.TabIndex = 41;
			this.PbxIcon16.TabStop = false;
			// 
			// PbxIcon32
			// 
			this.PbxIcon32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PbxIcon32.Location = new System.Drawing.Point(490, 30);
			this.PbxIcon32.Name = "PbxIcon32";
			this.PbxIcon32.Size = new System.Drawing.Size(32, 32);
			this.PbxIcon32.TabIndex = 40;
			this.PbxIcon32.TabStop = false;
			// 
			// ChkMultiExec
			// 
			this.ChkMultiExec.Location = new System.Drawing.Point(130, 55);
			this.ChkMultiExec.Name = "ChkMultiExec";
			this.ChkMultiExec.Size = new System.Drawing.Size(140, 20);
			this.ChkMultiExec.TabIndex = 38;
			this.ChkMultiExec.Text = "同時実行グループとする";
			this.ChkMultiExec.UseVisualStyleBackColor = true;
			this.ChkMultiExec.CheckedChanged += new System.EventHandler(this.ChkMultiExec_CheckedChanged);
			// 
			// ChkBtn
			// 
			this.ChkBtn.Location = new System.Drawing.Point(130, 180);
			this.ChkBtn.Name = "ChkBtn";
			this.ChkBtn.Size = new System.Drawing.Size(175, 20);
			this.ChkBtn.TabIndex = 11;
			this.ChkBtn.Text = "ランチャー本体にボタン配置する";
			this.ChkBtn.UseVisualStyleBackColor = true;
			// 
			// TbxName
			// 
			this.TbxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.TbxName.Location = new System.Drawing.Point(130, 30);
			this.TbxName.Name = "TbxName";
			this.TbxName.Size = new System.Drawing.Size(355, 19);
			this.TbxName.TabIndex = 1;
			// 
			// LblName
			// 
			this.LblName.Location = new System.Drawing.Point(25, 30);
			this.LblName.Name = "LblName";
			this.LblName.Size = new System.Drawing.Size(100, 20);
			this.LblName.TabIndex = 0;
			this.LblName.Text = "表示タイトル";
			this.LblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CmbTrimPrm
			// 
			this.CmbTrimPrm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbTrimPrm.FormattingEnabled = true;
			this.CmbTrimPrm.Items.AddRange(new object[] {
									"すぐに実行",
									"3秒後に実行",
									"5秒後に実行",
									"10秒後に実行"});
			this.CmbTrimPrm.Location = new System.Drawing.Point(130, 55);
			this.CmbTrimPrm.Name = "CmbTrimPrm";
			this.CmbTrimPrm.Size = new System.Drawing.Size(135, 20);
			this.CmbTrimPrm.TabIndex = 42;
			// 
			// BtnDel
			// 
			this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnDel.ForeColor = System.Drawing.Color.Red;
			this.BtnDel.Location = new System.Drawing.Point(35, 250);
			this.BtnDel.Name = "BtnDel";
			this.BtnDel.Size = new System.Drawing.Size(80, 30);
			this.BtnDel.TabIndex = 3;
			this.BtnDel.Text = "削除";
			this.BtnDel.UseVisualStyleBackColor = true;
			this.BtnDel.Click += new System.EventHandler(this.BtnDel_Click);
			// 
			// DlgItem
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(554, 291);
			this.Controls.Add(this.BtnDel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.BtnClose);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgItem";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "アイテム設定";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DlgItem_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DlgItem_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.DlgItem_DragOver);
			this.DragLeave += new System.EventHandler(this.DlgItem_DragLeave);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.PnlOpt.ResumeLayout(false);
			this.PnlOpt.PerformLayout();
			this.PnlPgPrm.ResumeLayout(false);
			this.PnlPgPrm.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PbxIcon16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PbxIcon32)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
	#endregion
}
