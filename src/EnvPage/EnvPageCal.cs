/*
 * Provides the calendar settings page: it copies calendar options from a CLaunchEnv into the
 * controls, copies them back, and redraws a live calendar preview as the user edits. SetEnv loads
 * every control while _IsSetup is true, so change events that fire during loading return early
 * from SetCalPreview; it then draws the preview once. Later, design-related control events call
 * SetCalPreview(true), which first writes the controls back into the same _CEnv through GetEnv and
 * then re-initialises and repaints the preview calendar. The font button and the custom colour
 * swatches write straight into _CEnv instead of going through GetEnv.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace CLaunch2.EnvPage
{
	public class EnvPageCal : EnvPageBase
	{
		
		/// <summary>
		/// Designer component container; Dispose releases it when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private CheckBox ChkUseCalendar;
		private CheckBox ChkCalDrawBorder;
		private GroupBox GbxCal;
		private ComboBox CmbCalSideAct;
		private Label label84;
		private Label label77;
		private Label label78;
		private NumericUpDown NudCalMultiMonthBreak;
		private Label label76;
		private NumericUpDown NudCalMultiMonth;
		private Label label75;
		private CheckBox ChkCalAlwaysTray;
		private Label label41;
		private ComboBox CmbCalDispWeek;
		private CheckBox ChkCalRoundWnd;
		private Panel PnlCalOpacityWnd;
		private CheckBox ChkCalOpacityWnd;
		private Label LblCalOpacityVal;
		private TrackBar TbrCalOpacityVal;
		private Label label47;
		private ComboBox CmbCalFirstWeek;
		private Label label22;
		private ComboBox CmbCalWndMode;
		private Button BtnCalFont;
		private TextBox TbxCalFont;
		private TextBox TbxCalFontSize;
		private Label label19;
		private ComboBox CmbCalDispType;
		private GroupBox GbxGgl;
		private Label label67;
		private Label label66;
		private TextBox TbxCalGglUrl;
		private TextBox TbxCalGglUrl3;
		private Label label40;
		private Label label39;
		private TextBox TbxCalGglHoliday;
		private TextBox TbxCalGglUrl2;
		private Panel PnlCalColor;
		private Label label38;
		private Label LblCalColorNowBack;
		private Label LblCalColorBorder;
		private Label label23;
		private Label label61;
		private Label label24;
		private Label LblCalColorNmlBack;
		private Label label26;
		private Label label34;
		private Label label35;
		private Label label36;
		private Label label37;
		private Label LblCalColorSunText;
		private Label LblCalColorSunBack;
		private Label LblCalColorSatText;
		private Label LblCalColorSatBack;
		private Label LblCalColorNmlText;
		private Label LblCalColorHedText;
		private Label LblCalColorHedBack;
		private Label label45;
		private Label label50;
		private Panel PnlThema;
		private NumericUpDown NudCalMarginY;
		private Label label25;
		private NumericUpDown NudCalMarginX;
		private Label label46;
		private Label label49;
		private ComboBox CmbCalThemaColor;
		/// <summary>
		/// Drawing surface for the preview calendar; it is resized to the preview's size and
		/// painted by PnlPrevCal_Paint.
		/// </summary>
		private PanelEx PnlPrevCal;
		/// <summary>
		/// Despite its name, this gets and sets the Type id of the selected TypeItem, not the list
		/// position. The getter returns 0 when nothing is selected. The setter searches the items
		/// for a matching Type and leaves the selection unchanged if none matches.
		/// </summary>
		public int CmbCalDispType_SelectedIndex
		{
			get
			{
				if (this.CmbCalDispType.SelectedItem == null)
				{
					return 0;
				}
				return ((Util.TypeItem)this.CmbCalDispType.SelectedItem).Type;
			}
			set
			{
				foreach (object item in this.CmbCalDispType.Items)
				{
					if (((Util.TypeItem)item).Type == value)
					{
						this.CmbCalDispType.SelectedItem = item;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Fills the display-type list with TypeItems whose ids are not in list order (0, 1, 4, 5,
		/// 2, 3). Code that uses the ids must go through CmbCalDispType_SelectedIndex rather than
		/// SelectedIndex.
		/// </summary>
		public EnvPageCal(DlgEnv de, CLaunchForm cf)
		{
			this.InitializeComponent();
			this.PnlFixViewPoint.SendToBack();
			this._DlgEnv = de;
			this._CForm = cf;
			this.CmbCalDispType.Items.Clear();
			this.CmbCalDispType.Items.Add(new Util.TypeItem(0, "月間カレンダー（曜日×週）", null));
			this.CmbCalDispType.Items.Add(new Util.TypeItem(1, "月間カレンダー（縦一列：メモ表示）", null));
			this.CmbCalDispType.Items.Add(new Util.TypeItem(4, "月間カレンダー（縦一列）", null));
			this.CmbCalDispType.Items.Add(new Util.TypeItem(5, "月間カレンダー（横一列）", null));
			this.CmbCalDispType.Items.Add(new Util.TypeItem(2, "週間カレンダー（縦一列：メモ表示）", null));
			this.CmbCalDispType.Items.Add(new Util.TypeItem(3, "日めくりカレンダー", null));
		}
		
		/// <summary>
		/// Returns false if any assignment throws; the remaining controls then stay unloaded and
		/// the preview is not refreshed. Setting a NumericUpDown value or a SelectedIndex outside
		/// its range throws ArgumentOutOfRangeException, so stored values must fit the designer
		/// ranges: margins -100..100, months 1..12, wrap 0..6.
		/// </summary>
		public override bool SetEnv(CLaunchEnv env)
		{
			this._CEnv = env;
			// Suppresses the preview refresh triggered by each control assignment below; the
			// finally block clears it even when loading fails.
			this._IsSetup = true;
			try
			{
				this.ChkUseCalendar.Checked = this._CEnv.UseCalendar;
				this.CmbCalThemaColor.SelectedIndex = this.CmbIdFromCalThemaId(this._CEnv.CalThemaColor);
				this.TbxCalFont.Text = this._CEnv.CalFontPrm.Name;
				this.TbxCalFontSize.Text = this._CEnv.CalFontPrm.Size.ToString();
				this.NudCalMarginX.Value = (decimal)this._CEnv.CalMarginX;
				this.NudCalMarginY.Value = (decimal)this._CEnv.CalMarginY;
				this.CmbCalDispType_SelectedIndex = this._CEnv.CalDispType;
				this.CmbCalWndMode.SelectedIndex = this._CEnv.CalWndMode;
				this.CmbCalSideAct.SelectedIndex = this._CEnv.CalSideAct;
				this.ChkCalAlwaysTray.Checked = this._CEnv.CalAlwaysTray;
				this.CmbCalDispWeek.SelectedIndex = this._CEnv.CalDispWeek;
				this.CmbCalFirstWeek.SelectedIndex = this._CEnv.CalFirstWeek;
				this.ChkCalOpacityWnd.Checked = this._CEnv.CalOpacityWnd;
				// Stored opacity is a fraction from 0 to 1, while the trackbar has 20 steps of 5%.
				// For example, 0.85 gives step 17, and the label shows 17 * 5 = "85%".
				this.TbrCalOpacityVal.Value = (int)(this._CEnv.CalOpacityVal * 20.0);
				this.LblCalOpacityVal.Text = (this.TbrCalOpacityVal.Value * 5).ToString() + "%";
				this.ChkCalRoundWnd.Checked = this._CEnv.CalRoundWnd;
				this.ChkCalDrawBorder.Checked = this._CEnv.CalDrawBorder;
				this.NudCalMultiMonth.Value = (decimal)this._CEnv.CalMultiMonth;
				this.NudCalMultiMonthBreak.Value = (decimal)this._CEnv.CalMultiMonthBreak;
				this.TbxCalGglUrl.Text = this._CEnv.CalGglUrl;
				this.TbxCalGglUrl2.Text = this._CEnv.CalGglUrl2;
				this.TbxCalGglUrl3.Text = this._CEnv.CalGglUrl3;
				this.TbxCalGglHoliday.Text = this._CEnv.CalGglHoliday;
				// Called directly because assigning Checked raises CheckedChanged only when the
				// value actually changes, and the group enablement must still match the loaded
				// value.
				this.ChkUseCalendar_CheckedChanged(null, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, ex, null, false);
				return false;
			}
			finally
			{
				this._IsSetup = false;
			}
			this.SetCalPreview(false);
			return true;
		}
		
		/// <summary>
		/// Returns false, writing nothing, until SetEnv has supplied an environment. The font and
		/// the custom colours are not copied here, because their handlers already write them into
		/// _CEnv.
		/// </summary>
		public override bool GetEnv()
		{
			if (this._CEnv == null)
			{
				return false;
			}
			this._CEnv.UseCalendar = this.ChkUseCalendar.Checked;
			this._CEnv.CalThemaColor = this.CmbIdToCalThemaId(this.CmbCalThemaColor.SelectedIndex);
			this._CEnv.CalMarginX = Convert.ToInt32(this.NudCalMarginX.Value);
			this._CEnv.CalMarginY = Convert.ToInt32(this.NudCalMarginY.Value);
			this._CEnv.CalDispType = this.CmbCalDispType_SelectedIndex;
			this._CEnv.CalWndMode = this.CmbCalWndMode.SelectedIndex;
			this._CEnv.CalSideAct = this.CmbCalSideAct.SelectedIndex;
			this._CEnv.CalAlwaysTray = this.ChkCalAlwaysTray.Checked;
			this._CEnv.CalDispWeek = this.CmbCalDispWeek.SelectedIndex;
			this._CEnv.CalFirstWeek = this.CmbCalFirstWeek.SelectedIndex;
			this._CEnv.CalOpacityWnd = this.ChkCalOpacityWnd.Checked;
			// Converts the trackbar step back to a fraction and floors it at 0.1. For example,
			// step 17 gives 17/20 = 0.85, and step 0 gives 0.1 rather than 0.
			this._CEnv.CalOpacityVal = Math.Max((double)this.TbrCalOpacityVal.Value / (double)this.TbrCalOpacityVal.Maximum, 0.1);
			this._CEnv.CalRoundWnd = this.ChkCalRoundWnd.Checked;
			this._CEnv.CalDrawBorder = this.ChkCalDrawBorder.Checked;
			this._CEnv.CalMultiMonth = Convert.ToInt32(this.NudCalMultiMonth.Value);
			this._CEnv.CalMultiMonthBreak = Convert.ToInt32(this.NudCalMultiMonthBreak.Value);
			this._CEnv.CalGglUrl = this.TbxCalGglUrl.Text;
			this._CEnv.CalGglUrl2 = this.TbxCalGglUrl2.Text;
			this._CEnv.CalGglUrl3 = this.TbxCalGglUrl3.Text;
			this._CEnv.CalGglHoliday = this.TbxCalGglHoliday.Text;
			return true;
		}
		
		/// <summary>
		/// Maps the theme list position to a stored theme id. Positions 0-4 pass through unchanged,
		/// and the last entry, position 5, maps to id 90. CmbIdFromCalThemaId applies the reverse
		/// mapping.
		/// </summary>
		private int CmbIdToCalThemaId(int cmbid)
		{
			if (cmbid == 5)
			{
				return 90;
			}
			return cmbid;
		}
		
		/// <summary>
		/// Reverse of CmbIdToCalThemaId: id 90 maps to position 5 and any other id passes through.
		/// An unknown id therefore becomes an index that may be out of range for the list.
		/// </summary>
		private int CmbIdFromCalThemaId(int themaid)
		{
			if (themaid != 90)
			{
				return themaid;
			}
			return 5;
		}
		
		/// <summary>
		/// Writes the chosen font directly into _CEnv and redraws the preview without re-reading
		/// the other controls. If the dialog is cancelled, nothing changes.
		/// </summary>
		private void BtnCalFont_Click(object sender, EventArgs e)
		{
			DlgSelFont dlgSelFont = new DlgSelFont(this._CEnv.CalFont);
			if (dlgSelFont.ShowDialog(this) != DialogResult.Cancel)
			{
				this._CEnv.CalFont = dlgSelFont.SelectFont;
				this._CEnv.CalFontPrm = dlgSelFont.SelectFontPrm;
				this.TbxCalFont.Text = dlgSelFont.FontName;
				this.TbxCalFontSize.Text = dlgSelFont.FontSize.ToString();
				this.SetCalPreview(false);
			}
		}
		
		/// <summary>
		/// When getEnv is true, all control values are first copied into _CEnv so the preview
		/// reflects pending edits. The environment is then re-initialised, the preview redesigned
		/// and laid out for today, and the preview panel resized to match. Does nothing while
		/// SetEnv is loading.
		/// </summary>
		private void SetCalPreview(bool getEnv)
		{
			if (this._IsSetup)
			{
				return;
			}
			if (getEnv)
			{
				this.GetEnv();
			}
			this._CEnv.Init();
			this._PrevCal.InitDesignPtm();
			this._PrevCal.RecalcCal(DateTime.Today);
			this.PnlPrevCal.Size = this._PrevCal.Size;
			// With round corners on, the panel is clipped to a rounded rectangle of radius 9 the
			// size of the preview. Setting Region to null restores the plain rectangle.
			if (this._CEnv.CalRoundWnd)
			{
				this.PnlPrevCal.Region = new Region(Util.GetRoundRect(new Rectangle(0, 0, this._PrevCal.Size.Width, this._PrevCal.Size.Height), 9f));
			}
			else
			{
				this.PnlPrevCal.Region = null;
			}
			this.PnlPrevCal.Invalidate(false);
		}
		
		/// <summary>
		/// Draws only the invalidated clip area, and skips drawing when no preview calendar exists.
		/// </summary>
		private void PnlPrevCal_Paint(object sender, PaintEventArgs e)
		{
			if (this._PrevCal == null)
			{
				return;
			}
			this._PrevCal.Draw(e.Graphics, e.ClipRectangle);
		}
		
		/// <summary>
		/// Ids 0-4 read ten colours from row themaid of CLaunchEnv.CalThemaColors. Id 90 uses the
		/// stored custom colours, showing white for any colour that was never set (Color.Empty).
		/// Any other id leaves the swatches as they are.
		/// </summary>
		private void SetCalThemaColor(int themaid)
		{
			if (themaid >= 0 && themaid <= 4)
			{
				this.LblCalColorHedBack.BackColor = CLaunchEnv.CalThemaColors[themaid, 0];
				this.LblCalColorHedText.BackColor = CLaunchEnv.CalThemaColors[themaid, 1];
				this.LblCalColorBorder.BackColor = CLaunchEnv.CalThemaColors[themaid, 2];
				this.LblCalColorNmlBack.BackColor = CLaunchEnv.CalThemaColors[themaid, 3];
				this.LblCalColorNmlText.BackColor = CLaunchEnv.CalThemaColors[themaid, 4];
				this.LblCalColorSatBack.BackColor = CLaunchEnv.CalThemaColors[themaid, 5];
				this.LblCalColorSatText.BackColor = CLaunchEnv.CalThemaColors[themaid, 6];
				this.LblCalColorSunBack.BackColor = CLaunchEnv.CalThemaColors[themaid, 7];
				this.LblCalColorSunText.BackColor = CLaunchEnv.CalThemaColors[themaid, 8];
				this.LblCalColorNowBack.BackColor = CLaunchEnv.CalThemaColors[themaid, 9];
				return;
			}
			if (themaid != 90)
			{
				return;
			}
			this.LblCalColorHedBack.BackColor = ((this._CEnv.CalCustColorHedBack != Color.Empty) ? this._CEnv.CalCustColorHedBack : Color.White);
			this.LblCalColorHedText.BackColor = ((this._CEnv.CalCustColorHedText != Color.Empty) ? this._CEnv.CalCustColorHedText : Color.White);
			this.LblCalColorBorder.BackColor = ((this._CEnv.CalCustColorBorder != Color.Empty) ? this._CEnv.CalCustColorBorder : Color.White);
			this.LblCalColorNmlBack.BackColor = ((this._CEnv.CalCustColorNmlBack != Color.Empty) ? this._CEnv.CalCustColorNmlBack : Color.White);
			this.LblCalColorNmlText.BackColor = ((this._CEnv.CalCustColorNmlText != Color.Empty) ? this._CEnv.CalCustColorNmlText : Color.White);
			this.LblCalColorSatBack.BackColor = ((this._CEnv.CalCustColorSatBack != Color.Empty) ? this._CEnv.CalCustColorSatBack : Color.White);
			this.LblCalColorSatText.BackColor = ((this._CEnv.CalCustColorSatText != Color.Empty) ? this._CEnv.CalCustColorSatText : Color.White);
			this.LblCalColorSunBack.BackColor = ((this._CEnv.CalCustColorSunBack != Color.Empty) ? this._CEnv.CalCustColorSunBack : Color.White);
			this.LblCalColorSunText.BackColor = ((this._CEnv.CalCustColorSunText != Color.Empty) ? this._CEnv.CalCustColorSunText : Color.White);
			this.LblCalColorNowBack.BackColor = ((this._CEnv.CalCustColorNowBack != Color.Empty) ? this._CEnv.CalCustColorNowBack : Color.White);
		}
		
		/// <summary>
		/// Enables or disables the calendar, import and theme sections together, following the
		/// master checkbox.
		/// </summary>
		private void ChkUseCalendar_CheckedChanged(object sender, EventArgs e)
		{
			this.GbxCal.Enabled = this.ChkUseCalendar.Checked;
			this.GbxGgl.Enabled = this.ChkUseCalendar.Checked;
			this.PnlThema.Enabled = this.ChkUseCalendar.Checked;
		}
		
		private void CalDesign_CheckedChanged(object sender, EventArgs e)
		{
			this.SetCalPreview(true);
		}
		
		/// <summary>
		/// Shared handler for the display-type, weekday, first-day and theme lists. The colour
		/// swatches are editable only for the custom theme (position 5). The first-day choice is
		/// editable only for display type 0.
		/// </summary>
		private void CalDesign_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.PnlCalColor.Enabled = (this.CmbCalThemaColor.SelectedIndex == 5);
			this.CmbCalFirstWeek.Enabled = (this.CmbCalDispType_SelectedIndex == 0);
			// Display types 4 and 5 disable the weekday-name option. Any type id not listed here
			// leaves that control's enabled state unchanged.
			switch (this.CmbCalDispType_SelectedIndex)
			{
			case 0:
			case 1:
			case 2:
			case 3:
				this.CmbCalDispWeek.Enabled = true;
				break;
			case 4:
			case 5:
				this.CmbCalDispWeek.Enabled = false;
				break;
			}
			// The multi-month count and wrap settings apply only to display types 0, 1, 4 and 5;
			// types 2 and 3 disable them.
			switch (this.CmbCalDispType_SelectedIndex)
			{
			case 0:
			case 1:
			case 4:
			case 5:
				this.NudCalMultiMonth.Enabled = true;
				this.NudCalMultiMonthBreak.Enabled = true;
				break;
			case 2:
			case 3:
				this.NudCalMultiMonth.Enabled = false;
				this.NudCalMultiMonthBreak.Enabled = false;
				break;
			}
			// Refreshes the swatches from the selected theme before the preview is redrawn.
			this.SetCalThemaColor(this.CmbIdToCalThemaId(this.CmbCalThemaColor.SelectedIndex));
			this.SetCalPreview(true);
		}
		
		private void CalDesign_ValueChanged(object sender, EventArgs e)
		{
			this.SetCalPreview(true);
		}
		
		/// <summary>
		/// Each swatch handler below follows the same pattern. It opens a colour dialog seeded with
		/// the current swatch colour and acts only when a different colour comes back. It then
		/// stores that colour in both the swatch and the matching custom colour in _CEnv, and
		/// redraws the preview without GetEnv, since GetEnv does not copy these colours.
		/// </summary>
		private void LblCalColorHedBack_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorHedBack.BackColor);
			if (color != this.LblCalColorHedBack.BackColor)
			{
				this.LblCalColorHedBack.BackColor = color;
				this._CEnv.CalCustColorHedBack = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorHedText_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorHedText.BackColor);
			if (color != this.LblCalColorHedText.BackColor)
			{
				this.LblCalColorHedText.BackColor = color;
				this._CEnv.CalCustColorHedText = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorBorder_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorBorder.BackColor);
			if (color != this.LblCalColorBorder.BackColor)
			{
				this.LblCalColorBorder.BackColor = color;
				this._CEnv.CalCustColorBorder = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorNmlBack_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorNmlBack.BackColor);
			if (color != this.LblCalColorNmlBack.BackColor)
			{
				this.LblCalColorNmlBack.BackColor = color;
				this._CEnv.CalCustColorNmlBack = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorNmlText_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorNmlText.BackColor);
			if (color != this.LblCalColorNmlText.BackColor)
			{
				this.LblCalColorNmlText.BackColor = color;
				this._CEnv.CalCustColorNmlText = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorSatBack_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorSatBack.BackColor);
			if (color != this.LblCalColorSatBack.BackColor)
			{
				this.LblCalColorSatBack.BackColor = color;
				this._CEnv.CalCustColorSatBack = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorSatText_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorSatText.BackColor);
			if (color != this.LblCalColorSatText.BackColor)
			{
				this.LblCalColorSatText.BackColor = color;
				this._CEnv.CalCustColorSatText = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorSunBack_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorSunBack.BackColor);
			if (color != this.LblCalColorSunBack.BackColor)
			{
				this.LblCalColorSunBack.BackColor = color;
				this._CEnv.CalCustColorSunBack = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorSunText_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorSunText.BackColor);
			if (color != this.LblCalColorSunText.BackColor)
			{
				this.LblCalColorSunText.BackColor = color;
				this._CEnv.CalCustColorSunText = color;
				this.SetCalPreview(false);
			}
		}
		
		private void LblCalColorNowBack_Click(object sender, EventArgs e)
		{
			Color color = Util.OpenColorDialog(this.ParentForm, this.LblCalColorNowBack.BackColor);
			if (color != this.LblCalColorNowBack.BackColor)
			{
				this.LblCalColorNowBack.BackColor = color;
				this._CEnv.CalCustColorNowBack = color;
				this.SetCalPreview(false);
			}
		}
		
		/// <summary>
		/// Updates only the percentage text, at 5% per step. The trackbar has no preview handler,
		/// so opacity changes reach _CEnv only on the next GetEnv.
		/// </summary>
		private void TbrCalOpacityVal_ValueChanged(object sender, EventArgs e)
		{
			this.LblCalOpacityVal.Text = (this.TbrCalOpacityVal.Value * 5).ToString() + "%";
		}
		
		/// <summary>
		/// Disposes the designer container when disposing is true, then lets the base class release
		/// the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds and lays out the page's controls and wires their events. The font button, the
		/// swatches, the preview paint handler and the controls whose changes refresh the preview
		/// (display type, weekday, first day, theme, margins, multi-month, round corners and
		/// border) are hooked up here. Window mode, edge action, tray icon and the opacity checkbox
		/// have no change handler. Both margin boxes allow -100 to 100.
		/// </summary>
		private void InitializeComponent()
		{
			this.ChkUseCalendar = new System.Windows.Forms.CheckBox();
			this.ChkCalDrawBorder = new System.Windows.Forms.CheckBox();
			this.GbxCal = new System.Windows.Forms.GroupBox();
			this.CmbCalSideAct = new System.Windows.Forms.ComboBox();
			this.label84 = new System.Windows.Forms.Label();
			this.label77 = new System.Windows.Forms.Label();
			this.label78 = new System.Windows.Forms.Label();
			this.NudCalMultiMonthBreak = new System.Windows.Forms.NumericUpDown();
			this.label76 = new System.Windows.Forms.Label();
			this.NudCalMultiMonth = new System.Windows.Forms.NumericUpDown();
			this.label75 = new System.Windows.Forms.Label();
			this.ChkCalAlwaysTray = new System.Windows.Forms.CheckBox();
			this.label41 = new System.Windows.Forms.Label();
			this.CmbCalDispWeek = new System.Windows.Forms.ComboBox();
			this.ChkCalRoundWnd = new System.Windows.Forms.CheckBox();
			this.PnlCalOpacityWnd = new System.Windows.Forms.Panel();
			this.ChkCalOpacityWnd = new System.Windows.Forms.CheckBox();
			this.LblCalOpacityVal = new System.Windows.Forms.Label();
			this.TbrCalOpacityVal = new System.Windows.Forms.TrackBar();
			this.label47 = new System.Windows.Forms.Label();
			this.CmbCalFirstWeek = new System.Windows.Forms.ComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.CmbCalWndMode = new System.Windows.Forms.ComboBox();
			this.BtnCalFont = new System.Windows.Forms.Button();
			this.TbxCalFont = new System.Windows.Forms.TextBox();
			this.TbxCalFontSize = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.CmbCalDispType = new System.Windows.Forms.ComboBox();
			this.GbxGgl = new System.Windows.Forms.GroupBox();
			this.label67 = new System.Windows.Forms.Label();
			this.label66 = new System.Windows.Forms.Label();
			this.TbxCalGglUrl = new System.Windows.Forms.TextBox();
			this.TbxCalGglUrl3 = new System.Windows.Forms.TextBox();
			this.label40 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.TbxCalGglHoliday = new System.Windows.Forms.TextBox();
			this.TbxCalGglUrl2 = new System.Windows.Forms.TextBox();
			this.PnlCalColor = new System.Windows.Forms.Panel();
			this.label38 = new System.Windows.Forms.Label();
			this.LblCalColorNowBack = new System.Windows.Forms.Label();
			this.LblCalColorBorder = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label61 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.LblCalColorNmlBack = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.LblCalColorSunText = new System.Windows.Forms.Label();
			this.LblCalColorSunBack = new System.Windows.Forms.Label();
			this.LblCalColorSatText = new System.Windows.Forms.Label();
			this.LblCalColorSatBack = new System.Windows.Forms.Label();
			this.LblCalColorNmlText = new System.Windows.Forms.Label();
			this.LblCalColorHedText = new System.Windows.Forms.Label();
			this.LblCalColorHedBack = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.PnlThema = new System.Windows.Forms.Panel();
			this.NudCalMarginY = new System.Windows.Forms.NumericUpDown();
			this.label25 = new System.Windows.Forms.Label();
			this.NudCalMarginX = new System.Windows.Forms.NumericUpDown();
			this.label46 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.CmbCalThemaColor = new System.Windows.Forms.ComboBox();
			this.PnlPrevCal = new PanelEx();
			this.GbxCal.SuspendLayout();
			this.NudCalMultiMonthBreak.BeginInit();
			this.NudCalMultiMonth.BeginInit();
			this.PnlCalOpacityWnd.SuspendLayout();
			this.TbrCalOpacityVal.BeginInit();
			this.GbxGgl.SuspendLayout();
			this.PnlCalColor.SuspendLayout();
			this.PnlThema.SuspendLayout();
			this.NudCalMarginY.BeginInit();
			this.NudCalMarginX.BeginInit();
			base.SuspendLayout();
			this.ChkUseCalendar.Location = new System.Drawing.Point(20, 10);
			this.ChkUseCalendar.Name = "ChkUseCalendar";
			this.ChkUseCalendar.Size = new System.Drawing.Size(150, 15);
			this.ChkUseCalendar.TabIndex = 9;
			this.ChkUseCalendar.Text = "カレンダー機能を使用する";
			this.ChkUseCalendar.UseVisualStyleBackColor = true;
			this.ChkUseCalendar.CheckedChanged += new EventHandler(this.ChkUseCalendar_CheckedChanged);
			this.ChkCalDrawBorder.Location = new System.Drawing.Point(205, 345);
			this.ChkCalDrawBorder.Name = "ChkCalDrawBorder";
			this.ChkCalDrawBorder.Size = new System.Drawing.Size(80, 15);
			this.ChkCalDrawBorder.TabIndex = 13;
			this.ChkCalDrawBorder.Text = "枠線描画";
			this.ChkCalDrawBorder.UseVisualStyleBackColor = true;
			this.ChkCalDrawBorder.CheckedChanged += new EventHandler(this.CalDesign_CheckedChanged);
			this.GbxCal.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.GbxCal.Controls.Add(this.CmbCalSideAct);
			this.GbxCal.Controls.Add(this.label84);
			this.GbxCal.Controls.Add(this.label77);
			this.GbxCal.Controls.Add(this.label78);
			this.GbxCal.Controls.Add(this.NudCalMultiMonthBreak);
			this.GbxCal.Controls.Add(this.label76);
			this.GbxCal.Controls.Add(this.NudCalMultiMonth);
			this.GbxCal.Controls.Add(this.label75);
			this.GbxCal.Controls.Add(this.ChkCalAlwaysTray);
			this.GbxCal.Controls.Add(this.label41);
			this.GbxCal.Controls.Add(this.CmbCalDispWeek);
			this.GbxCal.Controls.Add(this.ChkCalRoundWnd);
			this.GbxCal.Controls.Add(this.PnlCalOpacityWnd);
			this.GbxCal.Controls.Add(this.label47);
			this.GbxCal.Controls.Add(this.CmbCalFirstWeek);
			this.GbxCal.Controls.Add(this.label22);
			this.GbxCal.Controls.Add(this.CmbCalWndMode);
			this.GbxCal.Controls.Add(this.BtnCalFont);
			this.GbxCal.Controls.Add(this.TbxCalFont);
			this.GbxCal.Controls.Add(this.TbxCalFontSize);
			this.GbxCal.Controls.Add(this.label19);
			this.GbxCal.Controls.Add(this.CmbCalDispType);
			this.GbxCal.Location = new System.Drawing.Point(10, 10);
			this.GbxCal.Name = "GbxCal";
			this.GbxCal.Size = new System.Drawing.Size(615, 175);
			this.GbxCal.TabIndex = 8;
			this.GbxCal.TabStop = false;
			this.CmbCalSideAct.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbCalSideAct.FormattingEnabled = true;
			this.CmbCalSideAct.Items.AddRange(new object[]
			{
				"－",
				"画面端に吸着する",
				"画面端で自動で隠す"
			});
			this.CmbCalSideAct.Location = new System.Drawing.Point(440, 45);
			this.CmbCalSideAct.Name = "CmbCalSideAct";
			this.CmbCalSideAct.Size = new System.Drawing.Size(130, 20);
			this.CmbCalSideAct.TabIndex = 18;
			this.label84.Location = new System.Drawing.Point(330, 45);
			this.label84.Name = "label84";
			this.label84.Size = new System.Drawing.Size(105, 20);
			this.label84.TabIndex = 17;
			this.label84.Text = "画面端動作";
			this.label84.TextAlign = ContentAlignment.MiddleRight;
			this.label77.Location = new System.Drawing.Point(15, 145);
			this.label77.Name = "label77";
			this.label77.Size = new System.Drawing.Size(105, 20);
			this.label77.TabIndex = 12;
			this.label77.Text = "カレンダー";
			this.label77.TextAlign = ContentAlignment.MiddleRight;
			this.label78.Location = new System.Drawing.Point(180, 140);
			this.label78.Name = "label78";
			this.label78.Size = new System.Drawing.Size(115, 30);
			this.label78.TabIndex = 14;
			this.label78.Text = "ヶ月で折り返す\r\n（0は折り返さない）";
			this.label78.TextAlign = ContentAlignment.MiddleLeft;
			this.NudCalMultiMonthBreak.ImeMode = ImeMode.Disable;
			this.NudCalMultiMonthBreak.Location = new System.Drawing.Point(125, 145);
			this.NudCalMultiMonthBreak.Maximum = new decimal(new int[]
			{
				6,
				0,
				0,
				0
			});
			this.NudCalMultiMonthBreak.Name = "NudCalMultiMonthBreak";
			this.NudCalMultiMonthBreak.Size = new System.Drawing.Size(50, 19);
			this.NudCalMultiMonthBreak.TabIndex = 13;
			this.NudCalMultiMonthBreak.TextAlign = HorizontalAlignment.Right;
			this.NudCalMultiMonthBreak.ValueChanged += new EventHandler(this.CalDesign_ValueChanged);
			this.label76.Location = new System.Drawing.Point(180, 120);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(80, 20);
			this.label76.TabIndex = 11;
			this.label76.Text = "ヶ月表示する";
			this.label76.TextAlign = ContentAlignment.MiddleLeft;
			this.NudCalMultiMonth.ImeMode = ImeMode.Disable;
			this.NudCalMultiMonth.Location = new System.Drawing.Point(125, 120);
			this.NudCalMultiMonth.Maximum = new decimal(new int[]
			{
				12,
				0,
				0,
				0
			});
			this.NudCalMultiMonth.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.NudCalMultiMonth.Name = "NudCalMultiMonth";
			this.NudCalMultiMonth.Size = new System.Drawing.Size(50, 19);
			this.NudCalMultiMonth.TabIndex = 10;
			this.NudCalMultiMonth.TextAlign = HorizontalAlignment.Right;
			this.NudCalMultiMonth.Value = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.NudCalMultiMonth.ValueChanged += new EventHandler(this.CalDesign_ValueChanged);
			this.label75.Location = new System.Drawing.Point(40, 120);
			this.label75.Name = "label75";
			this.label75.Size = new System.Drawing.Size(80, 20);
			this.label75.TabIndex = 9;
			this.label75.Text = "複数月表示";
			this.label75.TextAlign = ContentAlignment.MiddleRight;
			this.ChkCalAlwaysTray.Location = new System.Drawing.Point(325, 95);
			this.ChkCalAlwaysTray.Name = "ChkCalAlwaysTray";
			this.ChkCalAlwaysTray.Size = new System.Drawing.Size(174, 20);
			this.ChkCalAlwaysTray.TabIndex = 20;
			this.ChkCalAlwaysTray.Text = "常にタスクトレイアイコンを表示";
			this.ChkCalAlwaysTray.UseVisualStyleBackColor = true;
			this.label41.Location = new System.Drawing.Point(10, 70);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(110, 20);
			this.label41.TabIndex = 5;
			this.label41.Text = "曜日表示";
			this.label41.TextAlign = ContentAlignment.MiddleRight;
			this.CmbCalDispWeek.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbCalDispWeek.FormattingEnabled = true;
			this.CmbCalDispWeek.Items.AddRange(new object[]
			{
				"表示しない",
				"日本語",
				"英語"
			});
			this.CmbCalDispWeek.Location = new System.Drawing.Point(125, 70);
			this.CmbCalDispWeek.Name = "CmbCalDispWeek";
			this.CmbCalDispWeek.Size = new System.Drawing.Size(130, 20);
			this.CmbCalDispWeek.TabIndex = 6;
			this.CmbCalDispWeek.SelectedIndexChanged += new EventHandler(this.CalDesign_SelectedIndexChanged);
			this.ChkCalRoundWnd.Location = new System.Drawing.Point(325, 70);
			this.ChkCalRoundWnd.Name = "ChkCalRoundWnd";
			this.ChkCalRoundWnd.Size = new System.Drawing.Size(145, 20);
			this.ChkCalRoundWnd.TabIndex = 19;
			this.ChkCalRoundWnd.Text = "ウインドウの角を丸める";
			this.ChkCalRoundWnd.UseVisualStyleBackColor = true;
			this.ChkCalRoundWnd.CheckedChanged += new EventHandler(this.CalDesign_CheckedChanged);
			this.PnlCalOpacityWnd.Controls.Add(this.ChkCalOpacityWnd);
			this.PnlCalOpacityWnd.Controls.Add(this.LblCalOpacityVal);
			this.PnlCalOpacityWnd.Controls.Add(this.TbrCalOpacityVal);
			this.PnlCalOpacityWnd.Location = new System.Drawing.Point(325, 120);
			this.PnlCalOpacityWnd.Name = "PnlCalOpacityWnd";
			this.PnlCalOpacityWnd.Size = new System.Drawing.Size(200, 45);
			this.PnlCalOpacityWnd.TabIndex = 13;
			this.ChkCalOpacityWnd.Location = new System.Drawing.Point(0, 0);
			this.ChkCalOpacityWnd.Name = "ChkCalOpacityWnd";
			this.ChkCalOpacityWnd.Size = new System.Drawing.Size(115, 20);
			this.ChkCalOpacityWnd.TabIndex = 0;
			this.ChkCalOpacityWnd.Text = "半透明ウインドウ";
			this.ChkCalOpacityWnd.UseVisualStyleBackColor = true;
			this.LblCalOpacityVal.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.LblCalOpacityVal.Location = new System.Drawing.Point(150, 0);
			this.LblCalOpacityVal.Name = "LblCalOpacityVal";
			this.LblCalOpacityVal.Size = new System.Drawing.Size(50, 20);
			this.LblCalOpacityVal.TabIndex = 1;
			this.LblCalOpacityVal.Text = "100%";
			this.LblCalOpacityVal.TextAlign = ContentAlignment.MiddleRight;
			this.TbrCalOpacityVal.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.TbrCalOpacityVal.Location = new System.Drawing.Point(0, 20);
			this.TbrCalOpacityVal.Maximum = 20;
			this.TbrCalOpacityVal.Name = "TbrCalOpacityVal";
			this.TbrCalOpacityVal.Size = new System.Drawing.Size(200, 45);
			this.TbrCalOpacityVal.TabIndex = 2;
			this.TbrCalOpacityVal.ValueChanged += new EventHandler(this.TbrCalOpacityVal_ValueChanged);
			this.label47.Location = new System.Drawing.Point(10, 95);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(110, 20);
			this.label47.TabIndex = 7;
			this.label47.Text = "週の始まり";
			this.label47.TextAlign = ContentAlignment.MiddleRight;
			this.CmbCalFirstWeek.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbCalFirstWeek.FormattingEnabled = true;
			this.CmbCalFirstWeek.Items.AddRange(new object[]
			{
				"日曜日",
				"月曜日"
			});
			this.CmbCalFirstWeek.Location = new System.Drawing.Point(125, 95);
			this.CmbCalFirstWeek.Name = "CmbCalFirstWeek";
			this.CmbCalFirstWeek.Size = new System.Drawing.Size(130, 20);
			this.CmbCalFirstWeek.TabIndex = 8;
			this.CmbCalFirstWeek.SelectedIndexChanged += new EventHandler(this.CalDesign_SelectedIndexChanged);
			this.label22.Location = new System.Drawing.Point(325, 20);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(110, 20);
			this.label22.TabIndex = 15;
			this.label22.Text = "ウインドウ位置";
			this.label22.TextAlign = ContentAlignment.MiddleRight;
			this.CmbCalWndMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbCalWndMode.FormattingEnabled = true;
			this.CmbCalWndMode.Items.AddRange(new object[]
			{
				"－",
				"常に手前に表示",
				"常に背面に表示"
			});
			this.CmbCalWndMode.Location = new System.Drawing.Point(440, 20);
			this.CmbCalWndMode.Name = "CmbCalWndMode";
			this.CmbCalWndMode.Size = new System.Drawing.Size(130, 20);
			this.CmbCalWndMode.TabIndex = 16;
			this.BtnCalFont.Location = new System.Drawing.Point(15, 20);
			this.BtnCalFont.Name = "BtnCalFont";
			this.BtnCalFont.Size = new System.Drawing.Size(105, 20);
			this.BtnCalFont.TabIndex = 0;
			this.BtnCalFont.Text = "カレンダーフォント";
			this.BtnCalFont.UseVisualStyleBackColor = true;
			this.BtnCalFont.Click += new EventHandler(this.BtnCalFont_Click);
			this.TbxCalFont.Location = new System.Drawing.Point(125, 20);
			this.TbxCalFont.Name = "TbxCalFont";
			this.TbxCalFont.ReadOnly = true;
			this.TbxCalFont.Size = new System.Drawing.Size(130, 19);
			this.TbxCalFont.TabIndex = 1;
			this.TbxCalFontSize.Location = new System.Drawing.Point(255, 20);
			this.TbxCalFontSize.Name = "TbxCalFontSize";
			this.TbxCalFontSize.ReadOnly = true;
			this.TbxCalFontSize.Size = new System.Drawing.Size(40, 19);
			this.TbxCalFontSize.TabIndex = 2;
			this.TbxCalFontSize.TextAlign = HorizontalAlignment.Right;
			this.label19.Location = new System.Drawing.Point(10, 45);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(110, 20);
			this.label19.TabIndex = 3;
			this.label19.Text = "表示形式";
			this.label19.TextAlign = ContentAlignment.MiddleRight;
			this.CmbCalDispType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbCalDispType.FormattingEnabled = true;
			this.CmbCalDispType.Location = new System.Drawing.Point(125, 45);
			this.CmbCalDispType.Name = "CmbCalDispType";
			this.CmbCalDispType.Size = new System.Drawing.Size(170, 20);
			this.CmbCalDispType.TabIndex = 4;
			this.CmbCalDispType.SelectedIndexChanged += new EventHandler(this.CalDesign_SelectedIndexChanged);
			this.GbxGgl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.GbxGgl.Controls.Add(this.label67);
			this.GbxGgl.Controls.Add(this.label66);
			this.GbxGgl.Controls.Add(this.TbxCalGglUrl);
			this.GbxGgl.Controls.Add(this.TbxCalGglUrl3);
			this.GbxGgl.Controls.Add(this.label40);
			this.GbxGgl.Controls.Add(this.label39);
			this.GbxGgl.Controls.Add(this.TbxCalGglHoliday);
			this.GbxGgl.Controls.Add(this.TbxCalGglUrl2);
			this.GbxGgl.Location = new System.Drawing.Point(10, 190);
			this.GbxGgl.Name = "GbxGgl";
			this.GbxGgl.Size = new System.Drawing.Size(615, 90);
			this.GbxGgl.TabIndex = 10;
			this.GbxGgl.TabStop = false;
			this.GbxGgl.Text = "Googleカレンダー取込";
			this.label67.Location = new System.Drawing.Point(20, 60);
			this.label67.Name = "label67";
			this.label67.Size = new System.Drawing.Size(140, 20);
			this.label67.TabIndex = 4;
			this.label67.Text = "iCal形式の非公開URL (3)";
			this.label67.TextAlign = ContentAlignment.MiddleRight;
			this.label66.Location = new System.Drawing.Point(10, 40);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(150, 20);
			this.label66.TabIndex = 2;
			this.label66.Text = "iCal形式の非公開URL (2)";
			this.label66.TextAlign = ContentAlignment.MiddleRight;
			this.TbxCalGglUrl.Location = new System.Drawing.Point(165, 20);
			this.TbxCalGglUrl.Name = "TbxCalGglUrl";
			this.TbxCalGglUrl.PasswordChar = '●';
			this.TbxCalGglUrl.Size = new System.Drawing.Size(130, 19);
			this.TbxCalGglUrl.TabIndex = 1;
			this.TbxCalGglUrl3.Location = new System.Drawing.Point(165, 60);
			this.TbxCalGglUrl3.Name = "TbxCalGglUrl3";
			this.TbxCalGglUrl3.PasswordChar = '●';
			this.TbxCalGglUrl3.Size = new System.Drawing.Size(130, 19);
			this.TbxCalGglUrl3.TabIndex = 5;
			this.label40.Location = new System.Drawing.Point(300, 20);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(135, 20);
			this.label40.TabIndex = 6;
			this.label40.Text = "祝日iCal形式の公開URL";
			this.label40.TextAlign = ContentAlignment.MiddleRight;
			this.label39.Location = new System.Drawing.Point(10, 20);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(150, 20);
			this.label39.TabIndex = 0;
			this.label39.Text = "iCal形式の非公開URL (1)";
			this.label39.TextAlign = ContentAlignment.MiddleRight;
			this.TbxCalGglHoliday.Location = new System.Drawing.Point(440, 20);
			this.TbxCalGglHoliday.Name = "TbxCalGglHoliday";
			this.TbxCalGglHoliday.PasswordChar = '●';
			this.TbxCalGglHoliday.Size = new System.Drawing.Size(130, 19);
			this.TbxCalGglHoliday.TabIndex = 7;
			this.TbxCalGglUrl2.Location = new System.Drawing.Point(165, 40);
			this.TbxCalGglUrl2.Name = "TbxCalGglUrl2";
			this.TbxCalGglUrl2.PasswordChar = '●';
			this.TbxCalGglUrl2.Size = new System.Drawing.Size(130, 19);
			this.TbxCalGglUrl2.TabIndex = 3;
			this.PnlCalColor.Controls.Add(this.label38);
			this.PnlCalColor.Controls.Add(this.LblCalColorNowBack);
			this.PnlCalColor.Controls.Add(this.LblCalColorBorder);
			this.PnlCalColor.Controls.Add(this.label23);
			this.PnlCalColor.Controls.Add(this.label61);
			this.PnlCalColor.Controls.Add(this.label24);
			this.PnlCalColor.Controls.Add(this.LblCalColorNmlBack);
			this.PnlCalColor.Controls.Add(this.label26);
			this.PnlCalColor.Controls.Add(this.label34);
			this.PnlCalColor.Controls.Add(this.label35);
			this.PnlCalColor.Controls.Add(this.label36);
			this.PnlCalColor.Controls.Add(this.label37);
			this.PnlCalColor.Controls.Add(this.LblCalColorSunText);
			this.PnlCalColor.Controls.Add(this.LblCalColorSunBack);
			this.PnlCalColor.Controls.Add(this.LblCalColorSatText);
			this.PnlCalColor.Controls.Add(this.LblCalColorSatBack);
			this.PnlCalColor.Controls.Add(this.LblCalColorNmlText);
			this.PnlCalColor.Controls.Add(this.LblCalColorHedText);
			this.PnlCalColor.Controls.Add(this.LblCalColorHedBack);
			this.PnlCalColor.Controls.Add(this.label45);
			this.PnlCalColor.Location = new System.Drawing.Point(10, 315);
			this.PnlCalColor.Name = "PnlCalColor";
			this.PnlCalColor.Size = new System.Drawing.Size(190, 155);
			this.PnlCalColor.TabIndex = 12;
			this.label38.Location = new System.Drawing.Point(10, 135);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(110, 15);
			this.label38.TabIndex = 18;
			this.label38.Text = "本日背景色";
			this.label38.TextAlign = ContentAlignment.MiddleRight;
			this.LblCalColorNowBack.BackColor = Color.FromArgb(255, 255, 192);
			this.LblCalColorNowBack.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorNowBack.Location = new System.Drawing.Point(125, 135);
			this.LblCalColorNowBack.Name = "LblCalColorNowBack";
			this.LblCalColorNowBack.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorNowBack.TabIndex = 19;
			this.LblCalColorNowBack.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorNowBack.Click += new EventHandler(this.LblCalColorNowBack_Click);
			this.LblCalColorBorder.BackColor = SystemColors.ActiveBorder;
			this.LblCalColorBorder.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorBorder.Location = new System.Drawing.Point(125, 30);
			this.LblCalColorBorder.Name = "LblCalColorBorder";
			this.LblCalColorBorder.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorBorder.TabIndex = 5;
			this.LblCalColorBorder.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorBorder.Click += new EventHandler(this.LblCalColorBorder_Click);
			this.label23.Location = new System.Drawing.Point(10, 45);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(110, 15);
			this.label23.TabIndex = 6;
			this.label23.Text = "平日背景色";
			this.label23.TextAlign = ContentAlignment.MiddleRight;
			this.label61.Location = new System.Drawing.Point(10, 30);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(110, 15);
			this.label61.TabIndex = 4;
			this.label61.Text = "枠線・区切線色";
			this.label61.TextAlign = ContentAlignment.MiddleRight;
			this.label24.Location = new System.Drawing.Point(10, 120);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(110, 15);
			this.label24.TabIndex = 16;
			this.label24.Text = "日曜・祝日文字色";
			this.label24.TextAlign = ContentAlignment.MiddleRight;
			this.LblCalColorNmlBack.BackColor = SystemColors.Window;
			this.LblCalColorNmlBack.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorNmlBack.Location = new System.Drawing.Point(125, 45);
			this.LblCalColorNmlBack.Name = "LblCalColorNmlBack";
			this.LblCalColorNmlBack.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorNmlBack.TabIndex = 7;
			this.LblCalColorNmlBack.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorNmlBack.Click += new EventHandler(this.LblCalColorNmlBack_Click);
			this.label26.Location = new System.Drawing.Point(10, 105);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(110, 15);
			this.label26.TabIndex = 14;
			this.label26.Text = "日曜・祝日背景色";
			this.label26.TextAlign = ContentAlignment.MiddleRight;
			this.label34.Location = new System.Drawing.Point(10, 90);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(110, 15);
			this.label34.TabIndex = 12;
			this.label34.Text = "土曜文字色";
			this.label34.TextAlign = ContentAlignment.MiddleRight;
			this.label35.Location = new System.Drawing.Point(10, 75);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(110, 15);
			this.label35.TabIndex = 10;
			this.label35.Text = "土曜背景色";
			this.label35.TextAlign = ContentAlignment.MiddleRight;
			this.label36.Location = new System.Drawing.Point(10, 60);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(110, 15);
			this.label36.TabIndex = 8;
			this.label36.Text = "平日文字色";
			this.label36.TextAlign = ContentAlignment.MiddleRight;
			this.label37.Location = new System.Drawing.Point(10, 15);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(110, 15);
			this.label37.TabIndex = 2;
			this.label37.Text = "ヘッダ文字色";
			this.label37.TextAlign = ContentAlignment.MiddleRight;
			this.LblCalColorSunText.BackColor = Color.Red;
			this.LblCalColorSunText.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorSunText.Location = new System.Drawing.Point(125, 120);
			this.LblCalColorSunText.Name = "LblCalColorSunText";
			this.LblCalColorSunText.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorSunText.TabIndex = 17;
			this.LblCalColorSunText.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorSunText.Click += new EventHandler(this.LblCalColorSunText_Click);
			this.LblCalColorSunBack.BackColor = Color.MistyRose;
			this.LblCalColorSunBack.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorSunBack.Location = new System.Drawing.Point(125, 105);
			this.LblCalColorSunBack.Name = "LblCalColorSunBack";
			this.LblCalColorSunBack.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorSunBack.TabIndex = 15;
			this.LblCalColorSunBack.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorSunBack.Click += new EventHandler(this.LblCalColorSunBack_Click);
			this.LblCalColorSatText.BackColor = Color.Blue;
			this.LblCalColorSatText.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorSatText.Location = new System.Drawing.Point(125, 90);
			this.LblCalColorSatText.Name = "LblCalColorSatText";
			this.LblCalColorSatText.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorSatText.TabIndex = 13;
			this.LblCalColorSatText.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorSatText.Click += new EventHandler(this.LblCalColorSatText_Click);
			this.LblCalColorSatBack.BackColor = Color.LightCyan;
			this.LblCalColorSatBack.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorSatBack.Location = new System.Drawing.Point(125, 75);
			this.LblCalColorSatBack.Name = "LblCalColorSatBack";
			this.LblCalColorSatBack.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorSatBack.TabIndex = 11;
			this.LblCalColorSatBack.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorSatBack.Click += new EventHandler(this.LblCalColorSatBack_Click);
			this.LblCalColorNmlText.BackColor = SystemColors.WindowText;
			this.LblCalColorNmlText.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorNmlText.Location = new System.Drawing.Point(125, 60);
			this.LblCalColorNmlText.Name = "LblCalColorNmlText";
			this.LblCalColorNmlText.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorNmlText.TabIndex = 9;
			this.LblCalColorNmlText.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorNmlText.Click += new EventHandler(this.LblCalColorNmlText_Click);
			this.LblCalColorHedText.BackColor = Color.White;
			this.LblCalColorHedText.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorHedText.Location = new System.Drawing.Point(125, 15);
			this.LblCalColorHedText.Name = "LblCalColorHedText";
			this.LblCalColorHedText.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorHedText.TabIndex = 3;
			this.LblCalColorHedText.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorHedText.Click += new EventHandler(this.LblCalColorHedText_Click);
			this.LblCalColorHedBack.BackColor = SystemColors.ControlDark;
			this.LblCalColorHedBack.BorderStyle = BorderStyle.FixedSingle;
			this.LblCalColorHedBack.Location = new System.Drawing.Point(125, 0);
			this.LblCalColorHedBack.Name = "LblCalColorHedBack";
			this.LblCalColorHedBack.Size = new System.Drawing.Size(65, 15);
			this.LblCalColorHedBack.TabIndex = 1;
			this.LblCalColorHedBack.TextAlign = ContentAlignment.MiddleCenter;
			this.LblCalColorHedBack.Click += new EventHandler(this.LblCalColorHedBack_Click);
			this.label45.Location = new System.Drawing.Point(10, 0);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(110, 15);
			this.label45.TabIndex = 0;
			this.label45.Text = "ヘッダ背景色";
			this.label45.TextAlign = ContentAlignment.MiddleRight;
			this.label50.Location = new System.Drawing.Point(290, 315);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(60, 20);
			this.label50.TabIndex = 14;
			this.label50.Text = "プレビュー";
			this.label50.TextAlign = ContentAlignment.MiddleLeft;
			this.PnlThema.Controls.Add(this.NudCalMarginY);
			this.PnlThema.Controls.Add(this.label25);
			this.PnlThema.Controls.Add(this.NudCalMarginX);
			this.PnlThema.Controls.Add(this.label46);
			this.PnlThema.Controls.Add(this.label49);
			this.PnlThema.Controls.Add(this.CmbCalThemaColor);
			this.PnlThema.Location = new System.Drawing.Point(10, 285);
			this.PnlThema.Name = "PnlThema";
			this.PnlThema.Size = new System.Drawing.Size(615, 30);
			this.PnlThema.TabIndex = 11;
			this.NudCalMarginY.ImeMode = ImeMode.Disable;
			this.NudCalMarginY.Location = new System.Drawing.Point(520, 5);
			this.NudCalMarginY.Minimum = new decimal(new int[]
			{
				100,
				0,
				0,
				-2147483648
			});
			this.NudCalMarginY.Name = "NudCalMarginY";
			this.NudCalMarginY.Size = new System.Drawing.Size(50, 19);
			this.NudCalMarginY.TabIndex = 5;
			this.NudCalMarginY.TextAlign = HorizontalAlignment.Right;
			this.NudCalMarginY.Value = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			this.NudCalMarginY.ValueChanged += new EventHandler(this.CalDesign_ValueChanged);
			this.label25.Location = new System.Drawing.Point(430, 5);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(85, 20);
			this.label25.TabIndex = 4;
			this.label25.Text = "日付上下余白";
			this.label25.TextAlign = ContentAlignment.MiddleRight;
			this.NudCalMarginX.ImeMode = ImeMode.Disable;
			this.NudCalMarginX.Location = new System.Drawing.Point(365, 5);
			this.NudCalMarginX.Minimum = new decimal(new int[]
			{
				100,
				0,
				0,
				-2147483648
			});
			this.NudCalMarginX.Name = "NudCalMarginX";
			this.NudCalMarginX.Size = new System.Drawing.Size(50, 19);
			this.NudCalMarginX.TabIndex = 3;
			this.NudCalMarginX.TextAlign = HorizontalAlignment.Right;
			this.NudCalMarginX.Value = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			this.NudCalMarginX.ValueChanged += new EventHandler(this.CalDesign_ValueChanged);
			this.label46.Location = new System.Drawing.Point(275, 5);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(85, 20);
			this.label46.TabIndex = 2;
			this.label46.Text = "日付左右余白";
			this.label46.TextAlign = ContentAlignment.MiddleRight;
			this.label49.Location = new System.Drawing.Point(10, 5);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(110, 20);
			this.label49.TabIndex = 0;
			this.label49.Text = "テーマカラー";
			this.label49.TextAlign = ContentAlignment.MiddleRight;
			this.CmbCalThemaColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbCalThemaColor.FormattingEnabled = true;
			this.CmbCalThemaColor.Items.AddRange(new object[]
			{
				"ライト",
				"ダーク",
				"マイカ（ライト）",
				"マイカ（ダーク）",
				"アクリル",
				"カスタム"
			});
			this.CmbCalThemaColor.Location = new System.Drawing.Point(125, 5);
			this.CmbCalThemaColor.Name = "CmbCalThemaColor";
			this.CmbCalThemaColor.Size = new System.Drawing.Size(65, 20);
			this.CmbCalThemaColor.TabIndex = 1;
			this.CmbCalThemaColor.SelectedIndexChanged += new EventHandler(this.CalDesign_SelectedIndexChanged);
			this.PnlPrevCal.Location = new System.Drawing.Point(290, 335);
			this.PnlPrevCal.Name = "PnlPrevCal";
			this.PnlPrevCal.Size = new System.Drawing.Size(290, 135);
			this.PnlPrevCal.TabIndex = 15;
			this.PnlPrevCal.Paint += new PaintEventHandler(this.PnlPrevCal_Paint);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.ChkUseCalendar);
			base.Controls.Add(this.ChkCalDrawBorder);
			base.Controls.Add(this.GbxCal);
			base.Controls.Add(this.GbxGgl);
			base.Controls.Add(this.PnlCalColor);
			base.Controls.Add(this.label50);
			base.Controls.Add(this.PnlThema);
			base.Controls.Add(this.PnlPrevCal);
			base.Name = "EnvPageCal";
			this.GbxCal.ResumeLayout(false);
			this.GbxCal.PerformLayout();
			this.NudCalMultiMonthBreak.EndInit();
			this.NudCalMultiMonth.EndInit();
			this.PnlCalOpacityWnd.ResumeLayout(false);
			this.PnlCalOpacityWnd.PerformLayout();
			this.TbrCalOpacityVal.EndInit();
			this.GbxGgl.ResumeLayout(false);
			this.GbxGgl.PerformLayout();
			this.PnlCalColor.ResumeLayout(false);
			this.PnlThema.ResumeLayout(false);
			this.NudCalMarginY.EndInit();
			this.NudCalMarginX.EndInit();
			base.ResumeLayout(false);
		}
	}
}
