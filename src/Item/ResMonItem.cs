/*
 * Samples CPU, physical disk, memory and network load through Windows performance counters and
 * WMI, and shows it both as a small four-bar button icon and as line graphs in a drop-down menu.
 * All counters and sample histories are static, so the instance built by the single-argument
 * constructor, which starts counter setup on a background task, and the menu entries built with
 * the three-argument constructor all read the same data. Each UpdateResmon call pushes one new
 * sample to the front of every history and trims it to 90 entries. The percentage properties,
 * tooltip and drawing methods only read the newest entry or the whole history.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using System.Diagnostics;
using System.Threading.Tasks;

namespace CLaunch2.Item
{
    public class ResMonItem : FuncItem
    {

        /// <summary> CPU使用率計測 </summary>
        private static PerformanceCounter _PerfCpu;
        /// <summary>
        /// Newest sample is at index 0; UpdateResmon keeps at most 90 entries, one per graph pixel
        /// column.
        /// </summary>
        private static List<float> _HisCpu;
        /// <summary>
        /// Returns 0 until InitMonitor has created the list and the first sample exists; Math.Round
        /// with AwayFromZero turns 12.5 into 13.
        /// </summary>
        public float CpuPer => (_HisCpu == null) ? 0 : (_HisCpu.Count == 0) ? 0 : (float)Math.Round(_HisCpu[0], MidpointRounding.AwayFromZero);

        /// <summary> HDD/SSD使用率 </summary>
        private static PerformanceCounter _PerfDisk;
        private static List<float> _HisDisk;
        public float DiskPer => (_HisDisk == null) ? 0 : (_HisDisk.Count == 0) ? 0 : (float)Math.Round(_HisDisk[0], MidpointRounding.AwayFromZero);

        /// <summary> Network使用率 </summary>
        private static string[] _PerfNetInstnames;
        /// <summary>
        /// Indexed in parallel with _PerfNetInstnames and _PerfNetdn, one counter per network
        /// interface instance.
        /// </summary>
        private static PerformanceCounter[] _PerfNetup;
        /// <summary>
        /// Holds kilobits per second summed over all interfaces, not bytes.
        /// </summary>
        private static List<float> _HisNetup;
        private static PerformanceCounter[] _PerfNetdn;
        private static List<float> _HisNetdn;
        /// <summary>
        /// Peak Kbps over both network histories, rebuilt from zero on each UpdateResmon call, so
        /// the graph scale shrinks again once a peak ages out of the 90-sample window.
        /// </summary>
        private static float _MaxKbps = 0;
        /// <summary>
        /// Expressed as a percentage of the stepped scale from GetGmax, not of link speed: with
        /// _MaxKbps 1200 the scale is 5000, so a newest value of 1200 gives 24.
        /// </summary>
        public float NetdnPer => (_HisNetdn == null) ? 0 : (_HisNetdn.Count == 0) ? 0 : (float)Math.Round(100 * _HisNetdn[0] / GetGmax(_MaxKbps), MidpointRounding.AwayFromZero);
        public string Netdnbps => (_HisNetdn == null) ? "" : (_HisNetdn.Count == 0) ? "" : GetbpsStr(_HisNetdn[0]);
        public float NetupPer => (_HisNetup == null) ? 0 : (_HisNetup.Count == 0) ? 0 : (float)Math.Round(100 * _HisNetup[0] / GetGmax(_MaxKbps), MidpointRounding.AwayFromZero);
        public string Netupbps => (_HisNetup == null) ? "" : (_HisNetup.Count == 0) ? "" : GetbpsStr(_HisNetup[0]);
        /// <summary>
        /// Rounds the peak up to the next step of a fixed ladder (100, 500, 1000, 5000 and so on up
        /// to 1000000 Kbps); a peak of exactly 1000 falls to the 1000 step because each test is
        /// strictly greater.
        /// </summary>
        private float GetGmax(float maxbps)
        {
            if (maxbps > 500000) return 1000000;
            if (maxbps > 100000) return 500000;
            if (maxbps > 50000) return 100000;
            if (maxbps > 10000) return 50000;
            if (maxbps > 5000) return 10000;
            if (maxbps > 1000) return 5000;
            if (maxbps > 500) return 1000;
            if (maxbps > 100) return 500;
            return 100;
        }
        /// <summary>
        /// Input is Kbps; 1500 gives "1.5 Mbps", while exactly 1000 stays "1000.0 Kbps" because the
        /// thresholds are strict.
        /// </summary>
        private string GetbpsStr(float bps)
        {
            if (bps > 1000000) return (bps / 1000000).ToString("F1") + " Gbps";
            if (bps > 1000) return (bps / 1000).ToString("F1") + " Mbps";
            return bps.ToString("F1") + " Kbps";
        }


        /// <summary> メモリ使用率 </summary>
        private static PerformanceCounter _PerfMem;
        /// <summary>
        /// WMI class used only once, to read total physical memory on the first update.
        /// </summary>
        private static ManagementClass _McMem;
        private static List<float> _HisMem;
        /// <summary>
        /// Total memory in GB, derived from the KB figures WMI reports by dividing twice by 1024;
        /// zero means not read yet.
        /// </summary>
        private static float _MemAll;
        /// <summary>
        /// Used memory in GB, total minus free; shown in the memory menu text.
        /// </summary>
        private static float _MemUse;
        public float MemPer => (_HisMem == null) ? 0 : (_HisMem.Count == 0) ? 0 : (float)Math.Round(_HisMem[0], MidpointRounding.AwayFromZero);

        /// <summary>
        /// Main button item; starts the shared counter setup on the thread pool so creating
        /// counters does not run on the caller's thread.
        /// </summary>
        public ResMonItem(CLaunchForm cf)
        {
            CForm = cf;
            Type = 112;
            Btn = true;
            Name = "リソースモニター";
            // Until the task finishes the static fields stay null, which UpdateResmon and the
            // properties check for before use.
            Task.Run(() => { TaskInitMonitor(); });
        }
        private void TaskInitMonitor()
        {
            InitMonitor();
        }
        /// <summary>
        /// Used for menu entries; does not start monitoring and relies on the static data the main
        /// instance set up.
        /// </summary>
        public ResMonItem(CLaunchForm cf, int type, string name)
        {
            CForm = cf;
            Type = type;
            Name = name;
        }

        /// <summary>
        /// Overwrites the static counters and histories, so calling it again discards the collected
        /// history.
        /// </summary>
        private void InitMonitor()
        {
            // CPU
            try
            {
                // If the CPU counter cannot be created it stays null and UpdateResmon skips CPU
                // samples, leaving CpuPer at 0.
                _PerfCpu = new PerformanceCounter("Processor Information", "% Processor Utility", "_Total");
            }
            catch
            {
            }
            _HisCpu = new List<float>();

            // Disk
            _PerfDisk = new PerformanceCounter("PhysicalDisk", "% Disk Time", "_Total");
            _HisDisk = new List<float>();

            // Memory
            _PerfMem = new PerformanceCounter("Memory", "Available KBytes");
            _McMem = new ManagementClass("Win32_OperatingSystem");
            _HisMem = new List<float>();

            // Network
            PerformanceCounterCategory cat = new PerformanceCounterCategory("Network Interface");
            if (cat != null)
            {
                // Every interface instance gets a sent and a received counter below, so traffic on
                // all adapters is summed together.
                _PerfNetInstnames = cat.GetInstanceNames();
            }

            if ((_PerfNetInstnames != null) && (_PerfNetInstnames.Length > 0))
            {
                _PerfNetup = new PerformanceCounter[_PerfNetInstnames.Length];
                _PerfNetdn = new PerformanceCounter[_PerfNetInstnames.Length];
                int i = 0;
                foreach (string nc in _PerfNetInstnames)
                {
                    _PerfNetup[i] = new PerformanceCounter("Network Interface", "Bytes Sent/sec", nc);
                    _PerfNetdn[i] = new PerformanceCounter("Network Interface", "Bytes Received/sec", nc);
                    i++;
                }
            }
            _HisNetup = new List<float>();
            _HisNetdn = new List<float>();

        }
        /// <summary>
        /// Left click opens the sub-menu anchored to the button's on-screen rectangle, right click
        /// opens the context menu for this item; true tells the caller the click was handled.
        /// </summary>
        public override bool BtnExec(MouseButtons mb, Point pt)
        {
            switch (mb)
            {
                case MouseButtons.Left:
                    OpenFuncMenu(MenuOpenPoint, CForm.RectangleToScreen(BtnRect), GetMenuItemList(), CLaunchMenu.MenuType.Resmon);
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

        /// <summary>
        /// Every button falls through to false, so clicking a graph entry in the menu does nothing.
        /// </summary>
        public override bool MenuExec(MouseButtons mb, Point pt)
        {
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
        /// Builds fresh entries on every call; the ResMonItem entries use the three-argument
        /// constructor and their Type selects which graph DrawMenu and MeasureText produce.
        /// </summary>
        public override List<BaseItem> GetMenuItemList()
        {
            return new List<BaseItem>() {
                new FuncItem(CForm, 54, "リソースモニター"),
                new ResMonItem(CForm, 351, "CPU"),
                new ResMonItem(CForm, 353, "メモリ"),
                new ResMonItem(CForm, 354, "ディスク"),
                new ResMonItem(CForm, 355, "ネットワーク"),
                new FuncItem(CForm, 10, "───（区切り）───"),
                new FuncItem(CForm, 6, "タスクマネージャー", @"%windir%\system32\taskmgr.exe"),
                new FuncItem(CForm, 6, "リソースモニター", @"%windir%\system32\perfmon.exe", @"%windir%\system32\perfmon.exe", "/res"),
                new FuncItem(CForm, 6, "信頼性モニター", @"%windir%\system32\perfmon.exe", "", "/rel"),
            };
        }

        /// <summary>
        /// Graph entries get a fixed DPI-scaled 240x70 box; the memory entry measures a worst-case
        /// sample string so its longer "used / total GB (percent)" text fits beside the 120-pixel
        /// graph column.
        /// </summary>
        public override Size MeasureText(Graphics g, Font ft)
        {
            switch (Type)
            {
                case 351:
                case 352:
                case 354:
                case 355:
                    return Util.ToDpiSize(240, 70); // グラフアイコン
                case 353:
                    {
                        var sz = g.MeasureString("99.9 / 99.9 GB (100 %)", CEnv.MenuFont12);
                        return new Size(Math.Max(Util.ToDpiInt(240), Util.ToDpiInt(120) + (int)sz.Width), Util.ToDpiInt(70));
                    }
                default:
                    return base.MeasureText(g, ft);
            }
        }

        /// <summary>
        /// Dispatches on Type to the matching graph painter; any other Type is drawn as a plain
        /// function item.
        /// </summary>
        public override void DrawMenu(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
        {
            switch (Type)
            {
                case 351:
                    DrawCpuGraph(g, mrect, mstat);
                    break;
                case 352:
                    DrawGpuGraph(g, mrect, mstat);
                    break;
                case 353:
                    DrawMemGraph(g, mrect, mstat);
                    break;
                case 354:
                    DrawDiskGraph(g, mrect, mstat);
                    break;
                case 355:
                    DrawNetGraph(g, mrect, mstat);
                    break;
                default:
                    base.DrawMenu(g, mrect, mstat, 0);
                    break;
            }
        }

        /// <summary>
        /// Each graph painter creates its own pens and brush, switches to anti-aliasing for the
        /// curve and restores the default mode before disposing them, since the Graphics object is
        /// shared with other menu drawing.
        /// </summary>
        private void DrawCpuGraph(Graphics g, Rectangle mrect, Util.MouseStat mstat)
        {
            Pen pe_line = new Pen(Color.FromArgb(17, 125, 187));
            Pen pe_grid = new Pen(Color.FromArgb(217, 234, 244));
            SolidBrush bg_line = new SolidBrush(Color.FromArgb(241, 246, 250));
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Graph box is 90 by 50 DPI-scaled pixels at the left; text is placed at x offset 110
            // to clear it.
            Rectangle grect = new Rectangle(mrect.X + Util.ToDpiInt(10), mrect.Y + Util.ToDpiInt(10), Util.ToDpiInt(90), Util.ToDpiInt(50));
            DrawGraphArea(g, grect, pe_line, pe_grid, Brushes.White);
            DrawGraphLine(g, grect, pe_line, bg_line, _HisCpu);
            TextRenderer.DrawText(g, Name, CEnv.MenuFont16, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(10)), CEnv.ColorText);
            TextRenderer.DrawText(g, CpuPer.ToString() + " %", CEnv.MenuFont12, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(35)), CEnv.ColorText);
            g.SmoothingMode = SmoothingMode.Default;
            pe_line.Dispose();
            pe_grid.Dispose();
            bg_line.Dispose();
        }
        /// <summary>
        /// Draws only the empty grid and the title; no GPU history is sampled anywhere in this
        /// class.
        /// </summary>
        private void DrawGpuGraph(Graphics g, Rectangle mrect, Util.MouseStat mstat)
        {
            Pen pe_line = new Pen(Color.FromArgb(17, 125, 187));
            Pen pe_grid = new Pen(Color.FromArgb(217, 234, 244));
            SolidBrush bg_line = new SolidBrush(Color.FromArgb(241, 246, 250));
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle grect = new Rectangle(mrect.X + Util.ToDpiInt(10), mrect.Y + Util.ToDpiInt(10), Util.ToDpiInt(90), Util.ToDpiInt(50));
            DrawGraphArea(g, grect, pe_line, pe_grid, Brushes.White);
            TextRenderer.DrawText(g, Name, CEnv.MenuFont16, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(10)), CEnv.ColorText);
            g.SmoothingMode = SmoothingMode.Default;
            pe_line.Dispose();
            pe_grid.Dispose();
            bg_line.Dispose();
        }
        private void DrawMemGraph(Graphics g, Rectangle mrect, Util.MouseStat mstat)
        {
            Pen pe_line = new Pen(Color.FromArgb(139, 18, 174));
            Pen pe_grid = new Pen(Color.FromArgb(236, 222, 240));
            SolidBrush bg_line = new SolidBrush(Color.FromArgb(244, 242, 244));

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle grect = new Rectangle(mrect.X + Util.ToDpiInt(10), mrect.Y + Util.ToDpiInt(10), Util.ToDpiInt(90), Util.ToDpiInt(50));
            DrawGraphArea(g, grect, pe_line, pe_grid, Brushes.White);
            DrawGraphLine(g, grect, pe_line, bg_line, _HisMem);
            TextRenderer.DrawText(g, Name, CEnv.MenuFont16, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(10)), CEnv.ColorText);
            // _MemUse and _MemAll are in GB, so 12 of 16 GB used reads "12.0 / 16.0 GB (75 %)".
            TextRenderer.DrawText(g, _MemUse.ToString("F1") + " / " + _MemAll.ToString("F1") + " GB (" + MemPer.ToString() + " %)", CEnv.MenuFont12, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(35)), CEnv.ColorText);
            g.SmoothingMode = SmoothingMode.Default;
            pe_line.Dispose();
            pe_grid.Dispose();
            bg_line.Dispose();
        }
        private void DrawDiskGraph(Graphics g, Rectangle mrect, Util.MouseStat mstat)
        {
            Pen pe_line = new Pen(Color.FromArgb(77, 166, 12));
            Pen pe_grid = new Pen(Color.FromArgb(219, 237, 206));
            SolidBrush bg_line = new SolidBrush(Color.FromArgb(239, 247, 233));

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle grect = new Rectangle(mrect.X + Util.ToDpiInt(10), mrect.Y + Util.ToDpiInt(10), Util.ToDpiInt(90), Util.ToDpiInt(50));
            DrawGraphArea(g, grect, pe_line, pe_grid, Brushes.White);
            DrawGraphLine(g, grect, pe_line, bg_line, _HisDisk);
            TextRenderer.DrawText(g, Name, CEnv.MenuFont16, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(10)), CEnv.ColorText);
            TextRenderer.DrawText(g, DiskPer.ToString() + " %", CEnv.MenuFont12, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(35)), CEnv.ColorText);
            g.SmoothingMode = SmoothingMode.Default;
            pe_line.Dispose();
            pe_grid.Dispose();
            bg_line.Dispose();
        }
        private void DrawNetGraph(Graphics g, Rectangle mrect, Util.MouseStat mstat)
        {
            Pen pe_line = new Pen(Color.FromArgb(167, 79, 1));
            Pen penup = new Pen(Color.FromArgb(167, 79, 1));
            penup.DashStyle = DashStyle.Dash;
            Pen pe_grid = new Pen(Color.FromArgb(238, 222, 207));
            SolidBrush bg_line = new SolidBrush(Color.FromArgb(252, 243, 235));

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle grect = new Rectangle(mrect.X + Util.ToDpiInt(10), mrect.Y + Util.ToDpiInt(10), Util.ToDpiInt(90), Util.ToDpiInt(50));
            DrawGraphArea(g, grect, pe_line, pe_grid, Brushes.White);
            // Both directions share one scale so the sent and received curves are directly
            // comparable.
            var gmax = GetGmax(_MaxKbps);
            DrawGraphLine(g, grect, pe_line, bg_line, _HisNetdn, gmax);
            // Upload is drawn dashed and unfilled so it stays visible over the filled download
            // area.
            DrawGraphLine(g, grect, penup, bg_line, _HisNetup, gmax, false);
            TextRenderer.DrawText(g, Name, CEnv.MenuFont16, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(10)), CEnv.ColorText);
            TextRenderer.DrawText(g, "送信: " + Netupbps, CEnv.MenuFont12, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(30)), CEnv.ColorText);
            TextRenderer.DrawText(g, "受信: " + Netdnbps, CEnv.MenuFont12, new Point(mrect.X + Util.ToDpiInt(110), mrect.Y + Util.ToDpiInt(45)), CEnv.ColorText);
            g.SmoothingMode = SmoothingMode.Default;
            pe_line.Dispose();
            penup.Dispose();
            pe_grid.Dispose();
            bg_line.Dispose();
        }

        /// <summary>
        /// Plots one point per pixel, from the right edge leftwards, newest sample at the right;
        /// values are divided by gmax and clamped to 1, so anything above the scale sits on the top
        /// edge.
        /// </summary>
        private void DrawGraphLine(Graphics g, Rectangle grect, Pen pe_line, Brush bg_line, List<float> glist, float gmax = 100, bool fill = true)
        {
            if (glist == null) return;
            PointF[] plist = new PointF[90];
            // Two extra points, the bottom-right and bottom-left corners, close the curve into a
            // fill polygon.
            PointF[] fplist = new PointF[92];
            fplist[0] = new PointF(grect.Right, grect.Bottom);
            float gridx = grect.Right;
            for (int i = 0; i < 90; i++)
            {
                if (i < glist.Count)
                {
                    plist[i] = new PointF(gridx, grect.Bottom - grect.Height * Math.Min(1f, glist[i] / gmax));
                }
                else
                {
                    // Columns with no sample yet lie on the baseline, so a short history shows a
                    // flat line on the left.
                    plist[i] = new PointF(gridx, grect.Bottom);
                }
                fplist[i + 1] = plist[i];
                gridx--;
            }
            fplist[91] = new PointF(grect.Left, grect.Bottom);
            if (fill) g.FillPolygon(bg_line, fplist);
            g.DrawLines(pe_line, plist);
        }
        /// <summary>
        /// Draws ten evenly spaced grid lines each way using integer division of the size; with a
        /// 50-pixel height the step is 5, and the closing outline supplies the bottom and right
        /// edges.
        /// </summary>
        private void DrawGraphArea(Graphics g, Rectangle grect, Pen pe_line, Pen pe_grid, Brush bg)
        {
            g.FillRectangle(bg, grect);
            PointF plt = grect.Location;
            PointF prt = new Point(grect.Right, grect.Top);
            var gridy = grect.Height / 10;
            for (int i = 0; i < 10; i++)
            {
                g.DrawLine(pe_grid, plt, prt);
                plt.Y += gridy; prt.Y += gridy;
            }
            plt = grect.Location;
            PointF plb = new Point(grect.Left, grect.Bottom);
            var gridx = grect.Width / 10;
            for (int i = 0; i < 10; i++)
            {
                g.DrawLine(pe_grid, plt, plb);
                plt.X += gridx; plb.X += gridx;
            }
            g.DrawRectangle(pe_line, grect);
        }

        /// <summary> メニューバーのボタン描画 </summary>
        protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // Frame is thicker for large icon sizes so it stays visible.
            Pen pe = new Pen(CEnv.BrText, CEnv.BtnIconSize >= 26 ? 2 : 1);
            g.DrawRectangle(pe, x - Util.ToDpiInt(1), y - Util.ToDpiInt(1), w + Util.ToDpiInt(1), h + Util.ToDpiInt(1));
            pe.Dispose();

            // w is an int, so the column width is truncated; the four columns are CPU, memory,
            // disk and network.
            float itemw = w / 4;
            float adjustedh = y + h;

            SolidBrush sbCpu = new SolidBrush(Color.FromArgb(77, 215, 227));
            SolidBrush sbMem = new SolidBrush(Color.FromArgb(199, 78, 234));
            SolidBrush sbdisk = new SolidBrush(Color.FromArgb(117, 206, 52));
            SolidBrush sbnet = new SolidBrush(Color.FromArgb(207, 119, 41));
            Pen penup = new Pen(Color.FromArgb(127, 29, 0));
            // Bars grow up from the bottom edge: with h 24 and CpuPer 50 the bar is 12 pixels
            // tall, starting at y + 12.
            var itemh = h * CpuPer / 100;
            var rectf = new RectangleF(x, adjustedh - itemh, itemw, itemh);
            g.FillRectangle(sbCpu, rectf);
            itemh = h * MemPer / 100;
            rectf = new RectangleF(x + itemw, adjustedh - itemh, itemw, itemh);
            g.FillRectangle(sbMem, rectf);
            itemh = h * DiskPer / 100;
            rectf = new RectangleF(x + itemw * 2, adjustedh - itemh, itemw, itemh);
            g.FillRectangle(sbdisk, rectf);
            itemh = h * NetdnPer / 100;
            rectf = new RectangleF(x + itemw * 3, adjustedh - itemh, itemw, itemh);
            g.FillRectangle(sbnet, rectf);
            // Upload shares the fourth column with download but is drawn as an outline, so both
            // directions remain visible.
            itemh = h * NetupPer / 100;
            rectf = new RectangleF(x + itemw * 3, adjustedh - itemh, itemw, itemh);
            g.DrawRectangle(penup, rectf.X, rectf.Y, rectf.Width - Util.ToDpiInt(1), rectf.Height - Util.ToDpiInt(1));
            sbCpu.Dispose();
            sbMem.Dispose();
            sbdisk.Dispose();
            sbnet.Dispose();
            penup.Dispose();
        }

        /// <summary> メニューアイテムアイコン </summary>
        protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text, Util.MouseStat mstat, int x, int y, int w, int h)
        {
            // No custom icon is drawn in menus; the base item icon is used.
            base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
        }

        /// <summary> ツール表示する文字列 </summary>
        public override string TipString()
        {
            return TipString(Util.TipStat.Both);
        }
        /// <summary>
        /// Title gives just the name; Text gives the five measurement lines; Both puts the name
        /// above them; any other value falls back to the name.
        /// </summary>
        public override string TipString(Util.TipStat ts)
        {
            // Type 181 gets no tooltip at all.
            if (Type == 181) return "";

            if (ts == Util.TipStat.Title) return Name;
            if ((ts == Util.TipStat.Both) || (ts == Util.TipStat.Text))
            {
                var sb = new StringBuilder();
                if (ts == Util.TipStat.Both) sb.Append(Name);
                if (sb.Length > 0) sb.Append("\r\n");
                sb.Append(@"CPU ： ").Append(CpuPer.ToString()).Append(" %");
                sb.Append("\r\nメモリ： ").Append(MemPer.ToString()).Append(" %");
                sb.Append("\r\nDISK： ").Append(DiskPer.ToString()).Append(" %");
                sb.Append("\r\n送信： ").Append(Netupbps);
                sb.Append("\r\n受信： ").Append(Netdnbps);
                return sb.ToString();
            }
            return Name;
        }

        /// <summary>
        /// Takes one sample of every resource; the histories are updated here only, so the graphs
        /// advance one pixel per call.
        /// </summary>
        public void UpdateResmon()
        {
            if ((_HisCpu != null) && (_PerfCpu != null))
            {
                // A rate counter's first NextValue returns 0, so the first CPU and disk samples
                // read as zero.
                _HisCpu.Insert(0, _PerfCpu.NextValue());
                if (_HisCpu.Count > 90) _HisCpu.RemoveAt(90);
            }

            if ((_HisDisk != null) && (_PerfDisk != null))
            {
                _HisDisk.Insert(0, _PerfDisk.NextValue());
                if (_HisDisk.Count > 90) _HisDisk.RemoveAt(90);
            }
            float upkbits = 0;
            float dnkbits = 0;
            _MaxKbps = 0;
            if ((_HisNetup != null) && (_PerfNetup != null))
            {
                foreach (PerformanceCounter pc in _PerfNetup) upkbits += pc.NextValue();
                // Bytes per second times 8 divided by 1000 gives kilobits per second: 125000 B/s
                // becomes 1000 Kbps.
                _HisNetup.Insert(0, upkbits * 8/1000);
                if (_HisNetup.Count > 90) _HisNetup.RemoveAt(90);
                // The peak is taken over the whole retained history after trimming, so it matches
                // what the graph shows.
                foreach (float f in _HisNetup) _MaxKbps = Math.Max(f, _MaxKbps);
            }
            if ((_HisNetdn != null) && (_PerfNetdn != null))
            {
                foreach (PerformanceCounter pc in _PerfNetdn) dnkbits += pc.NextValue();
                _HisNetdn.Insert(0, dnkbits * 8 / 1000);
                if (_HisNetdn.Count > 90) _HisNetdn.RemoveAt(90);
                foreach (float f in _HisNetdn) _MaxKbps = Math.Max(f, _MaxKbps);
            }

            if (_McMem != null)
            {
                // Total memory is read from WMI only while _MemAll is still 0; later calls reuse
                // it.
                if (_MemAll == 0)
                {
                    foreach (ManagementObject mo in _McMem.GetInstances())
                    {
                        float memall = float.Parse(mo["TotalVisibleMemorySize"].ToString());
                        float memfree = float.Parse(mo["FreePhysicalMemory"].ToString());
                        // On that first call a used percentage is also computed from the WMI free
                        // figure.
                        _HisMem.Insert(0, 100 - (float)(100 * memfree / memall));
                        _MemAll = memall / 1024 / 1024;
                        _MemUse = _MemAll - memfree / 1024 / 1024;
                    }
                }
                if (_PerfMem != null)
                {
                    // Available KBytes divided twice by 1024 gives free GB, matching the unit of
                    // _MemAll.
                    float memfree = _PerfMem.NextValue() / 1024 / 1024;
                    _MemUse = _MemAll - memfree;
                    // Used share of total: 12 GB used of 16 GB inserts 75.
                    _HisMem.Insert(0, 100 * _MemUse / _MemAll);
                }
                while (_HisMem.Count > 90) _HisMem.RemoveAt(90);
            }
        }
    }
}
