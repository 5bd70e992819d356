/*
 * Drives the design page of the settings dialog by copying a CLaunchEnv into the controls, copying
 * control values back, and drawing a live preview of the launcher bar and its menu. SetEnv fills
 * the controls while _IsSetup is true, so control change events do not redraw the preview or write
 * half-loaded values back through GetEnv; it draws the preview once at the end. After that, each
 * control event calls SetDesignEnabled to grey out options that do not apply, then
 * SetDesignPreview. SetDesignPreview can run GetEnv first, then rebuilds _PrevCForm and _PrevCMenu
 * from _CEnv. The skin, the fonts and the custom colors are written straight into _CEnv by their
 * own handlers, so GetEnv never copies them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CLaunch2.Item;

namespace CLaunch2.EnvPage {
	public partial class EnvPageDesign : EnvPageBase {
		public EnvPageDesign(DlgEnv de, CLaunchForm cf) {
			InitializeComponent();

			// Sends PnlFixViewPoint to the bottom of the z-order so the page's own controls are
			// drawn over it where they overlap.
			this.PnlFixViewPoint.SendToBack();

			this._DlgEnv = de;
			this._CForm = cf;
		}	// end EnvPageDesign

		// 終了処理
		public void Uninit() {
			// Stops the one-second preview timer, which SetDesignPreview starts and nothing else
			// in this class stops.
			if (this.TmClock != null) {
				this.TmClock.Stop();
			}
		}	// end Uninit

		// タブページ切り替え
		public void ChangeTabPage(String tpname) {
			// Any name other than the menu tab's title, including null, selects the first tab.
			switch (tpname) {
			case "ランチャー本体":
			default:
				this.TabDesign.SelectedIndex = 0;
				break;
			case "ランチャーメニュー":
				this.TabDesign.SelectedIndex = 1;
				break;
			}
		}	// end ChangeTabPage

		// 設定の設定
		public override bool SetEnv(CLaunchEnv env) {
			this._CEnv = env;
			// While this flag is set, the ClockDesign_* handlers and SetDesignPreview return at
			// once. Without it, every control assignment below would call GetEnv and overwrite
			// _CEnv with controls not yet loaded.
			this._IsSetup = true;

			try {
				// UIフォントはWin11以上のみ
				this.LblUIFont.Enabled = false;
				this.CmbUIFont.Enabled = false;
				// The UI font choice stays disabled unless an installed font family has exactly
				// the name Util.W11UI_FONT_NAME. The loop stops at the first match.
				foreach (FontFamily ff in new System.Drawing.Text.InstalledFontCollection().Families) {
					if (ff.Name == Util.W11UI_FONT_NAME) {	// Win11以上なのでOK
						this.LblUIFont.Enabled = true;
						this.CmbUIFont.Enabled = true;
						break;
					}
				}

				this.TbxSkinPath.Text = this._CEnv.SkinPath;
				// The checkbox only applies with a skin loaded (SkinMode 1). Its checked value is
				// still restored so it survives switching the skin off and on.
				this.ChkSkinDrawFont.Enabled = (this._CEnv.SkinMode == 1);
				this.ChkSkinDrawFont.Checked = this._CEnv.SkinDrawFont;

				// Setting this index raises CmbThemaColor_SelectedIndexChanged, which has no
				// _IsSetup guard. That fills the eight color swatches now, while its
				// SetDesignPreview call still returns early.
				this.CmbThemaColor.SelectedIndex = this.CmbIdFromThemaId(this._CEnv.ThemaColor);
				this.ChkTopMost.Checked = this._CEnv.TopMost;
				this.ChkVertical.Checked = this._CEnv.Vertical;
				this.CmbSideAct.SelectedIndex = this._CEnv.SideAct;
				this.ChkAlwaysTray.Checked = this._CEnv.AlwaysTray;

				this.TbxClockFont.Text = this._CEnv.ClockFontPrm.Name;
				this.TbxClockFontSize.Text = this._CEnv.ClockFontPrm.Size.ToString();
				this.CmbClockDispSec.SelectedIndex = this._CEnv.ClockDispSec;
				this.ChkClockSplitHM.Checked = this._CEnv.ClockSplitHM;
				// NumericUpDown throws if the stored value is outside its range, for example an
				// offset outside -50..50. The catch below then logs the error and returns false.
				this.NudClockOffsetY.Value = this._CEnv.ClockOffsetY;
				this.NudClockSecOffsetY.Value = this._CEnv.ClockSecOffsetY;
				this.TbxClockIconPath.Text = this._CEnv.ClockIconPath;
				this.NudBtnIconSize.Value = this._CEnv.BtnIconSize;
				this.NudBtnIconBreak.Value = this._CEnv.BtnIconBreak;

				this.TbxMenuFont.Text = this._CEnv.MenuFontPrm.Name;
				this.TbxMenuFontSize.Text = this._CEnv.MenuFontPrm.Size.ToString();
				this.NudMenuItemMargin.Value = this._CEnv.MenuItemMargin;
				this.NudMenuWidthMax.Value = this._CEnv.MenuWidthMax;
				this.ChkDispMenuIcon.Checked = (this._CEnv.DispMenuIcon == 1);
				this.ChkDispTitleBar.Checked = this._CEnv.DispTitleBar;
				this.CmbTitleBarIcon.SelectedIndex = this._CEnv.TitleBarIcon;
				this.CmbMenuShadow.SelectedIndex = this._CEnv.MenuShadow;
				this.ChkNotDDSwap.Checked = this._CEnv.NotDDSwap;
				this.ChkOnMouseMenu.Checked = this._CEnv.OnMouseMenu;

				this.ChkOpacityWnd.Checked = this._CEnv.OpacityWnd;
				// The track bar runs 0..20, so each step is 5%. For example, an OpacityVal of 0.5
				// gives (int)(0.5 * 20) = 10, shown as "50%". The cast truncates, so values
				// between steps round down.
				this.TbrOpacityVal.Value = (int) (this._CEnv.OpacityVal * this.TbrOpacityVal.Maximum);
				this.LblOpacityVal.Text = (this.TbrOpacityVal.Value * 5).ToString() + "%";

				this.CmbDispToolTip.SelectedIndex = this._CEnv.DispToolTip;

				this.CmbUIFont.SelectedIndex = this._CEnv.UIFontId;

				// Runs inside the setup window so enabled states match the loaded values before
				// the first preview.
				this.SetDesignEnabled();
			} catch (Exception e) {
				Util.WriteErr(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name, e);
				return false;
			} finally {
				// The flag is cleared on both success and failure, so later user edits always
				// reach the preview.
				this._IsSetup = false;
			}

			// Runs only on success. getEnv is false because _CEnv already holds exactly what was
			// loaded.
			this.SetDesignPreview(false);
			return true;
		}	// end SetEnv

		// 設定の取得
		public override bool GetEnv() {
			// Returns false when SetEnv has never been called, so no control values are stored.
			if (this._CEnv == null) { return false; }

			// Only the checkbox is written here. SkinPath and SkinMode are set directly by
			// CMSkin_OwnerExec.
			this._CEnv.SkinDrawFont = this.ChkSkinDrawFont.Checked;

			// Turns combo index 5 (the last, custom entry) into 90; indexes 0..4 pass through
			// unchanged.
			this._CEnv.ThemaColor = this.CmbIdToThemaId(this.CmbThemaColor.SelectedIndex);
			this._CEnv.TopMost = this.ChkTopMost.Checked;
			this._CEnv.Vertical = this.ChkVertical.Checked;
			this._CEnv.SideAct = this.CmbSideAct.SelectedIndex;
			this._CEnv.AlwaysTray = this.ChkAlwaysTray.Checked;
			this._CEnv.OpacityWnd = this.ChkOpacityWnd.Checked;
			// Reverses SetEnv's scaling: value 10 gives 10 / 20 = 0.5. Value 0 would give 0.0, so
			// Math.Max raises it to 0.1, the lowest opacity this method can store.
			this._CEnv.OpacityVal = Math.Max((double) this.TbrOpacityVal.Value / (double) this.TbrOpacityVal.Maximum, 0.1);
			this._CEnv.DispToolTip = this.CmbDispToolTip.SelectedIndex;

			this._CEnv.ClockDispSec = this.CmbClockDispSec.SelectedIndex;
			this._CEnv.ClockSplitHM = this.ChkClockSplitHM.Checked;
			this._CEnv.ClockOffsetY = Convert.ToInt32(this.NudClockOffsetY.Value);
			this._CEnv.ClockSecOffsetY = Convert.ToInt32(this.NudClockSecOffsetY.Value);
			this._CEnv.ClockIconPath = this.TbxClockIconPath.Text;
			this._CEnv.BtnIconSize = Convert.ToInt32(this.NudBtnIconSize.Value);
			this._CEnv.BtnIconBreak = Convert.ToInt32(this.NudBtnIconBreak.Value);

			this._CEnv.MenuItemMargin = Convert.ToInt32(this.NudMenuItemMargin.Value);
			this._CEnv.MenuWidthMax = Convert.ToInt32(this.NudMenuWidthMax.Value);
			this._CEnv.DispMenuIcon = (this.ChkDispMenuIcon.Checked ? 1 : 0);
			this._CEnv.DispTitleBar = this.ChkDispTitleBar.Checked;
			this._CEnv.TitleBarIcon = this.CmbTitleBarIcon.SelectedIndex;
			this._CEnv.MenuShadow = this.CmbMenuShadow.SelectedIndex;
			this._CEnv.NotDDSwap = this.ChkNotDDSwap.Checked;
			this._CEnv.OnMouseMenu = this.ChkOnMouseMenu.Checked;

			this._CEnv.UIFontId = this.CmbUIFont.SelectedIndex;
			return true;
		}	// end GetEnv

		// クロックアイコンパス
		private void BtnClockIconPath_Click(object sender, EventArgs e) {
			// A null or empty result leaves the current path and the preview unchanged.
			String path = Util.SHChangeIconDialog(this.ParentForm, this.TbxClockIconPath.Text);

			if (path != null && path.Length > 0) {
				this.TbxClockIconPath.Text = path;
				this.SetDesignPreview(true);
			}
		}	// end BtnClockIconPath_Click

		// クロックアイコンパスのクリアボタン
		private void BtnClockIconPathCls_Click(object sender, EventArgs e) {
			this.TbxClockIconPath.Text = "";
			// getEnv is true so the cleared text box is read into _CEnv.ClockIconPath before the
			// redraw.
			this.SetDesignPreview(true);
		}	// end BtnClockIconPathCls_Click

		// スキン選択ボタン
		private void BtnSkinPath_Click(object sender, EventArgs e) {
			// Reuses the menu while it is open. CMSkin_FormClosed clears the field, so the next
			// click after closing builds a new menu and hooks its events again.
			if (this._CMSkin == null) {
				this._CMSkin = new CLaunchMenu(this._CForm);
				this._CMSkin.OwnerExec += new EventHandler(this.CMSkin_OwnerExec);
				this._CMSkin.FormClosed += new FormClosedEventHandler(this.CMSkin_FormClosed);
			}
			// Init runs on every click, including on a reused menu, before ItemList is replaced.
			this._CMSkin.Init();

			FuncItem fi = new FuncItem(this._CForm, 133, "スキン選択 (&S)", CLaunchEnv.SkinFolder, "", "");
			// Lists the skin folder as items of type 132, the type CMSkin_OwnerExec treats as a
			// skin choice. A null result becomes an empty list below, so the fixed entries can
			// still be added.
			this._CMSkin.ItemList = fi.DirFolder(fi.Path, 132);

			if (this._CMSkin.ItemList == null) { this._CMSkin.ItemList = new List<BaseItem>(); }
			this._CMSkin.ItemList.Insert(0, new FuncItem(this._CForm, 134, "スキン解除", "", "", ""));
			// Adds a separator only when the folder gave at least one entry. Three skins give
			// [unset, separator, s1, s2, s3]; none gives just [unset].
			if (this._CMSkin.ItemList.Count > 1) {
				this._CMSkin.ItemList.Insert(1, new FuncItem(this._CForm, 10, "───（区切り）───", "", "", ""));
			}

			// Converts the button bounds from its parent's client coordinates to screen
			// coordinates, so the menu opens just under the button's lower-left corner.
			Rectangle r = this.BtnSkinPath.Parent.RectangleToScreen(this.BtnSkinPath.Bounds);
			Point pt = new Point(r.Left, r.Bottom);

			this._CMSkin.RecalcItem(null, pt, false);
			this._CMSkin.ShowMenu(this.ParentForm, pt, r, false, false);
		}	// end BtnSkinPath_Click

		// スキン選択メニューオーナー実行処理
		private void CMSkin_OwnerExec(Object sender, EventArgs e) {
			// The clicked item arrives as the sender. Any other sender, or an item type other than
			// 132 or 134, leaves the settings untouched.
			BaseItem bi = sender as BaseItem;
			if (bi == null) { return; }

			switch (bi.Type) {
			case 132:
				this._CEnv.SkinPath = bi.Path;
				this._CEnv.SkinMode = 1;	// スキン使用
				break;

			case 134:
				this._CEnv.SkinPath = "";
				this._CEnv.SkinMode = 0;	// スキン未使用
				break;

			default:
				return;
			}

			this.TbxSkinPath.Text = this._CEnv.SkinPath;
			// The skin mode has changed, so the state of ChkSkinDrawFont and the clock panels must
			// be worked out again before the preview is redrawn.
			this.SetDesignEnabled();
			this.SetDesignPreview(false);
		}	// end CMSkin_OwnerExec

		// スキン選択メニューを閉じたら
		void CMSkin_FormClosed(object sender, FormClosedEventArgs e) {
			// Dropping the reference makes BtnSkinPath_Click build a new menu next time instead of
			// reusing a closed form.
			this._CMSkin = null;
		}	// end CMSkin_FormClosed

		// フォント選択ボタン
		private void BtnClockFont_Click(object sender, EventArgs e) {
			DlgSelFont dsf = new DlgSelFont(this._CEnv.ClockFont);
			// Only Cancel aborts; any other dialog result is taken as a choice.
			if (dsf.ShowDialog(this) == DialogResult.Cancel) {
				return;
			}

			// The font object and its parameters go straight into _CEnv, because GetEnv does not
			// read the read-only font text boxes. That is also why the preview runs with getEnv
			// false.
			this._CEnv.ClockFont = dsf.SelectFont;
			this._CEnv.ClockFontPrm = dsf.SelectFontPrm;
			this.TbxClockFont.Text = dsf.FontName;
			this.TbxClockFontSize.Text = dsf.FontSize.ToString();
			this.SetDesignPreview(false);
		}	// end BtnClockFont_Click

		private void BtnMenuFont_Click(object sender, EventArgs e) {
			// Same flow as BtnClockFont_Click, applied to the menu font fields of _CEnv.
			DlgSelFont dsf = new DlgSelFont(this._CEnv.MenuFont);
			if (dsf.ShowDialog(this) == DialogResult.Cancel) {
				return;
			}

			this._CEnv.MenuFont = dsf.SelectFont;
			this._CEnv.MenuFontPrm = dsf.SelectFontPrm;
			this.TbxMenuFont.Text = dsf.FontName;
			this.TbxMenuFontSize.Text = dsf.FontSize.ToString();
			this.SetDesignPreview(false);
		}	// end BtnMenuFont_Click

		private void TbrOpacityVal_ValueChanged(object sender, EventArgs e) {
			// Same 5%-per-step scale as in SetEnv; only the label changes here, and the preview is
			// not redrawn.
			this.LblOpacityVal.Text = (this.TbrOpacityVal.Value * 5).ToString() + "%";
		}	// end TbrOpacityVal_ValueChanged

		// テキストボックスから移動
		private void TbxMainItemName_Leave(object sender, EventArgs e) {
			this.SetDesignPreview(true);
		}	// end TbxMainItemName_Leave

		// テーマカラー切り替え
		private void CmbThemaColor_SelectedIndexChanged(object sender, EventArgs e) {
			// The swatches can only be edited when the last entry, the custom theme, is selected.
			this.PnlCustColor.Enabled = (this.CmbThemaColor.SelectedIndex == 5);
			// Shows either the fixed colors of a built-in theme or the saved custom colors before
			// the preview reads the new theme id.
			this.SetThemaColor(this.CmbIdToThemaId(this.CmbThemaColor.SelectedIndex));
			this.SetDesignPreview(true);
		}	// end CmbThemaColor_SelectedIndexChanged

		// スキン設定変更
		private void ClockDesign_ValueChanged(object sender, EventArgs e) {
			// These three handlers are shared by several controls. All of them skip work during
			// SetEnv, then redraw the preview after reading the controls into _CEnv.
			if (this._IsSetup) { return; }
			this.SetDesignPreview(true);
		}	// end ClockDesign_ValueChanged
		/// <summary>
		/// The checkbox and combo variants also recompute enabled states, because layout and clock
		/// mode change which options apply.
		/// </summary>
		private void ClockDesign_CheckedChanged(object sender, EventArgs e) {
			if (this._IsSetup) { return; }
			this.SetDesignEnabled();
			this.SetDesignPreview(true);
		}	// end ClockDesign_CheckedChanged
		private void ClockDesign_SelectedIndexChanged(object sender, EventArgs e) {
			if (this._IsSetup) { return; }
			this.SetDesignEnabled();
			this.SetDesignPreview(true);
		}	// end ClockDesign_SelectedIndexChanged

		// スキン設定切り替え
		private void SetDesignEnabled() {
			// Index 3 is the icon-instead-of-time clock mode. Only the icon path controls apply
			// there, and both vertical offsets are disabled.
			if (this.CmbClockDispSec.SelectedIndex == 3) {
				this.BtnClockIconPath.Enabled = true;
				this.TbxClockIconPath.Enabled = true;
				this.BtnClockIconPathCls.Enabled = true;
				this.NudClockSecOffsetY.Enabled = false;
				this.NudClockOffsetY.Enabled = false;
			} else {
				this.BtnClockIconPath.Enabled = false;
				this.TbxClockIconPath.Enabled = false;
				this.BtnClockIconPathCls.Enabled = false;
				// In vertical layout neither offset can be edited. Horizontally, the hour/minute
				// offset is always available, but the seconds offset only applies in mode 1
				// (smaller seconds).
				if (this.ChkVertical.Checked) {
					this.NudClockSecOffsetY.Enabled = false;
					this.NudClockOffsetY.Enabled = false;
				} else {
					this.NudClockSecOffsetY.Enabled = (this.CmbClockDispSec.SelectedIndex == 1);
					this.NudClockOffsetY.Enabled = true;
				}
			}

			this.ChkSkinDrawFont.Enabled = (this._CEnv.SkinMode == 1);

			// Clock font and offset controls apply when no skin is used, or when a skin is set to
			// draw the clock with a font. With SkinMode 1 and the box unchecked, both panels are
			// disabled.
			Boolean dsw = (this._CEnv.SkinMode != 1 || this.ChkSkinDrawFont.Checked);
			this.PnlClockOffset.Enabled = dsw;
			this.PnlClockFont.Enabled = dsw;
			this.ChkClockSplitHM.Enabled = !this.ChkVertical.Checked;
		}	// end SetDesignEnabled

		// プレビュー表示
		private void SetDesignPreview(Boolean getEnv) {
			// This guard also covers the handlers that call this method without checking _IsSetup
			// themselves, such as the theme combo during SetEnv.
			if (this._IsSetup) { return; }	// セットアップ中は抜ける

			if (getEnv) { this.GetEnv(); }	// 最新の設定を取得

			// _CEnv.Init() runs after the controls are copied in, so the preview objects below are
			// built from the current values.
			this._CEnv.Init();

			this._PrevCForm.SetSkin(this._CEnv.SkinMode, this._CEnv.SkinPath);
			this._PrevCForm.InitBtnList(false);

			if (this._CEnv.BtnMailChk && this._CEnv.UseMailChk) {
				// Each optional tool button appears only if both its Btn* and its Use* flags are
				// set. Inserting at Count - 1 always places it before the last existing button:
				// with 3 buttons, the first insert goes to index 2, the next to index 3, and so
				// on, so the tools keep the order of these checks.
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Mail, "", "", ""));
			}
			if (this._CEnv.BtnVolCtrl && this._CEnv.UseVolCtrl) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Volume, "", "", ""));
			}
			if (this._CEnv.BtnMemo && this._CEnv.UseMemo) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Memo, "", "", ""));
			}
			if (this._CEnv.BtnAlarm && this._CEnv.UseAlarm) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Alarm, "", "", ""));
			}
			if (this._CEnv.BtnCalendar && this._CEnv.UseCalendar) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Calendar, "", "", ""));
			}
			if (this._CEnv.BtnClipChk && this._CEnv.UseClipChk) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Clip, "", "", ""));
			}
			if (this._CEnv.BtnTaskList && this._CEnv.UseTaskList) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Task, "", "", ""));
			}
			if (this._CEnv.BtnResMon && this._CEnv.UseResMon) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Resmon, "", "", ""));
			}
			if (this._CEnv.BtnColPic && this._CEnv.UseColPic) {
				this._PrevCForm.BtnList.Insert(this._PrevCForm.BtnList.Count - 1, new FuncItem(this._PrevCForm, 104, Util.UIStr.Trim, "", "", ""));
			}

			this._PrevCForm.RecalcItem();
			// The panel takes the size the preview form computed in RecalcItem, so changing the
			// icon size or the wrapping count resizes the preview area.
			this.PnlPrevCLaunch.Size = this._PrevCForm.Size;
			this.PnlPrevCLaunch.Invalidate(false);
			// The timer starts on the first preview and then keeps ticking every second to refresh
			// the clock.
			if (!this.TmClock.Enabled) {
				this.TmClock.Start();
			}

			this._PrevCMenu.Init();
			// The menu preview shows the real item list from _CEnv, laid out as if opened from the
			// clock button.
			this._PrevCMenu.ItemList.AddRange(this._CEnv.ItemList);
			this._PrevCMenu.RecalcItem(this._PrevCForm.ClockBtn, new Point(0, 0), false);
			// Vertical layout puts the menu to the right of the bar, level with the clock button's
			// top. Horizontal layout puts it under the bar, level with the clock button's left
			// edge.
			if (this.ChkVertical.Checked) {
				this.PnlPrevCMenu.Location = new Point(this.PnlPrevCLaunch.Right, this.PnlPrevCLaunch.Top + this._PrevCForm.ClockBtn.BtnRect.Top);
			} else {
				this.PnlPrevCMenu.Location = new Point(this.PnlPrevCLaunch.Left + this._PrevCForm.ClockBtn.BtnRect.Left, this.PnlPrevCLaunch.Bottom);
			}
			this.PnlPrevCMenu.Size = this._PrevCMenu.Size;
			this.PnlPrevCMenu.Invalidate(false);
		}	// end SetDesignPreview

		// プレビューCForm処理
		private void PnlPrevCLaunch_Paint(object sender, PaintEventArgs e) {
			if (this._PrevCForm == null) { return; }
			// Paints through the preview form's own Draw, limited to the clip rectangle passed to
			// Paint.
			this._PrevCForm.Draw(e.Graphics, e.ClipRectangle, this._PrevCForm.BtnList);
		}	// end PnlPrevCLaunch_Paint

		private void PnlPrevCLaunch_MouseMove(object sender, MouseEventArgs e) {
			if (this._PrevCForm == null) { return; }

			// Repaints only when the hovered item changes: the newly hovered button and the
			// previous one are invalidated, then the new item is stored. Moving onto empty space
			// stores null.
			BaseItem bi = this._PrevCForm.GetItem(e.X, e.Y);
			if (bi != this._PrevCForm._MouseOverItem) {
				if (bi != null) {
					this.PnlPrevCLaunch.Invalidate(bi.BtnRect, false);
				}
				if (this._PrevCForm._MouseOverItem != null) {
					this.PnlPrevCLaunch.Invalidate(this._PrevCForm._MouseOverItem.BtnRect, false);
				}
				this._PrevCForm._MouseOverItem = bi;
			}
		}	// end PnlPrevCLaunch_MouseMove

		private void PnlPrevCLaunch_MouseDown(object sender, MouseEventArgs e) {
			if (this._PrevCForm == null) { return; }

			// Uses the same compare-and-invalidate step as hovering, but for the pressed item.
			BaseItem bi = this._PrevCForm.GetItem(e.X, e.Y);
			if (bi != this._PrevCForm._MouseDownItem) {
				if (bi != null) {
					this.PnlPrevCLaunch.Invalidate(bi.BtnRect, false);
				}
				if (this._PrevCForm._MouseDownItem != null) {
					this.PnlPrevCLaunch.Invalidate(this._PrevCForm._MouseDownItem.BtnRect, false);
				}
				this._PrevCForm._MouseDownItem = bi;
			}
		}	// end PnlPrevCLaunch_MouseDown

		private void TmClock_Tick(object sender, EventArgs e) {
			// The designer sets the interval to 1000 ms. Ticks do nothing until a preview with a
			// clock button exists, and skip drawing while the page is hidden.
			if (this._PrevCForm == null || this._PrevCForm.ClockBtn == null) { return; }
			if (this.Visible) {
				this.PnlPrevCLaunch.Invalidate(this._PrevCForm.ClockBtn.BtnRect, false);
				// The whole menu panel is repainted because its title bar also shows
				// time-dependent content.
				this.PnlPrevCMenu.Invalidate(false);	// メニュータイトルバー
			}
		}	// end TmClock_Tick

		// プレビューCMenu処理
		private void PnlPrevCMenu_Paint(object sender, PaintEventArgs e) {
			if (this._PrevCMenu == null) { return; }
			this._PrevCMenu.Draw(e.Graphics, e.ClipRectangle, this._PrevCForm.BtnList);
		}	// end PnlPrevCMenu_Paint

		private void PnlPrevCMenu_MouseMove(object sender, MouseEventArgs e) {
			if (this._PrevCMenu == null) { return; }
			// Hover tracking for the menu preview, using the same pattern as the launcher panel
			// but on _PrevCMenu's state.
			BaseItem bi = this._PrevCMenu.GetItem(e.X, e.Y);
			if (bi != this._PrevCMenu._MouseOverItem) {
				if (bi != null) {
					this.PnlPrevCMenu.Invalidate(bi.BtnRect, false);
				}
				if (this._PrevCMenu._MouseOverItem != null) {
					this.PnlPrevCMenu.Invalidate(this._PrevCMenu._MouseOverItem.BtnRect, false);
				}
				this._PrevCMenu._MouseOverItem = bi;
			}
		}	// end PnlPrevCMenu_MouseMove

		private void PnlPrevCMenu_MouseDown(object sender, MouseEventArgs e) {
			if (this._PrevCMenu == null) { return; }
			// Pressed-item tracking for the menu preview, matching PnlPrevCLaunch_MouseDown.
			BaseItem bi = this._PrevCMenu.GetItem(e.X, e.Y);
			if (bi != this._PrevCMenu._MouseDownItem) {
				if (bi != null) {
					this.PnlPrevCMenu.Invalidate(bi.BtnRect, false);
				}
				if (this._PrevCMenu._MouseDownItem != null) {
					this.PnlPrevCMenu.Invalidate(this._PrevCMenu._MouseDownItem.BtnRect, false);
				}
				this._PrevCMenu._MouseDownItem = bi;
			}
		}	// end PnlPrevCMenu_MouseDown

		/// <summary>
		/// Combo indexes and theme ids differ only for the custom entry: 5 becomes 90, so 2 stays
		/// 2. CmbIdFromThemaId undoes this, 90 becomes 5.
		/// </summary>
		private int CmbIdToThemaId(int cmbid) {
			return (cmbid == 5 ? 90 : cmbid);
		}
		private int CmbIdFromThemaId(int themaid) {
			return (themaid == 90 ? 5 : themaid);
		}

		// テーマカラーの設定
		private void SetThemaColor(int themaid) {
			// Built-in themes 0..4 read one row of ThemaColors, whose columns 0..7 fill the
			// swatches from top to bottom. Any id other than 0..4 or 90 leaves the swatches
			// unchanged.
			if (0 <= themaid && themaid <= 4) {
				this.LblColorBack.BackColor = CLaunchEnv.ThemaColors[themaid, 0];
				this.LblColorText.BackColor = CLaunchEnv.ThemaColors[themaid, 1];
				this.LblColorBorder.BackColor = CLaunchEnv.ThemaColors[themaid, 2];
				this.LblGrayText.BackColor = CLaunchEnv.ThemaColors[themaid, 3];
				this.LblOverBack.BackColor = CLaunchEnv.ThemaColors[themaid, 4];
				this.LblOverText.BackColor = CLaunchEnv.ThemaColors[themaid, 5];
				this.LblDownBack.BackColor = CLaunchEnv.ThemaColors[themaid, 6];
				this.LblDownText.BackColor = CLaunchEnv.ThemaColors[themaid, 7];
			} else if (themaid == 90) {
				// Each custom color that was never set (Color.Empty) is shown as white. The stored
				// field stays empty until its swatch is picked.
				this.LblColorBack.BackColor = (this._CEnv.CustColorBack != Color.Empty ? this._CEnv.CustColorBack : Color.White);
				this.LblColorText.BackColor = (this._CEnv.CustColorText != Color.Empty ? this._CEnv.CustColorText : Color.White);
				this.LblColorBorder.BackColor = (this._CEnv.CustColorBorder != Color.Empty ? this._CEnv.CustColorBorder : Color.White);
				this.LblGrayText.BackColor = (this._CEnv.CustColorGrayText != Color.Empty ? this._CEnv.CustColorGrayText : Color.White);
				this.LblOverBack.BackColor = (this._CEnv.CustColorOverBack != Color.Empty ? this._CEnv.CustColorOverBack : Color.White);
				this.LblOverText.BackColor = (this._CEnv.CustColorOverText != Color.Empty ? this._CEnv.CustColorOverText : Color.White);
				this.LblDownBack.BackColor = (this._CEnv.CustColorDownBack != Color.Empty ? this._CEnv.CustColorDownBack : Color.White);
				this.LblDownText.BackColor = (this._CEnv.CustColorDownText != Color.Empty ? this._CEnv.CustColorDownText : Color.White);
			}
		}	// end SetThemaColor

		private void LblColorBack_Click(object sender, EventArgs e) {
			// Nothing is written unless the dialog returns a color different from the swatch.
			// Otherwise the swatch and its matching CustColor field are updated together, and the
			// preview is redrawn without GetEnv, because GetEnv does not copy colors.
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblColorBack.BackColor);
			if (cr != this.LblColorBack.BackColor) {
				this.LblColorBack.BackColor = cr;
				this._CEnv.CustColorBack = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblColorBack_Click

		private void LblColorText_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblColorText.BackColor);
			if (cr != this.LblColorText.BackColor) {
				this.LblColorText.BackColor = cr;
				this._CEnv.CustColorText = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblColorText_Click

		private void LblColorBorder_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblColorBorder.BackColor);
			if (cr != this.LblColorBorder.BackColor) {
				this.LblColorBorder.BackColor = cr;
				this._CEnv.CustColorBorder = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblColorBorder_Click

		private void LblGrayText_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblGrayText.BackColor);
			if (cr != this.LblGrayText.BackColor) {
				this.LblGrayText.BackColor = cr;
				this._CEnv.CustColorGrayText = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblGrayText_Click

		private void LblOverBack_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblOverBack.BackColor);
			if (cr != this.LblOverBack.BackColor) {
				this.LblOverBack.BackColor = cr;
				this._CEnv.CustColorOverBack = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblOverBack_Click

		private void LblOverText_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblOverText.BackColor);
			if (cr != this.LblOverText.BackColor) {
				this.LblOverText.BackColor = cr;
				this._CEnv.CustColorOverText = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblOverText_Click

		private void LblDownBack_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblDownBack.BackColor);
			if (cr != this.LblDownBack.BackColor) {
				this.LblDownBack.BackColor = cr;
				this._CEnv.CustColorDownBack = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblDownBack_Click

		/// <summary>
		/// Last of eight handlers with the same shape, each linking one swatch to one CustColor
		/// field. A new color slot needs a swatch, a handler, a field, and a line in both branches
		/// of SetThemaColor.
		/// </summary>
		private void LblDownText_Click(object sender, EventArgs e) {
			Color cr = Util.OpenColorDialog(this.ParentForm, this.LblDownText.BackColor);
			if (cr != this.LblDownText.BackColor) {
				this.LblDownText.BackColor = cr;
				this._CEnv.CustColorDownText = cr;
				this.SetDesignPreview(false);
			}
		}	// end LblDownText_Click
	}	// end partial class EnvPageDesign
}
