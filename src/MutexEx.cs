/*
 * Detects another running instance through a named mutex. Create returns true only when this
 * process takes ownership, and Close releases the mutex only then before closing it.
 */
using System;
using System.Threading;

namespace CLaunch2
{
	// 多重起動チェッククラス
	public class MutexEx
	{
		static Mutex MutexObj;
		private string AppName = "";
		private bool WriteFlag;

		public MutexEx(string appname)
		{
			AppName = appname;
		}

		public bool Create()
		{
			// Win2000 XP Server2003 以降 (Winのバージョンが 5.0 以降) は "Global\" を付けて、全セッション対象とする。
			if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
				Environment.OSVersion.Version.Major >= 5) {
				// On Windows NT 5.0 or later, the Global\ prefix makes the name visible across all
				// sessions.
				AppName = "Global\\" + AppName;
			}
			try {
				MutexObj = new Mutex(false, AppName);
			} catch {
				MutexObj = null;
				return false;
			}
			// A zero timeout tests ownership without waiting.
			if (!MutexObj.WaitOne(0, false)) return false;
			WriteFlag = true;
			return true;
		}
		public void Close()
		{
			if (MutexObj == null) return;
			if (WriteFlag)
				MutexObj.ReleaseMutex();
			MutexObj.Close();
		}
	}
}
