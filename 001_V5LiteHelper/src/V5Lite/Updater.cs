/*
 * Checks for and launches an external updater executable located in the application's startup
 * folder. StartTimer schedules a System.Threading.Timer. On each tick, the callback first asks WMI
 * whether that updater is already running. If it is not, the callback runs the updater
 * synchronously with extra switches, treats exit code 2 as an available update and raises
 * ExistUpdateEvent. StartUpdate launches the same executable without those switches and does not
 * wait for it. Both command lines are built from a proxy argument and an update host, and both
 * come from the persistence manager.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace V5Lite
{
    /// <summary>
    /// アップデータタスク
    /// </summary>
    internal class Updater
    {
        #region 定数定義

        private const string kUpdater = "EVSATOR_Meeting_5_Lite_Updater.exe";

        #endregion
        #region プロパティ

        /// <summary>
        /// Invoked on the thread-pool thread that runs the timer callback, not on the UI thread, so
        /// subscribers have to marshal any UI work themselves.
        /// </summary>
        public Action ExistUpdateEvent; //アップデータ存在イベント

        #endregion
        #region メンバ

        /// <summary>
        /// Source of the stored server URL and of the proxy settings used to build both updater
        /// command lines.
        /// </summary>
        private PersistenceManager m_persistenceManager; //永続化マネージャ

        // アップデート定期チェック用のタイマ
        private System.Threading.Timer m_timer;

        // アップデート定期チェックのタイマー間隔（秒）
        private int m_updateCheckTimerIntervalSecond = (1 * 60 * 60);

        // アップデート定期チェック初回呼び出しの遅延時間（秒）
        private int m_updateCheckTimerDueTimeSecond = (3 * 60);

        #endregion
        #region メソッド

        /// <summary>
        /// constructor
        /// </summary>
        public Updater(PersistenceManager persistenceManager, int updateCheckTimerDueTimeSecond, int updateCheckTimerIntervalSecond)
        {
            m_persistenceManager = persistenceManager;

            m_updateCheckTimerDueTimeSecond = updateCheckTimerDueTimeSecond;
            m_updateCheckTimerIntervalSecond = updateCheckTimerIntervalSecond;
        }

        /// <summary>
        /// アップデートチェックタイマを開始する
        /// </summary>
        public void StartTimer()
        {
            // アップデートチェックのタイマ
            int dueTimeMilliSecond = 1000 * m_updateCheckTimerDueTimeSecond;
            // The constructor values replace the field defaults. For example, due 180 and interval
            // 3600 make the first check run 180000 ms after StartTimer and later checks every
            // 3600000 ms.
            int intervalMilliSecond = 1000 * m_updateCheckTimerIntervalSecond;
            // The timer is kept in a field so that it stays referenced, since an unreferenced
            // System.Threading.Timer can be garbage collected and stop firing.
            m_timer = new System.Threading.Timer(TimerCallback, null, dueTimeMilliSecond, intervalMilliSecond);
        }

        /// <summary>
        /// アップデートチェックタイマのコールバック
        /// </summary>
        /// <param name="o"></param>
        private void TimerCallback(Object o)
        {
            // ExistsUpdate runs before the subscriber check, so the updater process is started on
            // each tick even with no subscriber, and the event fires only when an update was
            // found.
            if(ExistsUpdate() && ExistUpdateEvent != null)
            {
                ExistUpdateEvent();
            }
        }

        /// <summary>
        /// アップデートが存在するかどうか
        /// </summary>
        /// <returns></returns>
        private bool ExistsUpdate()
        {
            // If the updater is already running, for example after StartUpdate launched it, no
            // check process is started and the result is false, so no notification fires while an
            // update is underway.
            if(IsUpdating())
            {
                return false;
            }

            bool exsits = false;

            // The proxy argument comes first, then the update host inside quotes; the trailing
            // switches are what distinguish this run from the one StartUpdate launches.
            String arg = String.Format("{0} -updatepath=\"{1}\" /quickcheck /justcheck /noerr", GetProxyCommandArgument(), GetUpdateHost());
            String updater = Application.StartupPath + "\\" + kUpdater;

            Process updateProcess = new Process();
            updateProcess.StartInfo.FileName = updater;
            updateProcess.StartInfo.Arguments = arg;

            try
            {
                updateProcess.Start();
                // Blocks the timer's thread-pool thread until the updater exits, so that ExitCode
                // can be read.
                updateProcess.WaitForExit();

                // Only exit code 2 counts as an available update. Any other code, or an exception
                // such as a missing executable, leaves the result false.
                exsits = (updateProcess.ExitCode == 2);
            }
            catch (Exception)
            {

            }
            updateProcess.Dispose();

            return exsits;
        }


        /// <summary>
        /// アップデートを開始する
        /// </summary>
        /// <returns></returns>
        public bool StartUpdate()
        {
            bool result = false;

            // Same proxy and host arguments as ExistsUpdate, without its trailing switches.
            String arg = String.Format("{0} -updatepath=\"{1}\"", GetProxyCommandArgument(), GetUpdateHost());
            String updater = Application.StartupPath + "\\" + kUpdater;

            Process updateProcess = new Process();
            updateProcess.StartInfo.FileName = updater;
            updateProcess.StartInfo.Arguments = arg;
            updateProcess.EnableRaisingEvents = true;
            
            try
            {
                // Returns as soon as the process starts, without waiting, so true only means the
                // launch succeeded. Any exception during start, including Win32Exception when the
                // file cannot be run, yields false.
                updateProcess.Start();

                result = true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// アップデートが動作中かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsUpdating()
        {
            String updater = Application.StartupPath + "\\" + kUpdater;
            // WQL string literals need backslashes doubled and single quotes escaped; for example
            // C:\App\U.exe becomes 'C:\\App\\U.exe' in the condition.
            String sqlQuery = String.Format("ExecutablePath = '{0}'", updater.Replace("\\", "\\\\").Replace("'", "\\'"));

            SelectQuery wmiQuery = new SelectQuery("Win32_Process", sqlQuery, new String[] { "ExecutablePath" });
            using (var searcher = new ManagementObjectSearcher(wmiQuery))
            using (var results = searcher.Get())
            {
                // Any running process whose executable path matches the updater's full path
                // counts, whoever started it.
                return results.Count > 0;
            }
        }

        /// <summary>
        /// アップデートホストの取得
        /// </summary>
        /// <returns></returns>
        private string GetUpdateHost()
        {
            // 既定はブランディングに設定しているアップデートホスト
            string host = "https://update.example";

            // サーバURLが設定されていればそれを優先する
            Optional<string> serverURL = m_persistenceManager.GetServerURL();
            // A stored empty URL falls back to the same default as having no value, so only a
            // non-empty stored value overrides the default host.
            if (serverURL.HasValue)
            {
                if (serverURL.Value == "")
                {
                    host = "https://update.example";
                }
                else
                {
                    host = serverURL.Value;
                }
            }

            // Double quotes are percent-encoded because the host is embedded inside a quoted
            // command-line argument; a value a"b becomes a%22b.
            return host.Replace("\"", "%22");
        }

        /// <summary>
        /// プロキシのアップデートコマンドライン引数取得
        /// </summary>
        /// <returns></returns>
        private string GetProxyCommandArgument()
        {
            // A new WebProxyManager is built from the persistence manager on each call, and the
            // argument it returns is placed first in both updater command lines.
            WebProxyManager webProxyMgr = new WebProxyManager(m_persistenceManager);

            WebProxyManager.WyProxyInfo wyUpdateInfo = webProxyMgr.GetWyUpdateInfo();

            return wyUpdateInfo.GetProxyCommandArgument();
        }

        #endregion
    }
}
