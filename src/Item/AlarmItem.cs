/*
 * Provides a launcher button that opens a menu of countdown presets, a stop entry showing the time
 * left, a timer settings dialog, on/off toggles for each configured alarm and an alarm settings
 * entry. Each menu entry is a separate AlarmItem built by GetMenuItemList, carrying a Type code
 * and a Tag, with _Btn pointing back to the button so its icon can be repainted. The single
 * countdown lives in CEnv.AlmCdt, created on demand by GetCdt, and the alarms in CEnv.AlarmList.
 * The nested Alarm class holds one schedule: ChkDtm is given the current time and returns true at
 * most once per minute, or once per countdown end, and Action then carries out the configured
 * response using the form stored in the static _CForm by the button constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2.Item
{
	/// <summary>
	/// アラーム／タイマー
	/// </summary>
	public class AlarmItem : FuncItem
	{
		/// <summary>
		/// アラーム（タイマー）データ
		/// </summary>
		public class Alarm
		{
			//日付指定
			public const int DAY_EVERY = 0;		//毎日
			public const int DAY_WEEK = 1;		//曜日指定
			public const int DAY_DATE = 2;		//日付指定
			//時刻指定
			public const int TM_TIME = 0;		//時刻 Hour:Min
			public const int TM_SPAN = 1;		//間隔 Hour時間Min分毎
			public const int TM_START = 2;		//起動時
			public const int TM_CDT = 3;		//タイマー Date から Min分後

			/// <summary>動作の名前 (ActId 順)</summary>
			public static readonly string[] ACT_STRS = {
				"メッセージ表示",
				"プログラム実行",
				"音声ファイル再生",
				"音声＋メッセージ表示",
				"通知メッセージ表示（自動消去）"
			};

			public bool Chk = true;
			public int DayId = DAY_EVERY;
			/// <summary>
			/// Indexed by DayOfWeek, so index 0 is Sunday, as ChkDay reads it.
			/// </summary>
			public bool[] Weeks = new bool[7];
			/// <summary>
			/// For DAY_DATE this is the day that fires; for TM_CDT it is the start time, to which
			/// CdtEndDtm adds Min.
			/// </summary>
			public DateTime Date = DateTime.Today;
			public int TimeId = TM_TIME;
			/// <summary>
			/// TM_TIME reads Hour and Min as a clock time, TM_SPAN as an interval, and TM_CDT uses
			/// only Min as the duration.
			/// </summary>
			public int Hour = 0;
			public int Min = 0;
			public int ActId = 0;
			/// <summary>
			/// For ActId 1 to 3 this is a program or sound path; for ActId 0 and 4 a non-empty
			/// value replaces the default message text.
			/// </summary>
			public string ActPath = "";

			/// <summary>間隔の基準時刻（分単位）</summary>
			private DateTime _BaseDtm = DateTime.MinValue;
			/// <summary>最後に鳴った時刻（分単位、タイマーは終了時刻）</summary>
			private DateTime _LastDtm = DateTime.MinValue;

			/// <summary>
			/// 日時間隔の表示文字列
			/// </summary>
			public string DtmspStr
			{
				get {
					// Countdown and start-up entries have no day part, so they return before the
					// day text is built.
					if (TimeId == TM_CDT) {
						return "タイマー " + Min.ToString() + " 分";
					}
					if (TimeId == TM_START) {
						return "起動時";
					}
					StringBuilder sb = new StringBuilder();
					switch (DayId) {
						case DAY_WEEK:
							sb.Append("毎週");
							for (int i = 0; i < 7; i++) {
								if (Weeks[i]) {
									// Right after the two-character prefix the length is 2, so the
									// first day gets a space and later days a separator: Monday
									// and Wednesday give "毎週 月・水".
									sb.Append(sb.Length == 2 ? " " : "・");
									sb.Append(WeekStr(i));
								}
							}
							break;
						case DAY_DATE:
							sb.Append(Date.ToString(Util.DTM_FMT_YMDD));
							break;
						default:
							sb.Append("毎日");
							break;
					}
					sb.Append(" ");
					if (TimeId == TM_SPAN) {
						// Hour 1 and Min 30 give "1時間30分毎"; with Hour 0 only "15分毎" style text
						// remains.
						if (Hour > 0) {
							sb.Append(Hour.ToString()).Append("時間");
						}
						sb.Append(Min.ToString()).Append("分毎");
					} else {
						// Only TM_TIME reaches here, since TM_START returned earlier: 7 and 5 give
						// "07:05".
						sb.Append(Hour.ToString("00")).Append(":").Append(Min.ToString("00"));
					}
					return sb.ToString();
				}
			}

			/// <summary>
			/// 動作の表示文字列
			/// </summary>
			public string ActIdStr
			{
				get {
					// An out-of-range ActId yields an empty string rather than throwing.
					if (ActId < 0 || ActId >= ACT_STRS.Length) {
						return "";
					}
					return ACT_STRS[ActId];
				}
			}

			/// <summary>
			/// 曜日の表示文字列
			/// </summary>
			internal static string WeekStr(int i)
			{
				// Configured week names take priority; otherwise one character per day is taken
				// from the built-in string, starting with Sunday.
				if (Util.WeekStrs != null && i < Util.WeekStrs.Length) {
					return Util.WeekStrs[i];
				}
				return "日月火水木金土".Substring(i, 1);
			}

			/// <summary>
			/// 間隔（分）
			/// </summary>
			private int SpanMin
			{
				get { return Hour * 60 + Min; }
			}

			/// <summary>
			/// タイマーの終了時刻
			/// </summary>
			public DateTime CdtEndDtm
			{
				// Seconds are kept: a Date of 10:00:30 with Min 3 ends at 10:03:30.
				get { return Date.AddMinutes(Min); }
			}

			/// <summary>
			/// 開始・停止時の初期化
			/// </summary>
			/// <param name="enable">有効にする場合 true</param>
			public void Init(bool enable)
			{
				//間隔は有効にした時刻から数える
				_BaseDtm = enable ? TruncMin(DateTime.Now) : DateTime.MinValue;
			}

			/// <summary>
			/// 鳴らす時刻かどうか
			/// </summary>
			/// <param name="now">現在時刻</param>
			/// <returns>鳴らす場合 true</returns>
			public bool ChkDtm(DateTime now)
			{
				// The countdown fires once when now reaches the end; storing the end in _LastDtm
				// blocks repeats, and a restart moves Date and so the end.
				if (TimeId == TM_CDT) {
					DateTime edtm = CdtEndDtm;
					if (now < edtm || _LastDtm == edtm) {
						return false;
					}
					_LastDtm = edtm;
					return true;
				}

				// Comparing by minute means repeated checks within the same minute fire only once.
				DateTime nm = TruncMin(now);
				if (_LastDtm == nm) {
					return false;
				}
				if (!ChkDay(nm)) {
					return false;
				}
				switch (TimeId) {
					case TM_TIME:
						// An exact minute match is needed, so a minute that is never checked is
						// not caught up.
						if (nm.Hour != Hour || nm.Minute != Min) {
							return false;
						}
						break;
					case TM_SPAN:
						// A zero interval never fires.
						if (SpanMin <= 0) {
							return false;
						}
						// Without Init, the first check sets the base to this minute and does not
						// fire, so counting starts there.
						if (_BaseDtm == DateTime.MinValue) {
							_BaseDtm = nm;
							return false;
						}
						// With a base of 09:00 and a 20-minute span, it fires at 09:20, 09:40 and
						// 10:00; the base minute itself (el 0) does not fire.
						long el = (long)(nm - _BaseDtm).TotalMinutes;
						if (el <= 0 || el % SpanMin != 0) {
							return false;
						}
						break;
					default:
						//起動時は起動処理で実行する
						return false;
				}
				_LastDtm = nm;
				return true;
			}

			/// <summary>
			/// 日付の条件を満たすか
			/// </summary>
			private bool ChkDay(DateTime dtm)
			{
				switch (DayId) {
					case DAY_WEEK:
						return Weeks[(int)dtm.DayOfWeek];
					case DAY_DATE:
						// Only the calendar day is compared; the time of Date is ignored.
						return dtm.Date == Date.Date;
					default:
						return true;
				}
			}

			private static DateTime TruncMin(DateTime dtm)
			{
				// Drops seconds and sub-second ticks so that minute values compare equal.
				return new DateTime(dtm.Year, dtm.Month, dtm.Day, dtm.Hour, dtm.Minute, 0);
			}

			/// <summary>
			/// 設定に従って動作する
			/// </summary>
			public void Action()
			{
				try {
					string title = (TimeId == TM_CDT) ? "タイマー" : "アラーム";
					string defmsg = DateTime.Now.ToString("[HH:mm] ") +
						((TimeId == TM_CDT) ? Min.ToString() + " 分が経過しました" : "アラーム（" + DtmspStr + "）");
					// The default message is "[HH:mm] " plus either the elapsed minutes or the
					// alarm description; a non-empty ActPath replaces it for ActId 0 and 4.
					string msg = (ActPath != null && ActPath.Length > 0) ? ActPath : defmsg;
					switch (ActId) {
						case 0:
							MsgBox.Show(_CForm, msg, title);
							break;
						case 1:
							if (ActPath != null && ActPath.Length > 0) {
								Util.ProcessStart(ActPath);
							}
							break;
						case 2:
						case 3:
							if (ActPath != null && ActPath.Length > 0) {
								Util.WmpPlay(ActPath);
							}
							if (ActId == 3) {
								// ActId 3 always shows the default message, since ActPath there
								// holds the sound file.
								MsgBox.Show(_CForm, defmsg, title);
							}
							break;
						case 4:
							TipWnd.ShowTipWnd(msg, 5000, Util.ICON_APP.ToBitmap());
							break;
					}
				} catch (Exception ex) {
					// Any failure is logged together with ActPath and not rethrown.
					Util.WriteErr(GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, ActPath);
				}
			}

			/// <summary>
			/// コピーを作る
			/// </summary>
			public Alarm Clone()
			{
				// Weeks is copied into a new array so edits to the copy leave the original alone;
				// the base and last-fired times are carried over as well.
				return new Alarm {
					Chk = Chk,
					DayId = DayId,
					Weeks = (bool[])Weeks.Clone(),
					Date = Date,
					TimeId = TimeId,
					Hour = Hour,
					Min = Min,
					ActId = ActId,
					ActPath = ActPath,
					_BaseDtm = _BaseDtm,
					_LastDtm = _LastDtm
				};
			}
		}

		//--------------------------------------------------
		//メニュー項目の種類
		private const int TP_CDTSTART = 371;	//タイマー開始 (Tag = 分)
		/// <summary>
		/// Menu entry codes; Tag holds the minutes for TP_CDTSTART and the Alarm for TP_ALMCHK.
		/// </summary>
		private const int TP_CDTSTOP = 372;		//タイマー停止
		private const int TP_CDTSET = 373;		//タイマー設定
		private const int TP_ALMCHK = 374;		//アラーム有効切替 (Tag = Alarm)
		private const int TP_ALMENV = 375;		//アラーム設定

		/// <summary>タイマーのプリセット（分）</summary>
		private static readonly int[] CDT_MINS = { 1, 3, 5, 10, 15, 30, 60 };

		/// <summary>アラーム動作用のメインフォーム</summary>
		private static CLaunchForm _CForm;

		/// <summary>メニュー項目の元のボタン</summary>
		private AlarmItem _Btn;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="cf">アイテムの親</param>
		public AlarmItem(CLaunchForm cf)
		{
			CForm = cf;
			// Action reads this static, so it refers to the form given to the most recently built
			// button.
			_CForm = cf;
			Type = 108;
			Btn = true;
			Name = "アラーム／タイマー";
			// The button is its own _Btn; menu entries get theirs from GetMenuItemList.
			_Btn = this;
		}

		/// <summary>
		/// コンストラクタ（メニュー項目）
		/// </summary>
		public AlarmItem(CLaunchForm cf, int type, string name, object tag = null)
		{
			CForm = cf;
			Type = type;
			Name = name;
			Tag = tag;
		}

		/// <summary>
		/// ボタンクリック
		/// </summary>
		public override bool BtnExec(MouseButtons mb, Point pt)
		{
			switch (mb) {
				case MouseButtons.Left:
					// Left click opens the timer and alarm menu, right click the context menu;
					// other buttons are not handled.
					OpenFuncMenu(MenuOpenPoint, CForm.RectangleToScreen(BtnRect), GetMenuItemList(), CLaunchMenu.MenuType.Normal);
					return true;
				case MouseButtons.Right:
					CForm.OpenRMenu(pt, Rectangle.Empty, this);
					return true;
				case MouseButtons.Middle:
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// メニュー項目クリック
		/// </summary>
		public override bool MenuExec(MouseButtons mb, Point pt)
		{
			if (mb != MouseButtons.Left) {
				return false;
			}
			Alarm al;
			switch (Type) {
				case TP_CDTSTART:
					// The Tag must be a boxed int holding the preset minutes.
					if (!(Tag is int)) {
						return false;
					}
					GetCdt().Min = (int)Tag;
					StartCdt();
					return true;

				case TP_CDTSTOP:
					// Stopping only clears Chk, so the duration stays for the next start.
					if (CEnv.AlmCdt != null) {
						CEnv.AlmCdt.Chk = false;
					}
					InvalidateBtn();
					return true;

				case TP_CDTSET:
					// Open menus are closed before the modal dialog is shown.
					CForm.CloseAllMenu();
					al = GetCdt();
					DlgAlarm dlg = new DlgAlarm(CForm);
					dlg.SetEnv(al, true);
					// Only OK applies the edits, and StartCdt then restarts the countdown from
					// now.
					if (dlg.ShowDialog(CForm) == DialogResult.OK) {
						dlg.GetEnv(al);
						StartCdt();
					}
					return true;

				case TP_ALMCHK:
					al = Tag as Alarm;
					if (al == null) {
						return false;
					}
					al.Chk = !al.Chk;
					if (al.Chk) {
						// Turning an alarm on resets its interval base to the current minute.
						al.Init(true);
					}
					PMenu?.InvalidateRect(this);
					return false;

				case TP_ALMENV:
					CForm.DlgCEnv(DlgEnv.EPNAME_ALARM);
					return true;
			}
			return false;
		}

		/// <summary>
		/// タイマーデータ取得（無ければ作る）
		/// </summary>
		private Alarm GetCdt()
		{
			if (CEnv.AlmCdt == null) {
				// A new countdown starts disabled, with 3 minutes.
				CEnv.AlmCdt = new Alarm { Chk = false, TimeId = Alarm.TM_CDT, Min = 3 };
			}
			return CEnv.AlmCdt;
		}

		/// <summary>
		/// タイマー開始
		/// </summary>
		private void StartCdt()
		{
			Alarm al = GetCdt();
			al.TimeId = Alarm.TM_CDT;
			// A duration of 0 or less becomes 1 minute.
			al.Min = Math.Max(1, al.Min);
			al.Date = DateTime.Now;
			al.Init(true);
			// Chk is set last, after the end time and base are ready.
			al.Chk = true;
			InvalidateBtn();
		}

		private void InvalidateBtn()
		{
			// Falls back to this item when no button was linked.
			CForm.InvalidateRect(_Btn ?? this);
		}

		/// <summary>
		/// タイマー残り時間の文字列
		/// </summary>
		private string CdtLeftStr()
		{
			// Assumes AlmCdt is not null; callers check IsCdtRun first. The whole hours precede
			// the minutes and seconds, so 90 minutes 9 seconds gives "1:30:09", and past 24 hours
			// the count keeps rising, for example "25:00:00".
			TimeSpan ts = CEnv.AlmCdt.CdtEndDtm - DateTime.Now;
			if (ts < TimeSpan.Zero) {
				ts = TimeSpan.Zero;
			}
			return ((int)ts.TotalHours).ToString() + ts.ToString(@"\:mm\:ss");
		}

		private bool IsCdtRun
		{
			get { return CEnv.AlmCdt != null && CEnv.AlmCdt.Chk; }
		}

		/// <summary>
		/// メニューリスト生成
		/// </summary>
		public override List<BaseItem> GetMenuItemList()
		{
			List<BaseItem> menulist = new List<BaseItem>();
			if (IsCdtRun) {
				// The stop entry appears only while the countdown runs; its remaining time is
				// fixed when the menu is built.
				menulist.Add(new AlarmItem(CForm, TP_CDTSTOP, "タイマー停止 (&S)  [残り " + CdtLeftStr() + "]") { _Btn = _Btn });
			}
			foreach (int m in CDT_MINS) {
				menulist.Add(new AlarmItem(CForm, TP_CDTSTART, m.ToString() + " 分タイマー", m) { _Btn = _Btn });
			}
			menulist.Add(new AlarmItem(CForm, TP_CDTSET, "タイマー設定 (&T)...") { _Btn = _Btn });
			menulist.Add(new FuncItem(CForm, TP_SEP, "───（区切り）───"));
			// The alarm section and its trailing separator are added only when alarms exist.
			if (CEnv.AlarmList != null && CEnv.AlarmList.Count > 0) {
				foreach (Alarm al in CEnv.AlarmList) {
					menulist.Add(new AlarmItem(CForm, TP_ALMCHK, al.DtmspStr + "  " + al.ActIdStr, al) { _Btn = _Btn });
				}
				menulist.Add(new FuncItem(CForm, TP_SEP, "───（区切り）───"));
			}
			menulist.Add(new AlarmItem(CForm, TP_ALMENV, "アラーム設定 (&A)...") { _Btn = _Btn });
			return menulist;
		}

		/// <summary>
		/// ボタンアイコン描画
		/// </summary>
		protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			// The button shows the timer icon while the countdown runs and the alarm icon
			// otherwise.
			DrawIconStr(g, IsCdtRun ? Util.UIStr.Timer : Util.UIStr.Alarm, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
		}

		/// <summary>
		/// メニュー項目アイコン描画
		/// </summary>
		protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			string iconstr;
			switch (Type) {
				case TP_CDTSTART:
					iconstr = Util.UIStr.Timer;
					break;
				case TP_CDTSTOP:
					iconstr = Util.UIStr.Cancel;
					break;
				case TP_CDTSET:
				case TP_ALMENV:
					iconstr = Util.UIStr.Setting;
					break;
				case TP_ALMCHK:
					Alarm al = Tag as Alarm;
					iconstr = Util.UIStrCheckOnOff(al != null && al.Chk);
					break;
				default:
					// Covers the button's own Type, 108, when it is drawn as a menu entry.
					iconstr = IsCdtRun ? Util.UIStr.Timer : Util.UIStr.Alarm;
					break;
			}
			DrawIconStr(g, iconstr, CEnv.UIFontMenu, x, y, w, h, brush_text.Color);
		}

		/// <summary>
		/// ツール簡易説明文字列
		/// </summary>
		public override string TipString()
		{
			return TipString(Util.TipStat.Both);
		}

		/// <summary>
		/// ツール簡易説明文字列
		/// </summary>
		public override string TipString(Util.TipStat ts)
		{
			// Title and Name return only the name; Both puts the name first; any other state
			// leaves it out.
			if (ts == Util.TipStat.Title || ts == Util.TipStat.Name) {
				return Name;
			}
			StringBuilder sb = new StringBuilder();
			if (ts == Util.TipStat.Both) {
				sb.Append(Name);
			}
			switch (Type) {
				// 108 is the button's own Type, set by the button constructor.
				case 108:
					if (IsCdtRun) {
						if (sb.Length > 0) sb.Append("\r\n");
						sb.Append("タイマー 残り ").Append(CdtLeftStr());
					}
					break;
				case TP_ALMCHK:
					Alarm alm = Tag as Alarm;
					if (alm != null && alm.ActPath != null && alm.ActPath.Length > 0) {
						if (sb.Length > 0) sb.Append("\r\n");
						sb.Append(alm.ActPath);
					}
					break;
			}
			return sb.ToString();
		}
	}
}
