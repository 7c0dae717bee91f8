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
            // constructed stays false only if an assignment throws, and the finally block then
            // disposes the half-built host.
            bool constructed = false;
            try
            {
                this.m_width = width;
                this.m_height = height;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Creates a child window of the stored size under the given parent; its messages go to
        /// Module1.WindowProc.
        /// </summary>
        protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            Module1.WNDCLASSW wc = new Module1.WNDCLASSW();
            wc.lpfnWndProc = m_windowProc;
            wc.hInstance = Module1.GetModuleHandleW(null);
            wc.lpszClassName = "HwndHostForVidyo";
            Module1.RegisterClassW(ref wc);
            m_hWnd = Module1.CreateWindowExW(0, wc.lpszClassName, "", Module1.WS_CHILD | Module1.WS_VISIBLE,
                0, 0, m_width, m_height, (HWND__*)hwndParent.Handle, null, wc.hInstance, null);
            return new HandleRef(this, (System.IntPtr)m_hWnd);
        }

        // Kept in a static field so the native side never calls a collected delegate.
        static readonly unsafe Module1.WNDPROC m_windowProc = Module1.WindowProc;

        protected override void DestroyWindowCore(System.Runtime.InteropServices.HandleRef hwnd)
        {
        }
    }
}
