/*
 * Shows an information window that binds to itself to display the application label and the
 * executing assembly's file version. When it loads, the window is placed in the bottom-right
 * corner of the working area of the screen that holds the taskbar. GetScreen finds that screen
 * from the Win32 taskbar window and its rectangle, and falls back to the primary screen. Closing
 * the window only hides it, so the same instance can be shown again.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Windows.Media;

namespace V5LiteHelper
{
	/// <summary>
	/// AppInfoWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class AppInfoWindow : Window
	{
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool GetWindowRect(IntPtr hwnd, out RECT lpRect);
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		public AppInfoWindow()
		{
			this.InitializeComponent();
			// Binding to itself lets the XAML read ApplicationName and VersionInfo straight from
			// this window.
			this.DataContext = this;
		}

		public string ApplicationName
		{
			get
			{
				return Properties.Resources.LABEL_V5_LITE;
			}
		}

		public string VersionInfo
		{
			get
			{
				var info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

				return Properties.Resources.LABEL_VERSION + " " + info.FileVersion;
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			var screen = GetScreen();

			this.Left = screen.Bounds.Left + screen.WorkingArea.Width - this.ActualWidth;
			this.Top = screen.Bounds.Top + screen.WorkingArea.Height - this.ActualHeight;

			var presentationSource = PresentationSource.FromVisual(this);
			if (presentationSource != null && presentationSource.CompositionTarget != null)
			{
				// Screen bounds are in device pixels, while Left and Top are in device-independent
				// units, so dividing by the device transform converts them. For example, a right
				// edge at 1920 pixels with M11 = 1.5 becomes 1280 units, and the window width is
				// then subtracted. The unscaled position above stays in effect when no composition
				// target exists.
				this.Left = (screen.Bounds.Left + screen.WorkingArea.Width) / presentationSource.CompositionTarget.TransformToDevice.M11 - this.ActualWidth;
				this.Top = (screen.Bounds.Top + screen.WorkingArea.Height) / presentationSource.CompositionTarget.TransformToDevice.M22 - this.ActualHeight;
			}
		}
		
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Visibility = Visibility.Hidden;
			// Cancelling the close keeps the hidden window alive instead of destroying it.
			e.Cancel = true;
		}

		private Screen GetScreen()
		{
			// Any failed step below returns this primary screen, and so does a single-monitor
			// setup.
			Screen result = Screen.PrimaryScreen;

			// 個数が 1 以下なら値を返す。
			if (Screen.AllScreens.Length <= 1)
			{
				return result;
			}

			// タスクバーウィンドウのハンドルを取得する。
			IntPtr hwnd = FindWindow("Shell_traywnd", "");
			if (hwnd == IntPtr.Zero)
			{
				return result;
			}

			// タスクバーのサイズを取得する。
			RECT rect;
			if (!GetWindowRect(hwnd, out rect))
			{
				return result;
			}

			// タスクバーの右下の座標を取得する。
			System.Drawing.Point point = new System.Drawing.Point(rect.Right, rect.Bottom);

			// 座標が存在するスクリーンを返す。
			result = Screen.FromPoint(point);

			return result;
		}
	}
}
