/*
 * Shared static helpers for the launcher: application constants, window titles, icon-font
 * characters and the combo-box lists that map stored action numbers to display names. Most methods
 * are stateless conversions: string-to-int parsing, kana and width conversion, hotkey text and AES
 * string encryption. Logging is stateful. WriteLog appends tab-separated lines under a lock, and
 * WriteErr builds on it, optionally showing an error tip on the UI thread of the first open form.
 * ChkNewVer and ProcessStart report their failures through WriteErr, as do Encrypt and Decrypt, so
 * any error path ends in the log file rather than a thrown exception.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Win32;

namespace CLaunch2
{
    /// <summary>
    /// 共通処理（文字列・一覧・ログ・暗号化・プロセス起動）
    /// </summary>
    public static partial class Util
    {
        #region アプリ情報
        public const string CL2_TITLE = "ClockLauncher2";
        /// <summary>
        /// Four-part assembly version string; it is written into every log line, sent as the
        /// version-check User-Agent and parsed by ChkNewVer for comparison, so it must stay
        /// parseable by Version.TryParse.
        /// </summary>
        public static string CL2_VER = typeof(Util).Assembly.GetName().Version.ToString();
        public static string CL2_OWNER = "";
        public static string CL2_CLASSNM = "";
        /// <summary>
        /// Set only by ChkNewVer together with CL2_CHKVER_INFO; both keep their previous values
        /// when the check throws.
        /// </summary>
        public static bool CL2_NEWVER = false;
        public static string CL2_CHKVER_INFO = "";
        public const string CL2_DL_URL = "https://help.example/claunch2/download";
        private const string CL2_CHKVER_URL = "http://help.example/claunch2/version.txt";

        // 自ウィンドウ識別用タイトル
        public const string WND_TTL_MENU = "ClockLauncher2 - メニュー";
        public const string WND_TTL_CLIP = "ClockLauncher2 - クリップ履歴";
        public const string WND_TTL_MEMO = "ClockLauncher2 - 付箋メモ";
        public const string WND_TTL_CAL = "ClockLauncher2 - カレンダー";
        public const string WND_TTL_MAIL = "ClockLauncher2 - メールチェッカー";
        public const string WND_TTL_CPIC = "ClockLauncher2 - スクリーンキャプチャー";
        public const string WND_TTL_TIPW = "ClockLauncher2 - ヒント";
        public const string WND_TTL_TIPW_FIX = "ClockLauncher2 - ヒント（固定）";
        public const string WND_TTL_NAVI_CUR = "ClockLauncher2 - ナビカーソル";
        public const string WND_TTL_NAVI_MOU = "ClockLauncher2 - ナビマウス";
        public const string WND_TTL_NAVI_KEY = "ClockLauncher2 - ナビキーボード";

        // コマンドリストのアイテム種別（CmdItem._FOLDER / _FILE と同値）
        public const int ConfItemType_DIR = 404;
        public const int ConfItemType_FILE = 405;

        /// <summary>
        /// One shared Font instance for dialogs; disposing it anywhere would break every other user
        /// of the field.
        /// </summary>
        public static Font DLG_FONT = new Font("Yu Gothic UI", 9f);

        /// <summary>
        /// Windows のバージョン（10 / 11）。ビルド番号 22000 以降を 11 とする
        /// </summary>
        public static readonly int OS_VER = ReadOsVer();

        private static int ReadOsVer()
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return 10;
                // マニフェスト無しでは Environment.OSVersion が実際のビルド番号を返さないため、レジストリから取得
                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    // CurrentBuildNumber is read first and CurrentBuild is the fallback; rk is
                    // null when the key cannot be opened, so both lookups yield null and the
                    // method falls through to 10.
                    object build = rk?.GetValue("CurrentBuildNumber") ?? rk?.GetValue("CurrentBuild");
                    // Build 22631 parses to 22631 and gives 11; 19045 gives 10; a non-numeric
                    // value becomes 0 through ToInt and also gives 10.
                    if (build != null && ToInt(build.ToString()) >= 22000)
                        return 11;
                }
            }
            catch { }
            // Any failure, a non-NT platform or a missing build value all end here, so callers
            // only ever see 10 or 11.
            return 10;
        }
        #endregion

        #region 日時
        public const string DTM_FMT_JYM = "yyyy年M月";
        public const string DTM_FMT_YM = "yyyy MM";
        public const string DTM_FMT_YMD = "yyyy/MM/dd";
        /// <summary>
        /// The (ddd) part is formatted with the abbreviated day name of whatever culture the caller
        /// supplies or the current culture.
        /// </summary>
        public const string DTM_FMT_YMDD = "yyyy/MM/dd (ddd)";

        // 曜日（日～土＋日）。カレンダーの表示設定で差し替えられる
        public static string[] WeekStrs = new string[] { "日", "月", "火", "水", "木", "金", "土", "日" };
        /// <summary>
        /// Both arrays hold eight entries with Sunday at index 0 and 7, so an index taken from
        /// DayOfWeek (0–6) and one that steps past Saturday to 7 both resolve to a name without
        /// wrapping.
        /// </summary>
        public static string[] WeekStrsL = new string[] { "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日", "土曜日", "日曜日" };
        #endregion

        #region 状態
        public enum MouseStat
        {
            None,
            Over,
            Down
        }

        /// <summary>
        /// Every member except Both, Title and Name is an alias of PathPrm, so the enum has only
        /// four distinct values and comparisons cannot tell, for example, Detail from Path.
        /// </summary>
        public enum TipStat
        {
            Both,
            Title,
            PathPrm,
            Detail = PathPrm,
            NameDetail = PathPrm,
            Comment = PathPrm,
            Info = PathPrm,
            Msg = PathPrm,
            /// <summary>
            /// Implicitly numbered after Msg = PathPrm (2), so Name is 3, not the next value after
            /// the aliases' declaration order.
            /// </summary>
            Name,
            Path = PathPrm,
            Prop = PathPrm,
            Text = PathPrm
        }

        /// <summary>
        /// The member name itself is written into log lines by WriteLog via ToString, so renaming a
        /// member changes the log text.
        /// </summary>
        public enum LogStat
        {
            Notice,
            Error,
            Alert,
            Debug
        }
        #endregion

        #region UI文字（アイコンフォント：Segoe MDL2 Assets / Segoe Fluent Icons）
        public const string W10UI_FONT_NAME = "Segoe MDL2 Assets";
        public const string W11UI_FONT_NAME = "Segoe Fluent Icons";

        /// <summary>
        /// Each constant is a single character drawn in the icon font, not readable text; some
        /// names share a character (Cancel and Exit, Chkoff and Rect, MemoDel and Recycle), so
        /// changing one does not change its twin.
        /// </summary>
        public static class UIStr
        {
            public const string Admin = "\uE7EF";
            public const string Alarm = "\uEA8F";
            public const string Calendar = "\uE787";
            public const string Cancel = "\uE711";
            public const string CheckMark = "\uE73E";
            public const string Chkoff = "\uE739";
            public const string Chkon = "\uE73A";
            public const string Clip = "\uE77F";
            public const string Cursor = "\uE8B0";
            public const string Desktop = "\uE80F";
            public const string Edit = "\uE70F";
            public const string Ellipse = "\uEA3A";
            public const string Env = "\uE115";
            public const string Erase = "\uE75C";
            public const string Exit = "\uE711";
            public const string Face = "\uE76E";
            public const string Face2 = "\uE899";
            public const string File = "\uE8A5";
            public const string FillEllipse = "\uEA3B";
            public const string FillRect = "\uE71A";
            public const string Folder = "\uE8B7";
            public const string FreeHand = "\uE8C6";
            public const string Help = "\uE897";
            public const string Image = "\uE8B9";
            public const string Info = "\uE946";
            public const string IsPlay = "\uE8D6";
            public const string Left = "\uE76B";
            public const string Link = "\uE71B";
            public const string List = "\uE8FD";
            public const string Lock = "\uE72E";
            public const string Logoff = "\uE748";
            public const string Loupe = "\uE71E";
            public const string Mail = "\uE715";
            public const string Marker = "\uE7E6";
            public const string Memo = "\uE70B";
            public const string MemoAddPage = "\uE7C3";
            public const string MemoCopy = "\uE8C8";
            public const string MemoDel = "\uE74D";
            public const string MemoEdit = "\uE8AC";
            public const string MemoNew = "\uE710";
            public const string MemoSave = "\uE74E";
            public const string Monitor = "\uE7F4";
            public const string Mouse = "\uE962";
            public const string Next = "\uE72A";
            public const string Not = "\uE733";
            public const string Palette = "\uE790";
            public const string Pause = "\uE769";
            public const string Pen = "\uE76D";
            public const string Pin = "\uE718";
            public const string Play = "\uE768";
            public const string Prev = "\uE72B";
            public const string Reboot = "\uE777";
            public const string Rect = "\uE739";
            public const string Recycle = "\uE74D";
            public const string Redo = "\uE7A6";
            public const string Replay = "\uE72C";
            public const string Resmon = "\uE9D9";
            public const string Right = "\uE76C";
            public const string Ruler = "\uED5E";
            public const string Search = "\uE721";
            public const string Setting = "\uE713";
            public const string Shutdown = "\uE7E8";
            public const string Skin = "\uE771";
            public const string Sleep = "\uE708";
            public const string Sort = "\uE8CB";
            public const string Spuit = "\uEF3C";
            public const string Star = "\uE734";
            public const string StarS = "\uE735";
            public const string Task = "\uE7C4";
            public const string Timer = "\uE916";
            public const string Trim = "\uE7A8";
            public const string TrayIn = "\uE74B";
            public const string Undo = "\uE7A7";
            public const string Unlock = "\uE785";
            public const string Vol0 = "\uE992";
            public const string Vol1 = "\uE993";
            public const string Vol2 = "\uE994";
            public const string Vol3 = "\uE995";
            public const string VolMute = "\uE74F";
            public const string Volume = "\uE767";
            public const string WinExit = "\uE8BB";
            public const string WinHide = "\uED1A";
            public const string WinMax = "\uE922";
            public const string WinMin = "\uE921";
            public const string WinNormal = "\uE923";
            public const string WinShow = "\uE7B3";
            public const string ZoomIn = "\uE8A3";
            public const string ZoomOut = "\uE71F";
        }

        /// <summary>
        /// 機能の使用有無（チェックボックス）
        /// </summary>
        public static string UIStrCheckOnOff(bool on)
        {
            return on ? UIStr.Chkon : UIStr.Chkoff;
        }

        /// <summary>
        /// ボタンの表示有無（トグルスイッチ）
        /// </summary>
        public static string UIStrToggleOnOff(bool on)
        {
            // Returns one of two single icon-font characters, like UIStrCheckOnOff but without
            // named constants.
            return on ? "\uEC11" : "\uEC12";
        }
        #endregion

        #region キーマウ動作
        /// <summary>
        /// コンボボックス用の種別アイテム
        /// </summary>
        public class TypeItem
        {
            public int Type;
            public string Name;
            public object Tag;

            public TypeItem(int type, string name, object tag)
            {
                Type = type;
                Name = name;
                Tag = tag;
            }
            /// <summary>
            /// Returning Name lets a ComboBox or ListBox show the label while the selected object
            /// still carries Type and Tag.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// キー操作（CLaunchForm.SendKeyCmd）
        /// </summary>
        public enum KeyCmdAct
        {
            AltLeft = 1,
            AltRight = 2,
            AltUp = 3,
            WinUp = 4,
            WinDown = 5,
            WinD = 6,
            WinTab = 7,
            /// <summary>
            /// Not a fixed key combination: KMKeyCmdStr treats 99 as "modifier and key follow in
            /// the option string".
            /// </summary>
            Hotkey = 99
        }

        // 動作種別（ActType）。10（機能メニュー）は旧形式で読込時に 12～19 へ変換される
        public static readonly TypeItem[] KM_TYPE_LIST = new TypeItem[] {
            new TypeItem(0, "なし", null),
            new TypeItem(1, "ランチャーメニュー", null),
            new TypeItem(2, "右クリックメニュー", null),
            new TypeItem(11, "フォルダメニュー", null),
            new TypeItem(3, "プログラム実行", null),
            new TypeItem(4, "クリップ履歴メニュー", null),
            new TypeItem(5, "ClockLauncher2表示", null),
            new TypeItem(6, "コマンドランチャー", null),
            new TypeItem(7, "隠す／再表示", null),
            new TypeItem(8, "キー操作", null),
            new TypeItem(9, "ウィンドウ操作", null),
            new TypeItem(12, "メールチェッカー", null),
            new TypeItem(13, "音量調整", null),
            new TypeItem(14, "付箋メモ", null),
            new TypeItem(15, "アラーム／タイマー", null),
            new TypeItem(16, "カレンダー", null),
            new TypeItem(17, "タスクリスト", null),
            new TypeItem(18, "リソースモニター", null),
            new TypeItem(19, "スクリーンキャプチャー", null),
        };

        // 4: クリップ履歴（OpenClipMenu opttype）
        public static readonly TypeItem[] KM_CLIP_LIST = new TypeItem[] {
            new TypeItem(0, "クリップ履歴", null),
            new TypeItem(1, "定型文", null),
        };

        // 14: 付箋メモ
        public static readonly TypeItem[] KM_MEMO_LIST = new TypeItem[] {
            new TypeItem(0, "付箋メモメニュー", null),
            new TypeItem(1, "新規メモ作成", null),
            new TypeItem(2, "全メモを前面に表示", null),
        };

        // 13: 音量調整
        public static readonly TypeItem[] KM_VOL_LIST = new TypeItem[] {
            new TypeItem(0, "音量調整メニュー", null),
            new TypeItem(1, "音量アップ", null),
            new TypeItem(2, "音量ダウン", null),
            new TypeItem(3, "ミュート切替", null),
        };

        // 16: カレンダー
        public static readonly TypeItem[] KM_CAL_LIST = new TypeItem[] {
            new TypeItem(0, "カレンダーメニュー", null),
            new TypeItem(1, "カレンダー表示", null),
        };

        // 19: スクリーンキャプチャー
        public static readonly TypeItem[] KM_COLPIC_LIST = new TypeItem[] {
            new TypeItem(0, "スクリーンキャプチャーメニュー", null),
            new TypeItem(1, "トリミングツール", null),
            new TypeItem(2, "スポイトツール", null),
            new TypeItem(3, "ペイントツール", null),
            new TypeItem(4, "定規ツール", null),
        };

        // 10: 機能メニュー（旧形式、OpenFuncMenu）
        public static readonly TypeItem[] KM_FUNCMENU_LIST = new TypeItem[] {
            new TypeItem(1, "メールチェッカーメニュー", null),
            new TypeItem(2, "音量調整メニュー", null),
            new TypeItem(3, "付箋メモメニュー", null),
            new TypeItem(4, "アラーム／タイマーメニュー", null),
            new TypeItem(5, "カレンダーメニュー", null),
            new TypeItem(6, "タスクリストメニュー", null),
            new TypeItem(7, "リソースモニターメニュー", null),
            new TypeItem(8, "新規メモ作成", null),
            new TypeItem(9, "全メモを前面に表示", null),
            new TypeItem(10, "カレンダー表示", null),
            new TypeItem(11, "スクリーンキャプチャーメニュー", null),
            new TypeItem(12, "トリミングツール", null),
            new TypeItem(13, "スポイトツール", null),
            new TypeItem(14, "ペイントツール", null),
            new TypeItem(15, "定規ツール", null),
            new TypeItem(16, "ルーペ", null),
        };

        // 8: キー操作
        public static readonly TypeItem[] KM_KEYCMD_LIST = new TypeItem[] {
            new TypeItem((int)KeyCmdAct.AltLeft, "Alt + ←（戻る）", null),
            new TypeItem((int)KeyCmdAct.AltRight, "Alt + →（進む）", null),
            new TypeItem((int)KeyCmdAct.AltUp, "Alt + ↑（上の階層へ）", null),
            new TypeItem((int)KeyCmdAct.WinUp, "Win + ↑（最大化）", null),
            new TypeItem((int)KeyCmdAct.WinDown, "Win + ↓（元に戻す／最小化）", null),
            new TypeItem((int)KeyCmdAct.WinD, "Win + D（デスクトップ表示）", null),
            new TypeItem((int)KeyCmdAct.WinTab, "Win + Tab（タスクビュー）", null),
            new TypeItem((int)KeyCmdAct.Hotkey, "キー指定", null),
        };

        // 20: マウスポインタ移動（画面内の位置：テンキー配置）
        public static readonly TypeItem[] KM_MVMP_LIST = new TypeItem[] {
            new TypeItem(7, "画面左上へ移動", null),
            new TypeItem(8, "画面上へ移動", null),
            new TypeItem(9, "画面右上へ移動", null),
            new TypeItem(4, "画面左へ移動", null),
            new TypeItem(5, "画面中央へ移動", null),
            new TypeItem(6, "画面右へ移動", null),
            new TypeItem(1, "画面左下へ移動", null),
            new TypeItem(2, "画面下へ移動", null),
            new TypeItem(3, "画面右下へ移動", null),
        };

        // 9: ウィンドウ操作（1～9 は MoveDesktop の位置：テンキー配置）
        public static readonly TypeItem[] KM_WNDCTRL_LIST = new TypeItem[] {
            new TypeItem(7, "画面左上へ移動", null),
            new TypeItem(8, "画面上へ移動", null),
            new TypeItem(9, "画面右上へ移動", null),
            new TypeItem(4, "画面左へ移動", null),
            new TypeItem(5, "画面中央へ移動", null),
            new TypeItem(6, "画面右へ移動", null),
            new TypeItem(1, "画面左下へ移動", null),
            new TypeItem(2, "画面下へ移動", null),
            new TypeItem(3, "画面右下へ移動", null),
            new TypeItem(10, "最大化／元のサイズ", null),
            new TypeItem(11, "最小化／元のサイズ", null),
            new TypeItem(12, "閉じる", null),
            new TypeItem(13, "角丸切替（大→小→なし）", null),
            new TypeItem(14, "角丸ON／OFF", null),
        };

        /// <summary>
        /// 動作種別の名称
        /// </summary>
        public static string KMTypeStr(int acttype)
        {
            // Returns the label for a stored action number, or empty when the number is not in
            // KM_TYPE_LIST (for example the legacy 10).
            return TypeItemName(KM_TYPE_LIST, acttype);
        }

        /// <summary>
        /// オプションの名称
        /// </summary>
        public static string KMOptStr(string opttype, TypeItem[] list)
        {
            // An unparsable or empty opttype becomes 0, so with KM_CLIP_LIST it still yields the
            // label of entry 0, while with KM_FUNCMENU_LIST, which has no 0, it yields empty.
            return TypeItemName(list, ToInt(opttype));
        }

        /// <summary>
        /// キー操作の名称（"種別,修飾キー,キー"）
        /// </summary>
        public static string KMKeyCmdStr(string opttype)
        {
            // Null is treated as empty so Split always returns at least one element and ext[0] is
            // safe.
            string[] ext = (opttype ?? "").Split(',');
            int kind = ToInt(ext[0]);
            // Example "99,2,65" gives kind 99, mod 2 and key 65, which HotkeyStr renders as "Ctrl
            // + A"; missing fields default to 0.
            if (kind == (int)KeyCmdAct.Hotkey)
            {
                int mod = ext.Length >= 2 ? ToInt(ext[1]) : 0;
                int key = ext.Length >= 3 ? ToInt(ext[2]) : 0;
                return HotkeyStr(mod, key, "なし");
            }
            return TypeItemName(KM_KEYCMD_LIST, kind);
        }

        /// <summary>
        /// Linear search returning the first entry whose Type matches; a null list or no match
        /// gives an empty string rather than null.
        /// </summary>
        private static string TypeItemName(TypeItem[] list, int type)
        {
            if (list == null)
                return "";
            foreach (TypeItem ti in list)
            {
                if (ti.Type == type)
                    return ti.Name;
            }
            return "";
        }

        /// <summary>
        /// ホットキー文字列（mod: Alt=1, Ctrl=2, Shift=4, Win=8）
        /// </summary>
        public static string HotkeyStr(int mod, int key, string none)
        {
            // The caller-chosen text (for example "なし") is returned only when both modifier and
            // key are zero.
            if (mod == 0 && key == 0)
                return none;
            StringBuilder sb = new StringBuilder();
            // Modifiers are always emitted in Ctrl, Shift, Alt, Win order regardless of bit
            // values, so mod 7 renders as "Ctrl + Shift + Alt + ".
            if ((mod & 0x02) != 0) sb.Append("Ctrl + ");
            if ((mod & 0x04) != 0) sb.Append("Shift + ");
            if ((mod & 0x01) != 0) sb.Append("Alt + ");
            if ((mod & 0x08) != 0) sb.Append("Win + ");
            // A modifier-only hotkey such as mod 1 would leave "Alt + "; trimming spaces and plus
            // signs yields "Alt".
            if (key == 0)
                return sb.ToString().TrimEnd(' ', '+');
            Keys k = (Keys)key;
            // Digit keys are converted to the bare digit because Keys.D5.ToString() would give
            // "D5"; other keys use the enum name, e.g. Keys.F5 gives "F5".
            if (k >= Keys.D0 && k <= Keys.D9)
                sb.Append((char)('0' + (k - Keys.D0)));
            else
                sb.Append(k.ToString());
            return sb.ToString();
        }
        #endregion

        #region 文字列
        /// <summary>
        /// 数値変換（変換できなければ 0）
        /// </summary>
        public static int ToInt(string s)
        {
            int v;
            // Whitespace is trimmed, a leading sign is allowed and the invariant culture is used;
            // null, "12a" and values beyond int range all return 0, so 0 is also the error value.
            if (s == null || !int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                return 0;
            return v;
        }

        /// <summary>全角→半角</summary>
        public static string Zen2Han(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            // Null or empty input is returned unchanged; all four conversions pass the same locale
            // ID to StrConv.
            return Strings.StrConv(s, VbStrConv.Narrow, 0x411);
        }

        /// <summary>半角→全角</summary>
        public static string Han2Zen(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return Strings.StrConv(s, VbStrConv.Wide, 0x411);
        }

        /// <summary>カタカナ→ひらがな</summary>
        public static string Kata2Hira(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return Strings.StrConv(s, VbStrConv.Hiragana, 0x411);
        }

        /// <summary>ひらがな→カタカナ</summary>
        public static string Hira2Kata(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return Strings.StrConv(s, VbStrConv.Katakana, 0x411);
        }
        #endregion

        #region 暗号化
        // 設定ファイル内のアカウント・パスワード・URL用
        public const string STR_Key = "q7Vd2Lx9RkT4mWz8PfB3nHc6YsJ1gUe5";
        /// <summary>
        /// These string values are not used as raw key and IV; CreateAes hashes them, so any length
        /// of string works.
        /// </summary>
        public const string STR_IV = "N4tK8wXb2QmZ6rCv";
        // クリップ履歴ファイル用（AES-256）
        public static readonly byte[] BYTE_Key = new byte[] {
            0x7A, 0x8F, 0x15, 0xDD, 0x7E, 0xAC, 0x6F, 0x51, 0xBF, 0x13, 0x5D, 0xE5, 0xA8, 0x22, 0x91, 0x6A,
            0xFF, 0x7F, 0x8B, 0x48, 0xC6, 0x4D, 0x4E, 0x80, 0x3F, 0x81, 0xA0, 0x0A, 0x10, 0x82, 0x45, 0x96 };
        /// <summary>
        /// Raw byte arrays sized for AES-256: 32 key bytes and a 16-byte IV matching the AES block
        /// size.
        /// </summary>
        public static readonly byte[] BYTE_IV = new byte[] {
            0xE2, 0x4F, 0x91, 0x0B, 0x6D, 0xA8, 0x35, 0xC4, 0x7E, 0x19, 0xF6, 0x52, 0x8B, 0x23, 0xDA, 0x60 };

        /// <summary>
        /// 暗号化（AES、Base64文字列）
        /// </summary>
        public static string Encrypt(string plain, string iv, string key)
        {
            // Null and empty input give an empty string, the same result as a failed encryption,
            // so callers cannot distinguish the two.
            if (string.IsNullOrEmpty(plain))
                return "";
            try
            {
                using (Aes aes = CreateAes(iv, key))
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] src = Encoding.UTF8.GetBytes(plain);
                    // UTF-8 bytes are encrypted in one final block call, and the output is Base64
                    // so it can be stored as text.
                    return Convert.ToBase64String(enc.TransformFinalBlock(src, 0, src.Length));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged without a tip window; an empty string is returned instead of
                // throwing.
                WriteErr("Util.Encrypt", ex, null, false);
                return "";
            }
        }

        /// <summary>
        /// 復号（失敗時は空文字）
        /// </summary>
        public static string Decrypt(string cipher, string iv, string key)
        {
            if (string.IsNullOrEmpty(cipher))
                return "";
            try
            {
                // Invalid Base64 throws here and is caught below, returning an empty string.
                byte[] src = Convert.FromBase64String(cipher);
                using (Aes aes = CreateAes(iv, key))
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    // A wrong key or IV typically surfaces as a padding error from
                    // TransformFinalBlock, which also ends in the catch block.
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(src, 0, src.Length));
                }
            }
            catch (Exception ex)
            {
                // The caller gets an empty string for any failure, and the error is logged without
                // a tip window.
                WriteErr("Util.Decrypt", ex, null, false);
                return "";
            }
        }

        private static Aes CreateAes(string iv, string key)
        {
            // CBC with PKCS7 is set explicitly so encryption and decryption agree on mode and
            // padding.
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
            {
                // The key is the 32-byte SHA-256 digest of the UTF-8 key string, which makes every
                // key AES-256; null is hashed as an empty string.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
                // The IV is the first 16 of the 32 digest bytes, because AES needs a 16-byte IV;
                // the same iv string therefore always yields the same IV.
                byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(iv ?? ""));
                byte[] b = new byte[16];
                Array.Copy(h, b, 16);
                aes.IV = b;
            }
            // The caller owns the returned Aes and must dispose it, as Encrypt and Decrypt do with
            // using.
            return aes;
        }
        #endregion

        #region ログ
        /// <summary>
        /// Serializes directory creation and file appends so lines from different threads are not
        /// interleaved within this process.
        /// </summary>
        private static readonly object _LogLock = new object();
        /// <summary>
        /// Per-thread re-entry flag for ShowErrTip; it is thread-static so a tip in progress on one
        /// thread does not suppress tips on another.
        /// </summary>
        [ThreadStatic] private static bool _InErrTip;

        /// <summary>
        /// ログ出力（日時・状態・バージョン・メソッド・例外発生個所・メッセージをタブ区切りで1行）
        /// </summary>
        public static void WriteLog(LogStat st, string method, string msg, string place = "", string file = null)
        {
            try
            {
                // Timestamp uses the invariant culture so the format does not vary with the user's
                // locale; each field is passed through LogField to keep one record per line.
                string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                    + "\t" + st.ToString()
                    + "\t" + LogField(CL2_VER)
                    + "\t" + LogField(method)
                    + "\t" + LogField(place)
                    + "\t" + LogField(msg);
                // Directory existence is checked inside the lock so concurrent first writes do not
                // race on creation.
                lock (_LogLock)
                {
                    string dir = CLaunchEnv.LogPath;
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    // Appends with UTF-8 without a BOM and CRLF endings; file overrides the
                    // default log name, and every exception is swallowed so logging never throws.
                    File.AppendAllText(Path.Combine(dir, file ?? CLaunchEnv.LogFilenm), line + "\r\n", new UTF8Encoding(false));
                }
            }
            catch { }
        }

        // タブ・改行は1行1レコードを崩すので空白にする
        private static string LogField(string s)
        {
            if (s == null) return "";
            // The CRLF pair is replaced first so it becomes one space instead of two.
            return s.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
        }

        /// <summary>
        /// エラーログ出力（showTip: ヒントウィンドウでも通知する）
        /// </summary>
        public static void WriteErr(string method, Exception ex, string info = null, bool showTip = true)
        {
            string msg = "";
            string place = "";
            try
            {
                if (ex != null)
                {
                    msg = ex.Message;
                    // Place is the first non-empty stack-trace line, trimmed; when there is no
                    // stack trace, the declaring type and method of TargetSite are used instead.
                    if (ex.StackTrace != null)
                        place = ex.StackTrace.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                    else if (ex.TargetSite != null)
                        place = ex.TargetSite.DeclaringType + "." + ex.TargetSite.Name;
                }
                // Extra info such as a path or URL is appended to the message in full-width
                // parentheses.
                if (!string.IsNullOrEmpty(info))
                    msg += "（" + info + "）";
            }
            catch { }
            // The log entry is written regardless of showTip; only the tip window is optional.
            WriteLog(LogStat.Error, method, msg, place);

            // Encrypt, Decrypt and ChkNewVer pass false here, so their errors are only logged.
            if (!showTip)
                return;
            try
            {
                // ヒントウィンドウはUIスレッドで表示する
                if (Application.OpenForms.Count == 0)
                    return;
                // The first open form serves solely as a handle for reaching the UI thread;
                // without a created, undisposed handle, no tip is shown.
                Form f = Application.OpenForms[0];
                if (f == null || f.IsDisposed || !f.IsHandleCreated)
                    return;
                string tip = "エラーが発生しました。\r\n" + method + "\r\n" + msg;
                // BeginInvoke queues the tip without blocking the calling worker thread.
                if (f.InvokeRequired)
                    f.BeginInvoke(new Action(() => ShowErrTip(tip)));
                else
                    ShowErrTip(tip);
            }
            catch { }
        }

        private static void ShowErrTip(string tip)
        {
            // If showing the tip causes another error that reaches here on the same thread, the
            // nested call returns instead of recursing.
            if (_InErrTip)
                return;
            try
            {
                // The flag is cleared in finally, so a failed tip does not block later tips.
                _InErrTip = true;
                TipWnd.ShowTipWnd(tip, 5000, SystemIcons.Error.ToBitmap());
            }
            catch { }
            finally
            {
                _InErrTip = false;
            }
        }
        #endregion

        #region バージョンチェック
        /// <summary>
        /// 新しいバージョンの確認（ワーカースレッドから呼ぶ。結果は CL2_NEWVER / CL2_CHKVER_INFO）
        /// </summary>
        public static void ChkNewVer()
        {
            try
            {
                // Connect and read timeouts are both 10 seconds, so the worker thread is not held
                // indefinitely.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(CL2_CHKVER_URL);
                req.Timeout = 10000;
                req.ReadWriteTimeout = 10000;
                req.UserAgent = CL2_TITLE + "/" + CL2_VER;
                string ans;
                using (WebResponse res = req.GetResponse())
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                {
                    // Only the first line of the response is read and trimmed; an empty body
                    // becomes "" and fails Version.TryParse.
                    ans = (sr.ReadLine() ?? "").Trim();
                }
                Version newver, curver;
                if (Version.TryParse(ans, out newver) && Version.TryParse(CL2_VER, out curver) && newver > curver)
                {
                    CL2_CHKVER_INFO = "新しいバージョン（Ver " + ans + "）があります";
                    CL2_NEWVER = true;
                }
                else
                {
                    CL2_NEWVER = false;
                    CL2_CHKVER_INFO = "";
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is logged without a tip, and CL2_NEWVER and
                // CL2_CHKVER_INFO keep their previous values.
                WriteErr("Util.ChkNewVer", ex, CL2_CHKVER_URL, false);
            }
        }
        #endregion

        #region プロセス起動
        /// <summary>
        /// ファイル・フォルダ・URL・ms-settings: 等を開く（admin: 管理者として実行）
        /// path は環境変数を展開し、"." で始まる相対パスは起動フォルダ基準。
        /// 引数が空の場合「ファイルパス|パラメータ」形式を受け付ける
        /// </summary>
        public static bool ProcessStart(string path, string args = "", bool admin = false)
        {
            try
            {
                // Null or whitespace-only paths return false without logging.
                if (path == null || path.Trim().Length == 0)
                    return false;
                // Environment variables are expanded before splitting, so
                // "%WINDIR%\notepad.exe|a.txt" becomes the expanded path with args "a.txt".
                string p = Environment.ExpandEnvironmentVariables(path.Trim());
                string a = args ?? "";
                int sep = p.IndexOf('|');
                // Splitting happens only when no explicit args were given, the bar is not the
                // first character and the string has no "://", so URLs containing "|" stay whole.
                if (a.Length == 0 && sep > 0 && p.IndexOf("://") < 0)
                {
                    a = p.Substring(sep + 1).Trim();
                    p = p.Substring(0, sep).Trim();
                }
                // Surrounding quotes are removed only when present at both ends and the string has
                // at least two characters.
                if (p.Length >= 2 && p.StartsWith("\"") && p.EndsWith("\""))
                    p = p.Substring(1, p.Length - 2);
                // Paths starting with "." (including "..") are resolved against the startup
                // folder, e.g. ".\tools\x.exe" becomes that folder's tools\x.exe.
                if (p.StartsWith("."))
                    p = Path.GetFullPath(Path.Combine(Application.StartupPath, p));

                ProcessStartInfo psi = new ProcessStartInfo(p, a);
                psi.UseShellExecute = true;
                // The working directory is set only for existing files, not for folders, URLs or
                // shell targets such as ms-settings:.
                if (File.Exists(p))
                    psi.WorkingDirectory = Path.GetDirectoryName(p);
                if (admin)
                    psi.Verb = "runas";
                // The returned Process is disposed at once; this releases only the handle, and the
                // started program keeps running.
                using (Process.Start(psi)) { }
                return true;
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                // UACの確認で「いいえ」
                return false;
            }
            catch (Exception ex)
            {
                // Errors here use the default showTip, so the user sees a tip containing the
                // attempted path and arguments.
                WriteErr("Util.ProcessStart", ex, path + (string.IsNullOrEmpty(args) ? "" : " " + args));
                return false;
            }
        }
        #endregion
    }
}
