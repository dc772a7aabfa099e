/*
 * Double-buffered panel that keeps its scroll position when a child control gains focus, and
 * suspends layout while scrolling.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FENDARIA
{
    /// <summary>
    /// 自定义 Panel，禁用自动滚动到控件的功能，防止不必要的滚动定位。
    /// </summary>
    public class PanelScroll : Panel
    {
        public PanelScroll()
        {
            // 启用双缓冲
            this.DoubleBuffered = true;
            // 禁用调整大小时自动失效并重绘整个客户端区域
            this.ResizeRedraw = false;

            // 禁用 Windows 默认背景擦除（避免重绘时闪烁/残影）
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        // 重写 ScrollToControl，阻止因子控件获得焦点而触发的自动滚动
        protected override Point ScrollToControl(Control activeControl)
        {
            // Returning the current position means that focusing a child never moves the view.
            return this.AutoScrollPosition;
        }

        // 在滚动前后暂停/恢复布局，实现更平滑的滚动体验
        protected override void OnScroll(ScrollEventArgs se)
        {
            this.SuspendLayout();
            base.OnScroll(se);
            this.ResumeLayout(false);
            // Update forces the pending repaint now instead of waiting for a later WM_PAINT.
            this.Update();
        }
    }
}
