/*
 * Drives the command text box on the launcher form and keeps the hold and history lists that
 * persist between runs. Typing refreshes a completion list window, which is created on demand and
 * placed against the clock button. Enter tries the text as a registered command, then as an
 * existing path, then as a web search. Held menus are written to XML with their position and
 * parent item and reopened by type on load. History keeps up to twenty recently run items, newest
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml;
using System.Web;
using CLaunch2.Item;

namespace CLaunch2
{
	public partial class CLaunchForm : BaseForm
	{
		#region TOOLBOX CONTROL
		/// <summary>
		/// With comp true the box is always hidden; with false it is hidden only when neither the
		/// box nor the list has focus. Clearing the text also drops the cached recent list.
		/// </summary>
		public void CmdHideTbox(bool comp = true)
		{
			if (!CmdBox.Visible) return;
			if (comp || (!IsCmdBoxFocused && !IsCmdListFocused)) {
				CmdBox.Visible = false;
				CmdBox.Text = "";
				if (IsCmdListVisible) CmdHideList();
				_CmdRecentList = null;
			}
		}
		/// <summary>
		/// Splits at the first space, so "calc 1+2" gives command "calc" and parameter "1+2". A
		/// matching item runs first. Otherwise, text containing a backslash is started if it names
		/// an existing file or folder. Failing that, the text goes to web search if enabled. If
		/// nothing applies, the box stays open with its text.
		/// </summary>
		public void DoCmd()
		{
			if (CmdBox.Text == null || CmdBox.Text.Length == 0) return;

			string cmdstr = "";
			string cmdprm = "";

			int idx = CmdBox.Text.IndexOf(' ');
			if (idx != -1) {
				cmdstr = CmdBox.Text.Substring(0, idx);
				cmdprm = CmdBox.Text.Substring(idx + 1);
			} else {
				cmdstr = CmdBox.Text;
			}

			var itm = CmdGetItem(cmdstr);
			if (itm != null) {
				// Hides before executing; the parameter was already copied out, so clearing the
				// box text does not affect it.
				CmdHideTbox(true);
				itm.CmdExec(cmdprm);
				return;
			}

			if (CmdBox.Text.IndexOf('\\') != -1) {
				if (Directory.Exists(CmdBox.Text) || File.Exists(CmdBox.Text)) {
					Util.ProcessStart(CmdBox.Text, "", false);
					CmdHideTbox(true);
					return;
				}
			}

			if (CEnv.CmdGglSearch) {
				WebSearch(CmdBox.Text);
				CmdHideTbox(true);
			}
		}
		/// <summary>
		/// Puts the URL-encoded text at every %s in the configured URL and opens it in the default
		/// browser, so "a b" becomes "a+b". Returns false without starting anything when no URL is
		/// set or no browser path is found.
		/// </summary>
		public bool WebSearch(string searchtxt)
		{
			if (CEnv.CmdSearchUrl.Length == 0) return false;
			var defbrws = Util.GetDefaultBrowserExePath();
			if (defbrws == null || defbrws.Length == 0) return false;
			Util.ProcessStart(defbrws, CEnv.CmdSearchUrl.Replace("%s", HttpUtility.UrlEncode(searchtxt)), false);
			return true;
		}
		private void CmdBox_MouseWheel(object sender, MouseEventArgs e)
		{
			if (IsCmdListVisible) {
				// Wheel up (positive delta) moves the selection up one row; when the list is
				// closed, the wheel only opens it.
				CmdMoveListIndex((e.Delta > 0) ? -1 : 1);
			} else {
				CmdShowList(CmdBox.Text, true);
			}
		}
		private void CmdBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// The inner Up test cannot match inside the Tab branch, so Tab always steps forward by
			// one.
			if (e.KeyCode == Keys.Tab) {
				if (IsCmdListVisible) {
					CmdMoveListIndex((e.KeyCode == Keys.Up) ? -1 : 1);
				} else {
					CmdShowList(CmdBox.Text, true);
				}
			}
		}
		private void CmdBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Back:
				case Keys.Delete:
					// Marks the next text change as a deletion, so the refreshed list does not
					// auto-select an entry.
					if (CmdBox.Text.Length > 0)
						_IsBackDelete = true;
					break;
				case Keys.Return:
					DoCmd();
					break;
				case Keys.Escape:
					if (IsCmdListVisible) {
						CmdHideList();
					} else {
						CmdHideTbox(true);
					}
					break;
				case Keys.Up:
				case Keys.Down:
					if (IsCmdListVisible) {
						CmdMoveListIndex((e.KeyCode == Keys.Up) ? -1 : 1);
					} else {
						CmdShowList(CmdBox.Text, true);
					}
					// Handled keeps the TextBox from also moving the caret.
					e.Handled = true;
					break;
				default:
					if (e.KeyCode == Keys.Right) {
						// Right opens the list only when the caret or selection ends at the end of
						// the text.
						if (CmdBox.Text.Length > 0 && (CmdBox.SelectionStart + CmdBox.SelectionLength) == CmdBox.Text.Length) {
							CmdShowList(CmdBox.Text, false);
						}
					}
					break;
			}
		}
		private void CmdBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter and Escape are already acted on in KeyDown; marking their characters handled
			// keeps the TextBox from processing them as input.
			if (e.KeyChar == '\r' || e.KeyChar == 27)
				e.Handled = true;
		}
		private void CmdBox_TextChanged(object sender, EventArgs e)
		{
			// Skipped while command setup is in progress, so text set by code does not open the
			// list.
			if (_IsCmdSetup) return;

			if (CmdBox.Text == null || CmdBox.Text.Length == 0) {
				CmdHideList();
			} else {
				CmdShowList(CmdBox.Text, !_IsBackDelete);
			}

			CmdBoxResize();
			// The deletion flag lasts for a single text change.
			_IsBackDelete = false;
		}
		private void CmdBoxResize()
		{
			var g = Graphics.FromHwnd(CmdBox.Handle);
			var sz = g.MeasureString(CmdBox.Text, CmdBox.Font);
			// Width is the measured text plus 2, at least the clock button width minus 4, and at
			// most the form width less the left margin on both sides; the cap wins. Example: text
			// 50, button 80, form 300, left 15 gives min(max(52, 76), 270) = 76.
			var width = Math.Min(Math.Max((int)(sz.Width) + 2, _ClockBtn.BtnRect.Width - 4), Width - CmdBox.Left * 2);
			if (CmdBox.Width != width)
				CmdBox.Width = width;
			g.Dispose();
		}
		public void CmdShowList(string cmdtext, bool select)
		{
			var cmdlist = CmdFilterItemList(cmdtext);

			Point pt;
			// In a vertical layout the list opens to the right of the clock button, otherwise
			// below it. Points are converted to screen coordinates because the list is a separate
			// window.
			if (CEnv.Vertical) {
				pt = PointToScreen(new Point(_ClockBtn.BtnRect.Right, _ClockBtn.BtnRect.Top));
			} else {
				pt = PointToScreen(new Point(_ClockBtn.BtnRect.Left, _ClockBtn.BtnRect.Bottom));
			}
			CmdShowList(pt, RectangleToScreen(_ClockBtn.BtnRect), cmdlist, cmdtext, select);
		}
		public void CmdShowList(Point pt, Rectangle rcBody, List<CmdItem> cmdlist, string cmdtext, bool select)
		{
			// The list window is created lazily and recreated if it was disposed; making this form
			// its owner keeps it above the form.
			if (_CmdList == null || _CmdList.IsDisposed) {
				_CmdList = new CmdList(this);
				_CmdList.Owner = this;
			}
			_CmdList.CmdShowList(pt, rcBody, cmdlist, cmdtext, select);
		}
		public void CmdHideList()
		{
			// This and CmdMoveListIndex do nothing when no list window exists.
			if (_CmdList == null || _CmdList.IsDisposed) return;
			_CmdList.CmdHideList();
		}
		public void CmdMoveListIndex(int mxi)
		{
			if (_CmdList == null || _CmdList.IsDisposed) return;
			_CmdList.CmdMoveIndex(mxi);
		}
		#endregion

		#region MENU

		private void CloseHoldMenu(CLaunchMenu.MenuType menutype)
		{
			// Walks from the end so indices stay valid if closing a menu shrinks the shared list.
			// Only visible held menus of the given type are closed, and their hold flag is cleared
			// first.
			for (int i = CLaunchMenu.CMenuInstList.Count - 1; i >= 0; i--) {
				var menu = CLaunchMenu.CMenuInstList[i];
				if (menu != null && !menu.IsDisposed && !menu.IsClosing && menu.Visible) {
					if (menu.IsHold && menu.IsMenuType == menutype) {
						menu.IsHold = false;
						menu.CloseMenu();
					}
				}
			}
		}
		/// <summary>
		/// Way 1 to 4 maps to left, right, up and down arrows; any other value gives an empty
		/// string.
		/// </summary>
		public class MouGesPrm
		{
			public int Way;
			public int Time;
			public string WayStr
			{
				get
				{
					switch (Way) {
						case 1: return "←";
						case 2: return "→";
						case 3: return "↑";
						case 4: return "↓";
						default: return "";
					}
				}
			}
			public MouGesPrm(int way, int time) { Way = way; Time = time; }
		}
		/// <summary>
		/// Members start at 1, so the default value 0 is not a named member.
		/// </summary>
		private enum PtOpt
		{
			None = 1,
			SelItm = 2,
			UnselItm = 3,
		}

		#endregion

		#region *** HOLDLIST ***

		/// <summary>
		/// Returns false when the file is missing, and true only if at least one menu was reopened.
		/// Entries whose feature is turned off are skipped.
		/// </summary>
		private bool ReadHoldMenu()
		{
			if (!File.Exists(CLaunchEnv.XmlPath_HoldList)) {
				return false;
			}
			var xdoc = new XmlDocEx();
			xdoc.ReadXml(CLaunchEnv.XmlPath_HoldList);

			BaseItem itm;
			int menutype, x, y;
			bool topmost;
			CLaunchMenu menu;
			bool res = false;

			foreach (XmlNode itmelt in xdoc.DocumentElement.ChildNodes) {
				if (itmelt.Name != "item") continue;
				menutype = xdoc.GetAttributeInt(itmelt, "menutype");
				var menutext = xdoc.GetAttributeStr(itmelt, "menutext");
				x = xdoc.GetAttributeInt(itmelt, "xpos");
				y = xdoc.GetAttributeInt(itmelt, "ypos");
				topmost = xdoc.GetAttributeBol(itmelt, "topmost");

				itm = new BaseItem(this);
				itm.ReadXml(xdoc, itmelt);

				menu = null;
				switch (menutype) {
					case (int)CLaunchMenu.MenuType.Normal: {
							// Finds the group by the saved item name; if it no longer exists, a
							// plain menu opens at the saved position.
							var grpitm = CEnv.GetGrpItemFmName(CEnv.ItemList, itm.Name);
							if (grpitm != null) {
								menu = OpenLMenu(new Point(x, y), Rectangle.Empty, grpitm.ItemList, grpitm, CLaunchMenu.MenuType.Normal);
							} else {
								menu = OpenLMenu(new Point(x, y));
							}
						}
						break;
					case (int)CLaunchMenu.MenuType.Folder: {
							// Folder menus are rebuilt from the saved path, so they list the
							// folder's current contents; they are opened with the Normal type.
							BaseItem fitm = new FileItem(this, 2, itm.Name, itm.Path, "");
							fitm.FileList = fitm.DirFolder(fitm.Path, 2);
							menu = OpenLMenu(new Point(x, y), Rectangle.Empty, fitm.FileList, fitm, CLaunchMenu.MenuType.Normal);
						}
						break;
					case (int)CLaunchMenu.MenuType.Clip:
					case (int)CLaunchMenu.MenuType.ClipFix:
						if (CEnv.UseClipChk) {
							// Clip passes 0 and ClipFix passes 1; the opened menu is then read
							// from CMenu.
							OpenClipMenu(new Point(x, y), Rectangle.Empty, false, (menutype == (int)CLaunchMenu.MenuType.Clip) ? 0 : 1, 1);
							menu = CMenu;
						}
						break;
					case (int)CLaunchMenu.MenuType.Task:
						if (CEnv.UseTaskList) {
							menu = OpenLMenu(new Point(x, y), Rectangle.Empty, GetTaskMenuItemList(), null, CLaunchMenu.MenuType.Task);
						}
						break;
					case (int)CLaunchMenu.MenuType.Resmon:
						if (CEnv.UseResMon && _ResmonBtn != null) {
							menu = OpenLMenu(new Point(x, y), Rectangle.Empty, _ResmonBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.Resmon);
						}
						break;
					case (int)CLaunchMenu.MenuType.ColPic:
						if (CEnv.UseColPic && _ColPicBtn != null) {
							menu = OpenLMenu(new Point(x, y), Rectangle.Empty, _ColPicBtn.GetMenuItemList(), null, CLaunchMenu.MenuType.ColPic);
						}
						break;
				}
				if (menu != null) {
					menu.TopMost = topmost;
					// Besides the menu itself, its item for 144, if present, is also put into held
					// state.
					var holditm = menu.GetItem(144);
					if (holditm != null) holditm.HoldMenu(menu, true);
					menu.HoldMenu(true);
					menu.Invalidate();
					res = true;
				}
			}
			return res;
		}
		/// <summary>
		/// Saves each visible held menu with the attributes ReadHoldMenu reads, plus its parent
		/// item so the name and path can be restored. When no menu is held, the file is deleted
		/// instead.
		/// </summary>
		private void WriteHoldMenu()
		{
			var xdoc = new XmlDocEx();
			xdoc.LoadXml("<HoldList></HoldList>");

			XmlElement elem;
			int cnt = 0;
			foreach (var menu in CLaunchMenu.CMenuInstList) {
				if (menu != null && !menu.IsDisposed && !menu.IsClosing && menu.Visible) {
					if (menu.IsHold) {
						elem = xdoc.AddElt(xdoc.DocumentElement, "item");
						xdoc.SetAttributeInt(elem, "menutype", (int)menu.IsMenuType);
						xdoc.SetAttributeStr(elem, "menutext", menu.Text);
						xdoc.SetAttributeInt(elem, "xpos", menu.Left);
						xdoc.SetAttributeInt(elem, "ypos", menu.Top);
						xdoc.SetAttributeBol(elem, "topmost", menu.TopMost);

						if (menu.ParentItem != null) {
							menu.ParentItem.WriteXml(xdoc, elem);
						}
						cnt++;
					}
				}
			}
			if (cnt > 0) {
				xdoc.WriteXml(CLaunchEnv.XmlPath_HoldList);
			} else {
				File.Delete(CLaunchEnv.XmlPath_HoldList);
			}
		}
		#endregion

		#region *** HistList ***

		/// <summary>
		/// Records a run item at the front of the history. Groups, submenus, separators, function
		/// items and clipboard items are not recorded and return false.
		/// </summary>
		public bool ExecHistry(BaseItem itm)
		{
			if (itm == null) return false;
			if (itm.IsGrp) return false;
			if (itm.IsSubMenu) return false;
			if (itm.IsSepBreak) return false;
			if (itm is FuncItem) return false;
			if (itm.Type == (int)BaseItem.CmdType.Clip) return false;

			// An entry with the same name and path is removed first, so running an item again
			// moves it to the front instead of duplicating it.
			for (int i = HistList.Count - 1; i >= 0; i--) {
				if (itm.Name == HistList[i].Name && itm.Path == HistList[i].Path) {
					HistList.RemoveAt(i);
					break;
				}
			}
			// Inserting and then removing index 20 keeps at most 20 entries. A full list of 20
			// grows to 21 and drops its oldest entry.
			HistList.Insert(0, itm.Clone(this));
			if (HistList.Count > 20)
				HistList.RemoveAt(20);

			return true;
		}
		private void ReadHistList()
		{
			// A missing file leaves the history list unchanged.
			if (!File.Exists(CLaunchEnv.XmlPath_HistList)) {
				return;
			}
			CEnv.ReadXml_ItemList(CLaunchEnv.XmlPath_HistList, HistList);
		}
		private void WriteHistList()
		{
			// An empty history deletes the file rather than writing an empty list.
			if (HistList.Count > 0) {
				CEnv.WriteXml_ItemList(CLaunchEnv.XmlPath_HistList, HistList);
			} else {
				File.Delete(CLaunchEnv.XmlPath_HistList);
			}
		}
		#endregion

		#region ***** COMPONENT *****
		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			NIcoCLaunch = new NotifyIcon(components);
			TmClock = new System.Windows.Forms.Timer(components);
			TmMOpen = new System.Windows.Forms.Timer(components);
			CmdBox = new TextBox();
			NIcoCal = new NotifyIcon(components);
			TmNaviMouse = new System.Windows.Forms.Timer(components);
			SuspendLayout();
			// 
			// NIcoCLaunch
			// 
			NIcoCLaunch.Visible = true;
			NIcoCLaunch.MouseDown += new MouseEventHandler(NIcoCLaunch_MouseDown);
			NIcoCLaunch.MouseUp += new MouseEventHandler(NIcoCLaunch_MouseUp);
			// 
			// TmClock
			// 
			TmClock.Interval = 1000;
			TmClock.Tick += new EventHandler(TmClock_Tick);
			// 
			// TmMOpen
			// 
			TmMOpen.Interval = 1000;
			TmMOpen.Tick += new EventHandler(TmMOpen_Tick);
			// 
			// CmdBox
			// 
			CmdBox.BorderStyle = BorderStyle.FixedSingle;
			CmdBox.Location = new Point(15, 5);
			CmdBox.Name = "CmdBox";
			CmdBox.Size = new Size(100, 19);
			CmdBox.TabIndex = 0;
			CmdBox.TextChanged += new EventHandler(CmdBox_TextChanged);
			CmdBox.KeyDown += new KeyEventHandler(CmdBox_KeyDown);
			CmdBox.KeyPress += new KeyPressEventHandler(CmdBox_KeyPress);
			CmdBox.PreviewKeyDown += new PreviewKeyDownEventHandler(CmdBox_PreviewKeyDown);
			// 
			// NIcoCal
			// 
			NIcoCal.Visible = true;
			NIcoCal.MouseDown += new MouseEventHandler(NIcoCal_MouseDown);
			NIcoCal.MouseUp += new MouseEventHandler(NIcoCal_MouseUp);
			// 
			// TmNaviMouse
			// 
			TmNaviMouse.Interval = 1000;
			TmNaviMouse.Tick += new EventHandler(TmNaviMouse_Tick);
			// 
			// CLaunchForm
			// 
			AutoScaleMode = AutoScaleMode.None;
			ClientSize = new Size(300, 30);
			Controls.Add(CmdBox);
			Name = "CLaunchForm";
			ShowInTaskbar = false;
			Text = "ClockLauncher2";
			Activated += new EventHandler(CLaunchForm_Activated);
			Deactivate += new EventHandler(CLaunchForm_Deactivate);
			FormClosing += new FormClosingEventHandler(CLaunchForm_FormClosing);
			Shown += new EventHandler(CLaunchForm_Shown);
			DragDrop += new DragEventHandler(CLaunchForm_DragDrop);
			DragEnter += new DragEventHandler(CLaunchForm_DragEnter);
			DragOver += new DragEventHandler(CLaunchForm_DragOver);
			DragLeave += new EventHandler(CLaunchForm_DragLeave);
			Paint += new PaintEventHandler(CLaunchForm_Paint);
			KeyDown += new KeyEventHandler(CLaunchForm_KeyDown);
			MouseDown += new MouseEventHandler(CLaunchForm_MouseDown);
			MouseEnter += new EventHandler(CLaunchForm_MouseEnter);
			MouseLeave += new EventHandler(CLaunchForm_MouseLeave);
			MouseHover += new EventHandler(CLaunchForm_MouseHover);
			MouseMove += new MouseEventHandler(CLaunchForm_MouseMove);
			MouseUp += new MouseEventHandler(CLaunchForm_MouseUp);
			Move += new EventHandler(CLaunchForm_Move);
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion

		#endregion
	}
}
