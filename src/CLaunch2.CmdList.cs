/*
 * Shows a borderless, topmost popup list of candidate commands at a given point, sizes it to its
 * content, keeps it off a given body rectangle and reports the selected item back to the owning
 * CLaunchForm. CmdShowList fills and places the popup, CmdMoveIndex moves the selection from the
 * keyboard, and mouse handlers forward clicks. Each of these paths ends by calling
 * CForm.CmdFocusTbox with the current CmdItem, which may be null, while a double click runs
 * CForm.DoCmd instead. Rows are owner-drawn so an icon, the command and a grey detail column share
 * one line. Display options come from the owner's CLaunchEnv, so CForm must be set before the list
 * is shown or painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CLaunch2.Item;


namespace CLaunch2
{
    public class CmdList : BaseForm
    {
        /// <summary>
        /// Owner form; it supplies settings through CEnv and receives the selection and execution
        /// callbacks.
        /// </summary>
        public CLaunchForm CForm;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox LbxCmd;

        /// <summary>
        /// True when either the popup itself or its inner list box has focus, so callers can treat
        /// both as one control.
        /// </summary>
        public bool IsFocused
        {
            get { return this.Focused || this.LbxCmd.Focused; }
        }

        /// <summary>選択されているコマンド</summary>
        public CmdItem SelectedCmdItem
        {
            // Null when nothing is selected or when the selected entry is not a CmdItem.
            get { return this.LbxCmd.SelectedItem as CmdItem; }
        }

        public CLaunchEnv CEnv
        {
            get
            {
                // Returns null instead of throwing when no owner is attached; members below that
                // read settings expect a non-null owner.
                if (this.CForm == null) return null;
                return this.CForm.CEnv;
            }
        }

        /// <summary>
        /// new
        /// </summary>
        public CmdList(CLaunchForm cf)
        {
            this.InitializeComponent();
            DoubleBuffered = true;

            this.ShowInTaskbar = false;
            this.Visible = false;
            this.CForm = cf;

            // Starts rows at the form font height; CmdShowList recomputes the height on every
            // call.
            this.LbxCmd.ItemHeight = this.Font.Height;
        }

        /// <summary>
        /// Rebuilds the list from cmdlist, sizes the popup, places it at pt, shows it and may
        /// preselect the first row; cmdtext is used only for that preselection test.
        /// </summary>
        public void CmdShowList(System.Drawing.Point pt,
                Rectangle rcBody,
                List<CmdItem> cmdlist,
                string cmdtext, bool select)
        {
            int w;
            int _lx;

            this.LbxCmd.Items.Clear();
            // A null or empty list hides the popup and returns before CmdFocusTbox, so the owner
            // gets no notification.
            if (cmdlist == null || cmdlist.Count == 0)
            {
                this.Visible = false;
                return;
            }

            // Rows need at least 18 px when icons are shown so the 16 px icon drawn in
            // LbxCmd_DrawItem fits; without icons the height follows the list font.
            if (this.CEnv.DispCmdIcon)
            {
                if (this.LbxCmd.ItemHeight < 18)
                    this.LbxCmd.ItemHeight = 18;
            }
            else
            {
                this.LbxCmd.ItemHeight = this.LbxCmd.Font.Height;
            }

            this.SetShadow((this.CEnv.MenuShadow == 0) ? 0 : 1);
            // Height covers at most 24 rows plus 5 px; for example 30 items at 18 px give 18*24+5
            // = 437 px, and the list box scrolls for the rest.
            _lx = this.LbxCmd.ItemHeight * Math.Min(cmdlist.Count, 24) + 5;

            w = 0;
            Graphics g = Graphics.FromHwnd(this.LbxCmd.Handle);
            foreach (CmdItem ci2 in cmdlist)
            {
                SizeF ssz = g.MeasureString(ci2.DispName, this.LbxCmd.Font);
                if (ci2.Type == Util.ConfItemType_DIR
                 || ci2.Type == Util.ConfItemType_FILE)
                {
                    // Directory and file rows reserve extra width for the detail column, plus 18
                    // more when an icon precedes the text.
                    ssz.Width += Util.ToDpiInt(50
                         + ((this.CEnv.DispCmdIcon) ? 18 : 0));
                }
                // w is a running maximum of text width plus 25 px padding, capped by the
                // DPI-scaled MenuWidthMax; for example widths 80 and 120 with a cap of 100 give
                // 100, so longer names are clipped rather than widening the popup.
                w = Math.Min(Math.Max((int)ssz.Width + 5 + 20, w), Util.ToDpiInt(this.CEnv.MenuWidthMax));
                this.LbxCmd.Items.Add(ci2);
            }
            g.Dispose();

            this.Location = pt;
            this.LbxCmd.Size = new Size(w, _lx);
            // The form is 4 px larger than the list, which leaves the 2 px margin around LbxCmd at
            // (2,2) where CmdList_Paint draws the frame.
            this.Size = new Size(this.LbxCmd.Size.Width + 4, this.LbxCmd.Size.Height + 4);

            Rectangle rc = System.Windows.Forms.Screen.FromPoint(pt).Bounds;
            Util.InnerBounds(this, rc);
            // Starting at pt, the popup moves above rcBody if it overlaps from below, then right
            // of rcBody at the original Y if it still overlaps, then left of it; each candidate
            // passes through Util.InnerBounds against the screen containing pt before the next
            // test.
            if (rcBody != Rectangle.Empty)
            {
                Point ppt = this.Location;
                if (rcBody.Bottom > this.Top)
                {
                    this.Location = new Point(ppt.X, rcBody.Top - this.Height);
                    Util.InnerBounds(this, rc);
                    if (rcBody.Top < this.Bottom)
                    {
                        this.Location = new Point(rcBody.Right, ppt.Y);
                        Util.InnerBounds(this, rc);
                        if (rcBody.Right > this.Left)
                        {
                            this.Location = new Point(rcBody.Left - this.Width, ppt.Y);
                            Util.InnerBounds(this, rc);
                        }
                    }
                }
            }

            this.Visible = true;

            // Only the first row is ever preselected, and only when its Command begins with
            // cmdtext; otherwise the cleared list keeps no selection and CmdFocusTbox receives
            // null.
            if (select)
            {
                CmdItem cIt = this.LbxCmd.Items[0] as CmdItem;
                if (cIt != null && cIt.Command.IndexOf(cmdtext) == 0)
                    this.LbxCmd.SelectedIndex = 0;
            }

            this.CForm.CmdFocusTbox(this.SelectedCmdItem);
        }

        public void CmdHideList()
        {
            if (this.Visible)
                this.Visible = false;
        }

        /// <summary>
        /// Moves the selection by mxi rows without wrapping; a target outside the list is ignored
        /// and sends no callback. With nothing selected (index -1), mxi = 1 selects the first row.
        /// </summary>
        public void CmdMoveIndex(int mxi)
        {
            int i = this.LbxCmd.SelectedIndex + mxi;
            if (0 <= i && i < this.LbxCmd.Items.Count)
            {
                this.LbxCmd.SelectedIndex = i;
                this.CForm.CmdFocusTbox(this.SelectedCmdItem);
            }
        }

        private void CmdList_Paint(object sender, PaintEventArgs e)
        {
            // Fills the whole form and draws a 1 px frame; width and height are reduced by 1
            // because DrawRectangle includes its right and bottom edges.
            e.Graphics.FillRectangle(SystemBrushes.Window,
                    0, 0, this.Width, this.Height);
            e.Graphics.DrawRectangle(SystemPens.ActiveBorder,
                    0, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary>
        /// Owner-draws one row as an optional 16 px icon, the command text, and a grey detail
        /// column to its right.
        /// </summary>
        private void LbxCmd_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index > -1)
            {
                CmdItem cmdIt = this.LbxCmd.Items[e.Index] as CmdItem;
                if (cmdIt == null) return;

                if (this.CEnv.DispCmdIcon)
                {
                    // A bitmap icon takes priority; otherwise the glyph string from GetIconStr is
                    // drawn in UIFont14, switched to the window colour on a selected row so it
                    // stays visible on the highlight.
                    if (cmdIt.BtnIcon != null)
                    {
                        e.Graphics.DrawImage(cmdIt.BtnIcon,
                                new Rectangle(e.Bounds.X + 1,
                                        e.Bounds.Y  + (e.Bounds.Height - 16) / 2,
                                        16, 16));
                    }
                    else
                    {
                        string iconst = cmdIt.GetIconStr();
                        if (iconst != null)
                        {
                            Color iconclr;
                            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                                iconclr = System.Drawing.SystemColors.Window;
                            else
                                iconclr = System.Drawing.SystemColors.WindowText;
                            TextRenderer.DrawText(e.Graphics, iconst, this.CEnv.UIFont14,
                                    new Rectangle(e.Bounds.X + 1,
                                            e.Bounds.Y  + (e.Bounds.Height - 16) / 2,
                                            16, 16),
                                    iconclr, Util.TextFormatVHCenter);
                        }
                    }
                }

                // The measured command width decides where the detail column begins, 4 px past the
                // command text.
                Size sz1 = TextRenderer.MeasureText(e.Graphics,
                        cmdIt.Command, e.Font, new Size(int.MaxValue, int.MaxValue),
                        TextFormatFlags.VerticalCenter);
                Rectangle dstrt = new Rectangle(
                        e.Bounds.X + ((this.CEnv.DispCmdIcon) ? 18 : 0),
                        e.Bounds.Y,
                        e.Bounds.Width, e.Bounds.Height);
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    TextRenderer.DrawText(e.Graphics,
                        cmdIt.Command, e.Font, dstrt,
                        SystemColors.Window,
                        TextFormatFlags.VerticalCenter);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics,
                        cmdIt.Command, e.Font, dstrt,
                        SystemColors.WindowText,
                        TextFormatFlags.VerticalCenter);
                }

                // Example: bounds X 0, icons on, command 60 px wide gives a detail column starting
                // at 0+18+64 = 82, and its width is the row width minus 82.
                dstrt.X = e.Bounds.X + ((this.CEnv.DispCmdIcon) ? 18 : 0) + (sz1.Width + 4);
                dstrt.Width = e.Bounds.Width - (sz1.Width + 4 + ((this.CEnv.DispCmdIcon) ? 18 : 0));

                // Directories show "<DIR>" and files their SizeString, both right-aligned; other
                // types show Name left-aligned right after the command.
                if (cmdIt.Type == Util.ConfItemType_DIR)
                {
                    TextRenderer.DrawText(e.Graphics,
                        "<DIR>", e.Font, dstrt,
                        Color.DarkGray,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
                else if (cmdIt.Type == Util.ConfItemType_FILE)
                {
                    TextRenderer.DrawText(e.Graphics,
                        cmdIt.SizeString(), e.Font, dstrt,
                        Color.DarkGray,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics,
                        cmdIt.Name, e.Font, dstrt,
                        Color.DarkGray,
                        TextFormatFlags.VerticalCenter);
                }
            }
            e.DrawFocusRectangle();
        }

        private void LbxCmd_MouseUp(object sender, MouseEventArgs e)
        {
            this.CForm.CmdFocusTbox(this.SelectedCmdItem);
        }

        private void LbxCmd_DoubleClick(object sender, EventArgs e)
        {
            // Forces the popup visible, then asks the owner to run the command.
            this.Visible = true;
            this.CForm.DoCmd();
        }

        private void CmdList_MouseUp(object sender, MouseEventArgs e)
        {
            // Clicks on the form's frame forward the current selection the same way clicks on the
            // list do.
            this.CForm.CmdFocusTbox(this.SelectedCmdItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LbxCmd = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // LbxCmd
            // 
            this.LbxCmd.BackColor = System.Drawing.SystemColors.Window;
            this.LbxCmd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LbxCmd.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LbxCmd.FormattingEnabled = true;
            this.LbxCmd.ItemHeight = 12;
            this.LbxCmd.Location = new System.Drawing.Point(2, 2);
            this.LbxCmd.Name = "LbxCmd";
            this.LbxCmd.Size = new System.Drawing.Size(155, 72);
            this.LbxCmd.TabIndex = 0;
            this.LbxCmd.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.LbxCmd_DrawItem);
            this.LbxCmd.DoubleClick += new System.EventHandler(this.LbxCmd_DoubleClick);
            this.LbxCmd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LbxCmd_MouseUp);
            // 
            // CmdList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(159, 78);
            this.Controls.Add(this.LbxCmd);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CmdList";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CmdList_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CmdList_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
