using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Interop;

namespace libv5liteWrapper
{
    public class HwndHostForVidyo: HwndHost
    {
        unsafe HWND__* m_hWnd;
        int    m_width;
        int    m_height;

        /// <summary>
        /// Only stores the requested size; the window handle is not created here.
        /// </summary>
        public HwndHostForVidyo(int width, int height)
        {
            // The flag stays false only if an assignment throws, and the finally block then
            // disposes the half-built host.
            bool flag = false;
            try
            {
                this.m_width = width;
                this.m_height = height;
                flag = true;
            }
            finally
            {
                if (!flag)
                    base.Dispose(true);
            }
        }

        protected override void DestroyWindowCore(System.Runtime.InteropServices.HandleRef hwnd)
        {
        }
    }
}
