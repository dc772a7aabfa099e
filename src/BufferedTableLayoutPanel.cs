/*
 * TableLayoutPanel painted through double buffering, as NoFlickerPanel does for panels, so the
 * grid of measuring points does not flicker while it is rebuilt or scrolled.
 */
using System.Windows.Forms;

namespace FENDARIA
{
    public class BufferedTableLayoutPanel : TableLayoutPanel
    {
        public BufferedTableLayoutPanel()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
