/*
 * Draws a clock in a launcher button and acts as a function item for it. A left click opens a menu
 * of every entry in CEnv.ItemList at the button, a right click opens the context menu at the
 * mouse, and a middle click calls CForm.CmdShowTbox. DrawBtn picks the background and text brush
 * from the mouse state. When CEnv.ClockDispSec is 3 it draws an icon; otherwise it draws a
 * horizontal or vertical digital clock. The layout and fonts come from the shared CEnv settings
 * and CForm. The tooltip shows today's date and any calendar memo for today.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CLaunch2.Item
{
	//
	//	機能アイテム
	//　構文解析用アイテムクラス
	//
	public class ClockItem : FuncItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ClockItem(CLaunchForm cf)
		{
			CForm = cf;
			// Every clock item gets type 102. The menu icon is always the application icon, while
			// GetIcon supplies the optional custom icon.
			Type = 102;
			Btn = true;
			_MenuIcon = Util.ICON_APP.ToBitmap();
			Name = "ClockLauncher2";
		}

		public override Bitmap GetIcon(int iconsize)
		{
			// A null or empty ClockIconPath counts as unset, so no custom icon is loaded and null
			// is returned.
			if (CEnv.ClockIconPath != null && CEnv.ClockIconPath.Length > 0)
				return Util.GetIcon(CEnv.ClockIconPath, iconsize);
			return null;
		}

		/// <summary>
		/// メニュー上でマウスボタンを押された時
		/// </summary>
		/// <param name="mb"></param>
		/// <param name="pt"></param>
		/// <returns></returns>
		public override bool MenuExec(MouseButtons mb, Point pt)
		{
			// Neither button has an action here, so the method returns false for every button.
			switch (mb)
			{
				case MouseButtons.Left:
					break;

				case MouseButtons.Right:
					break;
			}
			return false;
		}

		/// <summary>
		/// 起動ボタンの左クリック動作
		/// </summary>
		/// <returns></returns>
		public override bool ExecL(Point pt)
		{
			// BtnRect is in form client coordinates and is converted to screen coordinates so the
			// menu lines up with the button.
			OpenFuncMenu(MenuOpenPoint, CForm.RectangleToScreen(BtnRect), GetMenuItemList(), CLaunchMenu.MenuType.Normal);

			return true;
		}

		/// <summary>
		/// 起動ボタンの右クリック動作
		/// </summary>
		/// <returns></returns>
		public override bool ExecR(Point pt)
		{
			//マウスの位置を指定してメニュー起動
			CForm.OpenRMenu(pt, Rectangle.Empty, this, false);
			return true;
		}

		/// <summary>
		/// 起動ボタンの中クリック動作
		/// </summary>
		/// <returns></returns>
		public override bool ExecM(Point pt)
		{
			//直接登録
			CForm.CmdShowTbox();

			return true;
		}

		/// <summary>
		/// メインボタンのメニュー構築
		/// </summary>
		/// <returns></returns>
		public override List<BaseItem> GetMenuItemList()
		{
			// AddRange copies the references into a new list, so callers can add or remove entries
			// without changing CEnv.ItemList itself.
			List<BaseItem> lt = new List<BaseItem>();

			lt.AddRange(CEnv.ItemList);

			return lt;
		}


		/// <summary>
		/// 起動ボタン描画
		/// </summary>
		/// <param name="g"></param>
		public override void DrawBtn(Graphics g, Util.MouseStat mstat)
		{
			// Every path of the switch, default included, assigns tbr before the clock drawing
			// uses it.
			SolidBrush tbr;

			//背景塗りつぶし
			switch (mstat)
			{
				// The hover and pressed backgrounds are filled only when SkinMode is 0, inset by 2
				// DPI-scaled pixels on each side. The text brush is chosen in either case.
				case Util.MouseStat.Over:
					if (CEnv.SkinMode == 0)
						g.FillRectangle(CEnv.BrOverBack, Rectangle.Inflate(BtnRect, -Util.ToDpiInt(2), -Util.ToDpiInt(2)));
					tbr = CEnv.BrOverText;
					break;

				case Util.MouseStat.Down:
					if (CEnv.SkinMode == 0)
						g.FillRectangle(CEnv.BrDownBack, Rectangle.Inflate(BtnRect, -Util.ToDpiInt(2), -Util.ToDpiInt(2)));
					tbr = CEnv.BrDownText;
					break;

				case Util.MouseStat.None:
				default:
					tbr = CEnv.BrText;
					break;
			}

			//アイコン表示
			if (CEnv.ClockDispSec == 3)
			{
				// In the pressed state the icon shifts one DPI-scaled pixel right and down.
				int offset = (mstat == Util.MouseStat.Down) ? Util.ToDpiInt(1) : 0;

				Bitmap bmp = (BtnIcon != null) ? BtnIcon : Util.ICON_APP.ToBitmap();

				//画像描画
				if (bmp != null)
				{
					// The icon is centered as a BtnIconSize square. For example, a 40-pixel-wide
					// button with a 32-pixel icon gives an x inset of (40-32)/2 = 4.
					g.DrawImage(bmp,
						new Rectangle(
							BtnRect.X + (BtnRect.Width - Util.ToDpiInt(CEnv.BtnIconSize)) / 2 + offset,
							BtnRect.Y + (BtnRect.Height - Util.ToDpiInt(CEnv.BtnIconSize)) / 2 + offset,
							Util.ToDpiInt(CEnv.BtnIconSize), Util.ToDpiInt(CEnv.BtnIconSize))
						);
				}
			}
			else
			{
				if (CEnv.Vertical)
				{
					DrawDigitalClockVertical(g, mstat, tbr);
				}
				else
				{
					DrawDigitalClock(g, mstat, tbr);
				}
			}
		} // DrawBtn()

		/// <summary>
		/// 起動ボタン描画：デジタル時計
		/// </summary>
		/// <param name="g"></param>
		/// <param name="mstat"></param>
		/// <param name="brush_text"></param>
		private void DrawDigitalClock(Graphics g, Util.MouseStat mstat, SolidBrush brush_text)
		{
			// The time is read once, so the date, hours, minutes and seconds in one paint all
			// agree.
			DateTime dt = DateTime.Now;
			TextFormatFlags tf_ctr = TextFormatFlags.VerticalCenter;
			TextFormatFlags tf_tmp = TextFormatFlags.HorizontalCenter | tf_ctr;

			Rectangle r = new Rectangle(BtnRect.X, BtnRect.Y, BtnRect.Width, BtnRect.Height);

			//２行
			Rectangle rt, rd;
			// With more than one button row, the date goes in the upper part and the time in the
			// lower half. For example, height 48 with 2 rows gives h = 24: the date starts at the
			// top plus offset plus 2, and the time starts 24 down plus offset minus 2.
			if (CForm._BtnRow > 1)
			{
				int h = BtnRect.Height / CForm._BtnRow;
				rt = new Rectangle(r.X, r.Y + r.Height / 2 + CEnv.ClockOffsetY - 2, r.Width, h);
				rd = new Rectangle(BtnRect.X, BtnRect.Y + (BtnRect.Height / 2 - h) + CEnv.ClockOffsetY + 2, BtnRect.Width, h);

				TextRenderer.DrawText(g, dt.ToString("MM/dd(ddd)"),
					CEnv.ClockFont, rd, brush_text.Color, tf_tmp | TextFormatFlags.NoPadding);
			}
			else
			{
				// With one row, the time uses the whole button height, shifted by ClockOffsetY.
				rt = new Rectangle(r.X, r.Y + CEnv.ClockOffsetY, r.Width, r.Height);
			}

			if (CEnv.ClockDispSec > 0)
			{
				// Measuring "99:99" gives a fixed reference width for the time, so the seconds do
				// not move as the digits change.
				Size szA = TextRenderer.MeasureText(g, "99:99", CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | tf_ctr);
				Rectangle rs;
				Font ft;
				if (CEnv.ClockDispSec == 1)
				{
					ft = CEnv.ClockSecFont;
					rs = new Rectangle(rt.X, rt.Y + CEnv.ClockSecOffsetY, rt.Width, rt.Height);
				}
				else
				{
					ft = CEnv.ClockFont;
					rs = new Rectangle(rt.X, rt.Y, rt.Width, rt.Height);
				}
				// The width of ".99" in the seconds font is taken off the time rectangle, which
				// makes room for the seconds beside the centered time.
				Size szB = TextRenderer.MeasureText(g, ".99", ft, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | tf_ctr | TextFormatFlags.NoPadding);

				// 秒の幅だけ決められた幅を調整する。
				rt.Width -= szB.Width;

				// 実際の描画位置を一度調べる（見た目的にセンタリングじゃないとおかしいから）
				rs.X = rt.Right - (rt.Width - szA.Width) / 2 - CForm.BtnMargin;
				// rs.X lands where the centered time text ends. For example, rt at X 0 and width
				// 80 with szB 16 narrows to width 64; with szA 40 that gives 64 - (64-40)/2 = 52,
				// minus BtnMargin.
				rs.Width = szB.Width;

				// 描画
				tf_tmp = TextFormatFlags.Default | tf_ctr | TextFormatFlags.NoPadding;
				TextRenderer.DrawText(g, dt.ToString(".ss"), ft, rs, brush_text.Color, tf_tmp);
			}

			// Split mode anchors the colon at the center. The hours end half a colon width left of
			// center and the minutes start half a colon width right of it, so different digit
			// widths cannot move the colon. For example, with center 32, colon 6 and hours 20, the
			// hours box spans 9 to 29 and the minutes start at 35.
			if (CEnv.ClockSplitHM)
			{
				// 実際の描画位置を調べる
				float center_x = rt.Left + rt.Width / 2f;
				tf_tmp = TextFormatFlags.HorizontalCenter | tf_ctr | TextFormatFlags.NoPadding;
				Size szB = TextRenderer.MeasureText(g, dt.ToString("HH"), CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), tf_tmp);
				Size szC = TextRenderer.MeasureText(g, ":", CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), tf_tmp);
				Size szD = TextRenderer.MeasureText(g, dt.ToString("mm"), CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), tf_tmp);

				// 描画
				tf_tmp = TextFormatFlags.Right | tf_ctr | TextFormatFlags.NoPadding;
				TextRenderer.DrawText(g, dt.ToString("HH"), CEnv.ClockFont,
					new Rectangle((int)(center_x - (szB.Width + szC.Width / 2f)), rt.Y, szB.Width, rt.Height),
					brush_text.Color, tf_tmp);

				// When seconds are shown the colon is always drawn; otherwise it blinks, appearing
				// only on even seconds.
				if (CEnv.ClockDispSec > 0 || dt.Second % 2 == 0)
				{
					tf_tmp = TextFormatFlags.HorizontalCenter | tf_ctr | TextFormatFlags.NoPadding;
					TextRenderer.DrawText(g, ":", CEnv.ClockFont, rt, brush_text.Color, tf_tmp);
				}

				tf_tmp = TextFormatFlags.Default | tf_ctr | TextFormatFlags.NoPadding;
				TextRenderer.DrawText(g, dt.ToString("mm"), CEnv.ClockFont,
					new Rectangle((int)(center_x + szC.Width / 2f), rt.Y, szD.Width, rt.Height),
					brush_text.Color, tf_tmp);
			}
			else
			{
				tf_tmp = TextFormatFlags.HorizontalCenter | tf_ctr | TextFormatFlags.NoPadding;
				// "HH mm" leaves a space where the separately drawn, centered colon lands, so the
				// colon can blink without the digits moving.
				TextRenderer.DrawText(g, dt.ToString("HH mm"), CEnv.ClockFont, rt, brush_text.Color, tf_tmp);
				if (CEnv.ClockDispSec > 0 || dt.Second % 2 == 0)
				{
					TextRenderer.DrawText(g, ":", CEnv.ClockFont, rt, brush_text.Color, tf_tmp);
				}
			}
		} // DrawDigitalClock()


		/// <summary>
		/// 起動ボタン描画：デジタル時計縦型
		/// </summary>
		/// <param name="g"></param>
		/// <param name="mstat"></param>
		/// <param name="brush_text"></param>
		private void DrawDigitalClockVertical(Graphics g, Util.MouseStat mstat, SolidBrush brush_text)
		{
			// Hours, minutes and optional seconds are stacked top to bottom, starting BtnMargin
			// below the button top. Each row is as tall as its measured text.
			DateTime dt = DateTime.Now;

			Rectangle rt = new Rectangle(BtnRect.X, BtnRect.Y, BtnRect.Width, BtnRect.Height);
			rt.Y += CForm.BtnMargin;
			Size szH = TextRenderer.MeasureText(g, dt.ToString("HH"), CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), Util.TextFormatVHCenter);
			Size szM = TextRenderer.MeasureText(g, dt.ToString("mm"), CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), Util.TextFormatVHCenter);

			rt.Height = szH.Height;
			TextRenderer.DrawText(g, dt.ToString("HH"),
				CEnv.ClockFont, rt, brush_text.Color, Util.TextFormatVHCenter);

			rt.Y += szH.Height;
			rt.Height = szM.Height;
			TextRenderer.DrawText(g, dt.ToString("mm"),
				CEnv.ClockFont, rt, brush_text.Color, Util.TextFormatVHCenter);

			// The seconds row goes below the minutes, in ClockSecFont when ClockDispSec is 1 and
			// in ClockFont otherwise.
			if (CEnv.ClockDispSec > 0)
			{
				Size szS;
				Font ft;
				if (CEnv.ClockDispSec == 1)
				{
					ft = CEnv.ClockSecFont;
					szS = TextRenderer.MeasureText(g, dt.ToString("ss"), CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), Util.TextFormatVHCenter);
				}
				else
				{
					ft = CEnv.ClockFont;
					szS = TextRenderer.MeasureText(g, dt.ToString("ss"), CEnv.ClockFont, new Size(int.MaxValue, int.MaxValue), Util.TextFormatVHCenter);
				}
				rt.Y += szM.Height;
				rt.Height = szS.Height;
				TextRenderer.DrawText(g, dt.ToString("ss"), ft, rt, brush_text.Color, Util.TextFormatVHCenter);
			}
		} // DrawDigitalClockVertical()


		/// <summary>
		/// マウスガイド文字列
		/// </summary>
		/// <returns></returns>
		public override string TipString()
		{
			// The parameterless tooltip uses the Both layout.
			return TipString(Util.TipStat.Both);
		}

		/// <summary>
		/// マウスガイド文字列
		/// </summary>
		/// <returns></returns>
		public override string TipString(Util.TipStat ts)
		{
			StringBuilder sb = new StringBuilder();

			// Title gives only the date in DTM_FMT_YMDD format. Both gives the date and then the
			// memo. Detail and NameDetail give only the memo. Any other value returns an empty
			// string.
			if (ts == Util.TipStat.Title)
			{
				sb.Append(DateTime.Now.ToString(Util.DTM_FMT_YMDD));
				return sb.ToString();
			}

			if (ts == Util.TipStat.Both || ts == Util.TipStat.Detail || ts == Util.TipStat.NameDetail)
			{
				if (ts == Util.TipStat.Both)
					sb.Append(DateTime.Now.ToString(Util.DTM_FMT_YMDD));
				// A null or empty memo adds nothing, and a line break is inserted only when the
				// date is already in the builder.
				string memo = CForm.CalGetMemo(DateTime.Now);
				if (memo != null && memo.Length > 0)
				{
					if (sb.Length > 0)
						sb.Append("\r\n");
					sb.Append(memo);
				}
				return sb.ToString();
			}

			return sb.ToString();

		} // TipString()

	}
}
