using System.Drawing;
using System.Windows.Forms;

using CLaunch2.Item;

namespace CLaunch2
{
  /// <summary>
  /// ちらつきを抑える ダブルバッファリングのパネル
  /// </summary>
  public class PanelEx : Panel
  {
    /// <summary>
    /// DoubleBuffered
    /// </summary>
    protected override bool DoubleBuffered
    {
      get
      {
        // Always reports true and ignores the setter, so double buffering cannot be turned off.
        return true;
      }
      set
      {
      }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PanelEx()
      : base()
    {
    }

    /// <summary>
    /// 描画
    /// </summary>
    /// <param name="e">描画イベント引数</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      //進行状況の部分の描画を簡単にするために塗りつぶす
      e.Graphics.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
      base.OnPaint(e);
    }

    /// <summary>
    /// 背景描画(何もしない)
    /// </summary>
    /// <param name="e">描画イベント引数</param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }
  }
}
