/*
 * Models a command-line entry that the launcher can match and run. Both constructors normalize
 * Command to lowercase. The raw-string constructor removes spaces except for _FOLDER. The BaseItem
 * constructor derives Command from the source item's command or file name. CmdExec sends _LAUNCHER
 * colon commands to methods on CForm; any other item starts Path with merged parameters. CompareTo
 * orders matches by FindPos, then Type, then Command, and ToString shows DispName. LauncherItem
 * holds a separate numbering of item kinds.
 */
using System;

namespace CLaunch2.Item
{
	public class CmdItem : FileItem
	{
		/// <summary>
		/// These type codes pick behaviour: _LAUNCHER enables the colon built-ins, _FOLDER changes
		/// display and space handling, and _FILE gets FileInfo.
		/// </summary>
		public const int _ITEM = 401;
		public const int _LAUNCHER = 402;
		public const int _PROGRAM = 403;
		public const int _FOLDER = 404;
		public const int _FILE = 405;

		/// <summary>
		/// FindPos is the first sort key in CompareTo, so a lower value sorts earlier.
		/// </summary>
		public int FindPos = 0;
		/// <summary>
		/// Cache for DispName; it stays null until the first read.
		/// </summary>
		string _DispName;

		public string DispName
		{
			get
			{
				// _FOLDER shows the bare name. Other types cache "command | name" once, so later
				// changes to Command or Name do not show up.
				if (Type == _FOLDER)
				{
					return Name;
				}
				if (_DispName == null)
				{
					_DispName = Command + " | " + Name;
				}
				return _DispName;
			}
		}

		/// <summary>
		/// Only _LAUNCHER built-in commands get an icon string. Every other item returns null.
		/// </summary>
		public override string GetIconStr()
		{
			// These command strings match the cases in CmdExec, so a new built-in needs an entry
			// in both switches.
			if (Type == _LAUNCHER)
			{
				switch (Command)
				{
				case ":new":
					return Util.UIStr.Edit;
				case ":setup":
					return Util.UIStr.Env;
				case ":about":
					return Util.UIStr.Info;
				case ":exit":
					return Util.UIStr.Exit;
				case ":logoff":
					return Util.UIStr.Logoff;
				case ":reboot":
					return Util.UIStr.Reboot;
				case ":shutdown":
					return Util.UIStr.Shutdown;
				case ":sleep":
					return Util.UIStr.Sleep;
				case ":pause":
					return Util.UIStr.Pause;
				case ":lmenu":
					return Util.UIStr.List;
				case ":rmenu":
					return Util.UIStr.List;
				case ":openfile":
					return Util.UIStr.File;
				case ":openfolder":
					return Util.UIStr.Folder;
				}
			}
			
			return null;
		}

		/// <summary>基本用</summary>
		public CmdItem(CLaunchForm cf, int type, string cmd, string name = "", string path = "", string prm = "", string ipath = "")
		{
			CForm = cf;
			Type = type;
			Name = name;
			Path = path;
			Prm = prm;
			IPath = ipath;
			if (cmd != null)
			{
				// Lowercasing makes matches case-insensitive against the lowercase labels:
				// ":Setup" becomes ":setup".
				Command = cmd.ToLower();
			}
			// For every type but _FOLDER, spaces are stripped so typed commands match the case
			// labels. A null cmd is left as it is.
			if (Type != _FOLDER && Command != null)
			{
				Command = Command.Replace(" ", "");
			}
			if (Path == null || Path.Length == 0)
			{
				// Path falls back to the raw cmd, not the normalized one: cmd "C:\My App.exe"
				// gives Path "C:\My App.exe" but Command "c:\myapp.exe".
				Path = cmd;
			}
			// FileInfo is taken only for _FILE when the file exists; failures are logged and Fi
			// stays unset.
			if(Type == _FILE && System.IO.File.Exists(path))
			{
				try
				{
					Fi = new System.IO.FileInfo(path);
				}
				catch(Exception ex)
				{
					// The error tag joins the class name and the current method name.
					Util.WriteErr(GetType().Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
				}
			}
		}

		public CmdItem(CLaunchForm cf, int type, BaseItem itm)
		{
			CForm = cf;
			Type = type;
			// With a null source only CForm and Type are set, and Command stays null.
			if (itm == null)
			{
				return;
			}
			Name = itm.Name;
			Path = itm.Path;
			IPath = itm.IPath;
			Prm = itm.Prm;
			
			if (itm.Command != null && itm.Command.Length > 0)
			{
				Command = itm.Command;
			}
			else
			{
				if (itm.Path != null && itm.Path.Length > 0)
				{
					try
					{
						// Command is derived from the file name: Path "C:\Tools\Foo Bar.exe" gives
						// "Foo Bar.exe", normalized below to "foobar.exe". When itm.Type is 1, Prm
						// is appended with no separator.
						Command = System.IO.Path.GetFileName(itm.Path);
						if (itm.Type == 1 && itm.Prm != null && itm.Prm.Length > 0)
						{
							Command += itm.Prm;
						}
					}
					catch(Exception ex)
					{
						Util.WriteErr(GetType().Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
					}
					// This covers GetFileName throwing or returning empty, for example on a path
					// ending in a separator.
					if (Command == null || Command.Length == 0)
					{
						Command = itm.Path;
					}
				}
			}
			// This constructor normalizes every type, _FOLDER included.
			if (Command != null && Command.Length > 0)
			{
				Command = Command.ToLower();
				Command = Command.Replace(" ", "");
			}
		}

		/// <summary>拡張コマンドの実行</summary>
		public bool CmdExec(string prm)
		{
			// An unmatched colon command does nothing, and the method still returns true.
			if (Type == _LAUNCHER)
			{
				switch (Command)
				{
				case ":new":
					// Opens the edit dialog on a fresh BaseItem against CEnv.ItemList.
					CForm.DlgEditItem(new BaseItem(CForm, 1, ""), CEnv.ItemList, true);
					break;

				case ":setup":
					CForm.DlgCEnv(null);
					break;

				case ":about":
					CForm.VerInfo(40);
					break;

				case ":exit":
					CForm.AppExit(0);
					break;

				case ":logoff":
					CForm.AppExit(123, true);
					break;
				case ":reboot":
					CForm.AppExit(122, true);
					break;
				case ":shutdown":
					CForm.AppExit(121, true);
					break;
				case ":sleep":
					CForm.AppExit(124, true);
					break;
				case ":pause":
					CForm.AppExit(125, true);
					break;
				case ":lmenu":
					CForm.ExecKeyMouAction(1);
					break;
				case ":rmenu":
					CForm.ExecKeyMouAction(2);
					break;
				case ":openfile":
					// The dialog returns null on cancel, and then nothing is started.
					var fif = Util.OpenFileDialog(CForm, "ファイルを開く",
						"すべてのファイル (*.*)|*.*"
						+ "|プログラム (*.exe)|*.exe"
						+ "|ショートカットファイル (*.lnk)|*.lnk");

					if (fif != null)
					{
						Util.ProcessStart(fif.FullName, "");
					}
					break;
				case ":openfolder":
					var fid = Util.FolderBrowserDialog(CForm, "フォルダを選択してください。");
					if (fid != null)
					{
						Util.ProcessStart(fid.FullName, "");
					}
					break;
				}
			}
			else
			{
				var _pt = Path;
				// Stored Prm goes first and the caller's prm follows after a space: Prm "-a" and
				// prm "b.txt" give "-a b.txt".
				if (Prm != null && Prm.Length > 0)
				{
					if (prm != null && prm.Length > 0)
					{
						prm = Prm + " " + prm;
					}
					else
					{
						prm = Prm;
					}
				}
				// CForm.IsModkey is passed through to ProcessStart.
				Util.ProcessStart(_pt, prm, CForm.IsModkey);
			}
			// The result is true on every path, whether or not anything ran.
			return true;
		}

		public override int CompareTo(object obj)
		{
			var icmdobj = obj as CmdItem;
			// FindPos 0 against 3 gives -3, so the first item sorts earlier. Type and then string
			// comparison of Command break ties.
			int ret = FindPos - icmdobj.FindPos;
			if (ret == 0)
			{
				ret = Type - icmdobj.Type;
			}
			if (ret == 0)
			{
				ret = Command.CompareTo(icmdobj.Command);
			}
			return ret;
		}

		public override string ToString()
		{
			return DispName;
		}

	}

	/// <summary>
	/// These values are separate from CmdItem's 401–405 codes.
	/// </summary>
	public static class LauncherItem
	{
		public const int _FILE = 1;
		public const int _FOLDER = 2;
		public const int _SHELL = 3;
		public const int _PROGRAM = 4;
	}
}
