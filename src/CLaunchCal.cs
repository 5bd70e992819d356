/*
 * Shows a small always-on-top calendar window in one of several layouts, keeps per-day memos in
 * XML files, and merges in events downloaded from iCalendar URLs. RecalcCal rebuilds _DayList, a
 * flat list of CalDat cells with screen rectangles, and sizes the window to fit them. Paint walks
 * that list, and the mouse handlers hit-test it with GetCalDat to navigate, drag the window, edit
 * memos or open the right-click menu. Memo lists are cached per file name in _htCalMemoList, read
 * from disk on first use and written back through WriteCalMemo. Downloads run on one
 * BackgroundWorker, whose target folder and file-name pattern are set in _CalFld and _CalFnmFmt
 * just before each run and read again when it completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CLaunch2.Item;

namespace CLaunch2 {
    /// <summary>
    /// カレンダーフォームクラス
    /// </summary>
    public partial class CLaunchCal : BaseForm {

        #region 定　数

        #endregion

        #region 変　数

        /// <summary>
        /// 窓
        /// </summary>
        private CLaunchForm CForm                    = null;

        /// <summary>
        /// 右クリックメニュー
        /// </summary>
        private CLaunchMenu _RMenu                  = null;

        /// <summary>
        /// 背景スレッド リンク取得用
        /// </summary>
        private BackgroundWorker _BgwGetGgl = null;

        /// <summary>
        /// マウス押下しているカレンダーオブジェクト
        /// </summary>
        private CalDat _MouseDownItem = null;

        /// <summary>
        /// マウスが乗ってるカレンダーオブジェクト
        /// </summary>
        private CalDat _MouseOverItem        = null;

        /// <summary>
        /// ヘッダ部カレンダーオブジェクト
        /// 月切り替え用
        /// </summary>
        private CalDat _TitleItem            = null;

        /// <summary>
        /// ヘッダ部カレンダーオブジェクト
        /// 前月切り替え用
        /// </summary>
        private CalDat _PrevItem           = null;

        /// <summary>
        /// ヘッダ部カレンダーオブジェクト
        /// 次月切り替え用
        /// </summary>
        private CalDat _NextItem           = null;

        /// <summary>
        /// アンダーライン付きフォント
        /// </summary>
        private Font   CalFontUL = null;

        /// <summary>
        /// 日表示用大きなサイズのフォント
        /// </summary>
        private Font   CalFontBig = null;

        /// <summary>
        /// 曜日表示用大きなサイズのフォント
        /// </summary>
        private Font   CalFontWeekL = null;

        /// <summary>
        /// メモ編集ダイアログ
        /// </summary>
        private DlgCalMemo _DlgCalMemo = null;

        /// <summary>
        /// Googleカレンダーメモデータ
        /// </summary>
        private Hashtable _htGglMemoList = null;

        /// <summary>
        /// 起動時のGoogleカレンダー取得フラグ
        /// </summary>
        private bool _CalStartupGetGglCal = false;

        /// <summary>
        /// 起動時の祝日取得フラグ
        /// </summary>
        private bool _CalStartupGetGglHoliday = false;

        /// <summary>
        /// 表示対象の日付
        /// </summary>
        private DateTime _TargetDtm = DateTime.Today;

        /// <summary>
        /// カレンダー要素一覧
        /// </summary>
        private List<CalDat> _DayList = new List<CalDat>();

        /// <summary>
        /// マウス押下位置
        /// </summary>
        private Point _MouseDownPoint = new Point(-1, -1);

        /// <summary>
        /// メモデータ ファイル名をキーに保持
        /// </summary>
        private Hashtable _htCalMemoList = new Hashtable();

        /// <summary>
        /// 読み込みに失敗したメモファイル 上書きしない
        /// </summary>
        private HashSet<string> _UnreadCalMemo = new HashSet<string>();

        /// <summary>
        /// 外部カレンダー保存フォルダ
        /// </summary>
        private string _CalFld = "";

        /// <summary>
        /// 外部カレンダー保存ファイル名書式
        /// </summary>
        private string _CalFnmFmt = "";


        #endregion

        #region プロパティ

        /// <summary>
        /// 今日の日付
        /// </summary>
        public DateTime DtmToday {
            // Read on every access, so a window left open past midnight picks up the new day at
            // its next recalculation or paint.
            get { return DateTime.Today; }
        }

        /// <summary>
        /// 位置・サイズ指定
        /// </summary>
        protected override CreateParams CreateParams {
            // Returns the base parameters unchanged; no extra window styles are added here.
            get {
                return base.CreateParams;
            }
        }

        /// <summary>
        /// 環境変数
        /// </summary>
        public CLaunchEnv CEnv {
            get {
                // The constructor tests this for null before it touches any setting, so a form
                // built without a parent form skips the startup downloads.
                if (CForm == null) return null;
                else               return CForm.CEnv;
            }
        }

        /// <summary>
        /// 外部リンク可能か
        /// </summary>
        public bool IsLinkGgl {
            get {
                // Any one of the three URL settings being non-empty is enough; GetGglCal passes
                // all three, and the worker skips the empty ones.
                if (CEnv.CalGglUrl  != null && CEnv.CalGglUrl.Length  > 0) return true;
                if (CEnv.CalGglUrl2 != null && CEnv.CalGglUrl2.Length > 0) return true;
                if (CEnv.CalGglUrl3 != null && CEnv.CalGglUrl3.Length > 0) return true;
                return false;
            }
        }

        /// <summary>
        /// 祝日記録IDがあるか
        /// </summary>
        public bool IsLinkHoliday {
            get {
                // Only the single holiday setting is checked; GetGglHoliday passes it as a
                // one-element URL array.
                if (CEnv.CalGglHoliday != null && CEnv.CalGglHoliday.Length > 0) return true;
                return false;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CLaunchCal(CLaunchForm cf) {
            // InitializeComponent must run first because it wires all event handlers and sets a
            // fixed 200x200 client size, which Init later replaces through RecalcCal.
            InitializeComponent();

            // Double buffering avoids flicker when Draw fills the whole background before painting
            // the cells.
            this.DoubleBuffered = true;

            this.ShowInTaskbar  = false;
            // The window starts hidden; CLaunchCal_Shown and Init then set visibility from
            // CalHideWnd.
            this.Visible        = false;
            // A clone is assigned, so this form holds its own Icon object rather than the one kept
            // in Util.
            this.Icon           = (Icon)Util.ICON_CAL.Clone();
            this.Font           = Util.DLG_FONT;
            this.Text           = Util.WND_TTL_CAL;
            this.CForm          = cf;

            // Wheel scrolling moves to the previous or next period through the header cells; see
            // CLaunchCal_MouseWheel.
            this.MouseWheel += CLaunchCal_MouseWheel;

            // ユーザ起動時のカレンダー情報更新
            if (CEnv != null) {
                // 前回Gglurl取得： 12時間以上経ってたら実行
                if ((DateTime.Now - CEnv.CalDtmGgl).TotalMinutes >= 720) {
                    // 720 minutes is 12 hours. CalDtmGgl is updated in
                    // _BgwGetGgl_RunWorkerCompleted after a calendar download finishes, so the
                    // next start skips the fetch within that window.
                    _CalStartupGetGglCal = true;
                }
                // 前回祝日取得： 30日以上経ってたら実行
                if ((DateTime.Now - CEnv.CalDtmHoliday).TotalDays >= 30) {
                    // CalDtmHoliday is updated in the same completed handler after a holiday
                    // download.
                    _CalStartupGetGglHoliday = true;
                }
                // カレンダー情報取得
                if (_CalStartupGetGglCal) {
                    // The two downloads share one BackgroundWorker and the _CalFld/_CalFnmFmt
                    // fields, so they cannot run together. When the calendar fetch starts, the
                    // holiday flag stays set. _BgwGetGgl_RunWorkerCompleted then starts the
                    // holiday fetch after the calendar fetch ends, and the return keeps it from
                    // starting here. With nothing to download, the holiday fetch starts here.
                    this.GetGglCal();
                    _CalStartupGetGglCal = false;
                    if (this.IsGetGgl) return;
                }
                if (_CalStartupGetGglHoliday) {
                    this.GetGglHoliday();
                    _CalStartupGetGglHoliday = false;
                }
            }
        }

        /// <summary>
        /// 初期表示されたとき
        /// </summary>
        private void CLaunchCal_Shown(object sender, EventArgs e) {
            // Overrides the hidden state set in the constructor according to CalHideWnd.
            if (CEnv.CalHideWnd) this.Visible = false;
            else                this.Visible = true;
        }

        /// <summary>
        /// アクティブになった
        /// </summary>
        private void CLaunchCal_Activated(object sender, EventArgs e) {
            // 他メニューを畳む
            this.CForm.CloseAllMenu(false, false, false);
            // 透過を戻す
            this.SetOpacityWnd(CEnv.CalOpacityWnd);
            // サイド格納を戻す
            this.SetSideHide(false);
        }

        /// <summary>
        /// ディアクティブになった
        /// </summary>
        private void CLaunchCal_Deactivate(object sender, EventArgs e) {
            // 右クリックメニューが開いてなければウィンドウ透過を入れる
            if (this._RMenu == null) this.TmSetOpt_Start();
        }

        /// <summary>
        /// 透過度 戻しタイマ開始
        /// </summary>
        private void TmSetOpt_Start() {
            // A new 100 ms timer is made for each call. The delay lets focus settle before
            // TmSetOpt_Tick checks which window is in the foreground.
            var tm = new Timer() { Interval = 100 };
            tm.Tick += TmSetOpt_Tick;
            tm.Start();
        }

        /// <summary>
        /// 透過度 戻しタイマInterval後処理
        /// </summary>
        private void TmSetOpt_Tick(object sender, EventArgs e) {
            var tm = sender as Timer;
            // Stopping on the first tick makes the timer fire only once.
            if (tm != null) tm.Stop();

            // The form may have been closed during the 100 ms wait; its handle and settings must
            // not be used then.
            if (IsDisposed) return;

            // 右クリックメニューが開いてなければウィンドウ透過を入れる
            if (this._RMenu == null && Util.GetForegroundWindow() != Handle) {
                // Translucency is applied only if this window did not regain the foreground and no
                // right-click menu opened during the delay. This two-argument call passes the
                // configured opacity value, while the Activated handler uses the one-argument form
                // to restore it.
                SetOpacityWnd(CEnv.CalOpacityWnd, CEnv.CalOpacityVal);
            }
        }

        #endregion

        #region カレンダーの再計算用メソッド

        /// <summary>
        /// ウィンドウ初期化
        /// </summary>
        public void Init() {
            // The header references are cleared before the layout is rebuilt; RecalcCal creates
            // all three again, and the wheel handler tests them for null.
            _TitleItem = null;
            _PrevItem = null;
            _NextItem = null;

            _SideAct = CEnv.CalSideAct;

            // フォント等の再設定
            InitDesignPtm();
            // 再計算
            this.RecalcCal(DtmToday);
            // ウィンドウ設定設定
            InitWnd();

            // テーマカラー設定
            SetThemaWnd(CEnv.CalThemaColor);

            // 再描画
            Visible = !CEnv.CalHideWnd;
        }

        /// <summary>
        /// ウィンドウ設定設定
        /// </summary>
        public void InitWnd() {
            // Location comes from the saved CalXpos and CalYpos. When InitWnd runs from Init,
            // RecalcCal has already set Size, so Util.InnerDesktop sees both the final size and
            // the new location.
            SetWndMode(CEnv.CalWndMode);
            SetOpacityWnd(CEnv.CalOpacityWnd, CEnv.CalOpacityVal);

            Location = new Point(CEnv.CalXpos, CEnv.CalYpos);

            Util.InnerDesktop(this);
        }

        /// <summary>
        /// フォントをリセット
        /// </summary>
        public void InitDesignPtm() {
            // The old fonts are disposed before being replaced, since each Init creates new Font
            // objects.
            if (CalFontUL  != null) CalFontUL.Dispose();
            if (CalFontBig != null) CalFontBig.Dispose();
            if (CalFontWeekL != null) CalFontWeekL.Dispose();

            // CalFontUL marks days with a memo; CalFontBig and CalFontWeekL serve the one-day
            // layout's date and weekday. Sizes derive from CalFont.Size: a 9 pt font gives 45 pt
            // and 10.8 pt.
            CalFontUL   = CEnv.CalFontPrm.CreateFont(CEnv.CalFontPrm.Size, FontStyle.Underline);
            CalFontBig  = CEnv.CalFontPrm.CreateFont(CEnv.CalFont.Size * 5, FontStyle.Regular);
            CalFontWeekL = CEnv.CalFontPrm.CreateFont(CEnv.CalFont.Size * 1.2f, FontStyle.Bold);

            // 週の始まりの設定
            if (CEnv.CalDispWeek == 2) {
                // Each table has eight entries, with Sunday repeated at index 7, while
                // CalDat.WeekIdx yields 0 to 6 with Sunday as 0. CalDispWeek 2 selects English
                // names and any other value Japanese ones; the layout code treats any non-zero
                // value as showing the weekday row.
                Util.WeekStrs  = new string[] { "Su", "Mo", "Tu", "We", "Th", "Fr", "Sa", "Su"};
                Util.WeekStrsL = new string[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
            }
            else {
                Util.WeekStrs  = new string[] { "日", "月", "火", "水", "木", "金", "土", "日" };
                Util.WeekStrsL = new string[] { "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日", "土曜日", "日曜日" };
            }
        }

        /// <summary>
        ///  カレンダー再設定
        /// </summary>
        /// <param name="tgtDtm"></param>
        public void RecalcCal(DateTime tgtDtm) {

            // Every call rebuilds all cells from scratch, so the previous hit-test and paint data
            // is discarded.
            _DayList.Clear();
            // _TargetDtm keeps the date as passed; Draw compares each cell's year and month with
            // it to tell DrawHeadBorder which cells belong to the target month.
            this._TargetDtm = tgtDtm;

            // 西暦 年月が現在と同じ時は今日に合わせる
            // ただし、複数月表示時は起動時年月
            if (CEnv.CalDispType == 0 || CEnv.CalDispType == 1 || CEnv.CalDispType == 4 || CEnv.CalDispType == 5) {
                // In the month layouts (0, 1, 4, 5) a date inside the current month is replaced by
                // today, so the first title cell carries today's date; Prev and Next are computed
                // from the first of the month and stay one month away. Week and day layouts keep
                // the given date as their starting day.
                if (DtmToday.Year == tgtDtm.Year) {
                    if (DtmToday.Month == tgtDtm.Month) {
                        tgtDtm = DtmToday;
                    }
                }
            }

            // An unknown display type builds no cells, which leaves the list empty and the window
            // size unchanged.
            switch (CEnv.CalDispType) {
                case 0: RecalcCalMonth1(tgtDtm); break;
                case 1: RecalcCalMonth2(tgtDtm); break;
                case 2: RecalcCalWeek1(tgtDtm); break;
                case 3: RecalcCalDay1(tgtDtm); break;
                case 4: RecalcCalMonth3(tgtDtm); break;
                case 5: RecalcCalMonth4(tgtDtm); break;
            }

            // ウィンドウを丸める
            SetRoundWindow(CEnv.CalRoundWnd, false);
        }

        /// <summary>
        /// カレンダーの何番目かのIDを返す
        /// CEnv.CalFirstWeek=1の時(月曜が先頭の時）使う
        /// </summary>
        /// <param name="weekidx">引数の日のsun=0idx</param>
        /// <returns>返り値の日のsun=0idx</returns>
        private int WeekidxToCalidx(int weekidx) {
            // Maps a weekday (Sunday = 0) to its column. With CalFirstWeek 1 (Monday first),
            // Sunday 0 goes to column 6 and Wednesday 3 to column 2; any value other than 1 leaves
            // the index as it is.
            if (CEnv.CalFirstWeek == 0)      return weekidx;
            else if (CEnv.CalFirstWeek == 1) {
                if (weekidx == 0) return 6;
                else              return weekidx - 1;
            }
            return weekidx;
        }

        /// <summary>
        /// カレンダーの何番目かからWeekIdxを返す
        /// CEnv.CalFirstWeek=1の時(月曜が先頭の時）使う
        /// </summary>
        /// <param name="calidx">引数の日のsun=0idx</param>
        /// <returns>返り値の日のsun=0idx</returns>
        private int CalidxToWeekIdx(int calidx) {
            // Inverse of WeekidxToCalidx: with CalFirstWeek 1, column 0 is Monday (1) and column 6
            // is Sunday (0).
            if (CEnv.CalFirstWeek == 0) return calidx;
            else if (CEnv.CalFirstWeek == 1) {
                if (calidx == 6) return 0;
                else             return calidx + 1;
            }
            return calidx;
        }

        /// <summary>
        /// カレンダー作成
        /// 月スタイル
        /// </summary>
        /// <param name="tgtDtm"></param>
        private void RecalcCalMonth1(DateTime tgtDtm) {
            // カレンダーで使用するループ変数
            int i = 0;
            int j = 0;

            // Text幅取得用
            Graphics g = CreateGraphics();
            // The cell size is the rendered size of a two-digit sample in CalFont plus the
            // configured margins; every rectangle in this layout is a multiple of it. The other
            // layouts measure the same way.
            Size textSize = TextRenderer.MeasureText(g, "99", CEnv.CalFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            g.Dispose();
            textSize.Width  += CEnv.CalMarginX;
            textSize.Height += CEnv.CalMarginY;

            // 全部のサイズ
            Size fullSize    = new Size(0, 0);

            // カレンダー
            DateTime dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);
            Rectangle rect = new Rectangle(0, 0, textSize.Width, textSize.Height);

            // 複数月の対応（横に月情報を表示していく）
            int j_yoko = 0;
            int j_yoko_offset = 0;
            // CalMultiMonth months are laid out. With CalMultiMonthBreak 3 and five months, j_yoko
            // runs 0, 1, 2, 0, 1, so months four and five start a second band below the first
            // three. A break of 0 or less places every month side by side.
            for (int k = 0; k < CEnv.CalMultiMonth; k++) {
                // 複数月折り返し時の処理
                j_yoko = CEnv.CalMultiMonthBreak > 0 ? k % CEnv.CalMultiMonthBreak : k;

                // 2ヶ月目以降は見出し部までスキップ
                if (k == 0) {
                    rect.X = 0;

                    // ヘッド部分
                    _TitleItem = new CalDat(this, CalType.Title, new Rectangle(textSize.Width* 1, 0, textSize.Width* 5, textSize.Height), tgtDtm);
                    // Only the first month gets Prev and Next cells. Its title spans the five
                    // middle cells of the seven-cell row, and the two arrows step one month from
                    // the first of the month.
                    _PrevItem  = new CalDat(this, CalType.Prev , new Rectangle(              0, 0, textSize.Width* 1, textSize.Height), dtm.AddMonths(-1));
                    _NextItem  = new CalDat(this, CalType.Next , new Rectangle(textSize.Width* 6, 0, textSize.Width* 1, textSize.Height), dtm.AddMonths(+1));
                    _DayList.Add(_TitleItem);
                    _DayList.Add(_PrevItem);
                    _DayList.Add(_NextItem);
                    rect.Y = textSize.Height;
                }
                else {
                    // Each later month advances tgtDtm by one month and gets a single title across
                    // all seven cells, with no arrows.
                    tgtDtm = tgtDtm.AddMonths(1);
                    dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);
                    rect.X = j_yoko * textSize.Width * 7;

                    // 横複数月のYはちゃんとそろえる
                    if (j_yoko == 0) {
                        // At the start of a new band the offset becomes the lowest bottom seen so
                        // far, so the band begins below every month of the previous one.
                        j_yoko_offset = fullSize.Height;
                    }

                    // 横方向は間隔ベースで
                    _DayList.Add(new CalDat(this, CalType.Title, new Rectangle(rect.X, j_yoko_offset, textSize.Width * 7, textSize.Height), tgtDtm));
                    rect.Y = j_yoko_offset + textSize.Height;
                }

                // 週表示がONなら
                if (CEnv.CalDispWeek != 0) {
                    // 曜日描画
                    for (i = 0; i < 7; i++) {
                        // Weekday header cells take their weekday through CalidxToWeekIdx, so the
                        // labels follow CalFirstWeek.
                        _DayList.Add(new CalDat(this, CalType.Week, rect, CalidxToWeekIdx(i)));
                        rect.X += textSize.Width;
                    }
                    // X returns to the left edge of this month's block; every month block is seven
                    // cells wide.
                    rect.X = j_yoko * textSize.Width * 7;
                    rect.Y += textSize.Height;
                }

                // 月の始まりの日本曜日でカレンダー書く
                i = WeekidxToCalidx((int)dtm.DayOfWeek);
                // 表示開始する日付までの空白列を描画
                for (int s = 0; s < i; s++) {
                    // i is the column of day 1. A month starting on Wednesday with Sunday first
                    // gives i = 3, so three blank cells precede it.
                    _DayList.Add(new CalDat(this, CalType.Blank, rect, CalidxToWeekIdx(s)));
                    rect.X += textSize.Width;
                }

                // カレンダー本体描画 クエリ上はNULL行は発生しない
                for (j = 0; j < 6; j++) {
                    // The loop continues from column i, and i is reset to 0 after the first row.
                    // The break comes before i++, so when the month ends i still holds the column
                    // of the last day.
                    for (; i < 7; i++) {
                        _DayList.Add(new CalDat(this, dtm, rect));

                        // 日を足して表示長方形も足す
                        dtm = dtm.AddDays(1);
                        rect.X += textSize.Width;

                        // 同じ月でなければ抜ける
                        if (dtm.Month != tgtDtm.Month) break;
                    }
                    // 同じ月でなければ抜ける
                    if (dtm.Month != tgtDtm.Month) break;

                    i = 0;
                    rect.X = j_yoko * textSize.Width * 7;
                    rect.Y += textSize.Height;
                }

                // 月の終わりのブランク埋める
                i++;
                // i is moved past the last day's column and the rest of the row is filled with
                // blanks: a last day in column 4 gives blanks in columns 5 and 6, one in column 6
                // gives none. rect.X was already advanced past the last day, so the blanks
                // continue in place.
                for (; i < 7; i++) {
                    _DayList.Add(new CalDat(this, CalType.Blank, rect, CalidxToWeekIdx(i)));
                    rect.X += textSize.Width;
                }

                // 最大値を取っておく
                fullSize.Width  = Math.Max(fullSize.Width, (j_yoko + 1) * textSize.Width * 7);
                // Width grows with the rightmost block in any band and height with the lowest row;
                // with 20-pixel cells, three blocks in a band give 420 pixels.
                fullSize.Height = Math.Max(fullSize.Height, rect.Bottom);
            }

            // ウィンドウサイズ決定
            Size = fullSize;
        }

        /// <summary>
        /// カレンダー作成
        /// 31日スタイル
        /// </summary>
        /// <param name="tgtDtm"></param>
        private void RecalcCalMonth2(DateTime tgtDtm) {
            // Text幅取得用
            Graphics g = CreateGraphics();
            Size textSize = TextRenderer.MeasureText(g, "99", CEnv.CalFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            g.Dispose();
            textSize.Width  += CEnv.CalMarginX;
            textSize.Height += CEnv.CalMarginY;

            // 全部のサイズ
            Size fullSize = new Size(0, 0);

            // カレンダー
            DateTime dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);
            // In the 31-day style each day is a full row seven cells wide, leaving room for the
            // memo text that DrawCalMemo puts beside the day number.
            Rectangle rect = new Rectangle(0, 0, textSize.Width * 7, textSize.Height);

            // 複数月の表示の対応（横に月情報を表示していく）
            int j_yoko = 0;
            int j_yoko_offset = 0;
            for (int k = 0; k < this.CEnv.CalMultiMonth; k++) {
                // 複数月折り返し時の処理
                j_yoko = CEnv.CalMultiMonthBreak > 0 ? k % CEnv.CalMultiMonthBreak : k;

                // 2ヶ月目以降は見出し部までスキップ
                if (k == 0) {
                    rect.X = 0;
                    // ヘッド部分
                    _TitleItem = new CalDat(this, CalType.Title, new Rectangle(textSize.Width * 1, 0, textSize.Width * 5, textSize.Height), tgtDtm);
                    _PrevItem  = new CalDat(this, CalType.Prev , new Rectangle(              0, 0, textSize.Width * 1, textSize.Height), dtm.AddMonths(-1));
                    _NextItem  = new CalDat(this, CalType.Next , new Rectangle(textSize.Width * 6, 0, textSize.Width * 1, textSize.Height), dtm.AddMonths(+1));
                    _DayList.Add(_TitleItem);
                    _DayList.Add(_PrevItem);
                    _DayList.Add(_NextItem);
                    rect.Y = textSize.Height;
                }
                else {
                    tgtDtm = tgtDtm.AddMonths(1);
                    dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);
                    rect.X = j_yoko * textSize.Width * 7;

                    // 横複数月のYはちゃんとそろえる
                    if (j_yoko == 0) {
                        j_yoko_offset = fullSize.Height;
                    }

                    // 横方向は間隔ベースで
                    _DayList.Add(new CalDat(this, CalType.Title, new Rectangle(rect.X, j_yoko_offset, textSize.Width * 7, textSize.Height), tgtDtm));
                    rect.Y = j_yoko_offset + textSize.Height;
                }


                // カレンダー本体描画 クエリ上はNULL行は発生しない
                for (int j2 = 0; j2 < 31; j2++) {
                    _DayList.Add(new CalDat(this, dtm, rect));

                    // 日を足して表示長方形も足す
                    dtm = dtm.AddDays(1);
                    // 同じ月でなければ抜ける
                    if (dtm.Month != tgtDtm.Month) break;
                    // Y advances only when another day of the same month follows, so rect.Bottom
                    // stays on the last day's row for the size calculation.
                    rect.Y += textSize.Height;
                }

                // 最大値を取っておく
                fullSize.Width = Math.Max(fullSize.Width, (j_yoko + 1) * textSize.Width * 7);
                fullSize.Height = Math.Max(fullSize.Height, rect.Bottom);
            }

            // ウィンドウサイズ決定
            this.Size = fullSize;
        }

        /// <summary>
        /// カレンダー作成
        /// 1週間スタイル
        /// </summary>
        /// <param name="tgtDtm"></param>
        private void RecalcCalWeek1(DateTime tgtDtm) {
            // Text幅取得用
            Graphics g = this.CreateGraphics();
            Size textSize = TextRenderer.MeasureText(g, "99", CEnv.CalFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            g.Dispose();
            textSize.Width  += CEnv.CalMarginX;
            textSize.Height += CEnv.CalMarginY;

            // カレンダー
            DateTime dt = tgtDtm;
            // Seven day rows follow one header row, each seven cells wide. Prev and Next step a
            // single day, so the arrows and the wheel shift the week by one day.
            Rectangle rect = new Rectangle(0, textSize.Height, textSize.Width* 7, textSize.Height);
            int k = 0;

            // ヘッド部分
            _TitleItem = new CalDat(this, CalType.Title, new Rectangle(textSize.Width * 1, 0, textSize.Width * 5, textSize.Height), tgtDtm);
            _PrevItem  = new CalDat(this, CalType.Prev,  new Rectangle(              0, 0, textSize.Width * 1, textSize.Height), dt.AddDays(-1));
            _NextItem  = new CalDat(this, CalType.Next,  new Rectangle(textSize.Width * 6, 0, textSize.Width * 1, textSize.Height), dt.AddDays(+1));
            _DayList.Add(_TitleItem);
            _DayList.Add(_PrevItem);
            _DayList.Add(_NextItem);

            // 次の日カレンダー描画 クエリ上はNULL行は発生しない
            for (k = 0; k < 7; k++) {
                _DayList.Add(new CalDat(this, dt, rect));

                // 日を足して表示長方形も足す
                dt = dt.AddDays(1);
                // After seven increments rect.Top lies eight rows down (header plus seven days),
                // which becomes the window height; 20-pixel rows give 160.
                rect.Y += textSize.Height;
            }

            // ウィンドウサイズ決定
            Size = new Size(textSize.Width * 7, rect.Top);
        }

        /// <summary>
        /// 1日スタイル
        /// </summary>
        /// <param name="tgtDtm"></param>
        private void RecalcCalDay1(DateTime tgtDtm) {
            // Text幅、高さ取得
            Graphics g = CreateGraphics();
            // Here the margins are added into rect rather than into textSize, and this Graphics
            // object is disposed only at the end of the method.
            Size textSize = TextRenderer.MeasureText(g, "99", CEnv.CalFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);


            // カレンダー
            DateTime dt = tgtDtm;

            // 一日の長方形
            Rectangle rect = new Rectangle(0, 0, textSize.Width + CEnv.CalMarginX, textSize.Height + CEnv.CalMarginY);

            // The header is four cells wide: Prev, a two-cell title, then Next, with each arrow
            // stepping one day.
            _PrevItem  = new CalDat(this, CalType.Prev,  new Rectangle(             0, 0, rect.Width, rect.Height), dt.AddDays(-1));
            _TitleItem = new CalDat(this, CalType.Title, new Rectangle(rect.Width * 1, 0, rect.Width * 2, rect.Height), tgtDtm);
            _NextItem  = new CalDat(this, CalType.Next,  new Rectangle(rect.Width * 3, 0, rect.Width * 1, rect.Height), dt.AddDays(+1));

            // ヘッド部分
            _DayList.Add(_TitleItem);
            _DayList.Add(_PrevItem);
            _DayList.Add(_NextItem);

            // カレンダー本体描画
            if (CEnv.CalDispWeek != 0) {
                // 日
                Rectangle rectDay = new Rectangle(0, rect.Bottom, rect.Width * 4, (int)(rect.Height * 3.6f));
                // With the weekday shown, the date box is 3.6 rows high and the weekday box 1.4,
                // together the same height as the four-row date box used without it; 20-pixel rows
                // give 72 plus 28.
                _DayList.Add(new CalDat(this, dt, rectDay));

                // 曜日
                Rectangle rectWeek = new Rectangle(0, rectDay.Bottom, rect.Width * 4, (int)(rect.Height* 1.4f));
                _DayList.Add(new CalDat(this, CalType.WeekL, rectWeek, dt));

                // ウィンドウサイズ決定
                Size = new Size(rectWeek.Right, rectWeek.Bottom);
            }
            else {
                // 日
                Rectangle rectDay = new Rectangle(0, rect.Bottom, rect.Width * 4, rect.Height * 4);
                _DayList.Add(new CalDat(this, dt, rectDay));

                // ウィンドウサイズ決定
                Size = new Size(rectDay.Right, rectDay.Bottom);
            }

            // 後処理
            g.Dispose();
        }

        /// <summary>
        /// 1日1行4週間スタイル
        /// </summary>
        /// <param name="tgtDtm"></param>
        private void RecalcCalMonth3(DateTime tgtDtm) {
            // Text幅取得用
            Graphics g = CreateGraphics();
            Size textSize = TextRenderer.MeasureText(g, "99", CEnv.CalFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            g.Dispose();
            // Cells are widened by 10 percent before the margin is added. Each month becomes one
            // column: Prev in row 0, a two-row title, Next in row 3, then one row per day from row
            // 4.
            textSize.Width = (int)(textSize.Width * 1.1);
            textSize.Width += CEnv.CalMarginX;
            textSize.Height += CEnv.CalMarginY;

            // 全部のサイズ
            Size fullSize = new Size(0, 0);

            // カレンダー
            DateTime dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);
            Rectangle rect = new Rectangle(0, 0, textSize.Width, textSize.Height);

            // 複数月の表示の対応（横に月情報を表示していく）
            int j_yoko = 0;
            int j_yoko_offset = 0;
            for (int k = 0; k < CEnv.CalMultiMonth; k++) {
                // 複数月折り返し時の処理
                j_yoko = CEnv.CalMultiMonthBreak > 0 ? k % CEnv.CalMultiMonthBreak : k;

                // 2ヶ月目以降は見出し部までスキップ
                if (k == 0) {
                    rect.X = 0;

                    // ヘッド部分
                    _TitleItem = new CalDat(this, CalType.Title, new Rectangle(0, textSize.Height, textSize.Width, textSize.Height * 2), tgtDtm);
                    _PrevItem = new CalDat(this, CalType.Prev, new Rectangle(            0, 0, textSize.Width, textSize.Height), dtm.AddMonths(-1));
                    _NextItem = new CalDat(this, CalType.Next, new Rectangle(            0, textSize.Height * 3, textSize.Width, textSize.Height), dtm.AddMonths(+1));
                    _DayList.Add(_TitleItem);
                    _DayList.Add(_PrevItem);
                    _DayList.Add(_NextItem);
                    rect.Y = textSize.Height * 4;
                }
                else {
                    tgtDtm = tgtDtm.AddMonths(1);
                    dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);

                    // Later months take the next column in the band and use a four-row title in
                    // place of the header, so their day rows line up with the first month's.
                    rect.X = j_yoko * textSize.Width;

                    // 横複数月のYはちゃんとそろえる
                    if (j_yoko == 0) {
                        j_yoko_offset = fullSize.Height;
                    }

                    // 横方向は間隔ベースで
                    _DayList.Add(new CalDat(this, CalType.Title, new Rectangle(rect.X, j_yoko_offset, textSize.Width, textSize.Height * 4), tgtDtm));
                    rect.Y = j_yoko_offset + textSize.Height * 4;
                }


                // カレンダー本体描画 クエリ上はNULL行は発生しない
                for (int j = 0; j < 31; j++) {
                    _DayList.Add(new CalDat(this, dtm, rect));

                    // 日を足して表示長方形も足す
                    dtm = dtm.AddDays(1);
                    // 同じ月でなければ抜ける
                    if (dtm.Month != tgtDtm.Month) break;
                    rect.Y += textSize.Height;
                }

                // 最大値を取っておく
                fullSize.Width = Math.Max(fullSize.Width, (j_yoko + 1) * textSize.Width);
                fullSize.Height = Math.Max(fullSize.Height, rect.Bottom);
            }

            // ウィンドウサイズ決定
            Size = fullSize;
        }

        /// <summary>
        /// 1行に1週間スタイル
        /// </summary>
        /// <param name="tgtDtm"></param>
        private void RecalcCalMonth4(DateTime tgtDtm) {
            // Text幅取得用
            Graphics g = CreateGraphics();
            Size textSize = TextRenderer.MeasureText(g, "99", CEnv.CalFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            g.Dispose();
            // This layout turns the previous one sideways: height gets the 10 percent increase,
            // each month is a single row with a five-cell header (Prev, a three-cell title, Next)
            // followed by one cell per day, and bands wrap to the right instead of downward.
            textSize.Height = (int)(textSize.Height * 1.1);
            textSize.Width  += CEnv.CalMarginX;
            textSize.Height += CEnv.CalMarginY;

            // 全部のサイズ
            Size fullSize    = new Size(0, 0);

            // カレンダー
            DateTime dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);
            Rectangle rect = new Rectangle(0, 0, textSize.Width, textSize.Height);

            // 複数月の表示の対応（横に月情報を表示していく）
            int j_yoko = 0;
            int j_yoko_offset = 0;
            for (int k = 0; k < CEnv.CalMultiMonth; k++) {
                // 複数月折り返し時の処理
                j_yoko = CEnv.CalMultiMonthBreak > 0 ? k % CEnv.CalMultiMonthBreak : k;

                // 2ヶ月目以降は見出し部までスキップ
                if (k == 0) {
                    rect.Y = 0;

                    // ヘッド部分
                    _TitleItem = new CalDat(this, CalType.Title, new Rectangle(textSize.Width * 1, 0, textSize.Width * 3, textSize.Height), tgtDtm);
                    _PrevItem = new CalDat(this, CalType.Prev, new Rectangle(            0, 0, textSize.Width * 1, textSize.Height), dtm.AddMonths(-1));
                    _NextItem = new CalDat(this, CalType.Next, new Rectangle(textSize.Width * 4, 0, textSize.Width * 1, textSize.Height), dtm.AddMonths(+1));
                    _DayList.Add(_TitleItem);
                    _DayList.Add(_PrevItem);
                    _DayList.Add(_NextItem);

                    rect.X = textSize.Width * 5;
                }
                else {
                    tgtDtm = tgtDtm.AddMonths(1);
                    dtm = new DateTime(tgtDtm.Year, tgtDtm.Month, 1, 0, 0, 0);

                    rect.Y = j_yoko * textSize.Height;

                    // 横複数月のYはちゃんとそろえる
                    if (j_yoko == 0) {
                        // A new band starts at the widest right edge seen so far, so it sits to
                        // the right of the previous band.
                        j_yoko_offset = fullSize.Width;
                    }

                    // 横方向は間隔ベースで
                    _DayList.Add(new CalDat(this, CalType.Title, new Rectangle(j_yoko_offset, rect.Y, textSize.Width * 5, textSize.Height), tgtDtm));
                    rect.X = j_yoko_offset + textSize.Width * 5;
                }


                // カレンダー本体描画 クエリ上はNULL行は発生しない
                for (int j = 0; j < 31; j++) {
                    _DayList.Add(new CalDat(this, dtm, rect));

                    // 日を足して表示長方形も足す
                    dtm = dtm.AddDays(1);
                    // 同じ月でなければ抜ける
                    if (dtm.Month != tgtDtm.Month) break;
                    rect.X += textSize.Width;
                }

                // 最大値を取っておく
                fullSize.Width  = Math.Max(fullSize.Width,  rect.Right);
                // Width comes from the rightmost day cell and height from the number of month rows
                // in a band.
                fullSize.Height = Math.Max(fullSize.Height, (j_yoko + 1) * textSize.Height);
            }

            // ウィンドウサイズ決定
            this.Size = fullSize;
        }

        /// <summary>
        /// マウスオーバしたとき
        /// </summary>
        /// <param name="obj"></param>
        public override void ChgTtpMsg(object obj) {
            // 必ず表示を非表示に戻す
            HideTtpMsg();

            // A tooltip is set only when the cell differs from the one recorded last time, and
            // only for Day cells with memo text; its title is the cell's date. HideTtpMsg above
            // has already cleared any earlier tip.
            CalDat cd = obj as CalDat;
            if (cd != null && (object)cd != (object)_PrevMouseOverItem) {
                if (cd.Type == CalType.Day) {
                    string memoStr = cd.GetCalMemoStr();
                    if (memoStr != null && memoStr.Length > 0) {
                        TtpMsg.ToolTipTitle = cd.Dtm.ToString(Util.DTM_FMT_YMDD);
                        TtpMsg.SetToolTip(this, memoStr);
                    }
                }
            }
            // The cell is recorded even when null, so leaving the window and coming back onto the
            // same cell shows its tooltip again.
            _PrevMouseOverItem = cd;
        }

        #endregion

        #region  イベント

        /// <summary>
        /// サイドバーの格納・閉じる予約をキャンセル
        /// </summary>
        private void CLaunchCal_MouseEnter(object sender, EventArgs e) {
            this.SetSideHide(false);
        }

        /// <summary>
        /// マウスホイール操作
        /// </summary>
        private void CLaunchCal_MouseWheel(object sender, MouseEventArgs e) {
            // スクロール量とクリック位置の要素取得
            if (e.Delta > 0 && _PrevItem != null) {
                // 上ホイール
                RecalcCal(_PrevItem.Dtm);
                // Wheel up moves to the Prev target and wheel down to the Next target, the same
                // dates the arrow cells hold in the current layout: one month or one day.
                this.Invalidate(false);
            }
            else if (e.Delta < 0 && _NextItem != null) {
                // 下ホイール
                RecalcCal(_NextItem.Dtm);
                this.Invalidate(false);
            }

            Util.SetFormActive(this);
        }

        /// <summary>
        /// マウスが動いたとき
        /// </summary>
        private void CLaunchCal_MouseMove(object sender, MouseEventArgs e) {
            CalDat dat = GetCalDat(PointToClient(Cursor.Position));

            // タイトル部をドラッグしたとき移動する
            if (dat != null && (object)dat == (object)_MouseDownItem && dat.Type == CalType.Title) {
                // Dragging the title more than 2 px sends WM_NCLBUTTONDOWN with HTCAPTION. Windows
                // then moves the window as though its caption were being dragged.
                if (Math.Abs(_MouseDownPoint.X - Cursor.Position.X) > 2 || Math.Abs(_MouseDownPoint.Y - Cursor.Position.Y) > 2) {
                    Util.ReleaseCapture();
                    Util.SendMessage(Handle, Util.WM_NCLBUTTONDOWN, (IntPtr)Util.HTCAPTION, IntPtr.Zero);
                }
            }
            // Hover tracking runs on every move, including while the title is being dragged.
            this.SelectOverItem(dat);
        }

        /// <summary>
        /// マウスが外に出たとき
        /// </summary>
        private void CLaunchCal_MouseLeave(object sender, EventArgs e) {
            // 乗ってるアイコンを無くす
            this.SelectOverItem(null);
        }

        /// <summary>
        /// マウスを押したとき
        /// </summary>
        private void CLaunchCal_MouseDown(object sender, MouseEventArgs e) {
            // Screen coordinates are stored because the drag test in MouseMove compares them with
            // Cursor.Position.
            this._MouseDownPoint = Cursor.Position;

            CalDat cd = GetCalDat(e.X, e.Y);
            this.SelectDownItem(cd);

            // どこの日付でもない
            if (cd == null) return;

            switch (cd.Type) {
                case CalType.Next:
                case CalType.Prev:
                    // The arrows navigate on press, not on release. The rebuilt list then holds
                    // new CalDat objects, so MouseUp finds a cell that differs from _MouseDownItem
                    // and opens no menu.
                    this.RecalcCal(cd.Dtm);
                    this.Invalidate(false);
                    break;
            }
        }

        /// <summary>
        /// マウスを離したとき
        /// </summary>
        private void CLaunchCal_MouseUp(object sender, MouseEventArgs e) {
            CalDat cd = this.GetCalDat(e.X, e.Y);
           
            if (cd != null) {
                // The cell under the release point is repainted so its pressed look is cleared.
                this.InvalidateRect(cd);
            }

            // Reference equality with the pressed cell means press and release hit the same cell
            // with no rebuild in between; only the right button then opens the menu at the cursor.
            if (cd != null && (object)cd == (object)_MouseDownItem) {
                // 右クリック
                if (e.Button == MouseButtons.Right) {
                    this.OpenRMenu(Cursor.Position);
                }
            }
            SelectOverItem(null);
            SelectDownItem(null);
        }

        /// <summary>
        /// 右クリックメニュー一覧
        /// </summary>
        public List<BaseItem> GetMenuItemList() {
            // The list is built anew each time the menu opens, so memo text and the hide/show
            // label reflect the current state. The numeric first argument of each FuncItem is
            // passed through as written, and Tag carries the CalDat for an entry.
            List<BaseItem> menuItemList = new List<BaseItem>();

            FuncItem fi = null;
            FuncItem fi2 = null;

            //////////////////////////////////////////
            // 基本窓
            menuItemList.Add(new FuncItem(CForm, 169, "カレンダー設定"));

            menuItemList.Add(new FuncItem(CForm, 10, "───（区切り）───"));

            // テーマカラー
            fi2 = new FuncItem(CForm, 174, "テーマカラー");
            fi2.ItemList = new List<BaseItem>();
            menuItemList.Add(fi2);

            fi2.ItemList.Add(new FuncItem(CForm, 175, "ライト"));
            fi2.ItemList.Add(new FuncItem(CForm, 176, "ダーク"));
            fi2.ItemList.Add(new FuncItem(CForm, 177, "マイカ（ライト）"));
            fi2.ItemList.Add(new FuncItem(CForm, 178, "マイカ（ダーク）"));
            fi2.ItemList.Add(new FuncItem(CForm, 179, "アクリル"));
            fi2.ItemList.Add(new FuncItem(CForm, 180, "カスタム"));
            
            menuItemList.Add(new FuncItem(CForm, 10, "───（区切り）───"));

            // 編集項目追加
            switch (CEnv.CalDispType) {
                case 2:
                case 3:
                    // Week and day layouts list every Day cell at the top level, with its memo
                    // entries joined by spaces; GetCalMemo refreshes the cell's cached memos
                    // first.
                    foreach (CalDat cd in this._DayList) {
                        if (cd.Type == CalType.Day) {
                            GetCalMemo(cd);
                            fi = new FuncItem(CForm, 166, cd.GetCalMemoStr(" "));
                            fi.Tag = cd;
                            menuItemList.Add(fi);
                        }
                    }
                    break;
                case 0:
                case 1:
                case 4:
                case 5:
                default:
                    // Month layouts make one submenu per title cell. Each month's title enters
                    // _DayList before its days, so every Day cell is added to the submenu of its
                    // own month.
                    foreach (CalDat cd in _DayList) {
                        if (cd.Type == CalType.Title) {
                            fi2 = new FuncItem(CForm, 171, cd.Dtm.ToString(Util.DTM_FMT_JYM));
                            fi2.Tag = cd;
                            fi2.ItemList = new List<BaseItem>();
                            menuItemList.Add(fi2);

                            fi = new FuncItem(CForm, 165, cd.Dtm.ToString(Util.DTM_FMT_JYM));
                            fi.Tag = cd;
                            fi2.ItemList.Add(fi);

                            fi2.ItemList.Add(new FuncItem(CForm, 10, "───（区切り）───"));
                        }
                        if (cd.Type == CalType.Day) {
                            GetCalMemo(cd);
                            fi = new FuncItem(CForm, 166, cd.GetCalMemoStr(" "));
                            fi.Tag = cd;

                            if (fi2 != null) fi2.ItemList.Add(fi);
                        }
                    }
                    break;
            }

            // 外部とリンク操作
            if (this.IsLinkGgl || this.IsLinkHoliday) {
                menuItemList.Add(new FuncItem(CForm, 10, "───（区切り）───"));
                if (IsLinkGgl)    menuItemList.Add(new FuncItem(CForm, 167, "Googleカレンダー取込"));
                if (IsLinkHoliday) menuItemList.Add(new FuncItem(CForm, 168, "Google祝日取込"));
            }

            // 追加操作
            menuItemList.Add(new FuncItem(CForm, 10, "───（区切り）───"));
            // The label follows the current CalHideWnd value.
            menuItemList.Add(new FuncItem(CForm, 170, CEnv.CalHideWnd ? "カレンダーを表示する" : "カレンダーを隠す"));

            return menuItemList;
        }

        /// <summary>
        /// 右クリックメニュー
        /// </summary>
        public void OpenRMenu(Point pt) {
            // メニューがない場合作る
            if (_RMenu == null) {
                // The menu is created once and reused while it is open; RMenu_FormClosed disposes
                // it and clears _RMenu, so the next open creates a new one.
                _RMenu = new CLaunchMenu(CForm);
                _RMenu.IsMenuType = CLaunchMenu.MenuType.Cal;

                // メニュークローズイベント追加
                _RMenu.FormClosed += RMenu_FormClosed;
            }

            // メニュー初期化 位置指定
            _RMenu.Init();

            // 子メニュー取得
            _RMenu.ItemList.AddRange(GetMenuItemList());

            // アイコンの有無、折返し指定
            _RMenu.RecalcItem(null, pt, false);

            _RMenu.ShowMenu(this, pt, Rectangle.Empty);
        }

        /// <summary>
        /// メニューが閉じた
        /// </summary>
        private void RMenu_FormClosed(object sender, FormClosedEventArgs e) {
            if (_RMenu != null) _RMenu.Dispose();
            // _RMenu is cleared before the timer starts, so TmSetOpt_Tick sees no open menu and
            // may apply translucency.
            _RMenu = null;

            // If this form is already disposed, no timer is started.
            if (IsDisposed) return;

            // 透過タイマ開始
            TmSetOpt_Start();
        }

        /// <summary>
        /// メニューを閉じる
        /// </summary>
        public void CloseRMenu() {
            // The null test is repeated because the menu's FormClosed handler sets _RMenu to null
            // if the close completes during CloseAllMenu.
            if (_RMenu != null) _RMenu.CloseAllMenu();
            if (_RMenu != null) _RMenu.Dispose();
            _RMenu = null;
        }

        /// <summary>
        /// ダブルクリック
        /// </summary>
        private void CLaunchCal_DoubleClick(object sender, EventArgs e) {
            CalDat dat = GetCalDat(PointToClient(Cursor.Position));
            if (dat == null) return;
          
            // Double-clicking a day opens the memo editor; double-clicking any title jumps back to
            // the period containing today. The first click of the pair has already passed through
            // MouseDown and MouseUp.
            switch (dat.Type) {
                case CalType.Day:  EditMemo(dat); break;
                case CalType.Title: RecalcCal(DtmToday); this.Invalidate(false); break;
            }
        }

        /// <summary>
        /// 編集ダイアログの呼び出し
        /// </summary>
        /// <param name="cd"></param>
        public void EditMemo(CalDat cd) {
            // Only one editor exists at a time; further requests are ignored until FormClosing
            // clears the field.
            if (this._DlgCalMemo != null) return;

            this._DlgCalMemo = new DlgCalMemo(CForm, this, cd);
            this._DlgCalMemo.FormClosing += new FormClosingEventHandler(_DlgCalMemo_FormClosing);
            this._DlgCalMemo.Show(this);
            // The dialog is positioned after Show, centred on the cursor.
            Util.CenterForm(this._DlgCalMemo, Cursor.Position);
        }

        /// <summary>
        /// ダイアログが閉じたとき
        /// </summary>
        private void _DlgCalMemo_FormClosing(object sender, FormClosingEventArgs e) {
            _DlgCalMemo = null;
        }

        #endregion

        #region 要素取得メソッドとか

        /// <summary>
        /// マウスオーバーしている要素を再描画対象とする
        /// </summary>
        public void SelectOverItem(CalDat cd) {
            // Comparison is by reference. Only the old and new cells' rectangles are invalidated,
            // so Draw repaints just those areas.
            if ((object)_MouseOverItem == (object)cd) return;

            // ツールチップ更新
            ChgTtpMsg(cd);

            if (_MouseOverItem != null) InvalidateRect(_MouseOverItem);
            if (cd             != null) InvalidateRect(cd);
            _MouseOverItem = cd;
        }

        /// <summary>
        /// マウスダウンしている要素を再描画対象とする
        /// </summary>
        public void SelectDownItem(CalDat cd) {
            // Same pattern as SelectOverItem, for the pressed cell.
            if ((object)_MouseDownItem == (object)cd) return;

            if (_MouseDownItem != null) InvalidateRect(_MouseDownItem);
            if (cd             != null) InvalidateRect(cd);
            _MouseDownItem = cd;
        }

        /// <summary>
        /// 描画
        /// </summary>
        private void CLaunchCal_Paint(object sender, PaintEventArgs e) {
            this.Draw(e.Graphics, e.ClipRectangle);
        }

        /// <summary>
        /// 描画
        /// </summary>
        public void Draw(Graphics g, Rectangle clipRect) {
            // 背景塗りつぶし
            g.FillRectangle(CEnv.CalBrNmlBack, 0, 0, ClientSize.Width, ClientSize.Height);

            // Only cells whose rectangles meet the clip area are redrawn. The background fill
            // above covers the whole client area, but drawing during Paint is clipped to the
            // invalid region.
            foreach (CalDat cd in _DayList) {
                if (clipRect.IntersectsWith(cd.CalRect)) {
                    switch (CEnv.CalDispType) {
                        case 0:
                        case 4:
                        default:
                            // The today flag compares the full DateTime with DtmToday; Day cells
                            // hold midnight dates, so it is true on today's cell. The second flag
                            // tells DrawHeadBorder whether the cell lies in the month of
                            // _TargetDtm.
                            DrawCal(g, cd, (cd.Dtm == this.DtmToday));
                            DrawHeadBorder(g, cd, (cd.Dtm.Year == this._TargetDtm.Year && cd.Dtm.Month == this._TargetDtm.Month));
                            break;
                        case 1:
                            // The 31-day style draws memo text beside each day; the week style
                            // below passes false, so its title shows a full date.
                            DrawCalMemo(g, cd, (cd.Dtm == this.DtmToday), true);
                            DrawHeadBorder(g, cd, (cd.Dtm.Year == this._TargetDtm.Year && cd.Dtm.Month == this._TargetDtm.Month));
                            break;
                        case 2:
                            DrawCalMemo(g, cd, (cd.Dtm == this.DtmToday), false);
                            DrawHeadBorder(g, cd, (cd.Dtm.Year == this._TargetDtm.Year && cd.Dtm.Month == this._TargetDtm.Month));
                            break;
                        case 3:
                            DrawOneDay(g, cd, (cd.Dtm == this.DtmToday));
                            DrawHeadBorder(g, cd, (cd.Dtm.Year == this._TargetDtm.Year && cd.Dtm.Month == this._TargetDtm.Month));
                            break;
                        case 5:
                            DrawCal(g, cd, (cd.Dtm == DtmToday));
                            DrawHeadBorder(g, cd, (cd.Dtm.Year == _TargetDtm.Year && cd.Dtm.Month == _TargetDtm.Month));
                            break;
                    }

                    // カレンダ本体の場合はマウスオーバー表示（1日表示は除く）
                    if ((object)cd == (object)_MouseOverItem && CEnv.CalDispType != 3) g.DrawRectangle(CEnv.CalPenBorder, cd.CalRect.X, cd.CalRect.Y, cd.CalRect.Width - 1, cd.CalRect.Height - 1);
                }
            }

            // 枠線を書く
            if (CEnv.CalDrawBorder) {
                // 複数月
                if (CEnv.CalMultiMonth > 1) {
                    switch (CEnv.CalDispType) {
                        case 0:
                        case 1:
                        case 4:
                        default: {
                            // The dividers split the client width evenly by the number of months
                            // per band: width 420 with three per band gives lines at x = 140 and
                            // 280. Integer division can shift a line by a pixel from a block edge.
                            int num_yoko = CEnv.CalMultiMonthBreak > 0 ? Math.Min(CEnv.CalMultiMonth, CEnv.CalMultiMonthBreak) : CEnv.CalMultiMonth;
                            for (int y = 0; y < num_yoko; y++) {
                                if (y != 0) g.DrawLine(CEnv.CalPenBorder, ClientSize.Width / num_yoko * y, 0, ClientSize.Width / num_yoko * y, ClientSize.Height - 1);
                            }
                            break;
                        }
                        case 2:
                        case 3:
                            break;
                        case 5: {
                            int num_tate = CEnv.CalMultiMonthBreak > 0 ? Math.Min(CEnv.CalMultiMonth, CEnv.CalMultiMonthBreak) : CEnv.CalMultiMonth;
                            for (int y = 0; y < num_tate; y++) {
                                // Layout 5 stacks months vertically, so its dividers are
                                // horizontal, splitting the height the same way.
                                if (y != 0) g.DrawLine(CEnv.CalPenBorder, 0, ClientSize.Height/ num_tate * y, ClientSize.Width- 1, ClientSize.Height / num_tate * y);
                            }
                            break;
                        }
                    }
                }

                // 外枠
                if (CEnv.CalRoundWnd) {
                    // グラフィックス パスを作る
                    GraphicsPath gp = Util.GetRoundRect(new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1), 9.0f);
                    // The rounded outline is built on the client area less one pixel, with 9.0 as
                    // the rounding argument to Util.GetRoundRect.
                    g.DrawPath(CEnv.CalPenBorder, gp);
                    gp.Dispose();
                }
                else {
                    // Width and height minus one keep the right and bottom edges inside the client
                    // area.
                    g.DrawRectangle(CEnv.CalPenBorder, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }

        /// <summary>
        /// ヘッド枠線を書く
        /// </summary>
        private void DrawHeadBorder(Graphics g, CalDat cd, bool tgtDtm) {
            // 枠線ないならそもそもなしでいい
            if (!CEnv.CalDrawBorder) return;

            // Types 0 to 3 draw a line under each header cell and, unless it touches the top edge,
            // above it. Type 4 draws a line along the top of each day 1 cell and of titles of
            // other months that are not at the top edge; type 5 draws a vertical line at the left
            // of the same kinds of cells.
            switch (CEnv.CalDispType) {
                case 0:
                case 1:
                case 2:
                case 3:
                    // ヘッド部分のみ
                    if (cd.Type == CalType.Title || cd.Type == CalType.Prev || cd.Type == CalType.Next) {
                        if (cd.CalRect.Top != 0) {
                            g.DrawLine(CEnv.CalPenBorder, cd.CalRect.Left, cd.CalRect.Top, cd.CalRect.Right, cd.CalRect.Top);
                        }
                        g.DrawLine(CEnv.CalPenBorder, cd.CalRect.Left, cd.CalRect.Bottom - 1, cd.CalRect.Right, cd.CalRect.Bottom - 1);
                    }
                    break;
                case 4:
                    if ((cd.Type == CalType.Title && !tgtDtm && cd.CalRect.Top != 0) || (cd.Type == CalType.Day && cd.Dtm.Day == 1)) {
                        if (cd.CalRect.Top != 0) {
                            g.DrawLine(CEnv.CalPenBorder, cd.CalRect.Left, cd.CalRect.Top, cd.CalRect.Right, cd.CalRect.Top);
                        }
                    }
                    break;
                case 5:
                    if ((cd.Type == CalType.Title && !tgtDtm && cd.CalRect.Left != 0) || (cd.Type == CalType.Day && cd.Dtm.Day == 1)) {
                            g.DrawLine(CEnv.CalPenBorder, cd.CalRect.Left, cd.CalRect.Top, cd.CalRect.Left, cd.CalRect.Bottom);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// カレンダーを書く
        /// </summary>
        private void DrawCal(Graphics g, CalDat cd, bool today) {
            switch (cd.Type) {
                case CalType.Title:
                case CalType.Prev:
                case CalType.Next:
                    g.FillRectangle(CEnv.CalBrHedBack, cd.CalRect);

                    // タテ置きの場合少々異なる挙動
                    if (CEnv.CalDispType == 4 && cd.Type == CalType.Title) {
                        // In layout 4 the narrow title column shows an apostrophe and the
                        // two-digit year in its upper half and the two-digit month in its lower
                        // half.
                        var rect = cd.CalRect;
                        rect.Height = cd.CalRect.Height / 2;
                        TextRenderer.DrawText(g, "'" + cd.Dtm.ToString("yy"), CEnv.CalFont, rect, CEnv.CalBrHedText.Color, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPadding);

                        rect.Y += cd.CalRect.Height / 2;
                        TextRenderer.DrawText(g, cd.Dtm.ToString("MM"), CEnv.CalFont, rect, CEnv.CalBrHedText.Color, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPadding);
                    }
                    else {
                        TextRenderer.DrawText(g, cd.GetCalDispStr(), CEnv.CalFont, cd.CalRect, CEnv.CalBrHedText.Color, Util.TextFormatVHCenter);
                    }
                    break;
                case CalType.Day:
                case CalType.Week:
                case CalType.Blank:
                    if (cd.Type == CalType.Day) {
                        // Only Day cells look up memos. Week and Blank cells keep null memo
                        // fields, so their colours depend on WeekIdx alone.
                        this.GetCalMemo(cd);
                    }

                    SolidBrush back = GetCalBrBack(cd);
                    SolidBrush bText = GetCalBrText(cd);

                    // 今日は背景色が上かメモの色が空のとき上書き
                    if (today) {
                        // Today's highlight replaces the background only when no memo background
                        // colour is set, so a memo colour takes precedence over it.
                        if (cd.cm == null || cd.cm.ColBack == Color.Empty) {
                            back = CEnv.CalBrNowBack;
                        }
                    }
                    g.FillRectangle(back, cd.CalRect);

                    // Days with a user memo or Google entries get the underlined font; holiday
                    // entries alone do not underline a day.
                    if (cd.IsMemo) {
                        // アンダーライン付き
                        TextRenderer.DrawText(g, cd.GetCalDispStr(), CalFontUL, cd.CalRect, bText.Color, Util.TextFormatVHCenter);
                    }
                    else {
                        TextRenderer.DrawText(g, cd.GetCalDispStr(), CEnv.CalFont, cd.CalRect, bText.Color, Util.TextFormatVHCenter);
                    }
                    break;
            }
        }

        /// <summary>
        /// カレンダーを書く
        /// メモ付きの時の体系
        /// </summary>
        public void DrawCalMemo(Graphics g, CalDat cd, bool today, bool calMonthly) {
            switch (cd.Type) {
                case CalType.Title:
                case CalType.Prev:
                case CalType.Next:
                    g.FillRectangle(CEnv.CalBrHedBack, cd.CalRect);
                    TextRenderer.DrawText(g, cd.GetCalDispStr(calMonthly), CEnv.CalFont, cd.CalRect, CEnv.CalBrHedText.Color, Util.TextFormatVHCenter);
                    break;
                case CalType.Day:
                case CalType.Week:
                case CalType.Blank:
                    if (cd.Type == CalType.Day) {
                        this.GetCalMemo(cd);
                    }

                    SolidBrush back2 = GetCalBrBack(cd);
                    SolidBrush bText2 = GetCalBrText(cd);

                    // 今日は背景色が上かメモの色が空のとき上書き
                    if (today) {
                        if (cd.cm == null || cd.cm.ColBack == Color.Empty) {
                            back2 = CEnv.CalBrNowBack;
                        }
                    }

                    g.FillRectangle(back2, cd.CalRect);

                    // 右寄せで日、中央寄せで曜日、左寄せでメモを乗せる
                    Rectangle rectDay;  // 日
                    Rectangle rectMemo; // メモ帳部分

                    // 日の数字部分
                    rectDay = cd.CalRect;
                    // The row is split into sevenths: the day number right-aligned in the first
                    // seventh, the weekday in the second when shown, and memo text in the rest. A
                    // 140-pixel row gives 20 pixels each to number and weekday and 100 to the
                    // memo.
                    rectDay.Width = rectDay.Width / 7;
                    TextRenderer.DrawText(g, cd.GetCalDispStr(), CEnv.CalFont, rectDay, bText2.Color, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

                    // 曜日部分
                    if (CEnv.CalDispWeek != 0) {
                        rectDay.X += rectDay.Width;
                        // WeekIdx is Sunday-based, matching the order of WeekStrs.
                        TextRenderer.DrawText(g, "(" + Util.WeekStrs[cd.WeekIdx] + ")", CEnv.CalFont, rectDay, bText2.Color, Util.TextFormatVHCenter);
                    }

                    // メモ部分
                    rectMemo = cd.CalRect;
                    rectMemo.X = rectDay.Right;
                    rectMemo.Width = cd.CalRect.Right - rectDay.Right;
                    string memoStr = cd.GetCalMemoStr(" ");
                    // Memo entries are joined with spaces here so they fit on a single line.
                    if (memoStr != null && memoStr.Length > 0) TextRenderer.DrawText(g, memoStr, CEnv.CalFont, rectMemo, bText2.Color, TextFormatFlags.VerticalCenter);

                    break;
            }
        }

        /// <summary>
        /// カレンダーを書く
        /// 一日版
        /// </summary>
        private void DrawOneDay(Graphics g, CalDat cd, bool today) {
            switch (cd.Type) {
                case CalType.Prev:
                case CalType.Next:
                    g.FillRectangle(CEnv.CalBrHedBack, cd.CalRect);
                    TextRenderer.DrawText(g, cd.GetCalDispStr(), CEnv.CalFont, cd.CalRect, CEnv.CalBrHedText.Color, Util.TextFormatVHCenter);
                    break;
                case CalType.Title:
                    g.FillRectangle(CEnv.CalBrHedBack, cd.CalRect);
                    // The title shows only year and month; the day itself appears in the large Day
                    // cell below.
                    TextRenderer.DrawText(g, cd.Dtm.ToString(Util.DTM_FMT_YM), CEnv.CalFont, cd.CalRect, CEnv.CalBrHedText.Color, Util.TextFormatVHCenter);
                    break;
                case CalType.Day:
                case CalType.WeekL:
                    this.GetCalMemo(cd);

                    SolidBrush back = GetCalBrBack(cd);
                    SolidBrush bText = GetCalBrText(cd);
                    g.FillRectangle(back, cd.CalRect);
                    // The WeekL cell uses the bold weekday font and the Day cell the five-times
                    // font.
                    TextRenderer.DrawText(g, cd.GetCalDispStr(), cd.Type == CalType.WeekL ? CalFontWeekL : CalFontBig, cd.CalRect, bText.Color, Util.TextFormatVHCenter);
                    break;
            }
        }

        /// <summary>
        /// 再描画対象範囲
        /// </summary>
        public void InvalidateRect(CalDat cd) {
            if (cd == null) return;
            // A null cell is ignored; child controls are not invalidated.
            Invalidate(cd.CalRect, false);
        }

        /// <summary>
        /// 再描画対象範囲
        /// </summary>
        public void InvalidateRect(Rectangle rect) {
            Invalidate(rect, false);
        }

        /// <summary>
        /// マウス位置から表示位置を返す
        /// </summary>
        public CalDat GetCalDat(Point pt) {
            return GetCalDat(pt.X, pt.Y);
        }

        /// <summary>
        /// マウス位置から表示位置を返す
        /// </summary>
        public CalDat GetCalDat(int x, int y) {
            // Returns the first cell in list order that contains the point, or null over empty
            // space.
            foreach (CalDat cd in _DayList) {
                if (cd.CalRect.Contains(x, y)) return cd;
            }
            return null;
        }

        /// <summary>
        /// 表示されている日付から要素返す
        /// </summary>
        public CalDat GetCalDat(DateTime dt) {
            // MinValue means no date. Otherwise the first cell with the same calendar date is
            // returned; header cells are added first and also hold dates, so a header can match
            // before a Day cell.
            if (DateTime.MinValue == dt) return null;

            foreach (CalDat cd in _DayList) {
                if (cd.Dtm.Date == dt.Date) return cd;
            }
            return null;
        }

        /// <summary>
        /// メモテキスト取得
        /// </summary>
        public string GetCalMemoStr(DateTime dtm) {
            List<CalMemo> cm_ggls = null;
            List<CalMemo> cm_holidays = null;
            // Reads the user memo and the Google and holiday lists through the cache, then formats
            // them with the overload below.
            CalMemo cm = GetCalMemo(dtm);
            cm_ggls = GetGoogleMemo(dtm);
            cm_holidays = GetHolidayeMemo(dtm);
            return GetCalMemoStr(dtm, cm, cm_ggls, cm_holidays);
        }

        /// <summary>
        /// メモテキスト取得
        /// ソート済みのGetCalDatsで使用する用に外だし
        /// </summary>
        public string GetCalMemoStr(DateTime dtm, CalMemo cm, List<CalMemo> cm_ggls, List<CalMemo> cm_holidays, string sep = "\r\n") {
            // The user memo comes first, then Google entries, then holidays, with sep between
            // them. A timed entry gets an HH:mm prefix only on its start day: user memo A plus a
            // 09:30 event B gives A, the separator, then 09:30 B.
            StringBuilder sb = new StringBuilder();

            // 自分のMemo
            if (cm != null) {
                sb.Append(cm.Memo);
            }

            // Google
            if (cm_ggls != null) {
                foreach (CalMemo cm_ggl in cm_ggls) {
                    if (sb.Length > 0) sb.Append(sep);
                    if (cm_ggl.SetTime && cm_ggl.Dtm.Date == dtm.Date) sb.Append(cm_ggl.Dtm.ToString("HH:mm "));
                    sb.Append(cm_ggl.Memo);
                }
            }

            // 祝日
            if (cm_holidays != null) {
                foreach (CalMemo cm_holiday in cm_holidays) {
                    if (sb.Length > 0) sb.Append(sep);
                    if (cm_holiday.SetTime && cm_holiday.Dtm.Date == dtm.Date) sb.Append(cm_holiday.Dtm.ToString("HH:mm "));
                    sb.Append(cm_holiday.Memo);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 文字色取得
        /// </summary>
        public Color GetCalColText(DateTime curdtm, CalMemo cm, List<CalMemo> cm_holidays) {
           // Precedence: memo text colour, Sunday, any holiday entry not marked Festival, the
           // memo's own holiday flag, Saturday, then the normal colour. GetCalColBack below
           // follows the same order for backgrounds.
           if (cm != null && cm.ColText != Color.Empty) {
                return cm.ColText;
            }
            else if (curdtm.DayOfWeek == DayOfWeek.Sunday) {
                return CEnv.CalColorSunText;
            }
            if (cm_holidays != null) {
                foreach (CalMemo cm_holiday in cm_holidays) {
                    if (! cm_holiday.Festival) {  
                        return CEnv.CalColorSunText;
                    }
                }
            }
            if (cm != null && cm.Holiday) {
                return CEnv.CalColorSunText;
            }
            else if (curdtm.DayOfWeek == DayOfWeek.Saturday) {
                return CEnv.CalColorSatText;
            }
            return CEnv.CalColorNmlText;
        }

        /// <summary>
        /// 背景色取得
        /// </summary>
        public Color GetCalColBack(DateTime curdtm, CalMemo cm, List<CalMemo> cm_holidays) {
            if (cm != null && cm.ColBack != Color.Empty) {
                return cm.ColBack;
            }
            else if (curdtm.DayOfWeek == DayOfWeek.Sunday) {
                return CEnv.CalColorSunBack;
            }
            if (cm_holidays != null) {
                foreach (CalMemo cm_holiday in cm_holidays) {
                    if (!cm_holiday.Festival) {
                        return CEnv.CalColorSunBack;
                    }
                }
            }
            if (cm != null && cm.Holiday) {
                return CEnv.CalColorSunBack;
            }
            else if (curdtm.DayOfWeek == DayOfWeek.Saturday) {
                return CEnv.CalColorSatBack;
            }
            return CEnv.CalColorNmlBack;
        }

        /// <summary>
        /// カレンダー色テキストブラシ取得
        /// </summary>
        public SolidBrush GetCalBrText(CalDat cd) {
            // Same precedence through CalDat.IsHoliday. A memo colour gets a new SolidBrush; the
            // other cases return the brushes held by CEnv.
            if (cd.cm != null && cd.cm.ColText != Color.Empty) {
                return new SolidBrush(cd.cm.ColText);
            }
            else if (cd.IsHoliday) {
                return CEnv.CalBrSunText;
            }
            else if (cd.WeekIdx == 6) {
                return CEnv.CalBrSatText;
            }
            return CEnv.CalBrNmlText;
        }

        /// <summary>
        /// カレンダー色背景ブラシ取得
        /// </summary>
        public SolidBrush GetCalBrBack(CalDat cd) {
            if (cd.cm != null && cd.cm.ColBack != Color.Empty) {
                return new SolidBrush(cd.cm.ColBack);
            }
            else if (cd.IsHoliday) {
                return CEnv.CalBrSunBack;
            }
            else if (cd.WeekIdx == 6) {
                return CEnv.CalBrSatBack;
            }
            return CEnv.CalBrNmlBack;
        }

        /// <summary>
        /// カレンダー要素からメモ取得
        /// </summary>
        public void GetCalMemo(CalDat cd) {
            // Fills the cell's three memo fields; IsMemo, IsHoliday, the colour lookups and the
            // cell's GetCalMemoStr read these cached values.
            cd.cm = GetCalMemo(cd.Dtm);
            cd.cm_ggls = GetGoogleMemo(cd.Dtm);
            cd.cm_holidays = GetHolidayeMemo(cd.Dtm);
        }

        /// <summary>
        /// GetCalMemo
        /// </summary>
        public CalMemo GetCalMemo(DateTime dtm) {
            // User memos live in one file per month, named yyyyMM.xml directly under Path_Cal.
            return GetCalMemo(dtm, dtm.ToString("yyyyMM") + ".xml");
        }

        /// <summary>
        /// Googleカレンダーメモ取得
        /// </summary>
        public List<CalMemo> GetGoogleMemo(DateTime dtm) {
            // Google entries use the same monthly naming inside CalGoogleFld.
            return GetCalMemoList(dtm, CLaunchEnv.CalGoogleFld + dtm.ToString("yyyyMM") + ".xml");
        }

        /// <summary>
        /// 祝日カレンダーメモ取得
        /// </summary>
        public List<CalMemo> GetHolidayeMemo(DateTime dtm) {
            // Holiday entries are kept per year as yyyy.xml inside CalHolidayFld, matching the
            // yyyy pattern set by GetGglHoliday.
            return GetCalMemoList(dtm, CLaunchEnv.CalHolidayFld + dtm.ToString("yyyy") + ".xml");
        }

        /// <summary>
        /// GetCalMemo
        /// ユーザ入力用
        /// </summary>
        public CalMemo GetCalMemo(DateTime dtm, string filenm) {
            // メモ取得
            List<CalMemo> memoList = GeMemoList(dtm, filenm);

            // 日付を抜き出す
            foreach (CalMemo cm in memoList) {
                // Returns the first entry on the same date, or null.
                if (cm.Dtm.Date == dtm.Date) return cm;
            }
            return null;
        }

        /// <summary>
        /// GetCalMemo
        /// カレンダー表示用
        /// </summary>
        public List<CalMemo> GetCalMemoList(DateTime dtm, string filenm) {
            // メモ取得
            List<CalMemo> memoList = GeMemoList(dtm, filenm);

            // 日付を抜き出す
            List<CalMemo> memo2List = new List<CalMemo>();
            foreach (CalMemo cm in memoList) {
                // An entry applies if it starts on that day or spans it, starting on or before the
                // day and ending after dtm. A start on the 5th with an end at midnight on the 8th
                // covers the 5th to the 7th; on the 8th the end is not after dtm, so it is left
                // out.
                if (cm.Dtm.Date == dtm.Date) {
                    memo2List.Add(cm);
                }
                else if (cm.Dtm <= dtm.Date && cm.eDtm > dtm) {
                    memo2List.Add(cm);
                }
            }

            // An empty result becomes null, so callers and CalDat.IsMemo test for null instead of
            // Count.
            if (memo2List.Count <= 0) return null;
            return memo2List;
        }

        /// <summary>
        /// SetCalMemo
        /// </summary>
        public void SetCalMemo(DateTime dtm, string text, Color coltext, Color colback, bool holiday) {
            SetCalMemo(dtm, text, coltext, colback, holiday, dtm.ToString("yyyyMM") + ".xml");
        }

        /// <summary>
        /// SetCalMemo
        /// カレンダー表示用
        /// </summary>
        public void SetCalMemo(DateTime dtm, string text, Color coltext, Color colback, bool holiday, string filenm) {
            // メモ取得
            List<CalMemo> memoList = GeMemoList(dtm, filenm);

            // 日付を抜き出す
            foreach (CalMemo cm in memoList) {
                // Only the cached list changes; nothing reaches disk until WriteCalMemo is called.
                // The first entry on the same date is updated in place, otherwise a new one is
                // appended.
                if (cm.Dtm.Date == dtm.Date) {
                    cm.Memo     = text;
                    cm.Holiday  = holiday;
                    cm.ColText  = coltext;
                    cm.ColBack  = colback;
                    return;
                }
            }

            memoList.Add(new CalMemo(dtm, text, coltext, colback, holiday));
        }

        /// <summary>
        /// DelCalMemo
        /// </summary>
        public void DelCalMemo(DateTime dtm) {
            DelCalMemo(dtm, dtm.ToString("yyyyMM") + ".xml");
        }

        /// <summary>
        /// DelCalMemo
        /// カレンダー表示用
        /// </summary>
        public void DelCalMemo(DateTime dtm, string filenm) {
            // メモ取得
            List<CalMemo> memoList = GeMemoList(dtm, filenm);

            // 日付を抜き出して消す
            foreach (CalMemo cm in memoList) {
                if (cm.Dtm.Date == dtm.Date) {
                    // Returns right after Remove, so the foreach does not continue over the list
                    // it has just changed.
                    memoList.Remove(cm);
                    return;
                }
            }
        }

        /// <summary>
        /// GeMemoList
        /// カレンダー表示用
        /// </summary>
        private List<CalMemo> GeMemoList(DateTime dtm, string filenm) {
            // メモ取得
            List<CalMemo> memoList = (List<CalMemo>)_htCalMemoList[filenm];

            // 無ければファイルから読み込む
            if (memoList == null) {
                // On a cache miss the file is read once and the result stored, even when the read
                // failed, so later paints do not reread it. Keys are file names relative to
                // Path_Cal.
                memoList = ReadCalMemo(dtm, filenm);
                this._htCalMemoList.Add(filenm, memoList);
            }

            return memoList;
        }


        /// <summary>
        /// ReadCalMemo
        /// カレンダー表示用      
        /// </summary>
        public List<CalMemo> ReadCalMemo(DateTime dtm, string filnm) {
            string filepath = Path.Combine(CLaunchEnv.Path_Cal, filnm);
            return ReadCalMemo(filepath);
        }

        /// <summary>
        /// ReadCalMemo
        /// </summary>
        public List<CalMemo> ReadCalMemo(string filepath) {
            List<CalMemo> result = new List<CalMemo>();
            // Any earlier failure mark for this path is cleared first; the catch below sets it
            // again if this read fails as well.
            _UnreadCalMemo.Remove(filepath);
            try {
                // A missing file is not an error and yields an empty list.
                if (!File.Exists(filepath)) return result;

                CalMemo cm;

                // XMLファイル取込
                XmlDocEx xd = new XmlDocEx();
                xd.ReadXml(filepath);

                // Only child elements named memo are read; each attribute fills the matching
                // CalMemo field, with Color.Empty as the default colour.
                foreach (XmlNode node in xd.DocumentElement.ChildNodes) {
                    if (node.Name == "memo") {
                        cm = new CalMemo();
                        cm.Memo    = node.InnerText;
                        cm.Dtm     = xd.GetAttributeDtm(node, "dt");
                        cm.eDtm    = xd.GetAttributeDtm(node, "edt");
                        cm.Holiday = xd.GetAttributeBol(node, "holiday");
                        cm.Festival = xd.GetAttributeBol(node, "festival");
                        cm.SetTime = xd.GetAttributeBol(node, "settime");
                        cm.ColText = xd.GetAttributeCol(node, "coltext", Color.Empty);
                        cm.ColBack = xd.GetAttributeCol(node, "colback", Color.Empty);
                        result.Add(cm);
                    }
                }

                return result;
            }
            catch (Exception e) {
                // Recording the path makes WriteCalMemo(dtm, filnm) refuse to overwrite this file,
                // since the cached list may hold only part of it.
                _UnreadCalMemo.Add(filepath);
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
            }
            return result;
        }
        
        /// <summary>
        /// WriteCalMemo
        /// カレンダー表示用
        /// </summary>
        public bool WriteCalMemo(DateTime dtm) {
            return WriteCalMemo(dtm, dtm.ToString("yyyyMM") + ".xml");
        }
        public bool WriteCalMemo(DateTime dtm, string filnm) {
            List<CalMemo> memoList = GeMemoList(dtm, filnm);
            string filepath = Path.Combine(CLaunchEnv.Path_Cal, filnm);
            // A file that failed to load is left untouched and false is returned.
            if (_UnreadCalMemo.Contains(filepath)) return false;
            return WriteCalMemo(filepath, memoList);
        }

        /// <summary>
        /// WriteCalMemo
        /// </summary>
        public bool WriteCalMemo(string filepath, List<CalMemo> memolist) {
            // Xmlファイルのディレクトリがない場合作る
            string fld = Path.GetDirectoryName(filepath);
            // The folder is created outside the try, so a failure here reaches the caller.
            if (!Directory.Exists(fld)) Directory.CreateDirectory(fld);

            try {
                // データ件数0ならファイル削除
                if (memolist == null || memolist.Count == 0) {
                    // Saving an empty or null list deletes the file and returns true; File.Delete
                    // does not throw when the file is already absent.
                    File.Delete(filepath);
                    return true;
                }

                // 昇順で書き直す
                memolist.Sort();

                // Entries are sorted by start date through CalMemo.CompareTo, then written as memo
                // elements under a CalMemo root, with the text as content and the other fields as
                // attributes.
                XmlDocEx xd = new XmlDocEx();
                xd.LoadXml("<CalMemo></CalMemo>");

                XmlElement xe = null;
                foreach (CalMemo cm in memolist) {
                    xe = xd.AddElt(xd.DocumentElement, "memo");
                    xe.InnerText = cm.Memo;
                    xd.SetAttributeDtm(xe, "dt", cm.Dtm);
                    xd.SetAttributeDtm(xe, "edt", cm.eDtm);
                    xd.SetAttributeBol(xe, "holiday", cm.Holiday);
                    xd.SetAttributeBol(xe, "festival", cm.Festival);
                    xd.SetAttributeBol(xe, "settime", cm.SetTime);
                    xd.SetAttributeCol(xe, "coltext", cm.ColText, Color.Empty);
                    xd.SetAttributeCol(xe, "colback", cm.ColBack, Color.Empty);
                }

                // 書き込むファイルパス
                xd.WriteXml(filepath);
            }
            catch (Exception e) {
                Util.WriteErr(this.GetType().Name + "." + this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
            }
            return false;
        }

        /// <summary>
        /// Googleカレンダーの一定期間分データ取得
        /// </summary>
        public void GetGglCal() {
            // Returns without starting anything when no URL is set or a download is already
            // running.
            if (!this.IsLinkGgl) return;
            if (this._BgwGetGgl != null && (this._BgwGetGgl.IsBusy)) return;

            // データ保存フォルダ
            _CalFld = CLaunchEnv.CalGoogleFld;
            // _CalFld and _CalFnmFmt are changed only while the worker is idle, because DoWork
            // builds file keys from them and RunWorkerCompleted uses _CalFld to choose which
            // timestamp to update. Google data is stored per month.
            _CalFnmFmt = "yyyyMM";

            // データ取得
            this.GetOuterCal(new string[] { CEnv.CalGglUrl, CEnv.CalGglUrl2, CEnv.CalGglUrl3 });
        }
        public void GetGglHoliday() {
            if (!this.IsLinkHoliday) return;
            if (this._BgwGetGgl != null && (this._BgwGetGgl.IsBusy)) return;

            // データ保存フォルダ
            _CalFld = CLaunchEnv.CalHolidayFld;
            // Holiday data is stored in yearly files.
            _CalFnmFmt = "yyyy";

            // データ取得
            this.GetOuterCal(new string[] { CEnv.CalGglHoliday });
        }

        /// <summary>
        ///  取得中か
        /// </summary>
        public bool IsGetGgl {
            get {
                if (this._BgwGetGgl != null && (this._BgwGetGgl.IsBusy)) return true;
                return false;
            }
        }

        /// <summary>
        /// 外部カレンダー
        /// </summary>
        public void GetOuterCal(String[] calurls) {
            // 取得中なら抜ける
            if (this._BgwGetGgl != null && (this._BgwGetGgl.IsBusy)) return;

            // 初回は初期化
            if (this._BgwGetGgl == null) {
                // The worker is created once and reused for both kinds of download; its handlers
                // are attached only at creation.
                this._BgwGetGgl = new BackgroundWorker();
                this._BgwGetGgl.WorkerReportsProgress = true;
                this._BgwGetGgl.DoWork             += new DoWorkEventHandler      (_BgwGetGgl_DoWork);
                this._BgwGetGgl.ProgressChanged    += new ProgressChangedEventHandler(_BgwGetGgl_ProgressChanged);
                this._BgwGetGgl.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_BgwGetGgl_RunWorkerCompleted);
            }

            // 背景で取得
            this._BgwGetGgl.RunWorkerAsync(calurls);
        }
        /// <summary>
        /// Runs on a worker thread and replaces the contents of _htGglMemoList, which
        /// RunWorkerCompleted reads on the UI thread afterwards. An exception ends the whole loop,
        /// so later URLs are skipped, and what was gathered so far is still written by the
        /// completed handler.
        /// </summary>
        private void _BgwGetGgl_DoWork(object sender, DoWorkEventArgs e) {
            WebClient webClient = null;
            try {
                webClient = new WebClient();
                webClient.Encoding = Encoding.UTF8;

                if (this._htGglMemoList == null) this._htGglMemoList = new Hashtable();
                else                             this._htGglMemoList.Clear();

                string[] calurl_args = e.Argument as string[];

                // 空行以外を実行
                for (int i = 0; i < calurl_args.Length; i++) {
                    // Null or empty URLs, such as unset second and third Google URLs, are skipped.
                    if (calurl_args[i] == null || calurl_args[i].Length == 0) continue;
                          
                    // ごり押しで取得
                    string[] list = webClient.DownloadString(calurl_args[i]).Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    // The iCalendar text is split on CRLF and scanned line by line; a memo is open
                    // only between BEGIN:VEVENT and END:VEVENT, so properties outside events are
                    // ignored.
                    CalMemo cm = null;
                    foreach (string str in list) {

                        // VEVENT
                        if (str.IndexOf("BEGIN:VEVENT") != -1) {
                            cm = new CalMemo();
                        }
                        if (cm != null) {
                            // DTSTART with a time marks the entry as timed, which adds the HH:mm
                            // prefix in GetCalMemoStr; the VALUE=DATE form is an all-day date and
                            // leaves SetTime false.
                            if (str.IndexOf("DTSTART:") == 0) {
                                cm.Dtm = this.DtmstrToDtm(str.Substring("DTSTART:".Length));
                                cm.SetTime = true;
                            }
                            else if (str.IndexOf("DTEND:") == 0) {
                                cm.eDtm = this.DtmstrToDtm(str.Substring("DTEND:".Length));
                            }
                            else if (str.IndexOf("SUMMARY:") == 0) {
                                cm.Memo = str.Substring("SUMMARY:".Length);
                                // Only escaped commas are unescaped.
                                cm.Memo = cm.Memo.Replace("\\,", ",");
                            }
                            else if (str.IndexOf("DTSTART;VALUE=DATE:") == 0) {
                                cm.Dtm = this.DtmstrToDtm(str.Substring("DTSTART;VALUE=DATE:".Length));
                            }
                            else if (str.IndexOf("DTEND;VALUE=DATE:") == 0) {
                                cm.eDtm = this.DtmstrToDtm(str.Substring("DTEND;VALUE=DATE:".Length));
                            }
                            else if (str.IndexOf("DESCRIPTION:") == 0) {
                                // A DESCRIPTION line containing a specific marker word sets
                                // Festival; such entries still show as memo text but do not colour
                                // the day as a holiday.
                                if (str.IndexOf("祭日") != -1) {
                                    cm.Festival = true;
                                }
                            }
                        }

                        // イベント終了
                        if (str.IndexOf("END:VEVENT") != -1) {
                            // Events whose start could not be parsed keep DateTime.MinValue and
                            // are dropped. The rest are grouped by key: folder, start formatted
                            // with _CalFnmFmt, then .xml, so an event is stored only in the file
                            // for its start month or year even when it spans further.
                            if (cm != null && cm.Dtm != DateTime.MinValue) {
                                // メモ取得
                                // 月毎のファイルに保管
                                string filnm = this._CalFld + cm.Dtm.ToString(this._CalFnmFmt) + ".xml";     // ファイル
                                List<CalMemo> memolist = (List<CalMemo>)this._htGglMemoList[filnm];
                                if (memolist == null) {
                                    // 如何様な取得結果がされるかわからないので一応
                                    memolist = new List<CalMemo>();
                                    this._htGglMemoList.Add(filnm, memolist);
                                }
                                memolist.Add(cm);
                            }
                            cm = null;
                        }
                    }
                }
            }
            catch (Exception err) {
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, err);
            }
            finally {
                if (webClient != null) webClient.Dispose();
            }
        }
        /// <summary>
        /// Progress is never reported in this class, so this handler has nothing to do.
        /// </summary>
        private void _BgwGetGgl_ProgressChanged(object sender, ProgressChangedEventArgs e) {
        }
        /// <summary>
        /// Runs on the UI thread after DoWork. Each collected file is rewritten as a whole from the
        /// downloaded entries; months or years absent from the download keep their earlier files.
        /// </summary>
        private void _BgwGetGgl_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // 月毎のファイルに保管
            if (this._htGglMemoList != null) {
                string filepath;                    // ファイルパス
                List<CalMemo> memolist;
                foreach (string filnm in this._htGglMemoList.Keys) {
                    memolist = (List<CalMemo>)this._htGglMemoList[filnm];
                    if (memolist != null && memolist.Count > 0) {
                        filepath = Path.Combine(CLaunchEnv.Path_Cal, filnm);
                        this.WriteCalMemo(filepath, SortMemoList(memolist));
                    }
                }
            }

            // The memo cache is emptied so the next paint rereads every file, including the
            // rewritten ones.
            this._htCalMemoList.Clear();
            this.Invalidate(false);

            // _CalFld still holds the value set for this run, which decides which timestamp the
            // constructor's age check reads at the next start.
            if      (_CalFld == CLaunchEnv.CalGoogleFld)   CEnv.CalDtmGgl = DateTime.Now;
            else if (_CalFld == CLaunchEnv.CalHolidayFld) CEnv.CalDtmHoliday = DateTime.Now;

            // ダイアログが開いている場合は日付情報を再取得
            if (_DlgCalMemo != null) this._DlgCalMemo.SetLinkDate();

            // 起動時であれば外部祝日を取得
            if (_CalStartupGetGglHoliday) {
                // Starts the deferred startup holiday fetch now that the worker is no longer busy;
                // clearing the flag stops the holiday run's own completion from chaining again.
                this.GetGglHoliday();
                _CalStartupGetGglHoliday = false;
            }
        }
        private List<CalMemo> SortMemoList(List<CalMemo> memolist ) {
            // 取得したリストを逆順に並べ替える
            List<CalMemo> memolist2 = new List<CalMemo>();
            // Returns a new list with the downloaded entries in reverse order, leaving the input
            // unchanged; WriteCalMemo then sorts it by start date.
            for (int i = memolist.Count - 1; i >= 0; i--) {
                memolist2.Add(memolist[i]);
            }
            return memolist2;
        }

        /// <summary>
        /// DtmstrToDtm
        /// 日付変換
        /// </summary>
        public DateTime DtmstrToDtm(string dtmstr) {
            try {
                // Eight characters are read as yyyyMMdd. Fifteen or more use the first fifteen as
                // yyyyMMddTHHmmss, so a trailing Z is ignored, and nine hours are added: T013000Z
                // becomes 10:30. Other lengths and parse failures return DateTime.MinValue, which
                // DoWork treats as no start.
                if (dtmstr.Length == 8) {
                    return DateTime.ParseExact(dtmstr.Substring(0, 8), "yyyyMMdd", null);
                }
                else if (dtmstr.Length >= 15) {
                    // JSTに変更する
                    return DateTime.ParseExact(dtmstr.Substring(0, 15), "yyyyMMddTHHmmss", null).AddHours(9.0);
                }
            }
            catch (Exception err) { 
                Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, err); 
            }
            return DateTime.MinValue;
        }

        #endregion

    }
}
