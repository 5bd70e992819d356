/*
 * Starts the launcher form only in the first instance; a later instance forwards its request to
 * the running window and exits. With arguments it sends the first plain argument or the one after
 * /sendto. Other slash options are skipped, so nothing is sent if no argument qualifies.
 */
using System;
using System.Windows.Forms;

namespace CLaunch2
{
	// 全般
	static class Program
	{
		static string _Prm;

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// 多重起動禁止
			var mm = new MutexEx("CLaunch2.exe");

			if (mm.Create()) {
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new CLaunchForm());
			} else {
				if (args != null && args.Length > 0) {
					for (int argn = 0; argn < args.Length; argn++) {
						if (args[argn].StartsWith("/")) {
							if (args[argn] == "/sendto") {
								if (argn + 1 < args.Length) {
									CLSendMessage(args[argn + 1]);
								}
								break;
							}
						} else {
							CLSendMessage(args[argn]);
							break;
						}
					}
				} else {
					CLSendMessage(null);
				}
			}
			mm.Close();
		}
		private static void CLSendMessage(string prm)
		{
			_Prm = prm;
			// Enumerates top-level windows; the callback returns false at the first visible window
			// with the launcher title, which stops the enumeration.
			Util.EnumWindows(FindWindowCallBack, IntPtr.Zero);
		}
		private static bool FindWindowCallBack(IntPtr hWnd, IntPtr lparam)
		{
			if (Util.IsWindow(hWnd) == 0) return true;
			if (!Util.IsWindowVisible(hWnd)) return true;
			if (Util.GetWindowTextLength(hWnd) == 0) return true;
			if (Util.CL2_TITLE == Util.GetWindowTitle(hWnd)) {
				// ClockLauncher発見
				if (_Prm != null) {
					// 文字列コピー＋ClockLauncher2通知
					Util.ClipboardSetData(_Prm);
					// The text goes on the clipboard before the message is sent, since the message
					// itself carries only zero parameters.
					Util.SendMessage(hWnd, 1026, IntPtr.Zero, IntPtr.Zero);
				} else {
					// ClockLauncher2通知のみ
					Util.SendMessage(hWnd, 1027, IntPtr.Zero, IntPtr.Zero);
				}
				return false;
			}
			return true;
		}
	}
}
