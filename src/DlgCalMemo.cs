/*
 * Shows one month of per-day calendar memos in the list view and edits the selected day's memo,
 * holiday flag and colors in the text box and header controls. SetMemo loads a day and records a
 * snapshot of its values. GetMemo compares the controls with that snapshot and, only on a change,
 * stores the day in CCal, refreshes its list row and records its month. Date changes, color
 * changes and closing all go through GetMemo, and FormClosing writes every recorded month once.
 * _IsSetup is raised whenever code moves the date picker or the list selection, so their change
 * events do not run ChangeDate a second time.
 */
namespace CLaunch2 {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// カレンダーメモダイアログ
    /// </summary>
    public partial class DlgCalMemo : Form {
        //====================================================================================================
        // [宣言部]
        //     属性定義
        //====================================================================================================
        /// <summary>
        ///初期化中かどうか
        /// </summary>
        private bool _IsSetup = true;

        /// <summary>
        /// フォーム
        /// </summary>
        public CLaunchForm CForm = null;

        /// <summary>
        /// カレンダー情報
        /// </summary>
        public CLaunchCal CCal = null;

        /// <summary>
        /// 処理中情報
        /// </summary>
        private DateTime _CurDate = DateTime.MinValue;      // 処理中の日付
        /// <summary>
        /// Keyed by "yyyyMM"; the value is a date inside that month, passed to WriteCalMemo on
        /// close.
        /// </summary>
        private Hashtable _htSaveYM = new Hashtable();      // 保存済み年月
        /// <summary>
        /// Snapshot of the text box and holiday box taken by SetMemo and GetMemo; GetMemo compares
        /// against it to see whether the user edited anything.
        /// </summary>
        private string _ChkText = "";                       // チェック用メモテキスト
        private bool _ChkHoliday = false;                   // チェック用祝日フラグ
        /// <summary>
        /// Color.Empty means the day has no custom color and the calendar default applies.
        /// </summary>
        private Color _ColText = Color.Empty;               // 文字色
        private Color _ColBack = Color.Empty;               // 背景色
        /// <summary>
        /// Set when a color is picked or reset so GetMemo stores the day even if text and holiday
        /// flag are unchanged; SetMemo clears it.
        /// </summary>
        private bool _ColInput = false;                     // 色選択
        //====================================================================================================
        /// <summary>
        /// 環境情報取得
        /// </summary>
        public CLaunchEnv CEnv {
            // SetLinkDate reads CEnv without a null check, so the dialog relies on CForm being set
            // by the constructor.
            get {
                if( CForm == null )return( null );
                return( CForm.CEnv );
            }
        }

        //====================================================================================================
        // [初期化]
        //     カレンダーメモダイアログ初期化
        //====================================================================================================
        /// <summary>
        ///[初期化]
        ///カレンダーメモダイアログ初期化
        /// </summary>
        /// <param name="cf">フォーム</param>
        /// <param name="cc">カレンダー情報</param>
        /// <param name="cd">クリック日付情報</param>
        public DlgCalMemo( CLaunchForm cf, CLaunchCal cc, CLaunchCal.CalDat cd ) {
            // _IsSetup is already true here, so the DtpDate.Value assignment below raises
            // ValueChanged but the handler returns before calling ChangeDate.
            InitializeComponent();
            _IsSetup = true;

            //--------------------
            // [ フォーム設定 ]
            this.Icon = (Icon)(Util.ICON_CAL.Clone());
            this.Font = Util.DLG_FONT;

            //--------------------
            // [ 変数初期化 ]
            CForm = cf;
            CCal = cc;
            DtpDate.Value = cd.Dtm;
            // _CurDate is the day whose memo is in the text box; every later GetMemo stores the
            // edit under this date.
            _CurDate = cd.Dtm;

            // GoogleカレンダーURL設定済みかどうかで リンク情報取込ボタン状態変更
            BtnGgl.Enabled = CCal.IsLinkGgl;
            BtnGglHoliday.Enabled = CCal.IsLinkHoliday;

            //--------------------
            // [メモ設定取得]
            FillLvwMemo( cd.Dtm );
            // The list must be filled first because GetMemo later updates LvwMemo.Items[day - 1]
            // for this date.
            SetMemo( _CurDate );
            SetLinkDate();

            //--------------------
            // [ フォーム初期表示設定 ]
            _IsSetup = false;                   // セットアップ終了
        }

        //====================================================================================================
        // [イベントハンドラ]
        //     メイン処理 - フォームイベント
        //====================================================================================================
        /// <summary>
        /// [イベントハンドラ] フォーム初期表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgCalMemo_Shown( object sender, EventArgs e ) {
            _IsSetup = true;
            // The selection is made under _IsSetup so ItemSelectionChanged does not treat it as a
            // user move; the 15th selects item 14, since FillLvwMemo adds one item per day from
            // the 1st.
            LvwMemo.SelectItem( _CurDate.Day - 1 );
            TbxMemo.SelectionStart = TbxMemo.Text.Length;   // カーソル末尾移動
            TbxMemo.Focus();
            _IsSetup = false;
        }

        /// <summary>
        /// [イベントハンドラ] メモテキスト - キー押下前処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbxMemo_PreviewKeyDown( object sender, PreviewKeyDownEventArgs e ) {
            // Ctrl-S : 閉じる処理
            if( e.Control && e.KeyCode == Keys.S ) {
                // Ctrl+S closes the dialog, and closing is what stores and writes the memo.
                this.BtnClose_Click( null, EventArgs.Empty );
            }
        }

        //====================================================================================================
        /// <summary>
        /// [イベントハンドラ] 閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click( object sender, EventArgs e ) {
            // FormClosing registers the open day's edit and writes the changed months.
            this.Close();
        }

        /// <summary>
        /// [イベントハンドラ] フォーム終了通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgCalMemo_FormClosing( object sender, FormClosingEventArgs e ) {
            // The value of each entry is a date in a changed month, so WriteCalMemo gets one call
            // per month edited during the session.
            GetMemo( _CurDate );
            bool bFlg = false;
            foreach( object o in _htSaveYM.Values ) {
                CCal.WriteCalMemo( (DateTime)o );
                bFlg = true;
            }
            // The calendar is redrawn only when at least one month was written.
            if( bFlg ) CCal.Invalidate( false );
        }

        //====================================================================================================
        /// <summary>
        /// [メイン処理] メモリストビューセットアップ
        /// </summary>
        /// <param name="tgtDtm">対象日付</param>
        private void FillLvwMemo( DateTime tgtDtm ) {
            // Items are rebuilt from scratch, and their order is the index rule the rest of the
            // class uses: item index = day - 1.
            LvwMemo.Items.Clear();

            // １日から月末までのアイテム取得
            DateTime curDtm = new DateTime( tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0 );
            // Starts at the 1st and stops once AddDays crosses into the next month, so February
            // 2024 gives 29 items and March gives 31.
            do {
                var lvi = new ListViewItem();
                SetLvmMemo( lvi, curDtm );
                LvwMemo.Items.Add( lvi );
                curDtm = curDtm.AddDays( 1 );
            } while( curDtm.Month == tgtDtm.Month );
        }

        /// <summary>
        /// [メイン処理] メモリストビューアイテム設定
        /// </summary>
        /// <param name="lvi"></param>
        /// <param name="curDtm"></param>
        private void SetLvmMemo( ListViewItem lvi, DateTime curDtm ) {
            CLaunchCal.CalMemo cm = null;
            List<CLaunchCal.CalMemo> lstGgl = null;
            List<CLaunchCal.CalMemo> lstHoliday = null;
            // Each of the three lookups may return null; the code below treats a null local memo
            // as empty text and skips null lists.
            cm = CCal.GetCalMemo( curDtm );
            lstGgl = CCal.GetGoogleMemo( curDtm );
            lstHoliday = CCal.GetHolidayeMemo( curDtm );

            // 日付先頭追加
            var sb = new System.Text.StringBuilder();
            sb.Length = 0;
            sb.Append( curDtm.Day );
            sb.Append( "(" );
            // WeekStrs is indexed by DayOfWeek, where Sunday is 0; the caption reads like "5(" +
            // weekday + ")".
            sb.Append( Util.WeekStrs[(int)curDtm.DayOfWeek] );
            sb.Append( ")" );
            // Clearing lets GetMemo call this again on an existing row without adding extra
            // columns; the two Adds below then become sub-items 1 (local) and 2 (external).
            lvi.SubItems.Clear();
            lvi.Text = sb.ToString();       // Caption

            // Googleメモ取得
            sb.Length = 0;
            // The external column joins Google entries, then holiday entries, with single spaces.
            // An entry with a time that starts on this day gets an "HH:mm " prefix, e.g. "09:30
            // Meeting"; entries starting on another day show no time.
            if( lstGgl != null ) {
                foreach( CLaunchCal.CalMemo cmg in lstGgl ) {
                    if( sb.Length > 0 ) sb.Append( " " );
                    if( cmg.SetTime && cmg.Dtm.Date == curDtm.Date ) {
                        sb.Append( cmg.Dtm.ToString("HH:mm ") );
                    }
                    sb.Append( cmg.Memo );
                }
            }

            // 祝日Googleメモ取得
            if( lstHoliday != null ) {
                foreach( CLaunchCal.CalMemo cmh in lstHoliday ) {
                    if( sb.Length > 0 ) sb.Append( " " );
                    if( cmh.SetTime && cmh.Dtm.Date == curDtm.Date ) {
                        sb.Append( cmh.Dtm.ToString("HH:mm ") );
                    }
                    sb.Append( cmh.Memo );
                }
            }

            lvi.SubItems.Add( (cm != null)? cm.Memo: "" ); // Local
            lvi.SubItems.Add( sb.ToString() ); // Outer
            lvi.Tag = curDtm;
            // Without this the per-sub-item colors set below would be ignored and the whole row
            // would use the item's colors.
            lvi.UseItemStyleForSubItems = false;

            // カレンダー文字色、背景色設定
            lvi.SubItems[0].ForeColor = CCal.GetCalColText( curDtm, cm, lstHoliday );
            // The date column shows the calendar's effective colors for the day, from the custom
            // memo colors or the defaults CCal derives from the day and holiday list.
            lvi.SubItems[0].BackColor = CCal.GetCalColBack( curDtm, cm, lstHoliday );

            // ローカル、外部メモ標準色
            lvi.SubItems[1].ForeColor = SystemColors.WindowText;
            lvi.SubItems[1].BackColor = SystemColors.Window;
        }

        /// <summary>
        /// [イベントハンドラ] メモリスト - アイテム選択状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LvwMemo_ItemSelectionChanged( object sender, ListViewItemSelectionChangedEventArgs e ) {
            // Returns for selection changes made by code, and for the deselect half of a selection
            // move, where SelectedItems is empty.
            if( _IsSetup ) return;
            if( LvwMemo.SelectedItems.Count == 0 ) return;
            _IsSetup = true;
            var lvi = LvwMemo.SelectedItems[0];
            // Tag holds the row's date set in SetLvmMemo; setting the picker under _IsSetup keeps
            // DtpDate_ValueChanged from also calling ChangeDate.
            DtpDate.Value = (DateTime)lvi.Tag;

            // 日付変更
            ChangeDate( DtpDate.Value );
            _IsSetup = false;
        }

        /// <summary>
        /// [イベントハンドラ] 前へ日付移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrev_Click( object sender, EventArgs e ) {
            _IsSetup = true;
            // Stepping back can leave the month; ChangeDate then refills the list so the Day - 1
            // index below matches. From 1 March 2024 this lands on 29 February and selects item
            // 28.
            DtpDate.Value = DtpDate.Value.Date.AddDays( -1 );

            //--------------------
            // 日付変更
            ChangeDate( DtpDate.Value );
            LvwMemo.SelectItem( DtpDate.Value.Day - 1 );
            _IsSetup = false;
        }

        /// <summary>
        /// [イベントハンドラ] 次へ日付移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNext_Click( object sender, EventArgs e ) {
            _IsSetup = true;
            // Same as the previous-day button; from 31 January the list is refilled for February
            // and item 0 is selected.
            DtpDate.Value = DtpDate.Value.Date.AddDays( +1 );

            //--------------------
            // 日付変更
            ChangeDate( DtpDate.Value );
            LvwMemo.SelectItem( DtpDate.Value.Day - 1 );
            _IsSetup = false;
        }

        /// <summary>
        ///[イベントハンドラ] 日付変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtpDate_ValueChanged( object sender, EventArgs e ) {
            // Only a user change of the picker gets here with _IsSetup false.
            if( _IsSetup ) return;

            _IsSetup = true;
            ChangeDate( DtpDate.Value );
            LvwMemo.SelectItem( DtpDate.Value.Day - 1 );
            _IsSetup = false;
        }

        /// <summary>
        /// [メイン処理] 日付変更
        /// </summary>
        /// <param name="newDate">新日付</param>
        private void ChangeDate( DateTime newDate ) {
            // 現在テキスト保存
            GetMemo( _CurDate );

            // 年月が変わっていたら
            if( _CurDate != DateTime.MinValue ) {
                // GetMemo above must run before the refill, because it updates the old day's row
                // in the list that is still showing the old month.
                if( _CurDate.Year != newDate.Year || _CurDate.Month != newDate.Month ) {
                    FillLvwMemo( newDate );
                }
            }

            // 新規テキストセット
            SetMemo( newDate );
            // Updated last so the next GetMemo stores under the day now in the text box.
            _CurDate = newDate;
        }

        /// <summary>
        /// [メイン処理] メモテキストセット
        /// </summary>
        /// <param name="dt"></param>
        private void SetMemo( DateTime dt ) {
            CLaunchCal.CalMemo cm = null;

            cm = CCal.GetCalMemo( dt );
            List <CLaunchCal.CalMemo> lstHoliday = null;
            lstHoliday = CCal.GetHolidayeMemo( dt );

            // A day with no stored memo shows empty text, an unchecked holiday box and no custom
            // colors.
            TbxMemo.Text = (cm != null)? cm.Memo: "";
            ChkHoliday.Checked = (cm != null)? cm.Holiday: false;
            // These snapshots make the next GetMemo a no-op unless the user edits something.
            _ChkText = TbxMemo.Text;
            _ChkHoliday = ChkHoliday.Checked;
            _ColText = (cm != null)? cm.ColText: Color.Empty;
            _ColBack = (cm != null)? cm.ColBack: Color.Empty;
            _ColInput = false;
            // The reset button is enabled only when the day has at least one custom color.
            BtnResetCol.Enabled = ((_ColText == Color.Empty && _ColBack == Color.Empty)? false: true );

            // カレンダー文字色、背景色設定
            this.SetCtrlColor( LblCalColorText, CCal.GetCalColText( dt, cm, lstHoliday ) );
            this.SetCtrlColor( LblCalColorBack, CCal.GetCalColBack( dt, cm, lstHoliday ) );
        }

        /// <summary>
        /// [サポート] カラー設定
        /// </summary>
        /// <param name="ctrl">コントロール</param>
        /// <param name="bg">BackColor</param>
        private void SetCtrlColor( Control ctrl, Color bg ) {
            ctrl.BackColor = bg;
            // The text color is derived from the background by Util.BGxFG so the label caption
            // stays readable.
            ctrl.ForeColor = Util.BGxFG( bg );
        }

        /// <summary>
        /// [メイン処理] メモテキスト取得
        /// </summary>
        /// <param name="dt"></param>
        private void GetMemo( DateTime dt ) {
            // Merely visiting a day changes nothing, so its month is not added to the save list.
            if( _ChkText == TbxMemo.Text && _ChkHoliday == ChkHoliday.Checked && !_ColInput ) return;

            // The day is kept while it has text, the holiday flag or any custom color; once all
            // are cleared its memo is deleted instead.
            if( ((TbxMemo.Text != null && TbxMemo.Text.Length > 0) || (ChkHoliday.Checked || _ColText != Color.Empty || _ColBack != Color.Empty)) ) {
                CCal.SetCalMemo( dt, TbxMemo.Text, _ColText, _ColBack, ChkHoliday.Checked );
            } else {
                CCal.DelCalMemo( dt );
            }

            // テキスト変更チェック用
            _ChkText = TbxMemo.Text;
            _ChkHoliday = ChkHoliday.Checked;

            // リスト更新
            this.SetLvmMemo( LvwMemo.Items[dt.Day - 1], dt );

            // 保存対象年月登録
            if( (_htSaveYM[dt.ToString( "yyyyMM" )]) == null ) {
                // The Hashtable indexer returns null for a missing key, so each month is added
                // once; edits on the 3rd and 20th of May 2024 share one "202405" entry.
                _htSaveYM.Add( dt.ToString( "yyyyMM" ), dt );
            }
        }

        private void LblCalColorText_MouseUp( object sender, MouseEventArgs e ) {
            const string menuReset = "標準カラーにリセット";
            switch( e.Button ) {
                case MouseButtons.Left :
                    // The dialog opens at the label's current color; getting the same color back,
                    // as after a cancel, changes nothing.
                    Color col = Util.OpenColorDialog( this, LblCalColorText.BackColor );
                    if( col == LblCalColorText.BackColor ) break;
                    SetCtrlColor( LblCalColorText, col );
                    _ColText = col;
                    _ColInput = true;
                    // GetMemo stores the new color, then SetMemo reloads the day so the snapshots,
                    // _ColInput and the reset button match the stored state.
                    GetMemo( _CurDate );
                    SetMemo( _CurDate );
                    break;

                case MouseButtons.Right :
                    // The reset item is handled by Mi_Click, which runs the reset button's
                    // handler.
                    ContextMenu cm = new ContextMenu();
                    MenuItem mi = new MenuItem( menuReset );
                    mi.Click += new EventHandler( Mi_Click );
                    cm.MenuItems.Add( mi );
                    cm.Show( LblCalColorText, e.Location );
                    break;
            }
        }

        private void LblCalColorBack_MouseUp( object sender, MouseEventArgs e ) {
            const string menuReset = "標準カラーにリセット";
            switch( e.Button ) {
                case MouseButtons.Left :
                    Color col = Util.OpenColorDialog( this, LblCalColorBack.BackColor );
                    if( col == LblCalColorBack.BackColor ) break;
                    SetCtrlColor( LblCalColorBack, col );
                    _ColBack = col;
                    _ColInput = true;
                    // Same store-then-reload sequence as for the text color.
                    GetMemo( _CurDate );
                    SetMemo( _CurDate );
                    break;

                case MouseButtons.Right :
                    ContextMenu cm = new ContextMenu();
                    MenuItem mi = new MenuItem( menuReset );
                    mi.Click += new EventHandler( Mi_Click );
                    cm.MenuItems.Add( mi );
                    cm.Show( LblCalColorBack, e.Location );
                    break;
            }
        }

        /// <summary>
        /// The reset from this menu acts on _CurDate, the day in the text box, through Mi_Click and
        /// BtnResetCol_Click.
        /// </summary>
        private void LvwMemo_MouseUp( object sender, MouseEventArgs e ) {
            const string menuReset = "標準カラーにリセット";
            if( e.Button == MouseButtons.Right ) {
                ContextMenu cm = new ContextMenu();
                MenuItem mi = new MenuItem( menuReset );
                mi.Click += new EventHandler( Mi_Click );
                cm.MenuItems.Add( mi );
                cm.Show( LvwMemo, e.Location );
            }
        }

        private void Mi_Click( object sender, EventArgs e ) {
            MenuItem mi = sender as MenuItem;
            if( mi == null ) return;

            // Matched by caption, so this text must equal the menuReset constant in the three
            // mouse handlers.
            if( mi.Text == "標準カラーにリセット" ) {
                this.BtnResetCol_Click( this.BtnResetCol, System.EventArgs.Empty );
            }
        }

        private void BtnResetCol_Click( object sender, EventArgs e ) {
            // With _ColInput set GetMemo always stores; if the day also has no text and no holiday
            // flag, its memo is deleted.
            _ColText = Color.Empty;
            _ColBack = Color.Empty;
            _ColInput = true;
            GetMemo( _CurDate );
            SetMemo( _CurDate );
        }

        //====================================================================================================
        /// <summary>
        ///[イベントハンドラ] Google情報取込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGgl_Click( object sender, EventArgs e ) {
            // 実行中は処理しない
            if( CCal.IsGetGgl ) return;

            // Both fetch buttons are disabled while a fetch runs; SetLinkDate sets them back from
            // IsLinkGgl and IsLinkHoliday and rewrites the labels.
            CCal.GetGglCal();
            BtnGgl.Enabled = false;
            BtnGglHoliday.Enabled = false;
            LblGgl.Text = "取得中...";
        }

        /// <summary>
        /// [イベントハンドラ] Google祝日情報取込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGglHoliday_Click( object sender, EventArgs e ) {
            // 実行中は処理しない
            if( CCal.IsGetGgl ) return;

            // Same disabling as for the calendar fetch; IsGetGgl above also blocks this while a
            // calendar fetch is running.
            CCal.GetGglHoliday();
            BtnGgl.Enabled = false;
            BtnGglHoliday.Enabled = false;
            LblHoliday.Text = "取得中...";
        }

        //====================================================================================================
        /// <summary>
        /// [メイン処理] Google設定情報表示
        /// </summary>
        public void SetLinkDate() {

            // 取込ラベル表示
            LblGgl.Text = ( CEnv.CalDtmGgl != DateTime.MinValue )? CEnv.CalDtmGgl.ToString( "yyyy.MM.dd HH:mm" ): "（未取込）";
            LblHoliday.Text = ( CEnv.CalDtmHoliday != DateTime.MinValue )? CEnv.CalDtmHoliday.ToString( "yyyy.MM.dd HH:mm" ): "（未取込）";

            // GoogleカレンダーURL設定済みかどうかで リンク情報取込ボタン状態変更
            BtnGgl.Enabled = CCal.IsLinkGgl;
            // The buttons are enabled only when the matching link is configured.
            BtnGglHoliday.Enabled = CCal.IsLinkHoliday;
        }
    }
}
