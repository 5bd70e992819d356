/*
 * Turns a FuncItem into a system tray icon. The constructor copies the item's fields, keeps the
 * name after its first space as the tooltip, and shows a NotifyIcon. Releasing a mouse button
 * hands the item back to CForm.TaskTrayOut, and RemoveTrayIcon disposes the icon.
 */
using System;
using System.Windows.Forms;

namespace CLaunch2.Item
{
	public class TaskTrayItem : FuncItem
	{
		NotifyIcon _NIco;

		public TaskTrayItem(FuncItem fi)
		{
			this.Type = 458;
			this.CForm = fi.CForm;
			this.Path = fi.Path;
			this.IPath = fi.IPath;
			this.Tag = fi.Tag;

			if (fi.Name != null && fi.Name.Length > 0)
			{
				// "3 Notepad" becomes "Notepad"; a name with no space is kept whole.
				var pos = fi.Name.IndexOf(' ');
				if (pos < 0)
				{
					pos = 0;
				}
				else
				{
					pos++;
				}
				this.Name = fi.Name.Substring(pos);
			}

			_NIco = new NotifyIcon();

			// Tooltip text is capped at 60 characters.
			if (Name.Length > 60)
			{
				_NIco.Text = Name.Substring(0, 60);
			}
			else
			{
				_NIco.Text = Name;
			}

			_NIco.Icon = System.Drawing.Icon.FromHandle(fi.GetIcon(16).GetHicon());
			// The Tag lets NIco_MouseUp recover this item from the sender.
			_NIco.Tag = this;
			_NIco.Visible = true;
			_NIco.MouseDown += NIco_MouseDown;
			_NIco.MouseUp += NIco_MouseUp;
		}

		#region イベントハンドラ

		private void NIco_MouseUp(object sender, MouseEventArgs e)
		{
			var ni = sender as NotifyIcon;

			if (ni == null)
			{
				return;
			}

			var fi = ni.Tag as TaskTrayItem;

			if (fi == null)
			{
				return;
			}

			// This runs for a release of any mouse button.
			CForm.TaskTrayOut(fi);
		}

		private void NIco_MouseDown(object sender, MouseEventArgs e)
		{
		}


		#endregion

		public void RemoveTrayIcon()
		{
			_NIco.Visible = true;
			_NIco.Dispose();
			_NIco = null;
		}
	}

}
