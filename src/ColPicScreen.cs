/*
 * Runs a screen-capture overlay in one of three modes, chosen by the capture type: an eyedropper,
 * a crop mode and a paint mode. The eyedropper raises SpuitEvent on the first left click or Enter
 * and closes. In crop mode the user drags a rectangle or clicks a window, then resizes, moves or
 * commits it through hit spots drawn over it. Paint mode records ImgDrawing objects over the
 * capture, with undo and redo lists. Mouse and key handlers update shared state (_TrimRect,
 * _CurDragRect, _HitSpots, _HitPos, _StPoint/_EdPoint, _ScrZoom/_ScrOfs) and invalidate regions,
 * and Paint draws only from that state; client and image coordinates differ by zoom and offset and
 * are converted with ClientToImg/ImgToClient. ExecTrim composes the capture, drawings and optional
 * cursor into BmpTrim, raises TrimEvent and closes, and BmpScrCpy must be set before the form
 * paints or scrolls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CLaunch2.Item;
using static CLaunch2.Item.DrawItem;

namespace CLaunch2
{
	/// <summary>
	/// Form that shows the captured bitmap over the screen; every rectangle it keeps for hit
	/// testing and selection is in client coordinates.
	/// </summary>
	public class ColPicScreen : BaseForm
	{
		private CLaunchForm _CForm;
		private ColPicItem _CPItm;

		/// <summary>
		/// Selection in client coordinates; Rectangle.Empty means no selection. MouseMove updates
		/// it live while dragging, and Paint and ExecTrim read it.
		/// </summary>
		private Rectangle _TrimRect = Rectangle.Empty;
		/// <summary>
		/// Current mode; ChgToolType switches between crop and paint after construction.
		/// </summary>
		private int _CaptureType = ColPicItem.CAP_TYPE_SPUIT;
		/// <summary>
		/// Set when a mouse-up commits a selection. It enables the hit-spot buttons and the
		/// Ctrl+C/V/S and M/P shortcuts.
		/// </summary>
		private bool _DoneTrim;
		/// <summary>
		/// Full capture the overlay shows, owned by this form and disposed in FormClosing.
		/// </summary>
		private Bitmap _BmpScrCpy;
		/// <summary>
		/// Result of ExecTrim. It is disposed in FormClosing, so TrimEvent handlers must read it
		/// while the event runs.
		/// </summary>
		private Bitmap _BmpTrim;
		private bool _SaveFile = true;
		public event EventHandler SpuitEvent;
		public event EventHandler TrimEvent;
		/// <summary>
		/// Raised only in eyedropper mode, with the wheel delta boxed as the sender instead of the
		/// form.
		/// </summary>
		public event EventHandler WheelEvent;

		private bool _CreateMemo = false;

		/// <summary>
		/// Optional cursor picture. ExecTrim draws it at _PtCursor on the image bitmap, and Paint
		/// maps that position through ImgToClient.
		/// </summary>
		private Bitmap _BmpCursor = null;
		private Point _PtCursor = Point.Empty;

		/// <summary>
		/// Clickable area in client coordinates tagged with a spot code. Codes 10–17 are edge and
		/// corner handles; negative codes are buttons (-1 save, -2 cancel, -3 clip, -4 memo, -5
		/// cursor toggle, -8 paint) and -6 is the cursor picture. GetHtPos adds 2 for inside the
		/// selection and 0 for nothing.
		/// </summary>
		public class HitSpot
		{
			public Rectangle Rect;
			public int Spot;
			public HitSpot(Rectangle rect, int spot)
			{
				this.Rect = rect;
				this.Spot = spot;
			}
		}
		private List<HitSpot> _HitSpots;
		/// <summary>
		/// Spot grabbed at mouse down. KeyEvent leaves it at -7 after an arrow-key move so the next
		/// real mouse move restores the idle state.
		/// </summary>
		private int _HitPos;

		private Rectangle _CurDragRect = Rectangle.Empty;
		/// <summary>
		/// Rectangle from the previous move, invalidated so the area it covered is repainted when
		/// the drag rectangle moves away.
		/// </summary>
		private Rectangle _PrevDragRect = Rectangle.Empty;

		/// <summary>
		/// Alpha 100 dims the whole screen outside the selection; alpha 200 darkens the size label
		/// and the buttons.
		/// </summary>
		private SolidBrush _BrShadow = new SolidBrush(Color.FromArgb(100, Color.Black));
		private SolidBrush _BrShadow2 = new SolidBrush(Color.FromArgb(200, Color.Black));

		/// <summary>
		/// In-progress stroke between mouse down and up. EndDrawing sets it back to null whether or
		/// not it was kept.
		/// </summary>
		private ImgDrawing _CurDrawing = null;
		private ImgDrawing _SelDrawing = null;
		/// <summary>
		/// Index of the grabbed anchor of the selected drawing; -1 means the whole drawing is
		/// moved.
		/// </summary>
		private int _SelDrawingPointIdx = -1;
		/// <summary>
		/// Committed drawings in paint order, with the newest last. This list and Redoings stay
		/// null until first used.
		/// </summary>
		public List<ImgDrawing> Drawings = null;
		public List<ImgDrawing> Redoings = null;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Timer that keeps a transient state for about a second after zooming or edge/Ctrl
		/// panning. While it runs, Paint shows the position and zoom labels and IsTrimRectFix is
		/// false.
		/// </summary>
		private System.Windows.Forms.Timer TmInval;

		/// <summary>
		/// True only when a selection is committed, no handle is held, Ctrl is up and the timer is
		/// idle. Paint draws the buttons only in this state and hides the size/position label.
		/// </summary>
		public bool IsTrimRectFix
		{
			get
			{
				if (TmInval.Enabled)
					return false;

				if (IsCtrlkey)
					return false;

				if (_DoneTrim == true && _HitPos == 0)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Zoom factor, kept between 1.0 and 10.0 in steps of 0.1.
		/// </summary>
		private float _ScrZoom = 1.0f;
		/// <summary>
		/// Client position of the zoomed image's top-left corner; the setters keep it at or below
		/// zero.
		/// </summary>
		private Point _ScrOfs = new Point(0, 0);
		public Point ScrOfs
		{
			get { return _ScrOfs; }
			// Clamps each axis between (bitmap size − zoomed size) and 0 so the image always
			// covers the client area. Example: width 1920 at zoom 1.5 gives a lower bound of 1920
			// − 2880 = −960, so −1200 becomes −960 and 30 becomes 0. At zoom 1.0 both bounds are
			// 0.
			set
			{
				if (value.X > 0)
					_ScrOfs.X = 0;
				else
					_ScrOfs.X = Math.Max((_BmpScrCpy.Width - (int)(_BmpScrCpy.Width * _ScrZoom)), value.X);

				if (value.Y > 0)
					_ScrOfs.Y = 0;
				else
					_ScrOfs.Y = Math.Max((_BmpScrCpy.Height - (int)(_BmpScrCpy.Height * _ScrZoom)), value.Y);
			}
		}

		/// <summary>
		/// Single-axis form of the ScrOfs clamp, used by edge scrolling.
		/// </summary>
		public int ScrOfsX
		{
			get { return _ScrOfs.X; }
			set
			{
				if (value > 0)
					_ScrOfs.X = 0;
				else
					_ScrOfs.X = Math.Max((_BmpScrCpy.Width - (int)(_BmpScrCpy.Width * _ScrZoom)), value);
			}
		}
		public int ScrOfsY
		{
			get { return _ScrOfs.Y; }
			set
			{
				if (value > 0)
					_ScrOfs.Y = 0;
				else
					_ScrOfs.Y = Math.Max((_BmpScrCpy.Height - (int)(_BmpScrCpy.Height * _ScrZoom)), value);
			}
		}

		/// <summary>
		/// Offset at mouse down. Ctrl-drag panning adds the total drag distance to it, so the pan
		/// does not drift.
		/// </summary>
		private Point _PrevOfs = new Point(0,0);
		/// <summary>
		/// Drag start. While resizing a selection or moving a drawing it is reset after each move,
		/// so each move applies only the latest step.
		/// </summary>
		private Point _StPoint = Point.Empty;
		private Point _EdPoint = Point.Empty;
		/// <summary>
		/// Last screen cursor position handled by MouseMove. A repeated event at the same spot is
		/// ignored. Starting at (-1,-1) lets the first move through.
		/// </summary>
		private Point _SkipMouseMovePoint = new Point(-1, -1);
		/// <summary>
		/// Tick of the last handled paint-stroke move, used to throttle point sampling.
		/// </summary>
		private int _PrevMouseMoveTickCount = Environment.TickCount;

		public Bitmap BmpScrCpy
		{
			get { return _BmpScrCpy; }
			set { this._BmpScrCpy = value; }
		}
		public bool DoneTrim
		{
			get { return _DoneTrim; }
			set { this._DoneTrim = value; }
		}
		public Rectangle TrimRect
		{
			get { return _TrimRect; }
			set { this._TrimRect = value; }
		}
		public Rectangle CurDragRect
		{
			get { return _CurDragRect; }
			set { this._CurDragRect = value; }
		}
		public Bitmap BmpTrim
		{
			get { return _BmpTrim; }
		}
		public bool SaveFile
		{
			get { return _SaveFile; }
		}
		public bool CreateMemo
		{
			get { return _CreateMemo; }
		}
		public Bitmap BmpCursor
		{
			get { return _BmpCursor; }
			set { this._BmpCursor = value; }
		}
		public Point PtCursor
		{
			get { return _PtCursor; }
			set { _PtCursor = value; }
		}
		public CLaunchMenu PToolMenu = null;
		/// <summary>
		/// Null when the form was built without an owner form.
		/// </summary>
		public CLaunchEnv CEnv
		{
			get
			{
				if (_CForm == null)
					return null;
				
				return _CForm.CEnv;
			}
		}
		protected override CreateParams CreateParams
		{
			get
			{
				// Outside the designer, adds the tool-window and no-activate extended styles, so
				// clicking the overlay does not activate it.
				CreateParams cp = base.CreateParams;
				if (!this.DesignMode)
				{
					cp.ExStyle |= Util.WS_EX_TOOLWINDOW;
					cp.ExStyle |= 0x08000000;   // WS_EX_NOACTIVATE
				}
				return cp;
			}
		}

		/// <summary>
		/// Subscribes MouseWheel here because InitializeComponent wires every other handler but not
		/// this one.
		/// </summary>
		public ColPicScreen(CLaunchForm cf, ColPicItem cpitm, int cuptype)
		{
			InitializeComponent();

			this._CForm = cf;
			this._CPItm = cpitm;
			this._CaptureType = cuptype;

			this.DoubleBuffered = true;
			TopMost = true;

			this.Font = Util.DLG_FONT;

			this.Text = Util.WND_TTL_CPIC;

			this.MouseWheel += new MouseEventHandler(ColPicScreen_MouseWheel);
		}

		private void ColPicScreen_Shown(object sender, EventArgs e)
		{
			// Builds handles for any rectangle assigned through CurDragRect before showing. An
			// empty rectangle yields at most the cursor-picture spot.
			_HitSpots = GetHitSpots(this._CurDragRect);
		}

		/// <summary>
		/// Releases the bitmaps, the dimming brush and the paint menu; properties that return these
		/// objects give null afterwards.
		/// </summary>
		private void ColPicScreen_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this._BmpScrCpy != null)
			{
				this._BmpScrCpy.Dispose();
				this._BmpScrCpy = null;
			}
			if (this._BmpTrim != null)
			{
				this._BmpTrim.Dispose();
				this._BmpTrim = null;
			}
			if (_BmpCursor != null)
			{
				this._BmpCursor.Dispose();
				this._BmpCursor = null;
			}
			if (_BrShadow != null)
			{
				this._BrShadow.Dispose();
				this._BrShadow = null;
			}
			if (this.PToolMenu != null)
			{
				this.PToolMenu.Dispose();
				this.PToolMenu = null;
			}
		}

		private void ColPicScreen_MouseWheel(object sender, MouseEventArgs e)
		{
			// Crop and paint modes zoom only with Ctrl held and repaint on every wheel turn;
			// eyedropper mode passes the wheel on through WheelEvent.
			if (_CaptureType == ColPicItem.CAP_TYPE_CROP || _CaptureType == ColPicItem.CAP_TYPE_PTOOL)
			{
				if (IsCtrlkey)
					ZoomInOut(e.Delta > 0);

				this.Invalidate();
			}
			else
			{
				if (WheelEvent != null)
					WheelEvent(e.Delta, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns without closing when nothing is selected. bsave and bmemo are exposed through
		/// SaveFile and CreateMemo for the TrimEvent handlers.
		/// </summary>
		private void ExecTrim(bool bsave = true, bool bmemo = false)
		{
			if (this._TrimRect.IsEmpty)
				return;

			this._SaveFile = bsave;
			this._CreateMemo = bmemo;
			// Output size is the selection in client pixels, while the source is ClientToImg of
			// it. At zoom 2 a 200×100 selection samples 100×50 image pixels and scales them up to
			// 200×100.
			this._BmpTrim = new Bitmap(this._TrimRect.Width, this._TrimRect.Height);

			using (Bitmap bsrc = GetDrawingBmp())
			{
				// The cursor goes onto the composed copy, not onto _BmpScrCpy, so the overlay
				// itself is unchanged.
				if (_CForm.CEnv.ColPicDrawmp && _BmpCursor != null)
				{
					using (Graphics g = Graphics.FromImage(bsrc))
					{
						// The cursor bitmap is placed at its image position, which Paint maps with
						// ImgToClient, so the saved image shows the cursor where it appeared on screen.
						Rectangle rc1 = new Rectangle(_PtCursor.X, _PtCursor.Y, _BmpCursor.Width, _BmpCursor.Height);
						g.DrawImage(_BmpCursor, rc1, new Rectangle(0, 0, _BmpCursor.Width, _BmpCursor.Height), GraphicsUnit.Pixel);
					}
				}

				using (Graphics g = Graphics.FromImage(this._BmpTrim))
				{
					// Nearest-neighbour scaling keeps zoomed pixels as hard blocks, matching what
					// Paint shows.
					g.InterpolationMode = InterpolationMode.NearestNeighbor;
					g.DrawImage(bsrc, new Rectangle(0, 0, _TrimRect.Width, _TrimRect.Height), ClientToImg(_TrimRect), GraphicsUnit.Pixel);
				}
			}

			// Raised before Close so handlers can still read BmpTrim, SaveFile and CreateMemo.
			if (this.TrimEvent != null)
				this.TrimEvent(this, EventArgs.Empty);

			Close();
		}

		/// <summary>
		/// The form reads no pixel itself; it raises SpuitEvent and closes.
		/// </summary>
		private void ExecSpuit()
		{
			if (this.SpuitEvent != null)
				this.SpuitEvent(this, EventArgs.Empty);

			Close();
		}

		/// <summary>
		/// Only the left button acts here; any other button closes the form on release in MouseUp.
		/// </summary>
		private void ColPicScreen_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_MouseDownFlag = true;
				_PrevOfs = ScrOfs;

				switch (_CaptureType)
				{
					case ColPicItem.CAP_TYPE_SPUIT:			// スポイト
						ExecSpuit();
						break;
					case ColPicItem.CAP_TYPE_CROP:			// 読込範囲指定
						// With a committed selection, a press records the spot under it. Pressing
						// outside every spot and the selection discards the selection, so the drag
						// starts a new one; with Ctrl held this is skipped so Ctrl-drag only pans.
						if (_DoneTrim && !IsCtrlkey)
						{
							_HitPos = GetHtPos(e.Location.X, e.Location.Y);
							_CurDragRect = this._TrimRect;
							if (_HitPos == 0)
							{
								_DoneTrim = false;
								this._TrimRect = Rectangle.Empty;
							}
						}
						_StPoint = e.Location;
						break;
					case ColPicItem.CAP_TYPE_PTOOL:			// お絵描きツール
						_StPoint = e.Location;

						// With no draw mode, or with Ctrl held, a click selects instead of
						// drawing. Grabbing an anchor of the current selection keeps it; otherwise
						// the topmost drawing under the point, or null, becomes the selection.
						if (ColPicItem._DrawMode == ColPicItem.DRAW_MODE_NONE || IsCtrlkey)
						{
							Point imgstpt = ClientToImg(e.Location);

							// 以前に選択されたイメージを描画領域内で左ドラッグすると、
							// アンカーポイントなのか、イメージ全体なのか判躰する。
							if (_SelDrawing != null)
							{
								_SelDrawingPointIdx = _SelDrawing.HitPoint(imgstpt.X, imgstpt.Y);
								if (_SelDrawingPointIdx != -1)
								{
									// 再描画
									Invalidate(Rectangle.Inflate(ImgToClient(_SelDrawing.GetDrawRect()), 10, 10));
									break;
								}
							}

							SelectDrawing(GetImgDrawing(imgstpt.X, imgstpt.Y));
						}
						else
						{
							// Starting a stroke clears any selection first, so MouseMove draws
							// instead of moving a drawing.
							if (_SelDrawing != null)
								SelectDrawing(null);

							StartDrawing();
						}
						break;
				}
			}
		}

		private void ColPicScreen_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_MouseDownFlag = false;
				switch (_CaptureType)
				{
					case ColPicItem.CAP_TYPE_CROP:			// 読込範囲指定
						_EdPoint = e.Location;
						if (!IsCtrlkey)
						{
							if (_DoneTrim == true)
							{
								// A button acts only when released over the same spot it was
								// pressed on, so dragging off it cancels. Handle and move grabs
								// fall through and only reset _HitPos.
								if (_HitPos != 0)
								{
									if (_HitPos == GetHtPos(e.Location.X, e.Location.Y))
									{
										switch (_HitPos)
										{
											case -1:		// clipsave
												ExecTrim(true, false);
												break;
											case -2:		// cancel
												Close();
												break;
											case -3:		// clip
												ExecTrim(false, false);
												break;
											case -4:		// memo
												ExecTrim(false, true);
												break;
											case -5:		// cursor
												// Rebuilds the hit spots so the cursor-picture spot
												// (-6) is added or removed with the setting.
												_CForm.CEnv.ColPicDrawmp = !_CForm.CEnv.ColPicDrawmp;
												_HitSpots = GetHitSpots(this._TrimRect);
												Invalidate(new Rectangle(_PtCursor.X - 50, _PtCursor.Y - 50, 150, 150));
												break;
											case -8:		// paint
												_CPItm.DrawMode = ColPicItem.DRAW_MODE_PEN;
												ChgToolType(ColPicItem.CAP_TYPE_PTOOL);
												break;
										}
									}
									_HitPos = 0;

									Invalidate(_TrimRect);
								}
							}
							else
							{
								// A click with no drag picks the top-level window under the
								// cursor. The overlay is hidden first so the point test sees the
								// window below it, and the DWM extended frame bounds are turned
								// into client coordinates.
								if (_StPoint == _EdPoint)				// ウィンドウ検出モード
								{
									this.Visible = false;
									IntPtr hwnd = Util.WindowFromPoint(System.Windows.Forms.Cursor.Position);
									// If no window is found, the overlay is shown again and the switch
									// exits here. The selection is left unset.
									if (hwnd != IntPtr.Zero)
										hwnd = Util.GetAncestor(hwnd, Util.GA_ROOT);
									if (hwnd == IntPtr.Zero)
									{
										this.Visible = true;
										break;
									}
									Util.RECT fwindow = new Util.RECT();
									Util.DwmGetWindowAttribute(hwnd, Util.DWMWINDOWATTRIBUTE.DWMWA_EXTENDED_FRAME_BOUNDS,
											out fwindow, System.Runtime.InteropServices.Marshal.SizeOf(fwindow));
									this._CurDragRect.X = fwindow.left;
									this._CurDragRect.Y = fwindow.top;
									this._CurDragRect.Width = (fwindow.right - fwindow.left);
									this._CurDragRect.Height = (fwindow.bottom - fwindow.top);
									this._CurDragRect = this.RectangleToClient(this._CurDragRect);
									this._HitSpots = GetHitSpots(this._CurDragRect);
									this.Visible = true;
								}

								// Commits only a rectangle with positive size, so a zero-size drag
								// or a failed window pick leaves nothing selected.
								if (this._CurDragRect != Rectangle.Empty && _CurDragRect.Width > 0 && _CurDragRect.Height > 0)
								{
									this._DoneTrim = true;
									this._TrimRect = this._CurDragRect;
									this.Invalidate(this._TrimRect);
								}
							}
						}
						break;
					case ColPicItem.CAP_TYPE_PTOOL:			// お絵描きツール
						_EdPoint = e.Location;

						if (_SelDrawing != null)
						{
							// After a mask drawing is moved or reshaped, its cached BmpBuf is
							// released and DrawingBmp is called again with a fresh composite of
							// the capture and drawings.
							if (_SelDrawing.DrawMode == ColPicItem.DRAW_MODE_MASK_RECT
							 || _SelDrawing.DrawMode == ColPicItem.DRAW_MODE_MASK_ELLIPSE)
							{
								Cursor.Current = Cursors.WaitCursor;

								if (_SelDrawing.BmpBuf != null)
								{
									_SelDrawing.BmpBuf.Dispose();
									_SelDrawing.BmpBuf = null;
								}

								using (Bitmap bitmap = GetDrawingBmp())
								{
									if (bitmap != null)
										_SelDrawing.DrawingBmp(null, bitmap, true, false);
								}

								Invalidate(ImgToClient(_SelDrawing.DrawRect));

								Cursor.Current = Cursors.Default;
							}
						}
						else
						{
							EndDrawing();
						}
						break;
				}

				// Cleared for every mode, so the next drag starts without stale invalidation
				// areas.
				_CurDragRect = Rectangle.Empty;
				_PrevDragRect = Rectangle.Empty;
			}
			else
			{
				Close();
			}
		}

		private void ColPicScreen_MouseMove(object sender, MouseEventArgs e)
		{
			// ctrlキー押下中画像移動対応
			if (_CaptureType == ColPicItem.CAP_TYPE_CROP	// 読込範囲指定
			 || _CaptureType == ColPicItem.CAP_TYPE_PTOOL)	// お絵描きツール
			{
				// Edge scrolling only matters when zoomed. When the cursor touches the edge of the
				// union of all monitors, the image moves 10×zoom pixels per move event, e.g. 20 px
				// at zoom 2. The setters clamp the result, so an edge with nothing left to reveal
				// does not move.
				if (_ScrZoom > (float)1.0)
				{
					int mergn = (int)(10 * _ScrZoom);
					bool bmv = false;
					Rectangle allrect = new Rectangle(0,0,0,0);
					foreach (Screen s in System.Windows.Forms.Screen.AllScreens)
						allrect = Rectangle.Union(allrect, s.Bounds);

					if ((_ScrOfs.X < 0) && ((System.Windows.Forms.Cursor.Position.X) <= allrect.Left))
					{
						this.ScrOfsX = _ScrOfs.X + mergn;
						bmv = true;
					}
					else if (System.Windows.Forms.Cursor.Position.X >= (allrect.Right - 1))
					{
						this.ScrOfsX = _ScrOfs.X - mergn;
						bmv = true;
					}

					if ((_ScrOfs.Y < 0) && (System.Windows.Forms.Cursor.Position.Y <= allrect.Top))
					{
						this.ScrOfsY = _ScrOfs.Y + mergn;
						bmv = true;
					}
					else if (System.Windows.Forms.Cursor.Position.Y >= (allrect.Bottom - 1))
					{
						this.ScrOfsY = _ScrOfs.Y - mergn;
						bmv = true;
					}

					if (bmv)
					{
						TmInval_Start();
						Invalidate();
					}
				}
			}

			// Skips repeated events at an unchanged screen position.
			if (this._SkipMouseMovePoint == System.Windows.Forms.Cursor.Position)
				return;
			this._SkipMouseMovePoint = System.Windows.Forms.Cursor.Position;

			switch (_CaptureType)
			{
				case ColPicItem.CAP_TYPE_SPUIT:			// スポイト
					this.Cursor = Util.CURSOR_SPUIT;
					break;

				case ColPicItem.CAP_TYPE_CROP:			// 読込範囲指定
					if (IsCtrlkey)
					{
						// Ctrl-drag pans by the total distance from the press point, added to
						// _PrevOfs and clamped by the ScrOfs setter.
						if (_MouseDownFlag == true)
						{
							_EdPoint = e.Location;
							this.ScrOfs = new Point(_PrevOfs.X + (_EdPoint.X - _StPoint.X), _PrevOfs.Y + (_EdPoint.Y - _StPoint.Y));
							TmInval_Start();
							Invalidate();
						}
						break;
					}
					if (_DoneTrim)
					{
						// With a committed selection and nothing grabbed, a move only updates the
						// cursor shape and tooltip. The state -7 left by an arrow-key move is
						// turned back into 0 and the selection repainted, so the buttons return.
						if (_HitPos == 0 || _HitPos == -7)
						{
							// 読込範囲指定後のマウスクリック判躰
							Cursor ncursor = Cursors.Default;
							if (_HitPos == -7 && _TrimRect != Rectangle.Empty)
							{
								_HitPos = 0;
								Invalidate(_TrimRect);
							}
			
							int htpos = GetHtPos(e.X, e.Y);
							if (this._TrimRect.Contains(e.X, e.Y))
								ncursor = Cursors.SizeAll;
			
							//0 - Nothing
							//2 - Inside
							//10 - Left
							//11 - Right
							//12 - Top
							//13 - TopLeft
							//14 - TopRight
							//15 - Bottom
							//16 - BottomLeft
							//17 - BottomRight
			
							switch (htpos)
							{
								case 12:
								case 15:
									ncursor = Cursors.SizeNS;
									break;
								case 10:
								case 11:
									ncursor = Cursors.SizeWE;
									break;
								case 13:
								case 17:
									ncursor = Cursors.SizeNWSE;
									SetTtpMsg("", "Shiftキー押しながらドラッグで正方形に補正\r\nCtrlキー押しながらホイールで拡大縮小");
									break;
								case 14:
								case 16:
									ncursor = Cursors.SizeNESW;
									SetTtpMsg("", "Shiftキー押しながらドラッグで正方形に補正\r\nCtrlキー押しながらホイールで拡大縮小");
									break;
								case -1:
									ncursor = Cursors.Default;
									if (_CForm.CEnv.ColPicSoft != null && _CForm.CEnv.ColPicSoft.Length > 0)
										SetTtpMsg("", "ファイルに保存し、指定ソフトで開く（Ctrl+S）");
									else
										SetTtpMsg("", "ファイルに保存（Ctrl+S）");
									break;
								case -2:
									ncursor = Cursors.Default;
									SetTtpMsg("", "キャンセル（Esc）");
									break;
								case -4:
									ncursor = Cursors.Default;
									SetTtpMsg("", "付箋メモに貼付（Ctrl+V）");
									break;
								case -3:
									ncursor = Cursors.Default;
									SetTtpMsg("", "クリップボードへコピー（Ctrl+C）");
									break;
								case -5:
									ncursor = Cursors.Default;
									SetTtpMsg("", "マウスカーソル描画ON／OFF（M）\r\nマウスカーソルはドラッグで移動可");
									break;
								case -8:
									ncursor = Cursors.Default;
									SetTtpMsg("", "ペイントツール（P）");
									break;
								case -6:
									ncursor = Cursors.Hand;
									break;
								default:
									HideTtpMsg();
									break;
							}
						
							this.Cursor = ncursor;

							break;
						}
					}
		
					if (_MouseDownFlag == true)
					{
						_EdPoint = e.Location;
						_PrevDragRect = _CurDragRect;
		
						// 部分キャプチャの矩形を調整中
						if (this._DoneTrim)
						{
							// Each case applies the step since the last move and then resets
							// _StPoint. Example: pressing the top handle at y=100 and moving to
							// 110 adds 10 to Y and subtracts 10 from Height, so the bottom edge
							// stays put.
							switch (_HitPos)
							{
								case -6:		// cursor move
									_PtCursor.X += _EdPoint.X - _StPoint.X;
									_PtCursor.Y += _EdPoint.Y - _StPoint.Y;
									break;
								case 12:		// top
									_CurDragRect.Y += _EdPoint.Y - _StPoint.Y;
									_CurDragRect.Height -= _EdPoint.Y - _StPoint.Y;
									break;
								case 15:		// bottom
									_CurDragRect.Height += _EdPoint.Y - _StPoint.Y;
									break;
								case 10:		// left
									_CurDragRect.X += _EdPoint.X - _StPoint.X;
									_CurDragRect.Width -= _EdPoint.X - _StPoint.X;
									break;
								case 11:		// right
									_CurDragRect.Width += _EdPoint.X - _StPoint.X;
									break;
								case 13:		// topleft
									_CurDragRect.X += _EdPoint.X - _StPoint.X;
									_CurDragRect.Width -= _EdPoint.X - _StPoint.X;
									_CurDragRect.Y += _EdPoint.Y - _StPoint.Y;
									_CurDragRect.Height -= _EdPoint.Y - _StPoint.Y;
									break;
								case 14:		// topright
									_CurDragRect.Width += _EdPoint.X - _StPoint.X;
									_CurDragRect.Y += _EdPoint.Y - _StPoint.Y;
									_CurDragRect.Height -= _EdPoint.Y - _StPoint.Y;
									break;
								case 16:		// bottomleft
									_CurDragRect.X += _EdPoint.X - _StPoint.X;
									_CurDragRect.Width -= _EdPoint.X - _StPoint.X;
									_CurDragRect.Height += _EdPoint.Y - _StPoint.Y;
									break;
								case 17:		// bottomright
									_CurDragRect.Width += _EdPoint.X - _StPoint.X;
									_CurDragRect.Height += _EdPoint.Y - _StPoint.Y;
									break;
								case 2:			// move
									_CurDragRect.X += _EdPoint.X - _StPoint.X;
									_CurDragRect.Y += _EdPoint.Y - _StPoint.Y;
									break;
							}
							// Width and height are held to at least 25 DPI-scaled pixels.
							int minsz = Util.ToDpiInt(25);
							if (_CurDragRect.Width < minsz)
								_CurDragRect.Width = minsz;
							if (_CurDragRect.Height < minsz)
								_CurDragRect.Height = minsz;
		
							// Shift makes the rectangle square by setting its height to its width.
							if (this.IsShiftkey)
								_CurDragRect.Height = _CurDragRect.Width;
		
							_StPoint = e.Location;
						}
						else
							_CurDragRect = GetPt2Rect(_StPoint, _EdPoint);
		
						this._HitSpots = GetHitSpots(this._CurDragRect);
		
						// Rectangles of 100 px or less get a 50 px margin instead of 5, because
						// the centred button row and size label can reach beyond a small
						// rectangle. Both old and new areas are repainted.
						Size szInvalid = Util.ToDpiSize((this._CurDragRect.Width > 100) ? 5 : 50, (this._CurDragRect.Height > 100) ? 5 : 50);
						if (_PrevDragRect != Rectangle.Empty)
							this.Invalidate(Rectangle.Inflate(_PrevDragRect, szInvalid.Width, szInvalid.Height));
						if (_CurDragRect != Rectangle.Empty)
							this.Invalidate(Rectangle.Inflate(_CurDragRect, szInvalid.Width, szInvalid.Height));
		
						if (_HitPos == -6)
							this.Invalidate(Util.ToDpiRect(_PtCursor.X - 50, _PtCursor.Y - 50, 150, 150));
		
						this._TrimRect = _CurDragRect;
					}
					break;

				case ColPicItem.CAP_TYPE_PTOOL:			// お絵描きツール
					switch (ColPicItem._DrawMode)
					{
						case ColPicItem.DRAW_MODE_NONE:
						default:
							this.Cursor = Cursors.Default;
							break;
						case ColPicItem.DRAW_MODE_PEN:
						case ColPicItem.DRAW_MODE_REDRAW:
						case 9:
							if (ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN)
								this.Cursor = Util.CURSOR_PEN;
							else
								this.Cursor = Util.CURSOR_MARKER;
							break;
						// The shape modes are compared with the DrawItem.DrawMode enum values cast
						// to int.
						case (int)DrawItem.DrawMode.枠線:
						case (int)DrawItem.DrawMode.枠:
							this.Cursor = Util.CURSOR_RECT;
							break;
						case (int)DrawItem.DrawMode.楕円線:
						case (int)DrawItem.DrawMode.楕円:
							this.Cursor = Util.CURSOR_ELLIPSE;
							break;
						case ColPicItem.DRAW_MODE_MASK_RECT:
							this.Cursor = Util.CURSOR_MASK;
							break;
						case ColPicItem.DRAW_MODE_MASK_ELLIPSE:
							this.Cursor = Util.CURSOR_MASK;
							break;
					}

					if (IsCtrlkey)
						this.Cursor = System.Windows.Forms.Cursors.Default;

					if (_MouseDownFlag == true)
					{
						// 描画選択状態の場合、描画を移動する。
						if (_SelDrawing != null)
						{
							_EdPoint = e.Location;
							_PrevDragRect = ImgToClient(_SelDrawing.GetDrawRect());

							if (_SelDrawingPointIdx != -1)
								_SelDrawing.RePoint(_SelDrawingPointIdx, ClientToImg(_EdPoint));
							else
							{
								Point stpt = ClientToImg(_StPoint);
								Point edpt = ClientToImg(_EdPoint);
								_SelDrawing.Move(edpt.X - stpt.X, edpt.Y - stpt.Y);
							}

							_CurDragRect = ImgToClient(_SelDrawing.GetDrawRect());
							_StPoint = e.Location;
						}
						else
						{
							if (ColPicItem._DrawMode == ColPicItem.DRAW_MODE_NONE || this.IsCtrlkey)
							{
								_EdPoint = e.Location;
								this.ScrOfs = new Point(_PrevOfs.X + (_EdPoint.X - _StPoint.X), _PrevOfs.Y + (_EdPoint.Y - _StPoint.Y));
								Invalidate();
								break;
							}
							else
							{
								// Stroke points are sampled at most once every 20 ms.
								if ((Environment.TickCount - _PrevMouseMoveTickCount) < 20)
									break;
								_PrevMouseMoveTickCount = Environment.TickCount;

								_EdPoint = e.Location;
								_PrevDragRect = _CurDragRect;
								_CurDragRect = GetPt2Rect(_StPoint, _EdPoint);
				
								UpdtDrawing();
							}
						}

						// Repaint margin grows with stroke width. Example: pen size 3 gives 3×1+10
						// = 13 px when _LineTool is 0, and 3×4+10 = 22 px otherwise.
						int gn = ((ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenSize : ColPicItem._MarkerSize)
								*((ColPicItem._LineTool == 0) ? 1 : 4) + 10;
						if (_PrevDragRect != Rectangle.Empty)
							Invalidate(Rectangle.Inflate(_PrevDragRect, gn, gn));
						if (_CurDragRect != Rectangle.Empty)
							Invalidate(Rectangle.Inflate(_CurDragRect, gn, gn));
					}
					break;
			}
		}

		/// <summary>
		/// Takes mode, tool, size, colour and line style from the shared ColPicItem settings. Pen
		/// and redraw modes seed the first point in image coordinates; shape and mask modes wait
		/// for UpdtDrawing to set a rectangle.
		/// </summary>
		private void StartDrawing()
		{
			if (ColPicItem._DrawMode == ColPicItem.DRAW_MODE_NONE)
				return;

			if (_CurDrawing == null)
			{
				_CurDrawing = new ImgDrawing(ColPicItem._DrawMode,
												ColPicItem._DrawTool,
												ColPicItem._LineTool,
												(ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenSize : ColPicItem._MarkerSize,
												(ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenColor : ColPicItem._MarkerColor,
												(ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenLine : ColPicItem._MarkerLine);
			}
			else
			{
				_CurDrawing.Init(ColPicItem._DrawMode,
												ColPicItem._DrawTool,
												ColPicItem._LineTool,
												(ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenSize : ColPicItem._MarkerSize,
												(ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenColor : ColPicItem._MarkerColor,
												(ColPicItem._DrawTool == ColPicItem.DRAW_TOOL_PEN) ? ColPicItem._PenLine : ColPicItem._MarkerLine);
			}

			switch (ColPicItem._DrawMode)
			{
				case ColPicItem.DRAW_MODE_PEN:
				{
					if (_CurDrawing.DrawPts == null)
						_CurDrawing.DrawPts = new List<Point>();
					_CurDrawing.DrawPts.Add(ClientToImg(_StPoint));
					break;
				}
				case ColPicItem.DRAW_MODE_REDRAW:
				{
					if (_CurDrawing.DrawPts == null)
						_CurDrawing.DrawPts = new List<Point>();
					_CurDrawing.DrawPts.Add(ClientToImg(_StPoint));
					break;
				}
			}
		}

		/// <summary>
		/// Returns false when nothing should be recorded: no draw mode, or a shape or mask with
		/// zero drag. Pen mode appends each point and advances _StPoint, building a polyline.
		/// Redraw mode keeps only the start and current points. With bend set, mask modes also
		/// render their bitmap.
		/// </summary>
		private bool UpdtDrawing(bool bend = false)
		{
			if (ColPicItem._DrawMode == ColPicItem.DRAW_MODE_NONE)
				return false;

			switch (ColPicItem._DrawMode)
			{
				case ColPicItem.DRAW_MODE_PEN:
				{
					if (_CurDrawing.DrawPts == null)
						_CurDrawing.DrawPts = new List<Point>();

					_CurDrawing.DrawPts.Add(ClientToImg(_EdPoint));
					_StPoint = _EdPoint;
					break;
				}
				case ColPicItem.DRAW_MODE_REDRAW:
				{
					if (_CurDrawing.DrawPts == null)
						_CurDrawing.DrawPts = new List<Point>();

					_CurDrawing.DrawPts.Clear();
					_CurDrawing.DrawPts.Add(ClientToImg(_StPoint));
					_CurDrawing.DrawPts.Add(ClientToImg(_EdPoint));
					break;
				}
				case (int)DrawItem.DrawMode.枠線:
				case (int)DrawItem.DrawMode.枠:
				case (int)DrawItem.DrawMode.楕円線:
				case (int)DrawItem.DrawMode.楕円:
				{
					if (_StPoint == _EdPoint)
						return false;

					_CurDrawing.DrawRect = ClientToImg(_CurDragRect);
					break;
				}
				case ColPicItem.DRAW_MODE_MASK_RECT:
				case ColPicItem.DRAW_MODE_MASK_ELLIPSE:
				{
					if (_StPoint == _EdPoint)
						return false;
	
					_CurDrawing.DrawRect = ClientToImg(_CurDragRect);
					if (bend)
					{
						Cursor.Current = Cursors.WaitCursor;

						using (Bitmap bitmap = GetDrawingBmp())
						{
							if (bitmap != null)
								_CurDrawing.DrawingBmp(null, bitmap, true, false);
						}

						Cursor.Current = Cursors.Default;
					}
					break;
				}
			}

			return true;
		}

		/// <summary>
		/// Stores the stroke only when the final UpdtDrawing accepts it, so a click without a drag
		/// in a shape mode is dropped.
		/// </summary>
		private void EndDrawing()
		{
			if (ColPicItem._DrawMode == ColPicItem.DRAW_MODE_NONE)
				return;

			if (_CurDrawing == null)
				return;

			if (UpdtDrawing(true))
			{
				if (Drawings == null)
					Drawings = new List<ImgDrawing>();

				Drawings.Add(_CurDrawing);
				Invalidate();

				if (this.PToolMenu != null)
					this.PToolMenu.Invalidate();
			}
			_CurDrawing = null;
		}

		/// <summary>
		/// image = (client − offset) / zoom, truncated. Example: zoom 2, offset (-100,-50) maps
		/// client (300,150) to image (200,100); ImgToClient maps it back with 200×2−100 = 300 and
		/// 100×2−50 = 150.
		/// </summary>
		private Rectangle ClientToImg(Rectangle crect)
		{
			if (_ScrZoom != 1.0)
				return new Rectangle((int)((crect.X - _ScrOfs.X) / _ScrZoom), (int)((crect.Y - _ScrOfs.Y) / _ScrZoom), (int)(crect.Width / _ScrZoom), (int)(crect.Height / _ScrZoom));

			return new Rectangle(crect.X - _ScrOfs.X, crect.Y - _ScrOfs.Y, crect.Width, crect.Height);
		}
		private Point ClientToImg(Point cpt)
		{
			if (_ScrZoom != 1.0)
				return new Point((int)((cpt.X - _ScrOfs.X) / _ScrZoom), (int)((cpt.Y - _ScrOfs.Y) / _ScrZoom));

			return new Point(cpt.X - _ScrOfs.X, cpt.Y - _ScrOfs.Y);
		}
		private Rectangle ImgToClient(Rectangle irect)
		{
			if (_ScrZoom != 1.0)
				return new Rectangle((int)(irect.X * _ScrZoom) + _ScrOfs.X, (int)(irect.Y * _ScrZoom) + _ScrOfs.Y,
									(int)(irect.Width * _ScrZoom), (int)(irect.Height * _ScrZoom));

			return new Rectangle(irect.X + _ScrOfs.X, irect.Y + _ScrOfs.Y, irect.Width, irect.Height);
		}
		private Point ImgToClient(Point ipt)
		{
			if (_ScrZoom != 1.0)
				return new Point((int)(ipt.X * _ScrZoom) + _ScrOfs.X, (int)(ipt.Y * _ScrZoom) + _ScrOfs.Y);

			return new Point(ipt.X + _ScrOfs.X, ipt.Y + _ScrOfs.Y);
		}

		/// <summary>
		/// When drawings exist or a stroke is in progress, a composed bitmap is built on every
		/// paint and disposed at the end; otherwise the raw capture is drawn.
		/// </summary>
		private void ColPicScreen_Paint(object sender, PaintEventArgs e)
		{
			if (this._BmpScrCpy == null)
				return;
	
			e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			Bitmap bdraw = null;

			if (IsDrawing || this._CurDrawing != null)
			{
				bdraw = GetDrawingBmp(_CurDrawing, _SelDrawing, _SelDrawingPointIdx, _MouseDownFlag);
				e.Graphics.DrawImage(bdraw, (float)_ScrOfs.X, (float)_ScrOfs.Y,
						(float)(_BmpScrCpy.Width * _ScrZoom), (float)(_BmpScrCpy.Height * _ScrZoom));
			}
			else
			{
				e.Graphics.DrawImage(this._BmpScrCpy, (float)_ScrOfs.X, (float)_ScrOfs.Y,
									(float)(_BmpScrCpy.Width * _ScrZoom), (float)(_BmpScrCpy.Height * _ScrZoom));
			}

			// Because && binds tighter than ||, crop mode always dims, while paint mode dims only
			// once a selection was committed.
			if (this._CaptureType == ColPicItem.CAP_TYPE_CROP || _CaptureType == ColPicItem.CAP_TYPE_PTOOL && _DoneTrim)
			{
				e.Graphics.FillRectangle(_BrShadow, this.ClientRectangle);

				if (this._TrimRect != Rectangle.Empty)
				{
					// Redraws the selection undimmed by mapping its client rectangle back to its
					// image source.
					e.Graphics.DrawImage(bdraw == null ? this._BmpScrCpy : bdraw, this._TrimRect, ClientToImg(_TrimRect), GraphicsUnit.Pixel);
					// Width and height are reduced by one so the border stays inside the
					// selection.
					e.Graphics.DrawRectangle(Pens.White, this._TrimRect.X, this._TrimRect.Y, this._TrimRect.Width - 1, this._TrimRect.Height - 1);

					if (!this.IsTrimRectFix)
					{
						Point ctrpoint = new Point(_TrimRect.Left + _TrimRect.Width/2,  _TrimRect.Top + _TrimRect.Height/2);

						string sz;
						// While moving, panning or zooming, the label shows the selection's
						// image-space position (client minus offset); otherwise it shows its
						// client size.
						if (_HitPos == 2 || _HitPos == -7 || IsCtrlkey || TmInval.Enabled)
							sz = (_TrimRect.X - ScrOfsX) + " , " + (_TrimRect.Y - ScrOfsY);
						else
							sz = _TrimRect.Width + " × " + _TrimRect.Height;
						Size szfont = TextRenderer.MeasureText(e.Graphics, sz, Util.DLG_FONT, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
						Rectangle rcsz = new Rectangle(ctrpoint.X-szfont.Width/2, ctrpoint.Y-szfont.Height/2, szfont.Width, szfont.Height);
						rcsz.Inflate(5,5);
						e.Graphics.FillRectangle(_BrShadow2, rcsz);
						TextRenderer.DrawText(e.Graphics, sz, Util.DLG_FONT, rcsz, Color.White, Util.TextFormatVHCenter);
					}
				}
			}

			if (this._HitSpots != null && _CaptureType == ColPicItem.CAP_TYPE_CROP)
			{
				// Painting runs in reverse list order so the spots GetHtPos checks first end up on
				// top.
				for (int i = this._HitSpots.Count - 1; i >= 0; --i)
				{
					HitSpot hitspot = this._HitSpots[i];
					switch (hitspot.Spot)
					{
						case -1:	// Memo Save
							if (!this.IsTrimRectFix)
								continue;
							e.Graphics.FillRectangle(_BrShadow2, hitspot.Rect);
							TextRenderer.DrawText(e.Graphics, Util.UIStr.MemoSave, _CForm.CEnv.UIFont18
									, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							break;
						case -2:	// Cancel
							if (!this.IsTrimRectFix)
								continue;
							e.Graphics.FillRectangle(_BrShadow2, hitspot.Rect);
							TextRenderer.DrawText(e.Graphics, Util.UIStr.Cancel, _CForm.CEnv.UIFont18
									, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							break;
						case -3:	// Clip
							if (!this.IsTrimRectFix)
								continue;
							e.Graphics.FillRectangle(_BrShadow2, hitspot.Rect);
							TextRenderer.DrawText(e.Graphics, Util.UIStr.Clip, _CForm.CEnv.UIFont18
									, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							break;
						case -4:	// Memo
							if (!this.IsTrimRectFix)
								continue;
							e.Graphics.FillRectangle(_BrShadow2, hitspot.Rect);
							TextRenderer.DrawText(e.Graphics, Util.UIStr.Memo, _CForm.CEnv.UIFont18
									, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							break;
						case -5:	// Cursor
							if (!this.IsTrimRectFix)
								continue;
							e.Graphics.FillRectangle(_BrShadow2, hitspot.Rect);
							if (_CForm.CEnv.ColPicDrawmp)
							{
								TextRenderer.DrawText(e.Graphics, Util.UIStr.Cursor, _CForm.CEnv.UIFont18
										, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							}
							else
							{
								TextRenderer.DrawText(e.Graphics, Util.UIStr.Cursor, _CForm.CEnv.UIFont18
										, hitspot.Rect, Color.Gray, Util.TextFormatVHCenter);
								TextRenderer.DrawText(e.Graphics, Util.UIStr.Not, _CForm.CEnv.UIFont18
										, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							}
							break;
						case -8:	// Paint
							if (!this.IsTrimRectFix)
								continue;
							e.Graphics.FillRectangle(_BrShadow2, hitspot.Rect);
							TextRenderer.DrawText(e.Graphics, Util.UIStr.FreeHand, _CForm.CEnv.UIFont18
									, hitspot.Rect, Color.White, Util.TextFormatVHCenter);
							break;
						case -6:	// Cursor Picture
							if (!_CForm.CEnv.ColPicDrawmp || _BmpCursor == null)
								continue;
							Rectangle rc1 = ImgToClient(new Rectangle(_PtCursor.X, _PtCursor.Y, _BmpCursor.Width, _BmpCursor.Height));
							e.Graphics.DrawImage(_BmpCursor, rc1, new Rectangle(0, 0, _BmpCursor.Width, _BmpCursor.Height), GraphicsUnit.Pixel);
							break;
						default:
							// Edge and corner handles are drawn as white boxes with a black
							// border.
							e.Graphics.FillRectangle(Brushes.White, hitspot.Rect);
							e.Graphics.DrawRectangle(Pens.Black, hitspot.Rect);
							break;
					}
				}
			}

			if (bdraw != null)
				bdraw.Dispose();

			// While Ctrl is held during the timer window, shows the zoom centred on each monitor,
			// e.g. "× 150%" at zoom 1.5.
			if (TmInval.Enabled && IsCtrlkey)
			{
				string sz = ("× " + (_ScrZoom * 100.0).ToString("F0") + "%");
				Size szfont = TextRenderer.MeasureText(e.Graphics, sz, this.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				foreach (Screen s in Screen.AllScreens)
				{
					Rectangle rci = this.RectangleToClient(s.Bounds);
					rci = new Rectangle(rci.X + (rci.Width-szfont.Width)/2, rci.Y + (rci.Height-szfont.Height)/2, szfont.Width, szfont.Height);
					rci.Inflate(5,5);
					using (SolidBrush br = new SolidBrush(Color.FromArgb(200, Color.Black)))
					{
						e.Graphics.FillRectangle(br, rci);
						TextRenderer.DrawText(e.Graphics, sz, this.Font, rci, Color.White, Util.TextFormatVHCenter);
					}
				}
			}
		}

		/// <summary>
		/// Shortcuts handled here return early; every other key, including arrows, Escape, Delete
		/// and Enter, goes to KeyEvent.
		/// </summary>
		private void ColPicScreen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.M:         // M -> Toggle Cursor Drawing
					if (_CaptureType == ColPicItem.CAP_TYPE_CROP && _DoneTrim)
					{
						_CForm.CEnv.ColPicDrawmp = !_CForm.CEnv.ColPicDrawmp;
						_HitSpots = GetHitSpots(this._TrimRect);
						Invalidate(new Rectangle(_PtCursor.X - 50, _PtCursor.Y - 50, 150, 150));
						Invalidate(this._TrimRect);
						return;
					}
					break;
				case Keys.P:         // P -> Paint Tool
					if (_CaptureType == ColPicItem.CAP_TYPE_CROP && _DoneTrim)
					{
						_CPItm.DrawMode = ColPicItem.DRAW_MODE_PEN;
						ChgToolType(ColPicItem.CAP_TYPE_PTOOL);
						return;
					}
					break;
				case Keys.C:         // Ctrl + C -> Trim Clip
					if (e.Control)
					{
						if (_CaptureType == ColPicItem.CAP_TYPE_CROP || _CaptureType == ColPicItem.CAP_TYPE_PTOOL)
						{
							if (_DoneTrim)
							{
								ExecTrim(false);
								return;
							}
						}
					}
					break;
				case Keys.V:         // Ctrl + V -> Trim Memo
					if (e.Control)
					{
						if (_CaptureType == ColPicItem.CAP_TYPE_CROP || _CaptureType == ColPicItem.CAP_TYPE_PTOOL)
						{
							if (_DoneTrim)
							{
								ExecTrim(false, true);
								return;
							}
						}
					}
					break;
				case Keys.S:         // Ctrl + S -> Trim Save
					if (e.Control)
					{
						if (_CaptureType == ColPicItem.CAP_TYPE_CROP || _CaptureType == ColPicItem.CAP_TYPE_PTOOL)
						{
							if (_DoneTrim)
							{
								ExecTrim(true);
								return;
							}
						}
					}
					break;
				case Keys.Z:         // Ctrl + Z -> Paint Undo
					if (e.Control)
					{
						if (_CaptureType == ColPicItem.CAP_TYPE_PTOOL)
						{
							UndoDrawing();
							return;
						}
					}
					break;
				case Keys.Y:         // Ctrl + Y -> Paint Redo
					if (e.Control)
					{
						if (_CaptureType == ColPicItem.CAP_TYPE_PTOOL)
						{
							RedoDrawing();
							return;
						}
					}
					break;
			}

			KeyEvent(e.KeyCode);
		}
		/// <summary>
		/// Public so other code can forward keys. Arrow keys move the real cursor by one pixel;
		/// with a crop selection they also drag the selection along by faking a move grab.
		/// </summary>
		public void KeyEvent(Keys keycode)
		{
			// マウスカーソルと矩形選択中の画像内のポイントを合せておく
			if (_CaptureType == ColPicItem.CAP_TYPE_CROP)
				if (_TrimRect != Rectangle.Empty)
					switch (keycode)
					{
						case Keys.Left:
						case Keys.Right:
						case Keys.Up:
						case Keys.Down:
							_StPoint = this.PointToClient(System.Windows.Forms.Cursor.Position);
							break;
					}

			switch (keycode)
			{
				case Keys.Left:
					System.Windows.Forms.Cursor.Position = new Point(System.Windows.Forms.Cursor.Position.X-1, System.Windows.Forms.Cursor.Position.Y);
					break;
				case Keys.Right:
					System.Windows.Forms.Cursor.Position = new Point(System.Windows.Forms.Cursor.Position.X+1, System.Windows.Forms.Cursor.Position.Y);
					break;
				case Keys.Up:
					System.Windows.Forms.Cursor.Position = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y-1);
					break;
				case Keys.Down:
					System.Windows.Forms.Cursor.Position = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y+1);
					break;
				/* FORM CLOSE */
				case Keys.Escape:
					Close();
					break;
				/* DELETE DRAWING */
				case Keys.Delete:
					if (_CaptureType == ColPicItem.CAP_TYPE_PTOOL)
					{
						// 描画点が選択されているときは、描画点を削除する。
						// もしくは描画を削除する。
						if (DeleteDrawing(this._SelDrawing, this._SelDrawingPointIdx))
							_SelDrawing = null;
					}
					break;
				/* TRIM FIX */
				case Keys.Return:
					switch (_CaptureType)
					{
						case ColPicItem.CAP_TYPE_SPUIT:
							ExecSpuit();
							break;
						case ColPicItem.CAP_TYPE_CROP:
							// Enter in crop mode commits with the defaults, saving to file.
							ExecTrim();
							break;
					}
					break;
			}

			// マウスカーソルと矩形選択中の画像を移動
			if (_CaptureType == ColPicItem.CAP_TYPE_CROP)
				if (_TrimRect != Rectangle.Empty)
					switch (keycode)
					{
						case Keys.Left:
						case Keys.Right:
						case Keys.Up:
						case Keys.Down:
							// Simulates a move-grab drag: _StPoint was set before the cursor
							// moved, so the faked MouseMove shifts the selection by one pixel. The
							// cursor moved, so the duplicate-position check does not skip it.
							// _HitPos is then left at -7.
							_HitPos = 2;
							this._MouseDownFlag = true;
							this._CurDragRect = this._TrimRect;
							Point keypt = this.PointToClient(System.Windows.Forms.Cursor.Position);
							this.ColPicScreen_MouseMove(this, new MouseEventArgs(MouseButtons.Left, 0, keypt.X, keypt.Y, 0));
							this._HitPos = -7;
							this._MouseDownFlag = false;
							break;
					}
		}

		/// <summary>
		/// Handles are 2t squares centred on the corners and edge midpoints, with t = 4 DPI-scaled
		/// pixels. Six square buttons (font height + 12) sit in a row centred on the rectangle,
		/// ordered paint, cursor, memo, clip, save, cancel, with gaps of t. Example: button width
		/// 30 and t 4 put memo at cx−32..cx−2 and clip at cx+2, straddling the centre.
		/// </summary>
		private List<HitSpot> GetHitSpots(Rectangle r)
		{
			List<HitSpot> hs = new List<HitSpot>();

			if (!r.IsEmpty)
			{
				int t = Util.ToDpiInt(4);
				hs.Add(new HitSpot(new Rectangle(r.Right - t, r.Bottom - t, t * 2, t * 2), 17));	// bottomright
				hs.Add(new HitSpot(new Rectangle(r.Right - t, r.Top - t, t * 2, t * 2), 14));		// topright
				hs.Add(new HitSpot(new Rectangle(r.Left - t, r.Bottom - t, t * 2, t * 2), 16));		// bottomleft
				hs.Add(new HitSpot(new Rectangle(r.Left - t, r.Top - t, t * 2, t * 2), 13));		// topleft
				hs.Add(new HitSpot(new Rectangle(r.Left + r.Width / 2 - t, r.Bottom - t, t * 2, t * 2), 15));	// bottom
				hs.Add(new HitSpot(new Rectangle(r.Right - t, r.Top + r.Height / 2 - t, t * 2, t * 2), 11));	// right
				hs.Add(new HitSpot(new Rectangle(r.Left + r.Width / 2 - t, r.Top - t, t * 2, t * 2), 12));	// top
				hs.Add(new HitSpot(new Rectangle(r.Left - t, r.Top + r.Height / 2 - t, t * 2, t * 2), 10));	// left

				Size szbtn = new Size(_CForm.CEnv.UIFont18.Height + Util.ToDpiInt(12), _CForm.CEnv.UIFont18.Height + Util.ToDpiInt(12));
				Point ctrpoint = new Point(r.Left + r.Width/2,  r.Top + r.Height/2);

				hs.Add(new HitSpot(new Rectangle(ctrpoint.X-(int)(szbtn.Width*3+t*2.5),ctrpoint.Y-szbtn.Height/2, szbtn.Width, szbtn.Height), -8));
				hs.Add(new HitSpot(new Rectangle(ctrpoint.X-(int)(szbtn.Width*2+t*1.5),ctrpoint.Y-szbtn.Height/2, szbtn.Width, szbtn.Height), -5));

				hs.Add(new HitSpot(new Rectangle(ctrpoint.X-(int)(szbtn.Width+t*0.5),  ctrpoint.Y-szbtn.Height/2, szbtn.Width, szbtn.Height), -4));
				hs.Add(new HitSpot(new Rectangle(ctrpoint.X+(int)(t*0.5),              ctrpoint.Y-szbtn.Height/2, szbtn.Width, szbtn.Height), -3));

				hs.Add(new HitSpot(new Rectangle(ctrpoint.X+(int)(szbtn.Width+t*1.5),  ctrpoint.Y-szbtn.Height/2, szbtn.Width, szbtn.Height), -1));
				hs.Add(new HitSpot(new Rectangle(ctrpoint.X+(int)(szbtn.Width*2+t*2.5),ctrpoint.Y-szbtn.Height/2, szbtn.Width, szbtn.Height), -2));
			}

			// The cursor-picture spot is added even when the rectangle is empty.
			if (_CForm.CEnv.ColPicDrawmp && _BmpCursor != null)
				hs.Add(new HitSpot(new Rectangle(_PtCursor.X, _PtCursor.Y, _BmpCursor.Width, _BmpCursor.Height), -6));

			return hs;
		}

		/// <summary>
		/// The first matching spot in list order wins, so corners take priority over edges and
		/// buttons. Inside the selection but on no spot gives 2.
		/// </summary>
		protected override int GetHtPos(int x, int y)
		{
			if (this._HitSpots == null)
				return 0;

			foreach (HitSpot hs in this._HitSpots)
				if (hs.Rect.Contains(x, y))
					return hs.Spot;

			if (this._TrimRect != Rectangle.Empty && this._TrimRect.Contains(x, y))
				return 2;

			return 0;
		}

		/// <summary>
		/// Searches newest first, in image coordinates, so the topmost drawing is picked.
		/// </summary>
		public ImgDrawing GetImgDrawing(int x, int y)
		{
			if (Drawings == null || Drawings.Count == 0)
				return null;

			for (int i = Drawings.Count - 1; i >= 0; --i)
			{
				ImgDrawing id = Drawings[i];
				if (id.HitLine(x, y))
					return id;
			}

			return null;
		}

		public bool IsDrawing
		{
			get { return (Drawings != null && Drawings.Count > 0); }
		}

		/// <summary>
		/// Keeps the image point under the cursor fixed on screen. Example: zooming from 1.0 to 1.1
		/// over image point (500,300) shifts the offset by (−50,−30). Rounding to one decimal stops
		/// float drift from the 0.1 steps, and the ScrOfs clamp can limit the shift.
		/// </summary>
		public void ZoomInOut(bool zoomin)
		{
			float o_scr_zoom = _ScrZoom;
			Point clickpoint = ClientToImg(this.PointToClient(System.Windows.Forms.Cursor.Position));
			if (zoomin)
			{
				if (_ScrZoom < 10.0f)
					_ScrZoom = Math.Min(_ScrZoom + 0.1f, 10.0f);
			}
			else
			{
				if (_ScrZoom > 1.0f)
					_ScrZoom = Math.Max(_ScrZoom - 0.1f, 1.0f);
			}
			_ScrZoom = (float)Math.Round(_ScrZoom, 1, MidpointRounding.AwayFromZero);

			Point scr_dist = new Point((int)(clickpoint.X * ( _ScrZoom - o_scr_zoom )), (int)(clickpoint.Y * ( _ScrZoom - o_scr_zoom )));
			ScrOfs = new Point(_ScrOfs.X - scr_dist.X, _ScrOfs.Y - scr_dist.Y);

			TmInval_Start();
			this.Invalidate();
		}

		private int _TmInvalTickCount = Environment.TickCount;

		/// <summary>
		/// Restarts the one-second window; the timer is started only if idle.
		/// </summary>
		private void TmInval_Start()
		{
			_TmInvalTickCount = Environment.TickCount;
			if (!TmInval.Enabled) TmInval.Start(); 
		}

		private void TmInval_Tick(object sender, EventArgs e)
		{
			// Holding Ctrl keeps the transient state alive.
			if (IsCtrlkey)
			{
				_TmInvalTickCount = Environment.TickCount;
				return;
			}
			
			// After more than 1000 ms without activity the timer stops and a repaint drops the
			// transient labels.
			if ((Environment.TickCount-_TmInvalTickCount) > 1000)
			{
				TmInval.Stop();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Disposes both lists outright, unlike ClearDrawing, which keeps the drawings for redo.
		/// </summary>
		public void ClearDrawings()
		{
			if (Drawings != null)
			{
				foreach (ImgDrawing id in Drawings) id.Dispose();
				Drawings = null;
			}
			if (Redoings != null)
			{
				foreach (ImgDrawing id in Redoings) id.Dispose();
				Redoings = null;
			}

			_CurDragRect = Rectangle.Empty;
			_PrevDragRect = Rectangle.Empty;
			_StPoint = Point.Empty;
			_EdPoint = Point.Empty;
		}

		/// <summary>
		/// The caller owns and must dispose the result; it is null when there is no capture. The
		/// selected drawing gets the dragging flag, the in-progress drawing is drawn with its last
		/// argument true, and anchor points are drawn last for the selection.
		/// </summary>
		public Bitmap GetDrawingBmp(ImgDrawing curid = null, ImgDrawing selid = null, int selidptidx = -1, bool draging = false)
		{
			if (_BmpScrCpy == null)
				return null;

			Bitmap drawbmp = new Bitmap(_BmpScrCpy.Width, _BmpScrCpy.Height);

			using (Graphics g = Graphics.FromImage(drawbmp))
			{
				g.DrawImage(_BmpScrCpy, 0, 0, _BmpScrCpy.Width, _BmpScrCpy.Height);
				if (IsDrawing)
				{
					foreach (ImgDrawing id in Drawings)
					{
						if (selid == id)
							id.DrawingBmp(g, drawbmp, false, draging);
						else
							id.DrawingBmp(g, drawbmp, false, false);
					}
				}

				if (curid != null)
					curid.DrawingBmp(g, drawbmp, false, true);

				if (selid != null)
					selid.DrawingPoints(g, selidptidx);
			}

			return drawbmp;
		}

		/// <summary>
		/// Moves drawings to Redoings newest first, so RedoDrawing, which takes from the end,
		/// restores them oldest first.
		/// </summary>
		public void ClearDrawing()
		{
			if (Drawings == null || Drawings.Count == 0)
				return;

			for (int i = Drawings.Count - 1; i >= 0 ; --i)
			{
				ImgDrawing id = Drawings[i];
				Drawings.Remove(id);
				if (Redoings == null)
					Redoings = new List<ImgDrawing>();
				Redoings.Add(id);
			}

			this.Invalidate();
		}

		/// <summary>
		/// Resets the anchor index. Passing null clears the selection, and the result is always
		/// true.
		/// </summary>
		public bool SelectDrawing(ImgDrawing id)
		{
			_SelDrawing = id;
			_SelDrawingPointIdx = -1;

			this.Invalidate();
			
			return true;
		}

		private bool DeleteDrawing(ImgDrawing id, int ptidx)
		{
			if (id == null)
				return false;

			if (Drawings == null || Drawings.Count == 0)
				return false;

			bool delid = true;
			// With an anchor given, DelPoint's result decides whether the whole drawing is removed
			// to Redoings.
			if (ptidx != -1)
				delid = id.DelPoint(ptidx);

			if (delid)
			{
				Drawings.Remove(id);
				if (Redoings == null)
					Redoings = new List<ImgDrawing>();
				Redoings.Add(id);
			}

			this.Invalidate();

			return delid;
		}
		
		/// <summary>
		/// Moves the newest drawing onto the redo stack.
		/// </summary>
		public void UndoDrawing()
		{
			if (Drawings == null || Drawings.Count == 0)
				return;

			ImgDrawing id = Drawings[Drawings.Count - 1];
			Drawings.Remove(id);
			if (Redoings == null)
				Redoings = new List<ImgDrawing>();
			Redoings.Add(id);

			this.Invalidate();
		}

		/// <summary>
		/// Moves the most recently undone drawing back to the end of Drawings.
		/// </summary>
		public void RedoDrawing()
		{
			if (Redoings == null || Redoings.Count == 0)
				return;

			ImgDrawing id = Redoings[Redoings.Count-1];
			Redoings.Remove(id);
			Drawings.Add(id);
			
			this.Invalidate();
		}

		public bool IsUndo()
		{
			if (Drawings == null || Drawings.Count == 0)
				return false;

			return true;
		}

		public bool IsRedo()
		{
			if (Redoings == null || Redoings.Count == 0)
				return false;

			return true;
		}

		/// <summary>
		/// Does nothing if already in the requested mode, but always repaints. Crop closes the
		/// paint menu and restores the drag rectangle from the selection; paint opens the menu at
		/// the selection. Both clear the drawing selection.
		/// </summary>
		public void ChgToolType(int tooltype)
		{
			switch (tooltype)
			{
				case ColPicItem.CAP_TYPE_CROP:
					if (_CaptureType != ColPicItem.CAP_TYPE_CROP)
					{
						_CPItm.ClosePToolMenu();

						this._CaptureType = ColPicItem.CAP_TYPE_CROP;
						_PrevDragRect = _TrimRect;
						_CurDragRect = _TrimRect;
						_StPoint = Point.Empty;
						_EdPoint = Point.Empty;
						_SelDrawing = null;
					}
					break;
				case ColPicItem.CAP_TYPE_PTOOL:
					if (_CaptureType != ColPicItem.CAP_TYPE_PTOOL)
					{
						_CPItm.OpenPToolMenu(_TrimRect);

						this._CaptureType = ColPicItem.CAP_TYPE_PTOOL;
						_PrevDragRect = Rectangle.Empty;
						_CurDragRect = Rectangle.Empty;
						_StPoint = Point.Empty;
						_EdPoint = Point.Empty;
						_SelDrawing = null;
					}
					break;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Set on left press and cleared on release; KeyEvent also sets it briefly to fake a drag.
		/// </summary>
		private bool _MouseDownFlag = false;

		protected override void Dispose(bool disposing)
		{
			// components owns TmInval, so disposing it also releases the timer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TmInval = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// TmInval
			// 
			this.TmInval.Tick += new System.EventHandler(this.TmInval_Tick);
			// 
			// ColPicScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(100, 50);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColPicScreen";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColPicScreen_FormClosing);
			this.Shown += new System.EventHandler(this.ColPicScreen_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColPicScreen_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColPicScreen_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColPicScreen_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColPicScreen_MouseUp);
			this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ColPicScreen_PreviewKeyDown);
			this.ResumeLayout(false);
		}
	}
}
