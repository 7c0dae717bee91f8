/*
 * Opens a WCF named-pipe channel listener built from the supplied binding and accepts one incoming
 * duplex session channel. It can also close that listener. Every step is asynchronous. BeginAccept
 * opens the listener, OpenCallback then starts a single accept, and AcceptChannelCallback passes
 * the resulting channel to OnAccepted. BeginClose ends in CloseCallback. Timeouts and
 * communication failures, whether thrown synchronously by a Begin call or later inside a callback,
 * are turned into the OnOpenTimeout, OnCloseTimeout and OnError events rather than returned or
 * thrown. The listener is built in the constructor, so BeginAccept and BeginClose can be called
 * right away, but not after Release.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace V5LiteConnection
{
    /// <summary>
    /// クライアントからの接続要求を受け付けるリスナークラス。
    /// </summary>
    internal class ChannelListener
    {
        #region 宣言

        /// <summary>
        /// 受入れ完了時に呼び出されるイベント
        /// </summary>
        public event Action<IDuplexSessionChannel> OnAccepted;
        
        /// <summary>
        /// オープンタイムアウト時に呼び出されるイベント
        /// </summary>
        public event Action OnOpenTimeout;
        
        /// <summary>
        /// エラー時に呼び出されるイベント
        /// </summary>
        public event Action<Exception> OnError;

        /// <summary>
        /// クローズ完了時に呼び出されるイベント
        /// </summary>
        public event Action OnClosed;

        /// <summary>
        /// クローズタイムアウト時に呼び出されるイベント
        /// </summary>
        public event Action OnCloseTimeout;

        /// <summary>
        /// ネームドパイプバインディングオブジェクト
        /// </summary>
        private NetNamedPipeBinding m_binding;

        /// <summary>
        /// チャネルリスナー
        /// </summary>
        private IChannelListener<IDuplexSessionChannel> m_channelListener;

        /// <summary>
        /// オープン時のタイムアウト時間
        /// </summary>
        private TimeSpan m_openTimeout;

        /// <summary>
        /// チャネル待受け時のタイムアウト時間
        /// </summary>
        private TimeSpan m_acceptTimeout;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChannelListener(NetNamedPipeBinding binding, Uri baseUri, string relativeAddress)
        {
            // パラメータチェック
            if (null == baseUri)
                throw new ArgumentException("baseUri is null.");
            // Null, empty and whitespace-only relative addresses all throw; the checks run in
            // order, so a null baseUri is reported before a bad address or binding.
            if (string.IsNullOrWhiteSpace(relativeAddress))
                throw new ArgumentException("invalid relativeAddress.");
            if (null == binding)
                throw new ArgumentException("binding is null.");

            // メンバ変数初期化
            m_binding = binding;

            // チャネルリスナー生成
            var bindingParameters = new BindingParameterCollection();
            // The listener is only created here with an empty parameter collection; it stays
            // unopened until BeginAccept calls BeginOpen.
            m_channelListener = m_binding.BuildChannelListener<IDuplexSessionChannel>(
                baseUri, relativeAddress, bindingParameters);
        }

        /// <summary>
        /// リスナー開始
        /// </summary>
        /// <param name="openTimeout">オープン処理のタイムアウト時間</param>
        /// <param name="acceptTimeout">接続要求待ち受け時にタイムアウトとして見なす時間</param>
        public void BeginAccept(TimeSpan openTimeout, TimeSpan acceptTimeout)
        {
            // Both timeouts are kept in fields because the accept timeout is used later in
            // OpenCallback, which runs on a callback thread after this method has returned.
            m_openTimeout = openTimeout;
            m_acceptTimeout = acceptTimeout;

            try
            {
                // Completion goes to OpenCallback with no async state; only TimeoutException and
                // CommunicationException thrown synchronously here become events, and any other
                // exception type reaches the caller.
                m_channelListener.BeginOpen(m_openTimeout, OpenCallback, null);
            }
            catch (System.TimeoutException)
            {
                // A synchronous timeout raises the same event as a timeout in OpenCallback, so
                // subscribers handle both the same way.
                RaiseOnOpenTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
        }
        
        /// <summary>
        /// リスナー停止
        /// </summary>
        /// <param name="closeTimeout">クローズ処理のタイムアウト時間</param>
        public void BeginClose(TimeSpan closeTimeout)
        {
            try
            {
                // Completion is reported from CloseCallback, which raises OnClosed on success.
                m_channelListener.BeginClose(closeTimeout, CloseCallback, null);
            }
            catch (System.TimeoutException)
            {
                // Abort forces the listener down so it is not left half closed before subscribers
                // are told about the timeout.
                m_channelListener.Abort();
                RaiseOnCloseTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                m_channelListener.Abort();
                RaiseOnErrorEvent(ex);
            }
            catch (Exception ex)
            {
                m_channelListener.Abort();
                // Unlike timeouts and communication failures, any other exception is rethrown to
                // the caller after the listener has been aborted.
                throw ex;
            }
        }

        /// <summary>
        /// 管理しているオブジェクトのリソース開放
        /// </summary>
        public void Release()
        {
            // Only the reference is dropped; the listener is neither closed nor aborted here.
            // Every other method dereferences this field, so none of them may run after Release.
            m_channelListener = null;
        }

        /// <summary>
        /// リスナーオープン完了コールバック
        /// </summary>
        private void OpenCallback(IAsyncResult ar)
        {
            try
            {
                // EndOpen rethrows any failure of the open, so the accept is only started once the
                // listener is actually open.
                m_channelListener.EndOpen(ar);
                // Only one accept is issued; AcceptChannelCallback never starts another, so one
                // BeginAccept yields at most one channel.
                m_channelListener.BeginAcceptChannel(m_acceptTimeout, AcceptChannelCallback, null);
            }
            catch (System.TimeoutException)
            {
                RaiseOnOpenTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
        }

        /// <summary>
        /// 受信完了コールバック
        /// </summary>
        private void AcceptChannelCallback(IAsyncResult ar)
        {
            try
            {
                // The accepted channel is handed to subscribers unopened; opening it is left to
                // whoever handles OnAccepted.
                var session = m_channelListener.EndAcceptChannel(ar);

                // オープンイベントを発火する
                if (null != OnAccepted)
                    OnAccepted(session);
            }
            catch (System.TimeoutException)
            {
                // An accept timeout is raised through OnOpenTimeout, the same event as an open
                // timeout, so subscribers cannot tell the two apart.
                RaiseOnOpenTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
        }

        /// <summary>
        /// リスナークローズ完了コールバック
        /// </summary>
        private void CloseCallback(IAsyncResult ar)
        {
            try
            {
                // EndClose rethrows any failure of the close, so OnClosed is raised only after a
                // successful close.
                m_channelListener.EndClose(ar);

                // クローズ完了イベントを発火する
                if (null != OnClosed)
                    OnClosed();
            }
            catch (System.TimeoutException)
            {
                m_channelListener.Abort();
                RaiseOnCloseTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                m_channelListener.Abort();
                RaiseOnErrorEvent(ex);
            }
            catch (Exception ex)
            {
                m_channelListener.Abort();
                // No caller can catch an exception on the I/O callback thread, so it is raised as OnError.
                RaiseOnErrorEvent(ex);
            }
        }

        /// <summary>
        /// OnErrorイベント発火
        /// </summary>
        /// <param name="e">エラー時の例外オブジェクト</param>
        private void RaiseOnErrorEvent(Exception e)
        {
            // An event with no subscribers is null, so the check makes raising it a no-op instead
            // of a NullReferenceException.
            if (null != OnError)
                OnError(e);
        }

        /// <summary>
        /// オープンタイムアウトへ知らせる
        /// </summary>
        private void RaiseOnOpenTimeoutEvent()
        {
            if (null != OnOpenTimeout)
                OnOpenTimeout();
        }

        /// <summary>
        /// クローズタイムアウトへ知らせる
        /// </summary>
        private void RaiseOnCloseTimeoutEvent()
        {
            if (null != OnCloseTimeout)
                OnCloseTimeout();
        }
    }
}
