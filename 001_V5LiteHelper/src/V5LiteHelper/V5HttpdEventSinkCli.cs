/*
 * Implements the wrapper's event-sink interface so the HTTP server side can query and drive the
 * helper. Alive queries are answered synchronously from the injected application status. Join
 * requests are queued onto the WPF dispatcher and delivered through OnReceiveJoinConferenceRequest
 * on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace V5LiteHelper
{
    /// <summary>
    /// V5HttpdEventSinkCli
    /// V5Httpd 対応
    /// </summary>
    public class V5HttpdEventSinkCli : libv5litehttpdwrapper.IV5HttpdEventSinkCli
    {
        #region 列挙定義、定数定義
        /// <summary>
        /// V5 状態
        /// </summary>
        private enum V5ApplicationState
        {
            /// <summary>
            /// Values are cast to uint for the HTTP side; OnAliveResponse returns only Busy (1) or
            /// Idle (2), never Unknown (0).
            /// </summary>
            Unknown = 0,            //!< 失敗
            Busy = 1,               //!< 会議待受け中
            Idle = 2,               //!< 会議外
        }
        #endregion

        #region イベント
        // 会議参加リクエストの受信を通知するイベント
        public event Action<string, string> OnReceiveJoinConferenceRequest;
        #endregion

        #region メンバ
        private IConferenceApplicationStatus m_conferenceApplicationStatus;		// アプリケーションステータス
        #endregion

        #region メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public V5HttpdEventSinkCli(IConferenceApplicationStatus conferenceAppStatus)
        {
            if (conferenceAppStatus == null)
            {
                // A null status is rejected here with ArgumentException, so OnAliveResponse can
                // read the field without a check.
                throw new ArgumentException();
            }

            m_conferenceApplicationStatus = conferenceAppStatus;
        }

        /// <summary>
        /// OnAliveResponse
        /// for implement IV5HttpdEventSinkCli
        /// </summary>
        /// <returns></returns>
        public uint OnAliveResponse()
        {
            if (m_conferenceApplicationStatus.IsAlive)
            {
                return (uint)V5ApplicationState.Busy;
            }

            return (uint)V5ApplicationState.Idle;
        }

        /// <summary>
        /// OnRequestJoinConfernce
        /// for implement IV5HttpdEventSinkCli
        /// </summary>
        /// <param name="token">トークン</param>
        /// <param name="portalURI">ポータルURI</param>
        /// <returns></returns>
        /// <remarks>このメソッドは、HTTPサーバスレッドで呼ばれて、各コネクションのスレッドで動作しているので、
        /// メインスレッド用のコールバックイベントにはDispatchしてイベント伝達する。
        /// </remarks>
        public bool OnRequestJoinConfernce(string token, string portalURI)
        {
            // BeginInvoke only queues the work and returns at once. True is therefore sent back
            // before any handler runs, and nothing the handler does is reported. A request finding
            // no subscriber at dispatch time is dropped. Application.Current must be non-null when
            // this runs.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (OnReceiveJoinConferenceRequest != null)
                {
                    OnReceiveJoinConferenceRequest(token, portalURI);
                }

            }));

            return true;
        }
        #endregion
    }
}
