/*
 * Runs the tray-resident helper process. Startup takes a named mutex so that only one instance
 * goes on, installs handlers for unhandled exceptions, builds the tray icon and shows guidance on
 * the first run. It then starts the updater timer and an embedded HTTP server on port 21920, whose
 * join-conference requests are passed to the ConferenceApplicationsManager. Tray menu events open
 * lazily created windows, start updates, or begin an exit that waits for the manager's CanExit
 * callback before calling Shutdown. Application_Exit then stops the server and releases windows
 * and handlers; both exception handlers log, show an error, write a minidump and shut down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using libv5litehttpdwrapper;
using V5Lite;
using V5Lite.Preferences;
using V5Lite.Util;
using V5LiteHelper.Preferences;

namespace V5LiteHelper
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// App のApplicationGUID プロパティ を取得します
        /// </summary>
        static private string ApplicationGUID
        {
            // Reads the GuidAttribute of the executing assembly; the assembly must carry one,
            // because GetValue(0) on an empty attribute array throws, and the mutex field
            // initializer needs this value when App is constructed.
            get
            {
                System.Runtime.InteropServices.GuidAttribute guidAttribute =
                    (System.Runtime.InteropServices.GuidAttribute)System.Reflection.Assembly
                        .GetExecutingAssembly()
                        .GetCustomAttributes(
                            typeof(System.Runtime.InteropServices.GuidAttribute),
                            false).GetValue(0);
                return guidAttribute.Value;
            }
        }

        // アプリの2重起動防止用の mutex.
        private System.Threading.Mutex m_singleBootMutex =
                                new System.Threading.Mutex(false, String.Format("milevex.V5Lite.{{{0}}}", ApplicationGUID));

        private PersistenceManager m_persistenceManager;
        private TaskTrayIconComponent m_taskTrayIconComponent;
        private V5HttpdEventSinkCli httpdEventSinkCli;
        private HttpdWrapper httpdWrapper;

        private PreferencesWindow m_preferencesWindow;
        private ConferenceApplicationsManager m_conferenceApplicationManager;
        private Updater m_updater;
        private PreferencesWindowVM preferencesWindowVM;
        private FirstGuidanceWindow m_firstGuidanceWindow;
        private AppInfoWindow m_appInfoWindow;


        /// <summary>
        /// 起動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // 2重起動時はアプリ終了
            if (!m_singleBootMutex.WaitOne(0, false))
            {
                // WaitOne(0) returns false at once when another process holds the mutex, whose
                // name puts this GUID inside literal braces (the doubled {{ }} in the format). The
                // field is set to null so that Application_Exit, which still runs after Shutdown,
                // can tell this was a duplicate instance and skip tearing down components it never
                // created.
                m_singleBootMutex.Close();
                m_singleBootMutex = null;
                Shutdown();
                return;
            }

            // アンハンドル例外ハンドラ設定
            DispatcherUnhandledException += Application_DispatcherUnhandledException;
            // Both handlers are attached before any other component is built, so failures in the
            // rest of startup are reported too; the dispatcher one covers the UI thread and the
            // AppDomain one covers every thread.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Created first because the guidance check, the updater and the preference view models
            // below all read settings through this instance.
            m_persistenceManager = new PersistenceManager();

            // タスクトレイアイコン設定
            SetupTaskTrayIcon();

            // 初回起動時はガイダンス表示
            if (m_persistenceManager.ShowFirstGuidance())
            {
                OpenFirstGuidance();
                // The flag is cleared right after the window opens, so guidance appears by itself
                // only on the first launch; after that it opens from the Help menu.
                m_persistenceManager.SetShowFirstGuidance(false);
            }

            // EVSATOR ミーティング アプリケーションマネージャの初期化
            m_conferenceApplicationManager = new ConferenceApplicationsManager();

            // アップデータ
            // 初回起動3分後に実行、以降定期的に実行
            m_updater = new Updater(m_persistenceManager, 180, 3600);
            // The handler is attached before StartTimer, so any background result is raised only
            // after something listens for it.
            m_updater.ExistUpdateEvent += OnUpdateExist;
            m_updater.StartTimer();

            // HTTPDサーバ起動
            httpdEventSinkCli = new V5HttpdEventSinkCli(m_conferenceApplicationManager);
            // The sink and its join handler are wired before HTTPDStart, so a request that arrives
            // as soon as the server listens reaches StartNewConference.
            httpdEventSinkCli.OnReceiveJoinConferenceRequest += OnReceiveJoinConferenceRequest;
            httpdWrapper = new HttpdWrapper(httpdEventSinkCli);
            httpdWrapper.HTTPDStart(21920);
        }

        /// <summary>
        /// タスクトレイアイコン設定
        /// </summary>
        private void SetupTaskTrayIcon()
        {
            // Each menu event is sent to a handler in the Task Tray Events region; the component
            // is disposed in Application_Exit.
            m_taskTrayIconComponent = new TaskTrayIconComponent();
            m_taskTrayIconComponent.ConnectionStatusClicked += OnConnectionStatusClicked;
            m_taskTrayIconComponent.PreferenceClicked += OnPreferenceClicked;
            m_taskTrayIconComponent.UpdateClicked += OnUpdateClicked;
            m_taskTrayIconComponent.HelpClicked += OnHelpClicked;
            m_taskTrayIconComponent.WebSiteClicked += OnWebSiteClicked;
            m_taskTrayIconComponent.ExitClicked += OnExitClicked;
            m_taskTrayIconComponent.UpdateNotifyClicked += OnUpdateNotifyClicked;
            m_taskTrayIconComponent.AppInfoClicked += OnAppInfoClicked; 
        }

#region Task Tray Events
        /// <summary>
        /// タスクトレイメニュー「接続状況」押下
        /// </summary>
        private void OnConnectionStatusClicked()
        {
            m_conferenceApplicationManager.ShowConnectionStatus();
        }

        /// <summary>
        /// タスクトレイメニュー「設定」押下
        /// </summary>
        private void OnPreferenceClicked()
        {
            // The preferences window and its three view models are built once, on the first click,
            // and reused; later clicks only show and activate it.
            if (m_preferencesWindow == null)
            {
                ServerPreferenceVM serverPreferenceVM = new ServerPreferenceVM(m_persistenceManager);
                NetworkPreferenceVM networkPreferenceVM = new NetworkPreferenceVM(m_persistenceManager);
                BandWidthPreferenceVM bandWidthPreferenceVM = new BandWidthPreferenceVM(m_persistenceManager);
                // Saving bandwidth settings calls OnBandWidthPreferenceSaved, which has the
                // conference manager apply them; Application_Exit unsubscribes it through
                // preferencesWindowVM.
                bandWidthPreferenceVM.PreferenceSaved += OnBandWidthPreferenceSaved;

                preferencesWindowVM = new PreferencesWindowVM(serverPreferenceVM, networkPreferenceVM, bandWidthPreferenceVM);

                m_preferencesWindow = new PreferencesWindow();
                m_preferencesWindow.DataContext = preferencesWindowVM;
            }
            m_preferencesWindow.Show();
            m_preferencesWindow.Activate();
        }

        /// <summary>
        /// タスクトレイメニュー「アップデートを確認」押下
        /// </summary>
        private void OnUpdateClicked()
        {
            // The manual check starts the update with no confirmation dialog, unlike
            // OnUpdateNotifyClicked.
            StartUpdate();
        }

        /// <summary>
        /// タスクトレイメニュー「アップデートの確認」押下
        /// </summary>
        private void OnUpdateNotifyClicked()
        {
            // Reached from the update notification; the update starts only if the user answers
            // Yes.
            bool updateAccept = questionUpdateUser();
            if (updateAccept)
            {
                StartUpdate();
            }
        }

        /// <summary>
        /// タスクトレイメニュー「ヘルプ」押下
        /// </summary>
        private void OnHelpClicked()
        {
            OpenFirstGuidance();
        }

        /// <summary>
        /// タスクトレイメニュー「情報」押下
        /// </summary>
        private void OnAppInfoClicked()
        {
            OpenAppInfo();
        }

        /// <summary>
        /// タスクトレイメニュー「V-CUBEのウェブサイト」押下
        /// </summary>
        private void OnWebSiteClicked()
        {
            OpenLoginSite();
        }

        /// <summary>
        /// タスクトレイメニュー「終了」押下
        /// </summary>
        private void OnExitClicked()
        {
            // Sub-windows are hidden rather than closed, so the app looks gone while it waits;
            // Application_Exit closes them once Shutdown runs.
            HiddenSubWindows();
            // The handler is attached before Exit() so that a CanExit raised synchronously inside
            // Exit is not missed.
            m_conferenceApplicationManager.CanExit += () => { Shutdown(); }; //本当に終了できる時にコールバックされる

            // m_conferenceApplicationManagerでコンソールは閉じられるので、本プロセスはまだ終了できない
            m_conferenceApplicationManager.Exit();
        }
#endregion

        /// <summary>
        /// アップデート開始
        /// </summary>
        private void StartUpdate()
        {
            // An update already in progress gets a warning box instead of a second start.
            if (m_updater.IsUpdating())
            {
                ShowUpdatingWarning();
                return;
            }

            m_updater.StartUpdate();
        }

        /// <summary>
        /// アップデート中の二重実行抑止メッセージボックス表示
        /// </summary>
        private void ShowUpdatingWarning()
        {
            string msg = V5LiteHelper.Properties.Resources.LABEL_UPDATE_UPDATING;
            string caption = V5LiteHelper.Properties.Resources.LABEL_UPDATE_WARNING;
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        /// <summary>
        /// バックグラウンドチェックで新しいバージョンが見つかった
        /// </summary>
        private void OnUpdateExist()
        {
            // 提案のバルーン表示と、右クリック表示の切り替え
            m_taskTrayIconComponent.NotifyUpdate();
        }

        /// <summary>
        /// 新しいバージョンが見つかった際にユーザーにアップデートの可否を確認をする
        /// </summary>
        private bool questionUpdateUser()
        {
            bool result;

            string msg = V5LiteHelper.Properties.Resources.LABEL_UPDATE_TO_NEW_VERSION;
            string caption = V5LiteHelper.Properties.Resources.LABEL_V5_LITE;

            // Button2 makes No the default, so pressing Enter declines; any result other than Yes
            // returns false.
            var dialogResult = System.Windows.Forms.MessageBox.Show(msg, caption,
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Information,
                System.Windows.Forms.MessageBoxDefaultButton.Button2);

            if (dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// プレファレンスとガイダンスウィンドウの非表示化
        /// </summary>
        void HiddenSubWindows()
        {

            // Null checks cover windows that were never opened; hiding keeps their state for a
            // later Show.
            if (m_preferencesWindow != null)
            {
                m_preferencesWindow.Visibility = Visibility.Hidden;
            }
            if (m_firstGuidanceWindow != null)
            {
                m_firstGuidanceWindow.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 会議招待レスポンスハンドラ
        /// </summary>
        /// <param name="token"></param>
        /// <param name="portalURI"></param>
        private void OnReceiveJoinConferenceRequest(string token, string portalURI)
        {
            // The token and portal URI from the HTTP request are passed on unchanged.
            m_conferenceApplicationManager.StartNewConference(token, portalURI);
        }

        /// <summary>
        /// 帯域制御設定が保存された際にハンドルされるイベント
        /// </summary>
        private void OnBandWidthPreferenceSaved()
        {
            m_conferenceApplicationManager.ApplyBandWidthSettings();
        }

        /// <summary>
        /// 設定で指定されているログインサイトを開く
        /// </summary>
        private void OpenLoginSite()
        {
            // 設定値取得
            ServerPreference serverPref = new ServerPreference(m_persistenceManager);
            // Settings are loaded on every call, so a URL changed in preferences takes effect
            // without a restart; Process.Start with a URL hands it to the shell's default handler.
            serverPref.Load();

            Process.Start(serverPref.ServerURL);
        }

        /// <summary>
        /// ガイダンスウィンドウを開く
        /// </summary>
        private void OpenFirstGuidance()
        {
            Logging.Instance.Log(Logging.Level.DEBUG, "[In] OpenFirstGuidance()");

            // Created once and reused; ClickableAreaClicked is subscribed only at creation, so
            // repeated opens don't add handlers, and Application_Exit removes it.
            if (m_firstGuidanceWindow == null)
            {
                m_firstGuidanceWindow = new FirstGuidanceWindow();
                m_firstGuidanceWindow.ClickableAreaClicked += OnFirstGuidanceWindowClickableAreaClicked;
            }
            m_firstGuidanceWindow.Show();
            m_firstGuidanceWindow.Activate();
            Logging.Instance.Log(Logging.Level.DEBUG, "[Out] OpenFirstGuidance()");
        }

        /// <summary>
        /// 情報ウィンドウを開く
        /// </summary>
        private void OpenAppInfo()
        {
            Logging.Instance.Log(Logging.Level.DEBUG, "[In] OpenAppInfo()");

            // The same create-once-and-reuse pattern as the guidance window.
            if (m_appInfoWindow == null)
            {
                m_appInfoWindow = new AppInfoWindow();
            }
            m_appInfoWindow.Show();
            m_appInfoWindow.Activate();
            Logging.Instance.Log(Logging.Level.DEBUG, "[Out] OpenAppInfo()");
        }

        /// <summary>
        /// ガイダンスウィンドウクリッカブルエリアクリック処理
        /// </summary>
        private void OnFirstGuidanceWindowClickableAreaClicked()
        {
            // The guidance window's clickable area opens the same login site as the tray menu.
            OpenLoginSite();
        }

        /// <summary>
        /// アプリ終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Null only when Startup found another instance and released the mutex; none of the
            // components torn down below exist then.
            if (m_singleBootMutex == null)
            {
                // 2重起動時は、何もしない
                return;
            }

            // HTTPDサーバ終了
            httpdWrapper.HTTPDStop();
            // タスクトレイアイコンのdispose
            m_taskTrayIconComponent.Dispose();

            // preferencesWindowVM and the windows exist only if they were ever opened, so each
            // teardown step checks for null first.
            if (preferencesWindowVM != null)
            {
                preferencesWindowVM.BandWidthPreferenceVM.PreferenceSaved -= OnBandWidthPreferenceSaved;
            }
            if (m_preferencesWindow != null)
            {
                m_preferencesWindow.Close();
                m_preferencesWindow = null;
            }
            if (m_firstGuidanceWindow != null)
            {
                m_firstGuidanceWindow.ClickableAreaClicked -= OnFirstGuidanceWindowClickableAreaClicked;
                // The click handler is detached before Close, so no click can reach OpenLoginSite
                // during teardown.
                m_firstGuidanceWindow.Close();
                m_firstGuidanceWindow = null;
            }

            // アンハンドル例外ハンドラ設定削除
            DispatcherUnhandledException -= Application_DispatcherUnhandledException;
            // Handlers are removed before Logging is disposed as the last step, so every earlier
            // step can still log.
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;

            // 後始末
            Logging.Instance.Dispose();
        }
        
#region unhandled exception handler
        /// <summary>
        /// DispatcherThread 未処理例外
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Setting Handled stops WPF's default crash; this handler then reports the exception,
            // shows an error box, writes a dump and calls Shutdown itself.
            Logging.Instance.Log(Logging.Level.DEBUG, "[In] Application_DispatcherUnhandledException()");

            // 未処理の例外の場合終了せずMessageBoxを表示"
            e.Handled = true;

            // 例外レポート
            ReportUnhandledException(e.Exception);

            // 未処理例外でアプリケーションが異常終了したことを通知します.
            string strCaption = V5LiteHelper.Properties.Resources.LABEL_ILLEGAL_EXCEPTION_TITLE;
            string strMessage = V5LiteHelper.Properties.Resources.LABEL_ILLEGAL_EXCEPTION;
            MessageBox.Show(strMessage, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);

            // dmpファイル保存
            string fileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\V-CUBE\V5Lite\Dump\V5MTGHelper_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".dmp";
            // The dump name carries a timestamp to the second; FileMode.Create overwrites a dump
            // from the same second, and FileStream needs the Dump folder to exist already.
            using (FileStream fs = new FileStream
                (fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
            {
                // MiniDump.Write gets the open file's handle; the flags ask for full memory,
                // handle data, unloaded modules, memory info and thread info, so dumps can be
                // large.
                MiniDump.Write(fs.SafeFileHandle,
                        MiniDump.Option.WithFullMemory | MiniDump.Option.WithHandleData |
                        MiniDump.Option.WithUnloadedModules | // モジュールのアンロード情報は必要
                        MiniDump.Option.WithFullMemoryInfo |
                        MiniDump.Option.WithThreadInfo);
            }

            // まぁ一度のエラーで終了した方が無難なので
            Shutdown();

            Logging.Instance.Log(Logging.Level.DEBUG, "[Out] Application_DispatcherUnhandledException()");
        }

        /// <summary>
        /// AppDomain 未処理例外
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logging.Instance.Log(Logging.Level.DEBUG, "[In] CurrentDomain_UnhandledException()");

            // ExceptionObject is cast with as, so a thrown object that is not an Exception arrives
            // as null.
            ReportUnhandledException(e.ExceptionObject as Exception);

            // 未処理例外でアプリケーションが異常終了したことを通知します.
            string strCaption = V5LiteHelper.Properties.Resources.LABEL_ILLEGAL_EXCEPTION_TITLE;
            string strMessage = V5LiteHelper.Properties.Resources.LABEL_ILLEGAL_EXCEPTION;
            // This AppDomain event cannot be marked handled, and the runtime ends the process
            // after it returns, so the dump and the shutdown request happen here first.
            MessageBox.Show(strMessage, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);

            string fileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\V-CUBE\V5Lite\Dump\V5MTGHelper_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".dmp";
            using (FileStream fs = new FileStream
                (fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
            {
                // Writes the same dump as the dispatcher handler, with the same flags and naming
                // rule.
                MiniDump.Write(fs.SafeFileHandle,
                        MiniDump.Option.WithFullMemory | MiniDump.Option.WithHandleData |
                        MiniDump.Option.WithUnloadedModules | // モジュールのアンロード情報は必要
                        MiniDump.Option.WithFullMemoryInfo |
                        MiniDump.Option.WithThreadInfo);
            }

            // This may run on any thread, so Shutdown is run on the dispatcher thread.
            Dispatcher.Invoke(new Action(() => Shutdown()));

            Logging.Instance.Log(Logging.Level.DEBUG, "[Out] CurrentDomain_UnhandledException()");
        }

        /// <summary>
        /// 未捕捉例外の報告
        /// </summary>
        /// <param name="ex"></param>
        private void ReportUnhandledException(Exception ex)
        {
            Logging.Instance.Log(Logging.Level.DEBUG, "[In] ReportUnhandledException()");

            // Exception.ToString includes the type, the message, the stack trace and any inner
            // exceptions, logged at ERROR between the DEBUG entry and exit lines.
            Logging.Instance.Log(Logging.Level.ERROR, ex.ToString());

            Logging.Instance.Log(Logging.Level.DEBUG, "[Out] ReportUnhandledException()");
        }
#endregion
    }
}
