/*
 * Code-behind that copies the password between the PasswordBox and the network settings view model
 * by hand, and hides the window instead of closing it. DataContext must be a PreferencesWindowVM
 * before these handlers run, or the casts throw.
 */
using System.ComponentModel;
using System.Windows;
using V5LiteHelper.Preferences;

namespace V5LiteHelper
{
    /// <summary>
    /// PreferencesWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PreferencesWindow : Window
    {
        public PreferencesWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox はバインドできないので、保存済みのパスワードをここで表示する
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PasswordBox.Password = ((PreferencesWindowVM)DataContext).NetworkPreferenceVM.Password;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((PreferencesWindowVM)DataContext).NetworkPreferenceVM.Password = PasswordBox.Password;
        }

        /// <summary>
        /// 閉じずに非表示にして、同じインスタンスを再表示できるようにする
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Visibility = Visibility.Hidden;
            // Cancelling the close keeps the same window object, so its view model and control
            // state are still there when it is shown again.
            e.Cancel = true;
        }
    }
}
