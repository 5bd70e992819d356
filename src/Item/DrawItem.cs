/*
 * Defines a paint-tool menu item and the shape records it edits. DrawItem is a menu entry whose
 * numeric Type selects a behavior. Clicking it (ExecL) writes a drawing mode, tool, arrow style,
 * size, color or line style into a shared IfPaintCtrl. IsEnable, DrawPart and DrawMenuIcon read
 * that same controller back to highlight the current choice. CreatePart, for container types 230
 * and 276, builds a two-row grid of child DrawItems; some have drop-down ItemLists whose entries
 * carry their value in Tag. ImgDrawing holds one drawn shape and renders, hit-tests, moves and
 * reshapes it, and DrawPart also borrows its mosaic and blur routines for two icons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CLaunch2.Item
{
   /// <summary>
   /// Menu item for the paint tool: Type decides how it is drawn and what a click does, and the
   /// per-type branches read or write the IfPaintCtrl given to the full constructor. Items made
   /// with the single-argument constructor leave PCtrl null.
   /// </summary>
   public class DrawItem : FuncItem
   {
      /// <summary>
      /// Member values line up with the integer DrawMode used by ImgDrawing and IfPaintCtrl, but
      /// the code in this class compares raw ints rather than these members, and value 9 (set by
      /// ExecL for type 249) has no member here.
      /// </summary>
      public enum DrawMode
      {
         無し = 0,
         ペン線 = 1,
         ペン丸 = 2,
         枠線 = 3,
         枠 = 4,
         楕円線 = 5,
         楕円 = 6,
         マスキング線 = 7,
         マスキング = 8
      }

      /// <summary>
      /// The drawing code treats DrawTool 0 as an opaque pen and any other value (1 in practice) as
      /// a marker drawn at alpha 125; only 0 has a member here.
      /// </summary>
      public enum DrawTool
      {
         ペン = 0
      }

      /// <summary>
      /// In CreatePen and the icons, LineTool 1 adds an arrow cap at the end point and 2 adds caps
      /// at both ends; only 0 has a member here.
      /// </summary>
      public enum LineTool
      {
         直線 = 0
      }

      /// <summary>
      /// Contract through which the menu items read and change the paint surface's state; the items
      /// keep no copy of it and read it again on every paint, so a change made elsewhere shows the
      /// next time the menu repaints.
      /// </summary>
      public interface IfPaintCtrl
      {
         Form OwnerForm { get; }

         /// <summary>
         /// IsEnable returns this value for both the zoom-in and zoom-out buttons, so the two light
         /// up together.
         /// </summary>
         bool IsZooming { get; }

         // ±編集モード
         bool EditMode { get; }

         // ±描画モード
         int DrawMode { get; set; }

         // ±描画ツール
         int DrawTool { get; set; }

         // ±直線ツール
         int LineTool { get; set; }

         // ±ペンサイズ
         int PenSize { get; set; }

         // ±マーカーサイズ
         int MarkerSize { get; set; }

         // ±ペンの色
         Color PenColor { get; set; }

         // ±マーカーの色
         Color MarkerColor { get; set; }

         // ±ペンの線種
         int PenLine { get; set; }
         // ±マーカーの線種
         int MarkerLine { get; set; }

         // ±色選択ダイアログ表示
         void ChgSelColor(int colortype, Color color);

         // ±編集モード変更
         void ChgEditMode(bool editmode);

         // ±拡大・縮小
         void ZoomInOut(bool zoomin);

         // ±描画を消す
         void ClearDrawing();

         // ±アンドゥ
         void UndoDrawing();

         // ±リドゥ
         void RedoDrawing();


         // ±アンドゥできるかどうか
         bool IsUndo();

         // ±リドゥできるかどうか
         bool IsRedo();


         // ±ツールタイプ変更
         void ChgToolType(int tooltype);
      }

      /// <summary>
      /// One drawn annotation. Modes 1 and 2 keep their geometry in DrawPts, and modes 3 to 8 keep
      /// it in DrawRect. For modes 7 and 8, BmpBuf can cache the processed pixels so that later
      /// repaints do not sample the source again.
      /// </summary>
      public class ImgDrawing
      {
         /// <summary>
         /// As dispatched in DrawingBmp: 1 curve through points, 2 two-point line, 3 rectangle
         /// outline, 4 filled rectangle, 5 ellipse outline, 6 filled ellipse, 7 block-averaged
         /// mosaic, 8 box blur; other values draw nothing.
         /// </summary>
         public int DrawMode;
         public int DrawTool;
         public int LineTool;
         /// <summary>
         /// Pen width in pixels; it also widens the hit tolerance in both HitLine overloads.
         /// </summary>
         public int DrawSize = 1;
         public Color DrawColor = Color.Empty;
         /// <summary>
         /// 1 to 4 choose dot, dash, dash-dot and dash-dot-dot in CreatePen; 0 and every other
         /// value give a solid line.
         /// </summary>
         public int DrawLine;
         /// <summary>
         /// Bounds for modes 3 to 8, in the same coordinates as both the Graphics and the source
         /// bitmap passed to DrawingBmp, since it is used to sample one and to draw into the other.
         /// </summary>
         public Rectangle DrawRect = Rectangle.Empty;
         /// <summary>
         /// Null after Init, so it has to be assigned before a mode 1 or 2 shape is drawn,
         /// hit-tested or handled; DrawingBmp indexes it without a null check.
         /// </summary>
         public System.Collections.Generic.List<Point> DrawPts;

         /// <summary>
         /// Processed mosaic or blur image owned by this object; Init, Dispose and the finalizer
         /// all release it and set the field to null.
         /// </summary>
         public Bitmap BmpBuf;

         /// <summary>
         /// Mode-only form with tool 0, line tool 0, size 1, empty color and solid line; DrawPart
         /// builds one of these only to call the mosaic and blur routines, which use none of the
         /// shape fields.
         /// </summary>
         public ImgDrawing(int mode)
         {
            Init(mode, 0, 0, 1, Color.Empty, 0);
         }

         public ImgDrawing(int mode, int dtool, int ltool, int size, Color color, int line)
         {
            Init(mode, dtool, ltool, size, color, line);
         }

         /// <summary>
         /// Releases the cached bitmap when the object is collected without Dispose having been
         /// called.
         /// </summary>
         ~ImgDrawing()
         {
            BmpBuf?.Dispose();
            BmpBuf = null;
         }

         /// <summary>
         /// Label picked from DrawMode; any value outside 1 to 9 appends nothing and gives an empty
         /// string.
         /// </summary>
         public override string ToString()
         {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            switch (DrawMode)
            {
               case 1: sb.Append("フリーハンド"); break;
               case 2: sb.Append("直線"); break;
               case 3: sb.Append("四角で囲む"); break;
               case 4: sb.Append("四角塗"); break;
               case 5: sb.Append("四角で塗り潰す"); break;
               case 6: sb.Append("円で塗り潰す"); break;
               case 7: sb.Append("モザイク"); break;
               case 8: sb.Append("ぼかし"); break;
               case 9: sb.Append("矢印"); break;
            }
            return sb.ToString();
         }

         /// <summary>
         /// Overwrites every setting and drops existing geometry and the cached bitmap, so an
         /// instance reused for a new shape starts with an empty rectangle and no points.
         /// </summary>
         public void Init(int mode, int dtool, int ltool, int size, Color color, int line)
         {
            DrawMode = mode;
            DrawTool = dtool;
            LineTool = ltool;
            DrawSize = size;
            DrawColor = color;
            DrawLine = line;

            DrawRect = Rectangle.Empty;
            DrawPts = null;

            BmpBuf?.Dispose();
            BmpBuf = null;
         }

         /// <summary>
         /// Frees the cached bitmap; because the field is nulled, a second call does nothing.
         /// </summary>
         public void Dispose()
         {
            BmpBuf?.Dispose();
            BmpBuf = null;
         }

         /// <summary>
         /// Builds a new Pen from the shape settings; the caller owns and disposes it.
         /// </summary>
         public Pen CreatePen()
         {
            Pen pen = null;
            // Tool 0 uses the color as given; any other tool keeps the RGB and forces alpha 125,
            // the same translucency the marker icons use.
            if (DrawTool == 0)
            {
               pen = new Pen(DrawColor, DrawSize);
            }
            else
            {
               pen = new Pen(Color.FromArgb(125, DrawColor), DrawSize);
            }

            switch (DrawLine)
            {
               case 1: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot; break;
               case 2: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash; break;
               case 3: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot; break;
               case 4: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot; break;
               default: pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid; break;
            }

            // Round caps and joins apply to modes 1, 2 and 5, so strokes and lines get rounded
            // ends; rectangle outlines keep square corners.
            if (DrawMode == 1 || DrawMode == 2 || DrawMode == 5)
            {
               pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
               pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
               pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

               // Arrow-head size is 5 for pens thinner than 5 and 4 otherwise; a custom cap scales
               // with pen width, so width 2 gives a head about 10 px across and width 10 about 40.
               int s = (DrawSize < 5) ? 5 : 4;
               // LineTool 1 adds an arrow at the end point and 2 at both ends; 0 keeps the round
               // caps set above.
               if (LineTool == 1)
               {
                  pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(s, s);
               }
               else if (LineTool == 2)
               {
                  pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(s, s);
                  pen.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(s, s);
               }
            }

            return pen;
         }

         /// <summary>
         /// Modes 7 and 8 get a faint gray (alpha 55) brush, which DrawingBmp paints as a
         /// placeholder while the area is being dragged. Other modes follow CreatePen's rule: tool
         /// 0 opaque, any other tool alpha 125. The caller disposes the brush.
         /// </summary>
         public SolidBrush CreateBrush()
         {
            SolidBrush brush = null;
            if (DrawMode == 7 || DrawMode == 8)
            {
               brush = new SolidBrush(Color.FromArgb(55, Color.Gray));
            }
            else if (DrawTool == 0)
            {
               brush = new SolidBrush(DrawColor);
            }
            else
            {
               brush = new SolidBrush(Color.FromArgb(125, DrawColor));
            }

            return brush;
         }

         /// <summary>
         /// Renders this shape onto g. bmp is the source image that modes 7 and 8 sample; makebmp
         /// keeps the processed bitmap in BmpBuf for later calls; draging draws the gray
         /// placeholder instead of processing pixels. The pen or brush created here is disposed at
         /// the end.
         /// </summary>
         public void DrawingBmp(Graphics g, Bitmap bmp, bool makebmp = false, bool draging = false)
         {
            Pen pen = null;
            SolidBrush brush = null;
            switch (DrawMode)
            {
               case 1:
                  pen = CreatePen();
                  // Smoothing is switched on for the curve and reset to Default afterwards rather
                  // than to whatever g had before.
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  // A single point, or two equal points, cannot form a curve, so a 0.1-pixel line
                  // is drawn; with round caps it shows as a dot the width of the pen.
                  if (DrawPts.Count == 1 || (DrawPts.Count == 2 && DrawPts[0] == DrawPts[1]))
                  {
                     g.DrawLine(pen, DrawPts[0].X, DrawPts[0].Y, DrawPts[0].X + 0.1f, DrawPts[0].Y + 0.1f);
                  }
                  else
                  {
                     // Tension 0.5 passes a smooth curve through every recorded point.
                     g.DrawCurve(pen, DrawPts.ToArray(), 0.5f);
                  }
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                  break;

               case 2:
                  pen = CreatePen();
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  // A straight line needs exactly two points; with any other count nothing is
                  // drawn.
                  if (DrawPts.Count == 2)
                  {
                     g.DrawLine(pen, DrawPts[0], DrawPts[1]);
                  }
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                  break;

               case 3:
                  pen = CreatePen();
                  g.DrawRectangle(pen, DrawRect);
                  break;

               case 4:
                  brush = CreateBrush();
                  g.FillRectangle(brush, DrawRect);
                  break;

               case 5:
                  pen = CreatePen();
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  g.DrawEllipse(pen, DrawRect);
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                  break;

               case 6:
                  brush = CreateBrush();
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  g.FillEllipse(brush, DrawRect);
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                  break;

               case 7:
                  // Zero-size or inverted areas are skipped, which also keeps the processing
                  // routines from trying to create a bitmap with no width or height.
                  if (DrawRect.Width > 0 && DrawRect.Height > 0)
                  {
                     // While dragging, the cheap gray fill replaces pixel processing on each mouse
                     // move.
                     if (draging)
                     {
                        brush = CreateBrush();
                        g.FillRectangle(brush, DrawRect);
                     }
                     else if (BmpBuf != null)
                     {
                        // A cached result is drawn at the current DrawRect, so after Move it
                        // follows the shape without resampling.
                        g.DrawImage(BmpBuf, DrawRect.X, DrawRect.Y, DrawRect.Width, DrawRect.Height);
                     }
                     else
                     {
                        // Cell size 8: each 8 by 8 block of the source inside DrawRect is replaced
                        // by its average color.
                        Bitmap dst_bmp = DrawingMosaic(bmp, DrawRect, 8);

                        // The null check lets a call with no Graphics just compute the bitmap and,
                        // with makebmp, store it in BmpBuf.
                        if (g != null)
                        {
                           g.DrawImage(dst_bmp, DrawRect.X, DrawRect.Y, DrawRect.Width, DrawRect.Height);
                           g.DrawImage(dst_bmp, DrawRect.X, DrawRect.Y, DrawRect.Width, DrawRect.Height);
                        }

                        // With makebmp the new bitmap becomes owned by BmpBuf; otherwise it is
                        // freed at once.
                        if (makebmp)
                        {
                           BmpBuf = dst_bmp;
                        }
                        else
                        {
                           dst_bmp.Dispose();
                        }
                     }
                  }
                  break;

               case 8:
                  if (DrawRect.Width > 0 && DrawRect.Height > 0)
                  {
                     if (draging)
                     {
                        brush = CreateBrush();
                        g.FillRectangle(brush, DrawRect);
                     }
                     else if (BmpBuf != null)
                     {
                        g.DrawImage(BmpBuf, DrawRect.X, DrawRect.Y, DrawRect.Width, DrawRect.Height);
                     }
                     else
                     {
                        // Radius 2: each output pixel averages a 5 by 5 window (2 * 2 + 1) around
                        // it.
                        Bitmap dst_bmp = DrawingBokashi(bmp, DrawRect, 2);
                        if (g != null)
                        {
                           g.DrawImage(dst_bmp, DrawRect.X, DrawRect.Y, DrawRect.Width, DrawRect.Height);
                        }

                        if (makebmp)
                        {
                           BmpBuf?.Dispose();
                           BmpBuf = dst_bmp;
                        }
                        else
                        {
                           dst_bmp.Dispose();
                        }
                     }
                  }
                  break;
            }
            pen?.Dispose();
            brush?.Dispose();
         }

         /// <summary>
         /// Returns a new bitmap the size of mrect (the caller disposes it). Each msz by msz cell
         /// of srcbmp inside mrect is filled with that cell's average color. Cells are cut at mrect
         /// and at the source edges, and any part of mrect with negative coordinates or outside the
         /// source stays transparent.
         /// </summary>
         public Bitmap DrawingMosaic(Bitmap srcbmp, Rectangle mrect, int msz)
         {
            Bitmap dstbmp = new Bitmap(mrect.Width, mrect.Height);
            Graphics g = Graphics.FromImage(dstbmp);
            try
            {
               // Starting at 0 when mrect begins off the left or top edge keeps GetPixel away from
               // negative coordinates; the cell grid then starts at 0 instead of at mrect.X.
               for (int x = System.Math.Max(0, mrect.X); x < mrect.Right; x += msz)
               {
                  if (x >= srcbmp.Width)
                  {
                     break;
                  }

                  for (int y = System.Math.Max(0, mrect.Y); y < mrect.Bottom; y += msz)
                  {
                     if (y >= srcbmp.Height)
                     {
                        break;
                     }

                     Rectangle sample_rect = new Rectangle(x, y, msz, msz);
                     // The last cell of a row or column is shrunk to fit, e.g. mrect.Right 20, msz
                     // 8, x 16: Right 24 >= 20, so Width becomes 4.
                     if (sample_rect.Right >= mrect.Right) { sample_rect.Width = mrect.Right - x; }
                     if (sample_rect.Right >= srcbmp.Width) { sample_rect.Width = srcbmp.Width - x; }
                     if (sample_rect.Bottom >= mrect.Bottom) { sample_rect.Height = mrect.Bottom - y; }
                     if (sample_rect.Bottom >= srcbmp.Height) { sample_rect.Height = srcbmp.Height - y; }

                     using (SolidBrush brush = new SolidBrush(GetColorAvg(srcbmp, sample_rect)))
                     {
                        // Output is in mrect-relative coordinates, so mrect's origin is
                        // subtracted.
                        g.FillRectangle(brush, sample_rect.X - mrect.X, sample_rect.Y - mrect.Y, sample_rect.Width, sample_rect.Height);
                     }
                  }
               }
            }
            finally
            {
               g?.Dispose();
            }

            return dstbmp;
         }

         /// <summary>
         /// Box blur: each pixel of mrect that lies inside the source becomes the average of a (2 *
         /// bsz + 1) square around it. The result is written with SetPixel into a new mrect-sized
         /// bitmap, which the caller disposes. Cost grows with area times window size: 100 by 100
         /// pixels with bsz 2 means 10,000 outputs of 25 GetPixel calls each.
         /// </summary>
         public Bitmap DrawingBokashi(Bitmap srcbmp, Rectangle mrect, int bsz)
         {
            Bitmap dstbmp = new Bitmap(mrect.Width, mrect.Height);
            for (int x = System.Math.Max(0, mrect.X); x < mrect.Right; x++)
            {
               if (x >= srcbmp.Width)
               {
                  break;
               }
               for (int y = System.Math.Max(0, mrect.Y); y < mrect.Bottom; y++)
               {
                  if (y >= srcbmp.Height)
                  {
                     break;
                  }

                  // The window is centred on the pixel, e.g. x 10, y 10, bsz 2 gives a 5 by 5
                  // window at (8, 8) covering 8 to 12 on both axes; the next lines clamp it to the
                  // image and to mrect.
                  Rectangle sample_rect = new Rectangle(x - bsz, y - bsz, bsz * 2 + 1, bsz * 2 + 1);
                  if (sample_rect.X < 0) { sample_rect.X = 0; }
                  if (sample_rect.Y < 0) { sample_rect.Y = 0; }
                  if (sample_rect.Right >= mrect.Right) { sample_rect.Width = mrect.Right - x; }
                  if (sample_rect.Right >= srcbmp.Width) { sample_rect.Width = srcbmp.Width - x; }
                  if (sample_rect.Bottom >= mrect.Bottom) { sample_rect.Height = mrect.Bottom - y; }
                  if (sample_rect.Bottom >= srcbmp.Height) { sample_rect.Height = srcbmp.Height - y; }

                  // Written relative to mrect's origin so the result lines up with the drawn area.
                  dstbmp.SetPixel(x - mrect.X, y - mrect.Y, GetColorAvg(srcbmp, sample_rect));
               }
            }

            return dstbmp;
         }

         /// <summary>
         /// Mean of R, G and B over rect; alpha is ignored and the result is opaque. An empty rect
         /// returns Color.Empty. The int sums hold about 8.4 million pixels of value 255 before
         /// overflowing.
         /// </summary>
         private Color GetColorAvg(Bitmap bmp, Rectangle rect)
         {
            System.Collections.Generic.List<Color> colors = new System.Collections.Generic.List<Color>();
            for (int x = rect.X; x < rect.Right; x++)
            {
               for (int y = rect.Y; y < rect.Bottom; y++)
               {
                  colors.Add(bmp.GetPixel(x, y));
               }
            }

            if (colors.Count == 0)
            {
               return Color.Empty;
            }

            int r = 0, g = 0, b = 0;
            foreach (Color col in colors)
            {
               r += col.R;
               g += col.G;
               b += col.B;
            }

            return Color.FromArgb(r / colors.Count, g / colors.Count, b / colors.Count);
         }

         /// <summary>
         /// Draws the edit handles: a square of 2 * ToDpiInt(4) pixels centred on each point from
         /// GetPoints, with the one at selidx inverted (black fill, white border). A selidx of -1
         /// matches no handle.
         /// </summary>
         public void DrawingPoints(Graphics g, int selidx)
         {
            DrawingPoints(g, GetPoints(), selidx);
         }

         private void DrawingPoints(Graphics g, System.Collections.Generic.List<Point> pts, int selidx)
         {
            // The half-size is DPI-scaled in the same way as in HitPoint, so a handle's drawn
            // square is also its clickable area.
            int psz = Util.ToDpiInt(4);
            Rectangle point_rect = new Rectangle(0, 0, psz * 2, psz * 2);
            for (int i = 0; i < pts.Count; i++)
            {
               point_rect.X = pts[i].X - psz;
               point_rect.Y = pts[i].Y - psz;
               if (i == selidx)
               {
                  g.FillRectangle(Brushes.Black, point_rect);
                  g.DrawRectangle(Pens.White, point_rect);
               }
               else
               {
                  g.FillRectangle(Brushes.White, point_rect);
                  g.DrawRectangle(Pens.Black, point_rect);
               }
            }
         }

         /// <summary>
         /// Handle positions for editing. Modes 1 and 2 return DrawPts itself rather than a copy.
         /// Modes 3 to 8 return the rectangle corners in the order top-left, bottom-left,
         /// bottom-right, top-right, which is the index order RePoint uses. Every other mode
         /// returns null.
         /// </summary>
         private System.Collections.Generic.List<Point> GetPoints()
         {
            switch (DrawMode)
            {
               case 1:
               case 2:
                  return DrawPts;

               case 3:
               case 4:
               case 5:
               case 6:
               case 7:
               case 8:
                  return new System.Collections.Generic.List<Point> {
                     new Point(DrawRect.Left, DrawRect.Top),
                     new Point(DrawRect.Left, DrawRect.Bottom),
                     new Point(DrawRect.Right, DrawRect.Bottom),
                     new Point(DrawRect.Right, DrawRect.Top)
                  };
            }

            return null;
         }

         /// <summary>
         /// Returns the index of the first handle whose square contains (x, y), or -1; indices
         /// follow GetPoints and can be passed straight to RePoint or DelPoint.
         /// </summary>
         public int HitPoint(int x, int y)
         {
            return HitPoint(x, y, GetPoints());
         }

         private int HitPoint(int x, int y, System.Collections.Generic.List<Point> pts)
         {
            int psz = Util.ToDpiInt(4);
            Rectangle point_rect = new Rectangle(0, 0, psz * 2, psz * 2);
            for (int i = 0; i < pts.Count; i++)
            {
               point_rect.X = pts[i].X - psz;
               point_rect.Y = pts[i].Y - psz;
               if (point_rect.Contains(x, y))
               {
                  return i;
               }
            }

            return -1;
         }

         /// <summary>
         /// Tests whether (x, y) touches the shape itself rather than a handle. The tolerance grows
         /// with the pen: hit_sz is ToDpiInt(3 + DrawSize / 2), so DrawSize 6 gives 6 pixels before
         /// DPI scaling.
         /// </summary>
         public bool HitLine(int x, int y)
         {
            int hit_sz = Util.ToDpiInt(3 + (DrawSize / 2));
            switch (DrawMode)
            {
               case 1:
               case 2:
                  return HitLine(x, y, GetPoints());

               // Outline rectangle: a hit lies inside the rectangle grown by hit_sz but outside it
               // shrunk by hit_sz, a band 2 * hit_sz wide around the edge.
               case 3:
                  Rectangle in_rect = Rectangle.Inflate(DrawRect, hit_sz, hit_sz);
                  Rectangle out_rect = Rectangle.Inflate(DrawRect, -hit_sz, -hit_sz);
                  if (in_rect.Contains(x, y) && !out_rect.Contains(x, y))
                  {
                     return true;
                  }
                  break;

               // Filled rectangles and mosaic or blur areas count a hit anywhere inside the
               // rectangle grown by hit_sz.
               case 4:
               case 7:
               case 8:
                  Rectangle rect = Rectangle.Inflate(DrawRect, hit_sz, hit_sz);
                  return rect.Contains(x, y);

               // Ellipses: a and b are the half width and half height (integer halves), grown by
               // hit_sz, around the rectangle centre. With cx 0 and sx 1 there is no rotation, so
               // dx and dy are plain offsets from the centre. The test dx² + ((a/b)·dy)² < a² is
               // the ellipse equation scaled to the x axis. E.g. DrawRect (0,0,100,50), hit_sz 4
               // gives a 54, b 29, centre (50,25), and (100,25) gives 2500 < 2916, inside.
               case 5:
               case 6:
                  double a = DrawRect.Width / 2;
                  double b = DrawRect.Height / 2;
                  double xc = DrawRect.X + a;
                  double yc = DrawRect.Y + b;

                  a += hit_sz;
                  b += hit_sz;
                  if (a == 0 || b == 0)
                  {
                     return false;
                  }

                  double cx = 0;
                  double sx = 1;
                  double dx = ((x - xc) * sx) + ((y - yc) * cx);
                  double dy = (a / b) * (-(x - xc) * cx + ((y - yc) * sx));
                  if ((dx * dx + dy * dy) < (a * a))
                  {
                     // The outline ellipse also requires the point to lie outside the ellipse
                     // shrunk by hit_sz, giving a ring; the filled ellipse hits anywhere inside.
                     // Continuing the example, the inner axes are 46 and 21, and 2500 >= 2116, so
                     // (100,25) hits.
                     if (DrawMode != 6)
                     {
                        a = (DrawRect.Width / 2) - hit_sz;
                        b = (DrawRect.Height / 2) - hit_sz;
                        // When half the width or height equals hit_sz the inner axis is zero, and
                        // the test returns false.
                        if (a == 0 || b == 0)
                        {
                           return false;
                        }

                        dx = ((x - xc) * sx) + ((y - yc) * cx);
                        dy = (a / b) * (-(x - xc) * cx + ((y - yc) * sx));
                        if ((dx * dx + dy * dy) >= (a * a))
                        {
                           return true;
                        }
                     }
                     else
                     {
                        return true;
                     }
                  }
                  break;
            }
            return false;
         }

         /// <summary>
         /// Treats each consecutive pair of points as a segment; the first segment that reports a
         /// hit ends the search.
         /// </summary>
         private bool HitLine(int x, int y, System.Collections.Generic.List<Point> pts)
         {
            Point prev = Point.Empty;
            foreach (Point pt in pts)
            {
               if (!prev.IsEmpty)
               {
                  if (HitLine(x, y, prev, pt))
                  {
                     return true;
                  }
               }
               prev = pt;
            }

            return false;
         }

         /// <summary>
         /// Segment test using a vertical band around the line at the point's x rather than
         /// perpendicular distance. The tolerance is ToDpiInt(5 + DrawSize / 2), a little wider
         /// than the shape tests above.
         /// </summary>
         private bool HitLine(int x, int y, Point pt1, Point pt2)
         {
            int hit_size = Util.ToDpiInt(5 + (DrawSize / 2));
            Point p1;
            Point p2;
            // Points more than hit_size left or right of the segment's x span are rejected first;
            // the endpoints are then ordered so p1 is the left one.
            if (pt1.X < pt2.X)
            {
               if (x < pt1.X - hit_size) { return false; }
               if (x > pt2.X + hit_size) { return false; }
               p1 = pt1;
               p2 = pt2;
            }
            else
            {
               if (x < pt2.X - hit_size) { return false; }
               if (x > pt1.X + hit_size) { return false; }
               p1 = pt2;
               p2 = pt1;
            }

            int gx = (p2.X - p1.X);
            // kx is the point's fraction of the way from p1 to p2 along x, e.g. p1.X 0, p2.X 100,
            // x 25 gives 0.25. For a segment narrower than 2 * hit_size the checks below return
            // before kx is used, so a vertical segment's division by zero never reaches the
            // result.
            double kx = (double)(x - p1.X) / (double)gx;

            double ky;
            if (p1.Y < p2.Y)
            {
               // Near-vertical segments hit anywhere in their y span padded by hit_size, since the
               // line's y at a given x is too steep to compare.
               if (gx < hit_size * 2 && y >= p1.Y - hit_size && y <= p2.Y + hit_size)
               {
                  return true;
               }

               if (y < p1.Y - hit_size) { return false; }
               if (y > p2.Y + hit_size) { return false; }
               int gy = (p2.Y - p1.Y);
               // ky is the line's y at x, interpolated from p1, e.g. p1 (0,0), p2 (100,50), x 25
               // gives ky 12.5, and with hit_size 6 any y from 6.5 to 18.5 hits.
               ky = p1.Y + gy * kx;
            }
            else
            {
               if (gx < hit_size * 2 && y >= p2.Y - hit_size && y <= p1.Y + hit_size)
               {
                  return true;
               }

               if (y < p2.Y - hit_size) { return false; }
               if (y > p1.Y + hit_size) { return false; }
               int gy = p1.Y - p2.Y;
               // Here y falls from p1 to p2, so the interpolation subtracts.
               ky = p1.Y - gy * kx;
            }

            if (y >= ky - hit_size && y <= ky + hit_size)
            {
               return true;
            }

            return false;
         }

         /// <summary>
         /// Bounding box of the geometry. Point modes use the min and max over DrawPts, so a single
         /// point gives a zero-size rectangle at that point. Shape modes return DrawRect, and
         /// anything else returns Rectangle.Empty. Pen width and arrow caps are not included.
         /// </summary>
         public Rectangle GetDrawRect()
         {
            switch (DrawMode)
            {
               case 1:
               case 2:
                  if (DrawPts != null && DrawPts.Count > 0)
                  {
                     Point minpt = DrawPts[0];
                     Point maxpt = DrawPts[0];
                     foreach (Point pt in DrawPts)
                     {
                        minpt.X = System.Math.Min(minpt.X, pt.X);
                        minpt.Y = System.Math.Min(minpt.Y, pt.Y);
                        maxpt.X = System.Math.Max(maxpt.X, pt.X);
                        maxpt.Y = System.Math.Max(maxpt.Y, pt.Y);
                     }
                     return new Rectangle(minpt.X, minpt.Y, maxpt.X - minpt.X, maxpt.Y - minpt.Y);
                  }
                  break;

               case 3:
               case 4:
               case 5:
               case 6:
               case 7:
               case 8:
                  return DrawRect;
            }

            return Rectangle.Empty;
         }

         /// <summary>
         /// Shifts DrawRect and every point regardless of mode. Each point is reassigned because
         /// Point is a struct and the list indexer returns a copy. BmpBuf is not recomputed;
         /// DrawingBmp draws it at the moved rectangle.
         /// </summary>
         public void Move(int mvx, int mvy)
         {
            DrawRect.X += mvx;
            DrawRect.Y += mvy;
            if (DrawPts != null && DrawPts.Count > 0)
            {
               for (int i = 0; i < DrawPts.Count; i++)
               {
                  DrawPts[i] = new Point(DrawPts[i].X + mvx, DrawPts[i].Y + mvy);
               }
            }
         }

         /// <summary>
         /// Moves one handle. Point modes replace the point at ptidx and ignore an out-of-range
         /// index. Shape modes use GetPoints' corner order and keep the opposite corner fixed, so
         /// sides cannot cross it. E.g. dragging corner 0 of (10,10,20,20) to (40,5) gives X
         /// min(40,30) = 30, Y 5, width 0, height 25.
         /// </summary>
         public void RePoint(int ptidx, Point newpt)
         {
            switch (DrawMode)
            {
               case 1:
               case 2:
                  if (DrawPts != null && ptidx >= 0 && ptidx < DrawPts.Count)
                  {
                     DrawPts[ptidx] = newpt;
                  }
                  break;

               case 3:
               case 4:
               case 5:
               case 6:
               case 7:
               case 8:
                  // The original is copied first because each case overwrites DrawRect fields that
                  // later lines still read from the original rectangle.
                  Rectangle org_rect = DrawRect;
                  switch (ptidx)
                  {
                     case 0:
                        DrawRect.X = System.Math.Min(newpt.X, org_rect.Right);
                        DrawRect.Y = System.Math.Min(newpt.Y, org_rect.Bottom);
                        DrawRect.Width = org_rect.Right - DrawRect.X;
                        DrawRect.Height = org_rect.Bottom - DrawRect.Y;
                        break;

                     // Bottom-left corner: the left edge moves as for corner 0, and the height is
                     // measured from the fixed top and clamped at 0.
                     case 1:
                        DrawRect.X = System.Math.Min(newpt.X, org_rect.Right);
                        DrawRect.Width = org_rect.Right - DrawRect.X;
                        DrawRect.Height = System.Math.Max(newpt.Y - org_rect.Y, 0);
                        break;

                     case 2:
                        // Bottom-right corner: the origin stays, and width and height follow the
                        // new point, clamped at 0.
                        DrawRect.Width = System.Math.Max(newpt.X - org_rect.Left, 0);
                        DrawRect.Height = System.Math.Max(newpt.Y - org_rect.Y, 0);
                        break;

                     case 3:
                        // Top-right corner: the top edge moves with the bottom fixed, and the
                        // width follows the new point from the fixed left.
                        DrawRect.Y = System.Math.Min(newpt.Y, org_rect.Bottom);
                        DrawRect.Width = System.Math.Max(newpt.X - org_rect.Left, 0);
                        DrawRect.Height = org_rect.Bottom - DrawRect.Y;
                        break;
                  }
                  break;
            }
         }

         /// <summary>
         /// Removes a point of a mode 1 stroke and returns whether the stroke is now empty. Every
         /// other mode, and an invalid index, returns true without removing anything.
         /// </summary>
         public bool DelPoint(int ptidx)
         {
            switch (DrawMode)
            {
               case 1:
                  if (DrawPts != null && ptidx >= 0 && ptidx < DrawPts.Count)
                  {
                     DrawPts.RemoveAt(ptidx);
                     return DrawPts.Count == 0;
                  }
                  break;

               case 3:
               case 4:
               case 5:
               case 6:
               case 7:
               case 8:
                  break;
            }

            return true;
         }
      }

      /// <summary>
      /// Shared paint controller; CreatePart hands this item's PCtrl to every child DrawItem it
      /// builds, so the whole grid reads and writes one state.
      /// </summary>
      private IfPaintCtrl PCtrl;

      /// <summary>
      /// For the paint types, "enabled" means currently selected, because the mode or tool matches
      /// what the item would set. For clear, undo and redo it means the controller reports the
      /// action as available. Other types fall back to the base flag. DrawPart uses this to grey
      /// text and draw highlights.
      /// </summary>
      public override bool IsEnable
      {
         get
         {
            switch (Type)
            {
               case 231: return PCtrl.DrawMode == 0;      // 選択ツール
               case 232: return PCtrl.DrawMode == 1;      // フリーフンド
               case 233: return PCtrl.DrawMode == 2;      // 直線
               case 234: return PCtrl.DrawMode == 3;      // 四角で囲む
               case 236: return PCtrl.DrawMode == 4;      // 四角で塗る
               case 235: return PCtrl.DrawMode == 5;      // 円で囲む
               case 237: return PCtrl.DrawMode == 6;      // 円で塗る
               case 238: return PCtrl.DrawMode == 7;      // モザイク
               case 239: return PCtrl.DrawMode == 8;      // ぼかし
               case 249: return PCtrl.DrawMode == 9;      // トリミング

               // Clear is enabled under the same condition as undo.
               case 240: return PCtrl.IsUndo();           // 描画取り消し
               case 241: return PCtrl.DrawTool == 0;      // 描画ペン
               case 243: return PCtrl.DrawTool == 1;      // 描画マーカー
               // The pen settings button shows as current whenever the pen tool is, and DrawPart
               // does not use this for its preview.
               case 242: return PCtrl.DrawTool == 0;      // ペン設定
               case 245: return PCtrl.IsUndo();           // アンドゥ
               case 246: return PCtrl.IsRedo();           // リドゥ
               case 247: return PCtrl.IsZooming;          // 拡大
               case 248: return PCtrl.IsZooming;          // 縮小
            }

            return _IsEnable;
         }
      }


      /// <summary>
      /// Launcher-button form: type 107 with Btn set and no controller, so it must not reach the
      /// branches that read PCtrl.
      /// </summary>
      public DrawItem(CLaunchForm cf)
      {
         CForm = cf;
         Type = 107;
         Btn = true;
         Name = "ペイントツール";
      }

      /// <summary>
      /// tag carries the value an entry applies: a boxed int for a size or line style, or a Color;
      /// it may be null.
      /// </summary>
      public DrawItem(CLaunchForm cf, IfPaintCtrl pc, int type, string name, CLaunchMenu pm = null, object tag = null)
      {
         CForm = cf;
         PCtrl = pc;
         Type = type;
         Name = name;
         Tag = tag;
         PMenu = pm;
      }

      public override bool ExecL(Point pt)
      {
         // Tool and pen or marker setting types (232 to 244, 257 to 261) first turn on edit mode.
         // Selection, trimming (249), zoom, undo, redo, the line variants 251 to 256 and marker
         // line style 262 leave edit mode as it is.
         if ((Type >= 232 && Type <= 244) || (Type >= 257 && Type <= 261))
         {
            if (PCtrl.EditMode == false)
            {
               PCtrl.ChgEditMode(true);
            }
         }

         // Hover and press state is cleared on held parent menus so that they do not keep drawing
         // an item as pressed after it has acted.
         if (PMenu != null)
         {
            if (PMenu.IsHold)
            {
               PMenu.SelectOverItem(null);
               PMenu.SelectDownItem(null);
               PMenu.Invalidate();
            }
            if (GPMenu != null && GPMenu.IsHold)
            {
               GPMenu.SelectOverItem(null);
               GPMenu.SelectDownItem(null);
               GPMenu.Invalidate();
            }
         }

         // Every action except trimming resets the tool type to the paint tool; trimming sets the
         // crop tool.
         if (Type != 249)
         {
            PCtrl.ChgToolType(ColPicItem.CAP_TYPE_PTOOL);
         }
         switch (Type)
         {
            case 249:      // トリミング
               PCtrl.DrawMode = 9;
               PCtrl.ChgToolType(ColPicItem.CAP_TYPE_CROP);
               return true;

            case 231:      // 選択ツール
               PCtrl.DrawMode = 0;
               return true;

            case 234:      // 四角で囲む
               PCtrl.DrawMode = 3;
               return true;

            case 236:      // 四角で塗る
               PCtrl.DrawMode = 4;
               return true;

            case 235:      // 円で囲む
               PCtrl.DrawMode = 5;
               return true;

            case 237:      // 円で塗る
               PCtrl.DrawMode = 6;
               return true;

            case 238:      // モザイク
               PCtrl.DrawMode = 7;
               return true;

            case 239:      // ぼかし
               PCtrl.DrawMode = 8;
               return true;

            case 232:      // フリーハンド
            // 254 is the freehand entry of the line drop-down and behaves like the freehand
            // button.
            case 254:
               PCtrl.DrawMode = 1;
               PCtrl.LineTool = 0;
               return true;

            // 255 and 256 are freehand with an end arrow and with arrows at both ends; 251 to 253
            // below are the straight-line counterparts.
            case 255:
               PCtrl.DrawMode = 1;
               PCtrl.LineTool = 1;
               return true;

            case 256:
               PCtrl.DrawMode = 1;
               PCtrl.LineTool = 2;
               return true;

            case 251:      // 直線
               PCtrl.DrawMode = 2;
               PCtrl.LineTool = 0;
               return true;

            case 252:
               PCtrl.DrawMode = 2;
               PCtrl.LineTool = 1;
               return true;

            case 253:
               PCtrl.DrawMode = 2;
               PCtrl.LineTool = 2;
               return true;

            case 240:      // 描画取り消し
               PCtrl.ClearDrawing();
               return true;

            case 241:      // 描画ペン
               // Choosing pen or marker while the selection tool (0), mosaic (7) or blur (8) is
               // active switches to freehand; other drawing modes are kept.
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.DrawTool = 0;
               return true;

            case 243:      // 描画マーカー
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.DrawTool = 1;
               return true;

            case 257:      // ペンサイズ設定
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.DrawTool = 0;
               // Tag holds the size as a boxed int assigned in CreatePart; the cast unboxes it.
               PCtrl.PenSize = (int)Tag;
               return true;

            case 260:      // マーカーサイズ設定
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.DrawTool = 1;
               PCtrl.MarkerSize = (int)Tag;
               return true;

            case 258:      // ペン色設定
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               // Palette entries pass their Color; the untagged custom-colour entry passes
               // Color.Empty.
               PCtrl.ChgSelColor(258, Tag == null ? Color.Empty : (Color)Tag);
               return true;

            case 259:      // ペン線種設定
               // Line style changes leave the drawing mode unchanged.
               PCtrl.PenLine = (int)Tag;
               return true;

            case 261:      // マーカー色設定
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.ChgSelColor(261, Tag == null ? Color.Empty : (Color)Tag);
               return true;

            case 262:      // マーカー線種設定
               PCtrl.MarkerLine = (int)Tag;
               return true;

            case 247:      // 拡大
               // Zoom, undo and redo return false, unlike the selection and setting items above.
               PCtrl.ZoomInOut(true);
               return false;

            case 248:      // 縮小
               PCtrl.ZoomInOut(false);
               return false;

            case 245:      // アンドゥ
               PCtrl.UndoDrawing();
               // The menu is repainted so that the undo and redo buttons' IsEnable state reflects
               // the new history.
               PMenu?.Invalidate();
               return false;

            case 246:      // リドゥ
               PCtrl.RedoDrawing();
               PMenu?.Invalidate();
               return false;
         }

         return false;
      }

      /// <summary>
      /// Right click does nothing for any paint item; middle click below is the same.
      /// </summary>
      public override bool ExecR(Point pt)
      {
         return false;
      }

      public override bool ExecM(Point pt)
      {
         return false;
      }

      /// <summary>
      /// Opening the pen (242) or marker (244) drop-down also selects that tool, with the same
      /// freehand switch as ExecL, and repaints the menu before the base class returns the list.
      /// </summary>
      public override System.Collections.Generic.List<BaseItem> GetMenuItemList()
      {
         switch (Type)
         {
            case 242:
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.DrawTool = 0;
               PMenu?.Invalidate();
               break;

            case 244:
               if (PCtrl.DrawMode == 0 || PCtrl.DrawMode == 7 || PCtrl.DrawMode == 8)
               {
                  PCtrl.DrawMode = 1;
               }
               PCtrl.DrawTool = 1;
               PMenu?.Invalidate();
               break;
         }

         return base.GetMenuItemList();
      }

      /// <summary>
      /// Glyph for each button; types without an entry use the base icon. Types 233, 238, 239, 242,
      /// 244, 258 and 261 are painted by DrawPart itself.
      /// </summary>
      public override string GetIconStr()
      {
         switch (Type)
         {
            case 249: return Util.UIStr.Trim;        // トリミング
            case 231: return Util.UIStr.Cursor;      // 選択ツール
            case 232: return Util.UIStr.FreeHand;    // フリーハンド
            case 234: return Util.UIStr.Rect;        // 四角で囲む
            case 236: return Util.UIStr.FillRect;    // 四角で塗る
            case 235: return Util.UIStr.Ellipse;     // 円で囲む
            case 237: return Util.UIStr.FillEllipse; // 円で塗る
            case 240: return Util.UIStr.Recycle;     // 描画クリア
            case 241: return Util.UIStr.Pen;         // ペン
            case 243: return Util.UIStr.Marker;      // マーカー
            case 245: return Util.UIStr.Undo;        // アンドゥ
            case 246: return Util.UIStr.Redo;        // リドゥ
            case 247: return Util.UIStr.ZoomIn;      // 拡大
            case 248: return Util.UIStr.ZoomOut;     // 縮小
            default: return base.GetIconStr();
         }
      }

      /// <summary>
      /// Lays out the grid for container types 230 and 276, then runs the base implementation.
      /// Cells are CEnv.MenuHeight squares: row one at MenuRect.Top, row two one cell lower,
      /// columns counted from MenuRect.Left + PMenu._Margin. Each separator is half a cell wide, so
      /// later columns sit at 5.5, 6.5 and 7.5 cells; with MenuHeight 24, margin 4 and Left 0, the
      /// pen button is at x 4 + 132 = 136.
      /// </summary>
      public override bool CreatePart(CLaunchMenu pm)
      {
         // Both container types get this layout, but MeasureText and DrawMenu treat only 230
         // specially.
         if (Type == 230 || Type == 276)
         {
            PartList = new System.Collections.Generic.List<BaseItem>();

            //// ポインタ
            BaseItem pitm = new DrawItem(CForm, PCtrl, 231, "選択ツール", pm);     // 選択ツール
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin,
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// フリーハンド
            pitm = new DrawItem(CForm, PCtrl, 232, "フリーハンド", pm);             // フリーハンド
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + CEnv.MenuHeight,
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 四角で囲む
            pitm = new DrawItem(CForm, PCtrl, 234, "四角で囲む", pm);              // 四角で囲む
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 2),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 円で囲む
            pitm = new DrawItem(CForm, PCtrl, 235, "円で囲む", pm);              // 円で囲む
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 3),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// モザイク
            pitm = new DrawItem(CForm, PCtrl, 238, "モザイク", pm);         // モザイク
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 4),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 区切り線
            pitm = new DrawItem(CForm, PCtrl, 250, "");
            // Separator (type 250), made without a parent menu; half a cell wide and two cells
            // tall so it divides both rows.
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 5),
               MenuRect.Top,
               (int)(CEnv.MenuHeight * 0.5f),
               CEnv.MenuHeight * 2);
            PartList.Add(pitm);

            //// 描画ペン
            pitm = new DrawItem(CForm, PCtrl, 241, "ペン", pm);    // 描画ペン

            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (int)(CEnv.MenuHeight * 5.5f),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 描画マーカー
            pitm = new DrawItem(CForm, PCtrl, 243, "マーカー", pm);    // 描画マーカー
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (int)(CEnv.MenuHeight * 6.5f),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 区切り線
            pitm = new DrawItem(CForm, PCtrl, 250, "");
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (int)(CEnv.MenuHeight * 7.5f),
               MenuRect.Top,
               (int)(CEnv.MenuHeight * 0.5f),
               CEnv.MenuHeight * 2);
            PartList.Add(pitm);

            //// 拡大
            pitm = new DrawItem(CForm, PCtrl, 247, "拡大", pm);      // 拡大
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 8),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 縮小
            pitm = new DrawItem(CForm, PCtrl, 248, "縮小", pm);      // 縮小
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 9),
               MenuRect.Top,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            // The trimming button is added only when the parent menu is of the Ptool type, in the
            // first cell of row two.
            if (PMenu.IsMenuType == CLaunchMenu.MenuType.Ptool)
            {
               //// トリミング
               pitm = new DrawItem(CForm, PCtrl, 249, "トリミングツール", pm);  // トリミング
               pitm.MenuRect = new Rectangle(
                  MenuRect.Left + PMenu._Margin,
                  MenuRect.Top + CEnv.MenuHeight,
                  CEnv.MenuHeight,
                  CEnv.MenuHeight);
               PartList.Add(pitm);
            }

            //// 直線
            DrawItem lstitm = new DrawItem(CForm, PCtrl, 233, "直線", pm);       // 直線
            // The line button (233) in column 1 of row two opens a drop-down of freehand (254 to
            // 256) and straight (251 to 253) variants that differ in arrow ends.
            lstitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 1),
               MenuRect.Top + CEnv.MenuHeight,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            {
               lstitm.ItemList = new System.Collections.Generic.List<BaseItem>();
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 254, "フリーハンド", null, pm));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 255, "フリーハンド（終点矢印）", null, pm));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 256, "フリーハンド（両端矢印）", null, pm));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 251, "直線", null, pm));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 252, "直線（終点矢印）", null, pm));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 253, "直線（両端矢印）", null, pm));
            }
            PartList.Add(lstitm);

            //// 四角で塗る
            pitm = new DrawItem(CForm, PCtrl, 236, "四角で塗り潰す", pm);              // 四角で塗る
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 2),
               MenuRect.Top + CEnv.MenuHeight,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// 円で塗る
            pitm = new DrawItem(CForm, PCtrl, 237, "円で塗り潰す", pm);              // 円で塗る
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 3),
               MenuRect.Top + CEnv.MenuHeight,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// ぼかし
            pitm = new DrawItem(CForm, PCtrl, 239, "ぼかす", pm);         // ぼかし
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 4),
               MenuRect.Top + CEnv.MenuHeight,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// ペン種類
            {
               // Pen drop-down in three groups divided by type-14 FuncItems: sizes 1 to 30 (type
               // 257), a palette plus custom colour (258), and line styles 0 to 4 (259).
               lstitm = new DrawItem(CForm, PCtrl, 242, "ペンサイズ・色", pm);  // ペンの種類
               lstitm.MenuRect = new Rectangle(
                  MenuRect.Left + PMenu._Margin + (int)(CEnv.MenuHeight * 5.5f),
                  MenuRect.Top + CEnv.MenuHeight,
                  CEnv.MenuHeight,
                  CEnv.MenuHeight);
               lstitm.ItemList = new System.Collections.Generic.List<BaseItem>();
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "1", pm, 1));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "2", pm, 2));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "3", pm, 3));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "4", pm, 4));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "5", pm, 5));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "6", pm, 6));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "8", pm, 8));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "10", pm, 10));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "15", pm, 15));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "20", pm, 20));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "25", pm, 25));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 257, "30", pm, 30));

               lstitm.ItemList.Add(new FuncItem(CForm, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));

               // Each colour entry's Tag is compared with PenColor in DrawMenuIcon to mark the
               // current one.
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "赤", pm, Color.Red));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "朱", pm, Color.FromArgb(0xFF, 0x55, 0)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "橙", pm, Color.FromArgb(0xFF, 0xAA, 0)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "黄", pm, Color.Yellow));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "黄緑", pm, Color.FromArgb(0x26, 0xE6, 0x00)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "緑", pm, Color.Green));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "水", pm, Color.FromArgb(0x44, 0xC8, 0xF5)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "青", pm, Color.Blue));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "紫", pm, Color.FromArgb(0x66, 0x00, 0xCC)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "桃", pm, Color.FromArgb(0xFF, 0x80, 0xFF)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "茶", pm, Color.FromArgb(0x8E, 0x56, 0x2E)));
               // With no Tag, DrawMenuIcon shows the palette glyph, and ExecL passes Color.Empty.
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 258, "色選択", pm));

               lstitm.ItemList.Add(new FuncItem(CForm, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));

               // Values 0 to 4 match CreatePen's DrawLine mapping and the dash samples in
               // DrawMenuIcon.
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 259, "実線", pm, 0));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 259, "点線", pm, 1));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 259, "破線1", pm, 2));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 259, "破線2", pm, 3));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 259, "破線3", pm, 4));
            }
            PartList.Add(lstitm);

            //// マーカー種類
            {
               // Marker drop-down with the same three groups as the pen, using types 260, 261 and
               // 262 and the marker fields.
               lstitm = new DrawItem(CForm, PCtrl, 244, "マーカーサイズ・色", pm);  // マーカーの種類
               lstitm.MenuRect = new Rectangle(
                  MenuRect.Left + PMenu._Margin + (int)(CEnv.MenuHeight * 6.5f),
                  MenuRect.Top + CEnv.MenuHeight,
                  CEnv.MenuHeight,
                  CEnv.MenuHeight);
               lstitm.ItemList = new System.Collections.Generic.List<BaseItem>();
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "1", pm, 1));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "2", pm, 2));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "3", pm, 3));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "4", pm, 4));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "5", pm, 5));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "6", pm, 6));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "8", pm, 8));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "10", pm, 10));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "15", pm, 15));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "20", pm, 20));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "25", pm, 25));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 260, "30", pm, 30));

               lstitm.ItemList.Add(new FuncItem(CForm, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));

               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "赤", pm, Color.Red));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "朱", pm, Color.FromArgb(0xFF, 0x55, 0)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "橙", pm, Color.FromArgb(0xFF, 0xAA, 0)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "黄", pm, Color.Yellow));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "黄緑", pm, Color.FromArgb(0x26, 0xE6, 0x00)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "緑", pm, Color.Green));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "水", pm, Color.FromArgb(0x44, 0xC8, 0xF5)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "青", pm, Color.Blue));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "紫", pm, Color.FromArgb(0x66, 0x00, 0xCC)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "桃", pm, Color.FromArgb(0xFF, 0x80, 0xFF)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "茶", pm, Color.FromArgb(0x8E, 0x56, 0x2E)));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 261, "色選択", pm));

               lstitm.ItemList.Add(new FuncItem(CForm, 14, "┼┼┼（折り返し）┼┼┼", "", "", ""));

               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 262, "実線", pm, 0));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 262, "点線", pm, 1));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 262, "破線1", pm, 2));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 262, "破線2", pm, 3));
               lstitm.ItemList.Add(new DrawItem(CForm, PCtrl, 262, "破線3", pm, 4));
            }
            PartList.Add(lstitm);

            //// アンドゥ
            pitm = new DrawItem(CForm, PCtrl, 245, "アンドゥ", pm);       // アンドゥ
            // Undo and redo sit in row two under the zoom buttons.
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 8),
               MenuRect.Top + CEnv.MenuHeight,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);

            //// リドゥ
            pitm = new DrawItem(CForm, PCtrl, 246, "リドゥ", pm);   // リドゥ
            pitm.MenuRect = new Rectangle(
               MenuRect.Left + PMenu._Margin + (CEnv.MenuHeight * 9),
               MenuRect.Top + CEnv.MenuHeight,
               CEnv.MenuHeight,
               CEnv.MenuHeight);
            PartList.Add(pitm);
         }

         return base.CreatePart(pm);
      }

      public override Size MeasureText(Graphics g, Font ft)
      {
         Size sz = base.MeasureText(g, ft);

         // Container type 230 reserves eight cells across and two rows down; its children supply
         // the contents.
         if (Type == 230)
         {
            sz.Width = CEnv.MenuHeight * 8;
            sz.Height = CEnv.MenuHeight * 2;
         }

         return sz;
      }

      public override void DrawMenu(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
      {
         // Type 230 draws nothing itself because its parts paint the grid; other types draw
         // through the base with itemmoveflg forced to 0.
         if (Type == 230)
         {
            return;
         }
         base.DrawMenu(g, mrect, mstat, 0);
      }

      /// <summary>
      /// Paints one grid cell: the background first, then a type-specific graphic, with the current
      /// tool highlighted by br_back. The pen and brush created in the switch are freed at the end.
      /// </summary>
      public override void DrawPart(Graphics g, Rectangle mrect, Util.MouseStat mstat, int itemmoveflg = 0)
      {
         DrawMenuBack(g, mrect, mstat, itemmoveflg);

         SolidBrush br_text = SelBrushText(mstat, itemmoveflg);
         // Hovered cells use the pressed-back brush for the selection highlight, and other states
         // use the hover brush.
         SolidBrush br_back = (mstat == Util.MouseStat.Over) ? CEnv.BrDownBack : CEnv.BrOverBack;
         Color col_text = SelColorText(mstat, itemmoveflg);

         SolidBrush drawining_brush = null;
         Pen drawining_pen = null;

         // Items that are not the current choice draw in grey.
         if (IsEnable == false)
         {
            col_text = CEnv.ColorGrayText;
         }

         switch (Type)
         {
            // The line button previews the current variant: a straight line when mode 2 is active,
            // otherwise an S-curve, with arrow caps from LineTool. The pen is grey unless mode 2
            // is active.
            case 233:
               drawining_pen = new Pen((PCtrl.DrawMode == 2) ? CEnv.ColorText : CEnv.ColorGrayText, Util.ToDpiInt(1));
               drawining_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
               drawining_pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
               drawining_pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
               if (PCtrl.LineTool == 1)
               {
                  drawining_pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
               }
               else if (PCtrl.LineTool == 2)
               {
                  drawining_pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
                  drawining_pen.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
               }
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
               if (PCtrl.DrawMode == 2)
               {
                  g.DrawLine(drawining_pen, mrect.X + 2, mrect.Y + mrect.Height / 2, mrect.X - 4 + mrect.Width, mrect.Y + mrect.Height / 2);
               }
               else
               {
                  // Points at 3/4, 1/4, 3/4 and 1/4 of the height give an S-curve, e.g. a 24 by 24
                  // cell at (0,0) gives (2,18), (9,6), (18,18), (20,6).
                  Point[] pts = new Point[4];
                  pts[0] = new Point(mrect.X + 2, mrect.Y + mrect.Height / 4 * 3);
                  pts[1] = new Point(mrect.X + mrect.Width / 8 * 3, mrect.Y + mrect.Height / 4);
                  pts[2] = new Point(mrect.X + mrect.Width / 8 * 6, mrect.Y + mrect.Height / 4 * 3);
                  pts[3] = new Point(mrect.X - 4 + mrect.Width, mrect.Y + mrect.Height / 4);
                  g.DrawCurve(drawining_pen, pts, 0.5f);
               }
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
               break;

            // The mosaic button shows its own effect: background and glyph are drawn into a
            // scratch bitmap, which DrawingMosaic pixelates with 3-pixel cells before it is copied
            // into mrect.
            case 238:  // モザイク
               using (Bitmap bmp = new Bitmap(mrect.Width, mrect.Height))
               {
                  using (Graphics mg = Graphics.FromImage(bmp))
                  {
                     mg.FillRectangle(CEnv.BrBack, 0, 0, mrect.Width, mrect.Height);
                     if (mstat == Util.MouseStat.Over)
                     {
                        mg.FillRectangle(CEnv.BrOverBack, 0, 0, mrect.Width, mrect.Height);
                     }
                     else if (mstat == Util.MouseStat.Down)
                     {
                        mg.FillRectangle(CEnv.BrDownBack, 0, 0, mrect.Width, mrect.Height);
                     }
                     // When mosaic is the active mode, the highlight layer goes under the glyph.
                     if (PCtrl.DrawMode == 7)
                     {
                        mg.FillRectangle(br_back, 0, 0, mrect.Width, mrect.Height);
                     }
                     using (StringFormat fmt = new StringFormat())
                     {
                        fmt.Alignment = StringAlignment.Center;
                        fmt.LineAlignment = StringAlignment.Center;
                        mg.DrawString(Util.UIStr.Face2, CEnv.UIFontMenu, br_text, new RectangleF(0, 0, mrect.Width, mrect.Height), fmt);
                     }
                  }
                  // A throwaway ImgDrawing supplies the image routine; none of its shape fields
                  // are used.
                  ImgDrawing im_drw = new ImgDrawing(7);
                  using (Bitmap mbmp = im_drw.DrawingMosaic(bmp, new Rectangle(0, 0, mrect.Width, mrect.Height), 3))
                  {
                     g.DrawImage(mbmp, mrect);
                  }
               }
               break;

            // Blur counterpart of the mosaic icon, using DrawingBokashi with radius 1 (a 3 by 3
            // window).
            case 239:  // ぼかし
               using (Bitmap bmp = new Bitmap(mrect.Width, mrect.Height))
               {
                  using (Graphics mg = Graphics.FromImage(bmp))
                  {
                     mg.FillRectangle(CEnv.BrBack, 0, 0, mrect.Width, mrect.Height);
                     if (mstat == Util.MouseStat.Over)
                     {
                        mg.FillRectangle(CEnv.BrOverBack, 0, 0, mrect.Width, mrect.Height);
                     }
                     else if (mstat == Util.MouseStat.Down)
                     {
                        mg.FillRectangle(CEnv.BrDownBack, 0, 0, mrect.Width, mrect.Height);
                     }
                     if (PCtrl.DrawMode == 8)
                     {
                        mg.FillRectangle(br_back, 0, 0, mrect.Width, mrect.Height);
                     }
                     using (StringFormat fmt = new StringFormat())
                     {
                        fmt.Alignment = StringAlignment.Center;
                        fmt.LineAlignment = StringAlignment.Center;
                        mg.DrawString(Util.UIStr.Face2, CEnv.UIFontMenu, br_text, new RectangleF(0, 0, mrect.Width, mrect.Height), fmt);
                     }
                  }
                  ImgDrawing im_drw = new ImgDrawing(8);
                  using (Bitmap mbmp = im_drw.DrawingBokashi(bmp, new Rectangle(0, 0, mrect.Width, mrect.Height), 1))
                  {
                     g.DrawImage(mbmp, mrect);
                  }
               }
               break;

            // Shows a dot in the current pen colour and width. If the width exceeds the cell, the
            // dot's centre shifts down-right by a quarter cell, e.g. width 30 in a 24 px cell
            // moves the centre from 12 to 18. SetClip keeps the dot inside, and clip and smoothing
            // are reset afterwards.
            case 242:
               drawining_pen = new Pen(PCtrl.PenColor, PCtrl.PenSize);
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
               g.SetClip(mrect);
               drawining_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
               drawining_pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
               drawining_pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
               PointF pt1 = new PointF(mrect.X + mrect.Width / 2, mrect.Y + mrect.Height / 2);
               if (PCtrl.PenSize > mrect.Width)
               {
                  pt1.X += mrect.Width / 4;
                  pt1.Y += mrect.Width / 4;
               }
               // A 0.1-pixel line with round caps paints a filled circle the width of the pen.
               g.DrawLine(drawining_pen, pt1, new PointF(pt1.X + 0.1f, pt1.Y + 0.1f));
               g.ResetClip();
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
               break;

            case 244:
               // Marker preview, the same as the pen preview but with alpha 125.
               drawining_pen = new Pen(Color.FromArgb(125, PCtrl.MarkerColor), PCtrl.MarkerSize);
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
               g.SetClip(mrect);
               drawining_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
               drawining_pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
               drawining_pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
               PointF pt2 = new PointF(mrect.X + mrect.Width / 2, mrect.Y + mrect.Height / 2);
               if (PCtrl.MarkerSize > mrect.Width)
               {
                  pt2.X += mrect.Width / 4;
                  pt2.Y += mrect.Width / 4;
               }
               g.DrawLine(drawining_pen, pt2, new PointF(pt2.X + 0.1f, pt2.Y + 0.1f));
               g.ResetClip();
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
               break;

            case 258:   // 描画色設定
            case 261:   // 描画色設定
               {
                  // The current colour is shown in a box inset 4 DPI-scaled pixels, with a border
                  // in the text colour.
                  Rectangle color_rect = new Rectangle(mrect.X + Util.ToDpiInt(4),
                                                       mrect.Y + Util.ToDpiInt(4),
                                                       mrect.Width - Util.ToDpiInt(9),
                                                       mrect.Height - Util.ToDpiInt(9));
                  Color prect_col = (Type == 258) ? PCtrl.PenColor : PCtrl.MarkerColor;
                  drawining_brush = new SolidBrush(prect_col);
                  g.FillRectangle(drawining_brush, color_rect);
                  drawining_pen = new Pen(col_text);
                  g.DrawRectangle(drawining_pen, color_rect);
               }
               break;


            case 231:      // ポインタ
            case 232:      // フリーハンド
            case 234:      // 四角で囲む
            case 235:      // 円で囲む
            case 236:      // 四角で塗る
            case 237:      // 円で塗る
            case 241:      // 描画ペン
            case 243:      // 描画マーカー
            case 249:      // トリミング
               // Tool buttons are filled with the highlight when they are the current choice.
               if (IsEnable)
               {
                  g.FillRectangle(br_back, mrect);
               }
               DrawIconStr(g, GetIconStr(), UIFontMenu, mrect, col_text);
               break;

            default:
               DrawIconStr(g, GetIconStr(), UIFontMenu, mrect, col_text);
               break;
         }

         drawining_brush?.Dispose();
         drawining_pen?.Dispose();
      }

      protected override void DrawBtnIcon(Graphics g, SolidBrush brush_text,
                            Util.MouseStat mstat, int x, int y, int w, int h)
      {
         // The launcher button icon is the Memo glyph in the button font and the text brush's
         // colour.
         DrawIconStr(g, Util.UIStr.Memo, CEnv.UIFontBtn, x, y, w, h, brush_text.Color);
      }

      protected override void DrawMenuIcon(Graphics g, SolidBrush brush_text,
                                                Util.MouseStat mstat, int x, int y, int w, int h)
      {
         // Icons for drop-down entries. An entry that matches the controller's current setting
         // gets a hover-colour box behind it. Entries that draw their own graphic return early,
         // the custom-colour entry sets str to draw a glyph, and everything else falls through to
         // the base.
         string str = null;

         switch (Type)
         {
            case 251:      // 直線
            case 252:      // 直線(終点矢印)
            case 253:      // 直線(両端矢印)
            case 254:      // フリーハンド
            case 255:      // フリーハンド(終点矢印)
            case 256:      // フリーハンド(両端矢印)
               // Highlight when both this entry's mode and its arrow style are active.
               if ((Type == 251 && PCtrl.DrawMode == 2 && PCtrl.LineTool == 0)
                 || (Type == 252 && PCtrl.DrawMode == 2 && PCtrl.LineTool == 1)
                 || (Type == 253 && PCtrl.DrawMode == 2 && PCtrl.LineTool == 2)
                 || (Type == 254 && PCtrl.DrawMode == 1 && PCtrl.LineTool == 0)
                 || (Type == 255 && PCtrl.DrawMode == 1 && PCtrl.LineTool == 1)
                 || (Type == 256 && PCtrl.DrawMode == 1 && PCtrl.LineTool == 2))
               {
                  // The box reaches 1 px left of and above the icon and 2 px past it on the right
                  // and bottom.
                  g.FillRectangle(CEnv.BrOverBack, x - 1, y - 1, w + 3, h + 3);
               }
               Pen pen = new Pen(CEnv.ColorText, Util.ToDpiInt(1));
               pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
               pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
               pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
               if (Type == 252 || Type == 255)
               {
                  pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
               }
               else if (Type == 253 || Type == 256)
               {
                  pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
                  pen.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 3);
               }
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
               if (Type == 251 || Type == 252 || Type == 253)
               {
                  g.DrawLine(pen, x, y + h / 2, x + w, y + h / 2);
               }
               else
               {
                  Point[] pts = new Point[4];
                  pts[0] = new Point(x + 0, y + h / 4 * 3);
                  pts[1] = new Point(x + w / 8 * 3, y + h / 4);
                  pts[2] = new Point(x + w / 8 * 6, y + h / 4 * 3);
                  pts[3] = new Point(x + w, y + h / 4);
                  g.DrawCurve(pen, pts, 0.5f);
               }
               g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
               pen?.Dispose();
               break;

            case 259:   // ペン線種設定
            case 262:   // マーカー線種設定
               // Tag is the line-style number 0 to 4; the sample uses CreatePen's dash mapping at
               // a DPI-scaled width of 2.
               if (Tag != null && Tag is int)
               {
                  if ((Type == 259 && PCtrl.PenLine == (int)Tag) || (Type == 262 && PCtrl.MarkerLine == (int)Tag))
                  {
                     g.FillRectangle(CEnv.BrOverBack, x - 1, y - 1, w + 3, h + 3);
                  }
                  Pen line_pen = new Pen(CEnv.ColorText, Util.ToDpiInt(2));
                  switch ((int)Tag)
                  {
                     case 1: line_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot; break;
                     case 2: line_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash; break;
                     case 3: line_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot; break;
                     case 4: line_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot; break;
                     default: line_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid; break;
                  }
                  line_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                  line_pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                  line_pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  g.DrawLine(line_pen, x, y + h / 2, x + w, y + h / 2);
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                  line_pen?.Dispose();
               }
               break;

            case 258:   // ペン色設定
            case 261:   // マーカー色設定
               // Palette entry: a swatch inset 2 px with a text-coloured border, after which the
               // method returns. The untagged custom entry skips this and shows the palette glyph.
               if (Tag != null && Tag is Color)
               {
                  Color col0 = (Type == 258) ? PCtrl.PenColor : PCtrl.MarkerColor;
                  Color col1 = (Color)Tag;
                  // == on Color also compares whether the colour is a named one, so the mark shows
                  // when the current colour holds the same kind of value as Tag, e.g. Color.Red
                  // and not FromArgb(255, 0, 0).
                  if (col0 == col1)
                  {
                     g.FillRectangle(CEnv.BrOverBack, x - 1, y - 1, w + 3, h + 3);
                  }
                  SolidBrush br = new SolidBrush(col1);
                  Pen pn = new Pen(brush_text.Color);
                  Rectangle rt = new Rectangle(x + Util.ToDpiInt(2), y + Util.ToDpiInt(2), w - Util.ToDpiInt(4), h - Util.ToDpiInt(4));
                  g.FillRectangle(br, rt);
                  g.DrawRectangle(pn, rt);
                  br?.Dispose();
                  pn?.Dispose();
                  return;
               }
               str = Util.UIStr.Palette;
               break;

            case 257:
            case 260:
               // Size entries: a dot of the entry's size in the current pen colour (opaque) or
               // marker colour (alpha 125), clipped to the icon area and shifted a quarter width
               // when larger than it.
               if (Tag != null && Tag is int)
               {
                  int val0 = (Type == 257) ? PCtrl.PenSize : PCtrl.MarkerSize;
                  int val1 = (int)Tag;

                  Pen size_pen;
                  if (Type == 257)
                  {
                     size_pen = new Pen(PCtrl.PenColor, val1);
                  }
                  else
                  {
                     size_pen = new Pen(Color.FromArgb(125, PCtrl.MarkerColor), val1);
                  }

                  // The entry matching the current size gets the highlight box.
                  if (val0 == val1)
                  {
                     g.FillRectangle(CEnv.BrOverBack, x - 1, y - 1, w + 3, h + 3);
                  }
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  g.SetClip(new Rectangle(x - 1, y - 1, w + 2, h + 2));
                  size_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                  size_pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                  size_pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                  PointF pt0 = new PointF(x + w / 2, y + h / 2);
                  if (val1 > w)
                  {
                     pt0.X += w / 4;
                     pt0.Y += w / 4;
                  }
                  g.DrawLine(size_pen, pt0, new PointF(pt0.X + 0.1f, pt0.Y + 0.1f));
                  g.ResetClip();
                  g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                  size_pen?.Dispose();
                  return;
               }
               break;
         }

         // str is set only by the custom-colour entry, which draws its glyph centred in the icon
         // area.
         if (str != null)
         {
            TextRenderer.DrawText(g, str, CEnv.UIFontMenu, new Rectangle(x - 1, y - 1, w + 2, h + 2), brush_text.Color, Util.TextFormatVHCenter);
            return;
         }

         base.DrawMenuIcon(g, brush_text, mstat, x, y, w, h);
      }

      // デフォルトのツールチップ文字列取得
      public override string TipString()
      {
         // The default tip uses the Both form, which here is the item name.
         return TipString(Util.TipStat.Both);
      }

      // ツールチップ文字列取得
      public override string TipString(Util.TipStat ts)
      {
         // Title, Both and any other value return Name; Comment returns an empty string, because
         // the builder appends the name only for Both.
         switch (ts)
         {
            case Util.TipStat.Title:
               // アイテム名
               return Name;

            case Util.TipStat.Comment:
            case Util.TipStat.Both:
               System.Text.StringBuilder strbld = new System.Text.StringBuilder();

               // アイテム名
               if (ts == Util.TipStat.Both)
               {
                  strbld.Append(Name);
               }
               return strbld.ToString();
         }
         return Name;
      }
   }
}
