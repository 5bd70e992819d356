/*
 * Defines the data the calendar form works with. CalMemo is one memo entry, typed by the user or
 * downloaded, with a start, an optional end, holiday and Festival flags, a timed flag and colour
 * overrides; it sorts by start so WriteCalMemo saves entries in date order. CalDat is one laid-out
 * cell with its kind, date, rectangle and the three memo lists that CLaunchCal.GetCalMemo caches
 * on it, and its properties derive underline, colour and label choices from those fields. CalType
 * lists the cell kinds the layouts create.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2 {
    /// <summary>
    /// カレンダー内のメモを保管する
    /// memoはメインXMLのテキストノードにいれる
    /// </summary>
    public partial class CLaunchCal {
        /// <summary>
        /// メモ帳クラス
        /// </summary>
        public class CalMemo : IComparable {
            /// <summary>
            /// メモの発生日付
            /// </summary>
            public DateTime Dtm  = DateTime.MinValue;

            /// <summary>
            /// メモの内容
            /// ※ XMLのテキストノードに入れる
            /// </summary>
            public string   Memo;

            /// <summary>
            /// メモの終了日付・SPANで指定する場合指定 
            /// 発生日・SPANで指定しない場合はDateTime.MinValueでいい
            /// </summary>
            public DateTime eDtm = DateTime.MinValue;

            /// <summary>
            /// 祝日フラグ
            /// </summary>
            public bool     Holiday;

            /// <summary>
            /// 記念日フラグ
            /// 祝日がある日にFalseを
            /// </summary>
            public bool     Festival;

            /// <summary>
            /// 発生日時指定フラグ
            /// SPANで無い時trueにします
            /// </summary>
            public bool SetTime;

            /// <summary>
            /// 指定テキスト色
            /// デザイン上の文字色を上書きする設定
            /// 祝日よりは上にくる
            /// </summary>
            public Color    ColText  = Color.Empty;

            /// <summary>
            /// 指定背景色
            /// デザイン上の背景色を上書きする設定
            /// 祝日よりは上にくる
            /// </summary>
            public Color    ColBack  = Color.Empty;

            /// <summary>
            /// エンプティコンストラクタ
            /// </summary>
            public CalMemo() {
            }

            /// <summary>
            /// フルコンストラクタ
            /// </summary>
            public CalMemo(DateTime dtm, string memo, Color coltext, Color colback, bool holiday) {
                // Sets only what a user memo needs: eDtm stays MinValue and Festival and SetTime
                // stay false, so the entry covers just its own date.
                this.Dtm = dtm;
                this.Memo = memo;
                this.Holiday = holiday;
                this.ColText = coltext;
                this.ColBack = colback;
            }

            /// <summary>
            /// 日付をキーにした並び順比較
            /// </summary>
            public int CompareTo(object obj) {
                // Ordering uses only the start Dtm; entries with the same start have no defined
                // order after List.Sort.
                CalMemo cm = obj as CalMemo;
                return this.Dtm.CompareTo(cm.Dtm);
            }
        }

        /// <summary>
        /// カレンダーの日付・曜日・見出し要素
        /// </summary>
        public class CalDat {

            /// <summary>
            /// 親カレンダー
            /// </summary>
            public CLaunchCal CCal = null;

            /// <summary>
            /// 要素タイプ
            /// </summary>
            public CalType  Type = CalType.Day;

            /// <summary>
            /// メモがあるかどうか
            /// </summary>
            public bool IsMemo {
                // A user memo or Google entries count; holiday entries alone do not, so a holiday
                // with no other memo is not underlined.
                get {
                    if (this.cm != null) return true;
                    if (this.cm_ggls != null) return true;
                    return false;
                }
            }

            /// <summary>
            /// 要素が祝日・日曜日かどうか
            /// </summary>
            public bool IsHoliday {
                // Sunday, any holiday entry not marked Festival, or a user memo with Holiday set
                // makes the cell use the Sunday colours.
                get {
                    if (this.WeekIdx==0) return true;
                    if (this.cm_holidays != null) {
                        foreach (CalMemo cm_holiday in this.cm_holidays) {
                            if (!cm_holiday.Festival) {
                                return true;
                            }
                        }
                    }
                    if (this.cm != null && this.cm.Holiday) return true;
                    return false;
                }
            }

            /// <summary>
            /// 土曜日かどうか
            /// </summary>
            public bool IsSaturday {
                // Saturday is index 6 in the Sunday-based numbering.
                get {
                    if (WeekIdx == 6) return true;
                    return false;
                }
            }

            /// <summary>
            /// 日付のidx 日曜始まりのidxで定義固定 
            /// 配置時のオフセットに合わせて使ってね
            /// </summary>
            public int WeekIdx {
                get {
                    // && binds tighter than ||: Day cells always use their date's weekday, other
                    // cells use it only when a date is set and no index was given, else the stored
                    // index. A Week cell made with index 1 returns 1, a WeekL cell made with a
                    // date returns that date's weekday, and a Blank cell made with index 3 returns
                    // 3.
                    if (Type == CalType.Day || Dtm != DateTime.MinValue && _WeekIdx == -1) return (int)Dtm.DayOfWeek;
                    return _WeekIdx;
                }
            }
            /// <summary>
            /// -1 marks a cell made without a weekday index.
            /// </summary>
            private int _WeekIdx = -1;

            /// <summary>
            /// 表示上の日付
            /// 見出しの場合は年月のみ
            /// </summary>
            public DateTime Dtm = DateTime.MinValue;

            /// <summary>
            /// 表示範囲
            /// </summary>
            public Rectangle CalRect = Rectangle.Empty;

            /// <summary>
            /// メモ
            /// </summary>
            public CalMemo cm;

            /// <summary>
            /// メモ Google
            /// </summary>
            public List<CalMemo> cm_ggls;

            /// <summary>
            /// メモ holidays
            /// </summary>
            public List<CalMemo> cm_holidays;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public CalDat(CLaunchCal ccal, DateTime dtm, Rectangle rect) {
                CCal = ccal;

                // 日表示タイプ
                Type = CalType.Day;

                // 日付
                Dtm = dtm;

                // 日付表示領域
                CalRect = rect;
            }

            /// <summary>
            ///  コンストラクタ
            ///  見出し表示
            /// </summary>
            public CalDat(CLaunchCal ccal, CalType type, Rectangle rect, int weekidx) {
                CCal = ccal;

                // 曜日
                Type = type;

                // 表示領域
                CalRect = rect;
                // Cells made this way keep Dtm at MinValue, so WeekIdx returns this stored index.
                _WeekIdx = weekidx;
            }


            /// <summary>
            ///  コンストラクタ
            ///  カレンダー用
            /// </summary>
            public CalDat(CLaunchCal ccal, CalType type, Rectangle rect, DateTime dtm) {
                CCal = ccal;

                Type = type;

                // 年月
                Dtm = dtm;

                // 年月表示領域
                CalRect = rect;
            }

            /// <summary>
            /// カレンダー用の表示文字列取得
            /// </summary>
            public string GetCalDispStr(bool calMonthly = true) {
                // Week and WeekL labels index the tables set by InitDesignPtm. With calMonthly
                // true, a title in the current month shows today's full date and other months show
                // year and month; with false, the title shows its own full date.
                switch (this.Type) {
                    case CalType.Day:  return this.Dtm.Day.ToString();
                    case CalType.Week: return Util.WeekStrs[WeekIdx];
                    case CalType.WeekL: return Util.WeekStrsL[WeekIdx];
                    case CalType.Prev: return "<";
                    case CalType.Next: return ">";
                    case CalType.Title:
                        // 年月は今月以外スペース区切りで表示
                        if (calMonthly) {
                            if (Dtm.Year == CCal.DtmToday.Year) {
                                if (Dtm.Month == CCal.DtmToday.Month) {
                                    return CCal.DtmToday.ToString(Util.DTM_FMT_YMD);
                                }
                            }
                            return Dtm.ToString(Util.DTM_FMT_YM);
                        }
                        else {
                            return Dtm.ToString(Util.DTM_FMT_YMD);
                        }
                    default:
                        return "";
                }
            }

            /// <summary>
            /// カレンダー用のメモ文字列取得
            /// </summary>
            public string GetCalMemoStr(string sep = "\r\n") {
                // Uses the memo fields cached on this cell, so CLaunchCal.GetCalMemo(cd) must have
                // run first; otherwise they are null and the result is empty.
                return CCal.GetCalMemoStr(Dtm, cm, cm_ggls, cm_holidays, sep);
            }
        }

        /// <summary>
        /// カレンダー要素タイプ
        /// </summary>
        public enum CalType {
            Day,       // 日
            Week,      // 曜日
            Title,     // 見出し
            Prev,      // 前月
            Next,      // 次月
            Blank,     // 空白
            WeekL,     // 大曜日
        }
    }
}
