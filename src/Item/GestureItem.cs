/*
 * Holds one mouse gesture binding: a stroke string, an optional right-button or wheel trigger, or
 * a bitmask of screen corners, plus action fields inherited from KeyMouAct. GestureStr turns these
 * into a display label, and Clone copies every field into a new instance.
 */
using System.Text;

namespace CLaunch2.Item
{
	/// <summary>
	/// ジェスチャ定義情報
	/// </summary>
	public class GestureItem : KeyMouAct
	{
		/// <summary>
		/// The CM_ values are bits OR-ed into Corner. CM_ON marks a corner entry and adds no label:
		/// CM_ON|CM_LT|CM_CLK = 515 shows "左上,クリック".
		/// </summary>
		public const int CM_ON = 1;
		public const int CM_LT = 2;
		public const int CM_L = 4;
		public const int CM_LB = 8;
		public const int CM_B = 16;
		public const int CM_RB = 32;
		public const int CM_R = 64;
		public const int CM_RT = 128;
		public const int CM_T = 256;
		public const int CM_CLK = 512;

		public bool Chk;
		public bool RbtnClick;
		public string Gesture = "";
		public int Wheel;
		public int Corner;

		public string GestureStr
		{
			get
			{
				// Any nonzero Corner takes this branch, so a bare CM_ON yields an empty label.
				// Each side label ends with a comma.
				if (Corner > 0)
				{
					var ret = new StringBuilder();
					if ((Corner & GestureItem.CM_LT) > 0)
					{
						ret.Append("左上,");
					}
					if ((Corner & GestureItem.CM_L) > 0)
					{
						ret.Append("左,");
					}
					if ((Corner & GestureItem.CM_LB) > 0)
					{
						ret.Append("左下,");
					}
					if ((Corner & GestureItem.CM_B) > 0)
					{
						ret.Append("下,");
					}
					if ((Corner & GestureItem.CM_RB) > 0)
					{
						ret.Append("右下,");
					}
					if ((Corner & GestureItem.CM_R) > 0)
					{
						ret.Append("右,");
					}
					if ((Corner & GestureItem.CM_RT) > 0)
					{
						ret.Append("右上,");
					}
					if ((Corner & GestureItem.CM_T) > 0)
					{
						ret.Append("上,");
					}
					if ((Corner & GestureItem.CM_CLK) > 0)
					{
						ret.Append("クリック");
					}
					return ret.ToString();
				}
				else
				{
					// Wheel 1 shows the up arrow and any other positive value the down arrow.
					// Without RbtnClick the wheel is ignored and only Gesture shows.
					if (RbtnClick && Wheel > 0)
					{
						return "[R]"
							+ ((Wheel == 1) ? "ホイール↑" : "ホイール↓");
					}
					else
					{
						return
							((RbtnClick) ? "[R]" : "")
							+ this.Gesture;
					}
				}
			}
		}

		public GestureItem(bool cornermouse = false)
		{
			Chk = true;
			RbtnClick = false;
			Gesture = "";
			if (cornermouse)
			{
				Corner = CM_ON;
			}
			this.ActType = 0;
			this.ActPath = "";
		}

		public GestureItem Clone()
		{
			// The default constructor leaves Corner at zero, and the assignments below replace it.
			var ret = new GestureItem();
			ret.Chk = this.Chk;
			ret.RbtnClick = this.RbtnClick;
			ret.Gesture = this.Gesture;
			ret.Wheel = this.Wheel;
			ret.Corner = this.Corner;
			ret.ActType = this.ActType;
			ret.ActPath = this.ActPath;
			ret.OptType = this.OptType;
			ret.ClsPopm = this.ClsPopm;
			ret.Tag = this.Tag;
			return ret;
		}
	}
}
