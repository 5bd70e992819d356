/*
 * Implements a volume control: a button whose glyph shows the current level or mute, and a popup
 * panel with a slider, tick marks, a mute toggle, audio-device entries and a sound-settings entry.
 * Volume and mute are held in static fields shared by every instance, so the button and all panel
 * parts draw and change the same level. CreatePart builds the slider parts and stores the thumb in
 * the static _VCPicItm. Mouse and wheel handlers move that thumb, write the level through
 * Util.SetVolume, and repaint both the form's button and the panel's track. Each time the menu
 * list is built, mute, volume and the device list are reread from Util.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2.Item
{
	/// <summary>
	/// VolumeCtrlItem - ボリュームコントロールアイテムクラス
	/// </summary>
	public class VolCtrlItem : FuncItem
	{
		/// <summary>
		/// In vertical layout the menu opens beside the button's top-right corner. Otherwise it
		/// opens below the button, shifted left by 145 scaled pixels and clamped at 0 before
		/// conversion to screen coordinates.
		/// </summary>
		public override Point MenuOpenPoint
		{
			get
			{
				if (CEnv.Vertical) return CForm.PointToScreen(new Point(BtnRect.Right, BtnRect.Top));
				else return CForm.PointToScreen(new Point(Math.Max(0, BtnRect.Left-Util.ToDpiInt(145)), BtnRect.Bottom));
			}
		}

		#region プロパティ
		/// <summary>
		/// Type codes that the switch statements below use to tell the panel, its parts and its
		/// menu entries apart.
		/// </summary>
		public const int TP_VOLPMENU = 181;
		public const int TP_VOLTRACKNUM = 182;
		public const int TP_VOLTRACKBKG = 183;
		public const int TP_VOLTEXT = 184;
		public const int TP_VOLTRACKPICNUM = 185;
		public const int TP_VOLPIC = 186;
		public const int TP_AUDDEVSEL = 187;
		public const int TP_SNDPROP = 188;

		/// <summary>
		/// Static, so every VolCtrlItem instance reads and writes the same mute state and level
		/// (0.0 to 1.0).
		/// </summary>
		static bool _CurMute = false;
		static float _CurVolume = 0.5f;
		/// <summary>
		/// Index of the active device, returned by Util.GetAudioDeviceId. It stays -1 until the
		/// menu list has been built once, and is compared against each entry's AddId.
		/// </summary>
		static float _CurAddId = -1;
		/// <summary>
		/// The slider thumb part. The button constructor clears it and CreatePart replaces it, so
		/// only the most recently built panel has a live slider.
		/// </summary>
		static VolCtrlItem _VCPicItm = null;
		/// <summary>
		/// For TP_AUDDEVSEL entries, the entry's position in the '|'-separated device list.
		/// </summary>
		int AddId = -1;

		/// <summary>
		/// Mute takes priority over level. For example, 0.5 gives Vol2. A level above 0 but below
		/// 0.01 matches no range and returns an empty string.
		/// </summary>
		private string _CurVolIconStr
		{
			get
			{
				if (_CurMute) return Util.UIStr.VolMute;
				if (_CurVolume == 0.0f) return Util.UIStr.Vol0;
				if (_CurVolume >= 0.01f && _CurVolume < 0.33f) return Util.UIStr.Vol1;
				if (_CurVolume >= 0.33f && _CurVolume < 0.66f) return Util.UIStr.Vol2;
				if (_CurVolume >= 0.66f) return Util.UIStr.Vol3;
				return "";
			}
		}
		private string _CurVolumeStr
		{
			// Rounds to a whole percent; for example 0.456 becomes 46.
			get { return ((int)(Math.Round((double)(_CurVolume * 100f)))).ToString(); }
		}
		public float CurVolume { get { return _CurVolume; } }
		public bool CurMute { get { return _CurMute; } }
		#endregion

		#region ボリュームコントロールアイテムの初期化
		/// <summary>
		/// Constructor for the toolbar button.
		/// </summary>
		public VolCtrlItem(CLaunchForm cf)
		{
			CForm = cf;
			Type = BaseItem.TP_VOLMUTE;
			Btn = true;
			Name = "ボリュームコントロール";

			_VCPicItm = null;

			// One-shot timer: the tick handler stops it, so the system state is read once, 500 ms
			// after construction, and the button is then repainted.
			Timer tm = new Timer(){Interval = 500};
			tm.Tick += new EventHandler(TmDllLoad_Tick);
			tm.Start();
		}
		void TmDllLoad_Tick(object sender, EventArgs e)
		{
			((Timer)sender).Stop();
			_CurMute = Util.GetMute();
			_CurVolume = Util.GetVolume();
			CForm.InvalidateVolCtrl();
		}
		/// <summary>
		/// Constructor for panel parts and menu entries; pm is the menu that owns them.
		/// </summary>
		public VolCtrlItem(CLaunchForm cf, int type, string name = "", CLaunchMenu pm = null)
		{
			CForm = cf;
			Type = type;
			Name = name;
			PMenu = pm;
		}
		#endregion

		#region アイテムのメソッド
		public override bool BtnExec(MouseButtons mb, Point pt)
		{
			switch(mb)
			{
				case MouseButtons.Left:
					// Left click opens the panel menu built from GetMenuItemList, anchored at
					// MenuOpenPoint.
					OpenFuncMenu(MenuOpenPoint, CForm.RectangleToScreen(BtnRect), GetMenuItemList(), CLaunchMenu.MenuType.VolCtrl);
					return true;
				case MouseButtons.Right:
					CForm.OpenRMenu(pt, Rectangle.Empty, this, false);
					return true;
				case MouseButtons.Middle:
					return false;
				default:
					return false;
			}
		}
		public override bool MenuExec(MouseButtons mb, Point pt)
		{
			switch (mb)
			{
				case MouseButtons.Left:
					// Selecting a device rebuilds the owning menu's item list in place, so the
					// check mark moves to the new device without closing the menu.
					if(Type == TP_AUDDEVSEL)
					{
						Util.SetAudioDeviceId(AddId);
						if (PMenu != null)
						{
							PMenu.ItemList = GetMenuItemList();
							PMenu.RecalcItem(PMenu.ParentItem, PMenu.Location, false);
							PMenu.Invalidate(false);
						}
					}
					else if(Type == TP_SNDPROP)
					{
						Util.ProcessStart("ms-settings:sound", "", false);
						return true;
					}
					return false;
				case MouseButtons.Right:
					return false;
				case MouseButtons.Middle:
					return false;
				default:
					return false;
			}
		}
		public override List<BaseItem> GetMenuItemList()
		{
			return GetVolMenuItemList();
		}
		/// <summary>
		/// With devsetting false, only the panel item is returned. Device names come back as one
		/// '|'-separated string. If it is empty, there are no device entries and no leading
		/// separator, but the trailing separator and the settings entry are still added.
		/// </summary>
		public List<BaseItem> GetVolMenuItemList(bool devsetting = true)
		{
			_CurMute = Util.GetMute();
			_CurVolume = Util.GetVolume();
			List<BaseItem> ret = new List<BaseItem>();
			ret.Add(new VolCtrlItem(CForm, TP_VOLPMENU));
			if (devsetting)
			{
				StringBuilder devs = new StringBuilder(2048);

				_CurAddId = Util.GetAudioDeviceId(devs);
				if (devs.Length > 0)
				{
					ret.Add(new FuncItem(CForm, BaseItem.TP_SEP, "───（区切り）───", "", "", ""));
					string[] devlst = devs.ToString().Split(new char[] { '|' });
					for (int i = 0; i < devlst.Length; i++)
					{
						VolCtrlItem it;
						ret.Add(it = new VolCtrlItem(CForm, TP_AUDDEVSEL, devlst[i]));
						it.AddId = i;
					}
				}
				ret.Add(new FuncItem(CForm, BaseItem.TP_SEP, "───（区切り）───", "", "", ""));
				ret.Add(new VolCtrlItem(CForm, TP_SNDPROP, "サウンド設定"));
			}
			return ret;
		}
		public override bool MouseWheel(object sender, MouseEventArgs e)
		{
			switch (Type)
			{
				case TP_VOLPIC:
				case TP_VOLTRACKBKG:
				case TP_VOLTRACKPICNUM:
					// Slider parts step by 1%. A step below zero reaches SetVolume as a negative
					// value, which sets the level to 0 and marks it muted.
					if (e.Delta > 0) SetVolume(_CurVolume + 0.01f);
					else if (e.Delta < 0) SetVolume(_CurVolume - 0.01f);
					// Moves the cursor to the middle of the thumb's right edge and refreshes the
					// tooltip so the new level is shown.
					if(_VCPicItm != null && _VCPicItm.PMenu != null)
					{
						Cursor.Position = _VCPicItm.PMenu.PointToScreen(new Point(_VCPicItm.MenuRect.Right, _VCPicItm.MenuRect.Y + _VCPicItm.MenuRect.Height / 2));
						_VCPicItm.PMenu.ChgTtpMsg(_VCPicItm);
					}
					return true;
				case TP_VOLTRACKNUM:
				case TP_VOLPMENU:
				case TP_VOLTEXT:
				case TP_VOLMUTE:
					// Snaps to the next multiple of 5%. Up from 0.47: 0.521/0.05 = 10.42, floor
					// 10, giving 0.50. Down from 0.47: 0.419/0.05 = 8.38, ceiling 9, giving 0.45.
					// The extra 0.001 makes an exact multiple such as 0.50 still move a full step.
					if (e.Delta > 0) SetVolume((float)Math.Floor((_CurVolume + 0.051f) / 0.05f) * 0.05f);
					else if (e.Delta < 0) SetVolume((float)Math.Ceiling((_CurVolume - 0.051f) / 0.05f) * 0.05f);
					return true;
				default:
					return false;
			}
		}

		public override bool MouseDown(int x, int y)
		{
			switch(Type)
			{
				case TP_VOLTEXT:
					// Toggles from the system's actual mute state, not from the cached flag.
					_CurMute = !Util.GetMute();
					SetMute(_CurMute);
					CForm.InvalidateVolCtrl();
					return true;
				case TP_VOLTRACKPICNUM:
				case TP_VOLPIC:
					// The click x is shifted left by 7 scaled pixels before it is mapped to a
					// thumb position.
					PicPointToVolume(_VCPicItm, x - Util.ToDpiInt(7));
					return true;
				case TP_VOLTRACKNUM:
					// Name holds the tick's percentage. It is converted to a thumb position and
					// then back to a level.
					PicPointToVolume(_VCPicItm, VolumeToPoint(float.Parse(Name) / 100));
					return true;
				default:
					return false;
			}
		}
		public override bool MouseMove(int x, int y, int mv_x, int mv_y)
		{
			if (Type == TP_VOLPIC || Type == TP_VOLTRACKPICNUM)
			{
				PicPointToVolume(_VCPicItm, x - Util.ToDpiInt(7));
				return true;
			}
			return false;
		}

		public override bool MouseUp(int x, int y)
		{
			return false;
		}

		/// <summary>
		/// Clamps pos to the 50–250 scaled range, stores it as the thumb's X, and derives the level
		/// as (X-50)/200. At 100% scale, 150 gives 0.5 and 30 clamps to 50, giving 0. The system is
		/// written to and mute cleared only when the level actually changes.
		/// </summary>
		private void PicPointToVolume(VolCtrlItem pic, int pos)
		{
			if (pic == null) return;
			pic.MenuRect.X = Math.Min(Math.Max(pos, Util.ToDpiInt(50)), Util.ToDpiInt(250));
			if (pic.PMenu == null) return;
			float vol = (float)(pic.MenuRect.X - Util.ToDpiInt(50)) / Util.ToDpiInt(200);
			if(_CurVolume != vol)
			{
				_CurVolume = vol;
				_CurMute = false;
				Util.SetVolume(_CurVolume);
				InvalidateVolCtrl();
			}
		}

		private void InvalidateVolCtrl()
		{
			CForm.InvalidateVolCtrl();
			if (_VCPicItm != null && _VCPicItm.PMenu != null)
			{
				// Repaints the track background part, which covers the slider area.
				BaseItem it = _VCPicItm.PMenu.GetItem(TP_VOLTRACKBKG);
				if(it != null) _VCPicItm.PMenu.InvalidateRect(it);
			}
		}
		private int VolumeToPoint(float vol)
		{
			// Inverse of the mapping in PicPointToVolume; for example 0.25 gives 50+50 = 100 at
			// 100% scale.
			return Util.ToDpiInt(50) + (int)(Util.ToDpiInt(200) * vol);
		}
		public void SetMute(bool mute)
		{
			Util.SetMute(mute);
		}

		public void SetVolUp(int up)
		{
		}
		public void SetVolDown(int down)
		{
		}
		/// <summary>
		/// A negative value sets the level to 0 and the cached mute flag to true; values above 1
		/// are clamped to 1. The level is then written, the thumb is moved to match, and the views
		/// are repainted.
		/// </summary>
		public void SetVolume(float newVol)
		{
			if (newVol < 0.0f)
			{
				_CurVolume = 0.0f;
				_CurMute = true;
			}
			else
			{
				_CurVolume = Math.Min(newVol, 1.0f);
				_CurMute = false;
			}
			Util.SetVolume(_CurVolume);
			if (_VCPicItm != null && _VCPicItm.PMenu != null) _VCPicItm.MenuRect.X = VolumeToPoint(_CurVolume);
			InvalidateVolCtrl();
		}

		public override bool CreatePart(CLaunchMenu pm)
		{
			if(Type == TP_VOLPMENU)
			{
				// Builds 21 tick marks for 0, 5, …, 100, spaced 2 units per percent; i = 50 lands
				// at offset 150. Then adds the track background, mute toggle, 200-wide filled
				// track and the thumb placed at the current level.
				PartList = new List<BaseItem>();
				VolCtrlItem it;
				for(int i=0; i<=100; i+=5)
				{
					it = new VolCtrlItem(CForm, TP_VOLTRACKNUM, i.ToString(), pm);
					it.MenuRect = Util.ToDpiRect(MenuRect.X + 50 + i * 2 - 5 + 5, MenuRect.Y + 50 + 5, 10, 15);
					PartList.Add(it);
				}

				it = new VolCtrlItem(CForm, TP_VOLTRACKBKG, "", pm);
				it.MenuRect = Util.ToDpiRect(MenuRect.X + 15, MenuRect.Y + 25, 280, 25);
				PartList.Add(it);

				it = new VolCtrlItem(CForm, TP_VOLTEXT, "ミュート", pm);
				it.MenuRect = Util.ToDpiRect(MenuRect.X + 20, MenuRect.Y + 25, 25, 25);
				PartList.Add(it);

				it = new VolCtrlItem(CForm, TP_VOLTRACKPICNUM, "", pm);
				it.MenuRect = Util.ToDpiRect(MenuRect.X + 55, MenuRect.Y + 35, 200, 5);
				PartList.Add(it);

				_VCPicItm = new VolCtrlItem(CForm, TP_VOLPIC, "", pm);
				_VCPicItm.MenuRect = Util.ToDpiRect(MenuRect.X + 50 + (int)(_CurVolume * 200), MenuRect.Y + 27, 10, 21);
				PartList.Add(_VCPicItm);
				return true;
			}
			return base.CreatePart(pm);
		}
		#endregion

		#region アイテム描画用メソッド
		public override Size MeasureText(Graphics g, Font ft)
		{
			switch(Type)
			{
				case TP_VOLPMENU:
					return Util.ToDpiSize(310, 80);
				case TP_AUDDEVSEL:
					Size ret = base.MeasureText(g, ft);
					// Caps a device name's width so that the row, including both icon columns and
					// 4 scaled pixels, fits within the panel's 310 width.
					ret.Width = Math.Min(ret.Width, Util.ToDpiInt(310) - (CEnv.MenuMainIconWidth(this) + CEnv.MenuSubIconWidth + Util.ToDpiInt(4)));
					return ret;
				default:
					return base.MeasureText(g, ft);
			}
		}
		public override void DrawMenu(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
		{
			SolidBrush brush_text = CEnv.BrText;
			if (Type == TP_VOLPMENU)
			{
				// The panel item itself draws only the percentage to the right of the track; its
				// parts are drawn through DrawPart.
				TextRenderer.DrawText(g, _CurVolumeStr, CEnv.MenuFont16, Util.ToDpiRect(mrect.X + 255, mrect.Y + 23, 55, 25), brush_text.Color, Util.TextFormatVHCenter);
			}
			else base.DrawMenu(g, mrect, mstat);
		}
		public override void DrawPart(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
		{
			SolidBrush brush_text = CEnv.BrText;
			switch (Type)
			{
				case TP_VOLTEXT:
				case TP_VOLTRACKPICNUM:
				case TP_VOLPIC:
				case TP_VOLTRACKNUM:
					switch (mstat)
					{
						case Util.MouseStat.Over:
							g.FillRectangle(CEnv.BrOverBack, mrect);
							brush_text = CEnv.BrOverText;
							break;
						case Util.MouseStat.Down:
							if(Type == TP_VOLTRACKPICNUM) g.FillRectangle(CEnv.BrOverBack, mrect);
							else g.FillRectangle(CEnv.BrDownBack, mrect);
							brush_text = CEnv.BrDownText;
							break;
						case Util.MouseStat.None:
						default:
							if (Type == TP_VOLPIC) g.FillRectangle(CEnv.BrBack, mrect);
							brush_text = CEnv.BrText;
							break;
					}
					// Fills the track from its left edge to a width of 200×level scaled pixels,
					// using the filled-track part's own height.
					if (Type == TP_VOLTRACKPICNUM) g.FillRectangle(CEnv.BrDownBack, mrect.X, mrect.Y, VolumeToPoint(_CurVolume) - Util.ToDpiInt(50), MenuRect.Height);
					Pen pen = new Pen(CEnv.BrText);
					if (Type == TP_VOLTRACKPICNUM || Type == TP_VOLPIC) g.DrawRectangle(pen, mrect);
					else if (Type == TP_VOLTRACKNUM)
					{
						// Ticks at multiples of 10 are drawn 5 pixels long; the others are 2
						// pixels long.
						if(Util.ToInt(Name) % 10 == 0)
						{
							g.DrawLine(pen, mrect.Left + mrect.Width / 2, mrect.Bottom - 8, mrect.Left + mrect.Width / 2, mrect.Bottom - 3);
						}
						else
						{
							g.DrawLine(pen, mrect.Left + mrect.Width / 2, mrect.Bottom - 5, mrect.Left + mrect.Width / 2, mrect.Bottom - 3);
						}
					}
					pen.Dispose();
					if (Type == TP_VOLTEXT) DrawVolumeStr(g, CEnv.UIFont18, mrect.X, mrect.Y, mrect.Width, mrect.Height, brush_text.Color);
					break;
				case TP_VOLTRACKBKG:
					break;
				default:
					base.DrawMenu(g, mrect, mstat);
					break;
			}
		}
		protected override void DrawMenuStr(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			// When not hovered, device entries other than the active one are drawn in gray text.
			if(mstat == Util.MouseStat.None && Type == TP_AUDDEVSEL)
			{
				if(AddId != _CurAddId) brush_text = CEnv.BrGrayText;
			}
			base.DrawMenuStr(g, brush_text, mstat, x, y, w, h);
		}
		protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			DrawVolumeStr(g, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
		}
		protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
		{
			switch(Type)
			{
				case TP_SNDPROP:
					DrawIconStr(g, Util.UIStr.Setting, CEnv.UIFontMenu, x, y, w, h, brush_text.Color);
					return;
				case TP_AUDDEVSEL:
					if (AddId == _CurAddId)
					{
						DrawIconStr(g, Util.UIStr.CheckMark, CEnv.UIFontMenu, x, y, w, h, brush_text.Color);
						return;
					}
					break;
				case TP_VOLPMENU:
				case TP_VOLTEXT:
				case TP_VOLTRACKPICNUM:
				case TP_VOLPIC:
				case TP_VOLTRACKNUM:
					return;
			}
			// Slider parts return before reaching this line. Other items draw the volume glyph
			// only when IsGrp is set.
			if(IsGrp) DrawVolumeStr(g, CEnv.UIFontMenu, x, y, w, h, brush_text.Color);
		}
		private void DrawVolumeStr(Graphics g, Font font_vol, int x, int y, int w, int h, Color col_vol)
		{
			// When not muted, the full-volume glyph is drawn in gray first, so the current glyph
			// overlays it. Both draws use a rectangle grown by one pixel on each side.
			if (!_CurMute)
			{
				TextRenderer.DrawText(g, Util.UIStr.Vol3, font_vol, new Rectangle(x - 1, y - 1, w + 2, h + 2), CEnv.ColorGrayText, Util.TextFormatVHCenter);
			}
			TextRenderer.DrawText(g, _CurVolIconStr, font_vol, new Rectangle(x - 1, y - 1, w + 2, h + 2), col_vol, Util.TextFormatVHCenter);
		}
		#endregion

		#region ツールチップ
		public override string TipString()
		{
			return TipString(Util.TipStat.Both);
		}
		/// <summary>
		/// The panel has no tooltip. Info and Both add a "音量：" line showing the percent or "ミュート",
		/// except for tick marks and device entries.
		/// </summary>
		public override string TipString(Util.TipStat ts)
		{
			if (Type == VolCtrlItem.TP_VOLPMENU)
			{
				return "";
			}
			switch (ts)
			{
				case Util.TipStat.Title:
					return Name;
				case Util.TipStat.Info:
				case Util.TipStat.Both:
					StringBuilder sb = new StringBuilder();
					if(ts == Util.TipStat.Both) sb.Append(Name);
					if (Type != TP_VOLTRACKNUM && Type != TP_AUDDEVSEL)
					{
						if (sb.Length > 0) sb.Append("\r\n");
						sb.Append("音量：");
						sb.Append(_CurMute ? "ミュート" : _CurVolumeStr);
					}
					return sb.ToString();
				default:
					return Name;
			}
		}
		#endregion
	}
}
