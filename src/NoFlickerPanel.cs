/*
 * Panel that paints through double buffering with all painting done in WM_PAINT, and that swallows
 * background-erase messages, so its background is never cleared separately before drawing and
 * redraws do not flicker.
 */
using System.Windows.Forms;

namespace FENDARIA
{
    public class NoFlickerPanel : Panel
    {
        public NoFlickerPanel()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        // 重写 WM_ERASEBKGND 消息，阻止 Windows 默认的背景擦除
        protected override void WndProc(ref Message m)
        {
            const int WM_ERASEBKGND = 0x0014;
            if (m.Msg == WM_ERASEBKGND)
            {
                // 不执行背景擦除，直接返回
                return;
            }
            base.WndProc(ref m);
        }
    }
}
