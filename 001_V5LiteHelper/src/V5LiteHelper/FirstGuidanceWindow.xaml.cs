/*
 * Shows a help guidance image in the bottom-right corner of the screen that holds the taskbar, and
 * passes clicks on its clickable area to subscribers. Window_Loaded asks GetScreenForHelp for the
 * screen, then sets Left and Top. When a presentation source exists, it converts pixels to WPF
 * units. After that it loads the image from a relative URI kept in resources. Closing is cancelled
 * and the window is only hidden, so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Visibility = System.Windows.Visibility;

namespace V5LiteHelper
{
    /// <summary>
    /// FirstGuidanceWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class FirstGuidanceWindow : Window
    {
        /// <summary>
        /// Sequential layout matches the Win32 RECT that GetWindowRect fills, in screen
        /// coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT //struct used to store the dimension values for the window
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool GetWindowRect(IntPtr hwnd, out RECT lpRect);
        
        public FirstGuidanceWindow()
        {
            InitializeComponent();
        }
        
        private Action m_clickableAreaClicked;
        public event Action ClickableAreaClicked
        {
            add { m_clickableAreaClicked += value; }
            remove { m_clickableAreaClicked -= value; }
        }
        
        private void ClickableArea_OnClick(object sender, EventArgs e)
        {
            // With no subscribers the delegate is null and the click does nothing.
            m_clickableAreaClicked?.Invoke();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Screen targetScreen = GetScreenForHelp();
      
            // This first position uses raw pixel values and is replaced below when a presentation
            // source exists.
            Left = targetScreen.Bounds.Left + targetScreen.WorkingArea.Width - ActualWidth; //Left
            Top = targetScreen.Bounds.Top + targetScreen.WorkingArea.Height - ActualHeight; //Top      

            var source = PresentationSource.FromVisual(this);
   
            if (source != null && source.CompositionTarget != null)
            {
                // Example: Bounds.Left 1920, working width 1920, DPI scale 1.5, ActualWidth 300
                // gives 3840 / 1.5 - 300 = 2260.
                Left = (targetScreen.Bounds.Left + targetScreen.WorkingArea.Width)/ source.CompositionTarget.TransformToDevice.M11 - ActualWidth;
                Top = (targetScreen.Bounds.Top + targetScreen.WorkingArea.Height) / source.CompositionTarget.TransformToDevice.M22 - ActualHeight;
            }           
            
            BitmapImage src = new BitmapImage();
            src.BeginInit();
            src.UriSource = new Uri(Properties.Resources.IMAGE_HELP_GUIDANCE, UriKind.Relative);
            src.EndInit();
            HelpImage.Source = src;
        }
        
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Visibility = Visibility.Collapsed;
            // Cancelling keeps the instance alive for reuse, and the collapsed state hides it.
            e.Cancel = true;
        }
        
        private Screen GetScreenForHelp()
        {
            Screen res = Screen.PrimaryScreen;
            // With a single monitor the primary screen is used and the taskbar lookup is skipped.
            if (Screen.AllScreens.Length > 1)
            {
                IntPtr trayHandle = FindWindow("Shell_traywnd", "");
                if (trayHandle != IntPtr.Zero)
                {
                    if (GetWindowRect(trayHandle, out var winRect))
                    {
                        // The taskbar rectangle's bottom-right corner decides its screen. If
                        // FindWindow or GetWindowRect fails, the primary screen stays.
                        Point p = new Point(winRect.Right, winRect.Bottom);
                        res = Screen.FromPoint(p);
                    }
                }
            }

            return res;
        }
    }
}
