// Stand-in for the Win32 API that the C++/CLI wrapper called directly: the window handle type
// and the user32/kernel32 functions, as DllImports.
using System;
using System.Runtime.InteropServices;

public struct HWND__ { }

internal partial class Module1
{
    internal const uint WS_CHILD = 0x40000000;
    internal const uint WS_VISIBLE = 0x10000000;

    /// <summary>
    /// Win32 makes wParam and lParam pointer-sized; these 32-bit types match it only in a 32-bit
    /// process.
    /// </summary>
    internal unsafe delegate int WNDPROC(HWND__* hWnd, uint message, uint wParam, int lParam);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WNDCLASSW
    {
        public uint style;
        public WNDPROC lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        public IntPtr hInstance;
        public IntPtr hIcon;
        public IntPtr hCursor;
        public IntPtr hbrBackground;
        public string lpszMenuName;
        public string lpszClassName;
    }

    [DllImport("user32.dll")]
    internal static extern unsafe int DefWindowProcW(HWND__* hWnd, uint message, uint wParam, int lParam);

    [DllImport("user32.dll")]
    internal static extern void PostQuitMessage(int exitCode);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern ushort RegisterClassW(ref WNDCLASSW wndClass);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern unsafe HWND__* CreateWindowExW(uint exStyle, string className, string windowName, uint style,
        int x, int y, int width, int height, HWND__* parent, void* menu, IntPtr instance, void* param);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr GetModuleHandleW(string moduleName);
}
