/*
 * Serves one client over a named pipe. BeginOpen creates a ChannelListener at the base address
 * plus Address. When a channel is accepted, it is wrapped in a DuplexChannel and opened. Once that
 * succeeds, the state becomes Opened, message events are forwarded to the inherited Raise methods
 * and receiving starts. BeginClose closes the channel first, if there is one, then the listener,
 * and finally reports an outcome. Each phase subscribes its handlers on the listener or channel,
 * and every handler first unsubscribes its whole group. It then acts only if m_state is still the
 * state it expects (Opening or Closing), so results that arrive after a transition are dropped.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using V5LiteConnection.Messages;

namespace V5LiteConnection
{
    /// <summary>
    /// サーバ側で使用されるコネクションクラス。
    /// </summary>
    public class ServerConnection : ConnectionBase
    {
        #region 定数定義
   
        /// <summary>
        /// リスナーオープンタイムアウト時間の既定値
        /// </summary>
        private TimeSpan m_listenerOpenTimeout = TimeSpan.FromSeconds(10);
        
        /// <summary>
        /// チャネル受付け要求タイムアウト時間の既定値
        /// </summary>
        private TimeSpan m_acceptChannelTimeout = TimeSpan.FromSeconds(20);
        
        /// <summary>
        /// チャネルオープンタイムアウト時間の既定値
        /// </summary>
        private TimeSpan m_channelOpenTimeout = TimeSpan.FromSeconds(10);
        
        /// <summary>
        /// チャネルクローズタイムアウト時間の既定値
        /// </summary>
        private TimeSpan m_channelCloseTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// リスナークローズタイムアウト時間の既定値
        /// </summary>
        private TimeSpan m_listenerCloseTimeout = TimeSpan.FromSeconds(10);

        #endregion

        #region 宣言

        /// <summary>
        /// オープン完了時に呼び出されるイベント
        /// </summary>
        public event Action OnOpened;
        
        /// <summary>
        /// オープンタイムアウト時に呼び出されるイベント
        /// </summary>
        public event Action OnOpenTimeout;
        
        /// <summary>
        /// オープンエラー時に呼び出されるイベント
        /// </summary>
        public event Action OnOpenError;
        
        /// <summary>
        /// クローズ完了時に呼び出されるイベント
        /// </summary>
        public event Action OnClosed;
        
        /// <summary>
        /// クローズタイムアウト時に呼び出されるイベント
        /// </summary>
        public event Action OnCloseTimeout;
        
        /// <summary>
        /// クローズエラー時に呼び出されるイベント
        /// </summary>
        public event Action OnCloseError;

        /// <summary>
        /// クライアントとの接続を確立するアドレス
        /// </summary>
        private string m_address;

        /// <summary>
        /// クライアントとの接続要求を受付けるリスナー
        /// </summary>
        private ChannelListener m_channelListener;

        /// <summary>
        /// クライアントとの通信を行うチャネル
        /// </summary>
        private DuplexChannel m_channel;

        /// <summary>
        /// 状態
        /// </summary>
        private CommunicationState m_state;

        #endregion

        #region プロパティ

        /// <summary>
        /// クライアントとの接続を確立するアドレス
        /// </summary>
        public string Address
        {
            // The relative address validated in the constructor; it is combined with the base
            // address in BeginOpen.
            get { return m_address; }
        }

        /// <summary>
        /// リスナーオープンタイムアウト時間
        /// </summary>
        public TimeSpan ListenerOpenTimeout
        {
            // Read only when BeginOpen runs; changing it afterwards does not affect a listener
            // already opening. No range check is applied.
            get { return m_listenerOpenTimeout; }
            set { m_listenerOpenTimeout = value; }
        }

        /// <summary>
        /// チャネル受付け要求タイムアウト時間
        /// </summary>
        public TimeSpan AcceptChannelTimeout
        {
            // Passed to the listener in BeginOpen as the time allowed to wait for a client; an
            // expired wait surfaces as OnOpenTimeout.
            get { return m_acceptChannelTimeout; }
            set { m_acceptChannelTimeout = value; }
        }

        /// <summary>
        /// チャネルオープンタイムアウト時間
        /// </summary>
        public TimeSpan ChannelOpenTimeout
        {
            // Read in OnAccepted when the accepted channel is opened.
            get { return m_channelOpenTimeout; }
            set { m_channelOpenTimeout = value; }
        }

        /// <summary>
        /// チャネルクローズタイムアウト時間
        /// </summary>
        public TimeSpan ChannelCloseTimeout
        {
            // Read in BeginClose only when a channel exists to be closed.
            get { return m_channelCloseTimeout; }
            set { m_channelCloseTimeout = value; }
        }

        /// <summary>
        /// リスナークローズタイムアウト時間
        /// </summary>
        public TimeSpan ListenerCloseTimeout
        {
            // Used both when BeginClose goes straight to the listener and when a channel-close
            // handler continues on to the listener.
            get { return m_listenerCloseTimeout; }
            set { m_listenerCloseTimeout = value; }
        }

        /// <summary>
        /// 状態
        /// </summary>
        public CommunicationState State
        {
            // Created → Opening → Opened → Closing → Closed is the normal path; open failures end
            // in Closed (timeout) or Faulted (error).
            get { return m_state; }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="address">接続待受けアドレス</param>
        public ServerConnection(string address)
        {
            // Null, empty and whitespace-only addresses are rejected before any state is set.
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentException("Invalid address");

            m_address = address;
            // Created is the only state BeginOpen accepts, so each instance can be opened at most
            // once.
            m_state = CommunicationState.Created;
        }

        /// <summary>
        /// 接続開始
        /// </summary>
        public void BeginOpen()
        {
            // A second BeginOpen, or one after a close or failure, throws
            // InvalidOperationException.
            if (CommunicationState.Created != m_state)
                throw new InvalidOperationException();

            // The state becomes Opening before the listener starts, because every open-phase
            // handler ignores results unless the state is Opening.
            m_state = CommunicationState.Opening;
            // Binding comes from ConnectionBase; Address is the relative part under the base
            // address.
            m_channelListener = new ChannelListener(Binding, new Uri(Consts.BaseAddress), Address);
            // Handlers are attached before BeginAccept because a synchronous timeout or
            // communication failure inside it is raised before it returns.
            m_channelListener.OnAccepted += OnAccepted;
            m_channelListener.OnOpenTimeout += OnAcceptTimeout;
            m_channelListener.OnError += OnAcceptError;

            // If BeginAccept hits a timeout synchronously, OnAcceptTimeout has already run and set
            // the state to Closed by the time this call returns.
            m_channelListener.BeginAccept(ListenerOpenTimeout, AcceptChannelTimeout);
        }

        /// <summary>
        /// クローズ開始
        /// </summary>
        public void BeginClose()
        {
            // Closing is allowed while still opening or once opened; from Created, Closing, Closed
            // or Faulted it throws.
            if ((CommunicationState.Opened != m_state) && (CommunicationState.Opening != m_state))
                throw new InvalidOperationException();

            // Switching to Closing makes any still-pending open result be ignored, for example a
            // channel accepted now is aborted in OnAccepted.
            m_state = CommunicationState.Closing;
            // With a channel present (accepted, possibly still opening), the channel is closed
            // first and its close handlers go on to the listener; otherwise the listener is closed
            // directly.
            if (null != m_channel)
                CloseChannel(ChannelCloseTimeout);
            else
                CloseListener(ListenerCloseTimeout);
        }

        /// <summary>
        /// メッセージ送信
        /// </summary>
        /// <param name="sendTimeout">送信タイムアウト時間</param>
        /// <param name="messageBody">メッセージボディ</param>
        public void SendMessage(TimeSpan sendTimeout, MessageBody messageBody)
        {
            // Sending needs a fully opened connection; Opening is rejected even though a channel
            // may already exist.
            if (CommunicationState.Opened != m_state)
                throw new InvalidOperationException();

            // Defensive check; Opened is set only in OnChannelOpened after m_channel was assigned.
            if (null == m_channel)
                throw new InvalidOperationException();

            // The result comes back asynchronously through OnChannelMessageSent,
            // OnChannelSendMessageTimeout or OnChannelSendError, not as a return value.
            m_channel.BeginSend(sendTimeout, Binding.MessageVersion, messageBody);
        }

        /// <summary>
        /// リソース開放
        /// </summary>
        public override void Release()
        {
            // Each object is released and its reference cleared; m_state is left unchanged.
            if (null != m_channelListener)
            {
                m_channelListener.Release();
                m_channelListener = null;
            }

            if (null != m_channel)
            {
                m_channel.Release();
                m_channel = null;
            }
        }

        #region イベントハンドラ

        /// <summary>
        /// 接続確立時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="channel">接続チャネル</param>
        private void OnAccepted(IDuplexSessionChannel channel)
        {
            // ChannelListenerから登録されたコールバックを除去
            RemoveListenerDelegatesOnOpen(m_channelListener);

            // オープン状態でなければ終了
            if (CommunicationState.Opening != m_state)
            {
                // A channel accepted after BeginClose is not used, so it is aborted.
                if (null != channel)
                    channel.Abort();
                // The state is not changed here; the close already in progress decides the final
                // state.
                return;
            }

            // チャネルと通信を開始
            m_channel = new DuplexChannel(channel);
            // Open-phase handlers; whichever fires first removes all three through
            // RemoveChannelDelegatesOnOpen.
            m_channel.OnOpened += OnChannelOpened;
            m_channel.OnOpenTimeout += OnChannelOpenTimeout;
            m_channel.OnError += OnChannelOpenError;
            // The channel's open result arrives later through one of the three handlers above.
            m_channel.BeginOpen(ChannelOpenTimeout);
        }

        /// <summary>
        /// チャネル受入れ処理タイムアウト時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnAcceptTimeout()
        {
            // ChannelListenerから登録されたコールバックを除去
            RemoveListenerDelegatesOnOpen(m_channelListener);

            // オープン状態でなければ終了
            if (CommunicationState.Opening != m_state)
                return;

            // 状態遷移
            m_state = CommunicationState.Closed;

            // オープンタイムアウトイベントを発火する
            if (null != OnOpenTimeout)
                OnOpenTimeout();
        }

        /// <summary>
        /// チャネル受入れ処理エラー時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="obj">エラーの例外情報</param>
        private void OnAcceptError(Exception obj)
        {
            // ChannelListenerから登録されたコールバックを除去
            RemoveListenerDelegatesOnOpen(m_channelListener);

            // オープン状態でなければ終了
            if (CommunicationState.Opening != m_state)
                return;

            // 状態遷移
            m_state = CommunicationState.Faulted;

            // オープンエラーイベントを発火する
            if (null != OnOpenError)
                OnOpenError();
        }

        /// <summary>
        /// チャネルオープン完了時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnChannelOpened()
        {
            // DuplexChannelから登録されたコールバックを除去
            RemoveChannelDelegatesOnOpen(m_channel);

            // オープン処理中でなければ無視
            if (CommunicationState.Opening != m_state)
                return;

            // 状態遷移
            m_state = CommunicationState.Opened;

            // チャネルへのメッセージイベント購読申込
            m_channel.OnMessageReceived += OnChannelMessageReceived;
            // Message handlers are attached only after the open succeeds, so no traffic is
            // forwarded while still opening.
            m_channel.OnMessageSent += OnChannelMessageSent;
            m_channel.OnSendMessageTimeout += OnChannelSendMessageTimeout;
            m_channel.OnReceiveError += OnChannelReceiveError;
            m_channel.OnSendError += OnChannelSendError;
            // Receiving starts before OnOpened is raised.
            m_channel.BeginReceive();

            // オープンイベントを発火
            if (null != OnOpened)
                OnOpened();
        }

        /// <summary>
        /// チャネルのオープンタイムアウト時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnChannelOpenTimeout()
        {
            // DuplexChannelから登録されたコールバックを除去
            RemoveChannelDelegatesOnOpen(m_channel);

            // オープン処理中でなければ無視
            if (CommunicationState.Opening != m_state)
                return;

            // 状態遷移
            m_state = CommunicationState.Closed;

            // オープンタイムアウトイベントを発火する
            if (null != OnOpenTimeout)
                OnOpenTimeout();
        }

        /// <summary>
        /// チャネルのオープンエラー時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="obj">エラーの例外情報</param>
        private void OnChannelOpenError(Exception obj)
        {
            // DuplexChannelから登録されたコールバックを除去
            RemoveChannelDelegatesOnOpen(m_channel);

            // オープン処理中でなければ無視
            if (CommunicationState.Opening != m_state)
                return;

            // 状態遷移
            m_state = CommunicationState.Faulted;

            // オープンエラーイベントを発火する
            if (null != OnOpenError)
                OnOpenError();
        }

        /// <summary>
        /// チャネルクローズ開始
        /// </summary>
        /// <param name="closeTimeout">クローズ処理のタイムアウト時間</param>
        private void CloseChannel(TimeSpan closeTimeout)
        {
            // DuplexChannelから登録されたコールバックを除去
            m_channel.OnMessageReceived -= OnChannelMessageReceived;
            // Message handlers are removed before closing begins, so messages and send results
            // arriving during the close are not forwarded.
            m_channel.OnMessageSent -= OnChannelMessageSent;
            m_channel.OnSendMessageTimeout -= OnChannelSendMessageTimeout;
            m_channel.OnReceiveError -= OnChannelReceiveError;
            m_channel.OnSendError -= OnChannelSendError;

            // チャネルクローズ開始
            m_channel.OnClosed += OnChannelClosed;
            // The channel's OnError is also used during opening, so here it is routed to the
            // close-error handler instead.
            m_channel.OnCloseTimeout += OnChannelCloseTimeout;
            m_channel.OnError += OnChannelCloseError;
            // The result arrives through OnChannelClosed, OnChannelCloseTimeout or
            // OnChannelCloseError, and each of them then calls CloseListener.
            m_channel.BeginClose(closeTimeout);
        }

        /// <summary>
        /// チャネルのクローズ完了時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnChannelClosed()
        {
            // DuplexChannelから登録されたコールバックを除去
            RemoveChannelDelegatesOnClose(m_channel);

            // クローズ処理中でなければ無視
            if (CommunicationState.Closing != m_state)
                return;

            // 状態遷移
            m_channel = null;

            // リスナークローズを行う
            CloseListener(m_listenerCloseTimeout);
        }

        /// <summary>
        /// チャネルのクローズタイムアウト時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnChannelCloseTimeout()
        {
            // DuplexChannelから登録されたコールバックを除去
            RemoveChannelDelegatesOnClose(m_channel);

            // クローズ処理中でなければ無視
            if (CommunicationState.Closing != m_state)
                return;

            // 状態遷移
            m_channel = null;

            // クローズタイムアウトイベントを発火する
            if (null != OnCloseTimeout)
                OnCloseTimeout();

            // リスナークローズを行う
            CloseListener(m_listenerCloseTimeout);
        }

        /// <summary>
        /// チャネルのクローズエラー時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="obj">エラーの例外情報</param>
        private void OnChannelCloseError(Exception obj)
        {
            // DuplexChannelから登録されたコールバックを除去
            RemoveChannelDelegatesOnClose(m_channel);

            // クローズ処理中でなければ無視
            if (CommunicationState.Closing != m_state)
                return;

            // 状態遷移
            m_channel = null;

            // クローズエラーイベントを発火する
            if (null != OnCloseError)
                OnCloseError();

            // リスナークローズを行う
            CloseListener(m_listenerCloseTimeout);
        }

        /// <summary>
        /// リスナークローズを行う
        /// </summary>
        /// <param name="closeTimeout">クローズタイムアウト時間</param>
        private void CloseListener(TimeSpan closeTimeout)
        {
            // リスナーが存在しない場合
            if (null == m_channelListener)
            {
                // 状態遷移
                m_state = CommunicationState.Closed;

                // クローズ完了イベントを発火
                if (null != OnClosed)
                    OnClosed();

                // With no listener there is nothing to close, so the connection becomes Closed and
                // OnClosed is raised synchronously in this call.
                return;
            }

            // コールバック登録
            m_channelListener.OnClosed += OnListenerClosed;
            // Reached from BeginClose and from all three channel-close handlers. After a channel
            // close timeout or error, subscribers have already had OnCloseTimeout or OnCloseError
            // and will now get one more event from the listener close.
            m_channelListener.OnCloseTimeout += OnListenerCloseTimeout;
            // If an accept is still pending, OnAcceptError is also on this event; it sees the
            // Closing state and ignores the error.
            m_channelListener.OnError += OnListenerCloseError;

            // リスナークローズ開始
            m_channelListener.BeginClose(closeTimeout);
        }

        /// <summary>
        /// リスナーのクローズ完了時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnListenerClosed()
        {
            // ChannelListenerから登録されたコールバックを除去
            RemoveListenerDelegatesOnClose(m_channelListener);

            // クローズ処理中でなければ無視
            if (CommunicationState.Closing != m_state)
                return;

            // 状態遷移
            m_channelListener = null;
            // Clearing the reference makes any later CloseListener take the no-listener path.
            m_state = CommunicationState.Closed;

            // クローズ完了イベントを発火する
            if (null != OnClosed)
                OnClosed();
        }

        /// <summary>
        /// リスナーのクローズタイムアウト時に呼び出されるイベントハンドラ
        /// </summary>
        private void OnListenerCloseTimeout()
        {
            // ChannelListenerから登録されたコールバックを除去
            RemoveListenerDelegatesOnClose(m_channelListener);

            // クローズ処理中でなければ無視
            if (CommunicationState.Closing != m_state)
                return;

            // 状態遷移
            m_channelListener = null;
            // A listener close timeout still ends in Closed, because ChannelListener has already
            // aborted the listener before raising the timeout.
            m_state = CommunicationState.Closed;

            // クローズタイムアウトイベントを発火する
            if (null != OnCloseTimeout)
                OnCloseTimeout();
        }

        /// <summary>
        /// リスナーのクローズエラー時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="obj">エラーの例外情報</param>
        private void OnListenerCloseError(Exception obj)
        {
            // ChannelListenerから登録されたコールバックを除去
            RemoveListenerDelegatesOnClose(m_channelListener);

            // クローズ処理中でなければ無視
            if (CommunicationState.Closing != m_state)
                return;

            // 状態遷移
            m_channelListener = null;
            // A close error also ends in Closed, unlike an open error, which ends in Faulted.
            m_state = CommunicationState.Closed;

            // クローズエラーイベントを発火する
            if (null != OnCloseError)
                OnCloseError();
        }

        /// <summary>
        /// メッセージの送信完了時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="messageBody">送信したメッセージボディ</param>
        private void OnChannelMessageSent(MessageBody messageBody)
        {
            // メッセージ送信完了イベントを発火する
            RaiseOnMessageSent(messageBody);
        }

        /// <summary>
        /// メッセージの送信タイムアウト時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="messageBody">送信に失敗したメッセージボディ</param>
        private void OnChannelSendMessageTimeout(MessageBody messageBody)
        {
            // メッセージ送信タイムアウトイベントを発火する
            RaiseOnSendMessageTimeout(messageBody);
        }

        /// <summary>
        /// メッセージの送信エラー時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="e">エラーの例外情報</param>
        /// <param name="messageBody">送信に失敗したメッセージボディ</param>
        private void OnChannelSendError(Exception e, MessageBody messageBody)
        {
            // メッセージ送信エラーイベントを発火する
            RaiseOnSendMessageError(e, messageBody);
        }

        /// <summary>
        /// メッセージの受信時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="messageBody">受信したメッセージボディ</param>
        private void OnChannelMessageReceived(MessageBody messageBody)
        {
            // メッセージ受信イベントを発火する
            RaiseOnMessageReceived(messageBody);
        }

        /// <summary>
        /// メッセージの受信エラー時に呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="e">エラーの例外情報</param>
        private void OnChannelReceiveError(Exception e)
        {
            // メッセージ受信エラーイベントを発火する
            RaiseOnReceiveMessageError(e);
        }

        #endregion

        #region 内部関数

        /// <summary>
        /// ChannelListenerのオープン完了コールバック除去
        /// </summary>
        /// <param name="channelListener">チャネルリスナー</param>
        private void RemoveListenerDelegatesOnOpen(ChannelListener channelListener)
        {
            // Removing a delegate that is not attached has no effect in C#, so calling this again
            // after an earlier removal does nothing.
            channelListener.OnAccepted -= OnAccepted;
            channelListener.OnOpenTimeout -= OnAcceptTimeout;
            channelListener.OnError -= OnAcceptError;
        }

        /// <summary>
        /// DuplexChannelのオープン完了コールバック除去
        /// </summary>
        /// <param name="channel">双方向チャネル</param>
        private void RemoveChannelDelegatesOnOpen(DuplexChannel channel)
        {
            // Called at the start of each open outcome handler, so only the first outcome is acted
            // on.
            channel.OnOpened -= OnChannelOpened;
            channel.OnOpenTimeout -= OnChannelOpenTimeout;
            channel.OnError -= OnChannelOpenError;
        }

        /// <summary>
        /// DuplexChannelのクローズ完了コールバック除去
        /// </summary>
        /// <param name="channel">双方向チャネル</param>
        private void RemoveChannelDelegatesOnClose(DuplexChannel channel)
        {
            // Also called from each close outcome handler before the state check, so a late second
            // result from the channel finds no handler.
            channel.OnClosed -= OnChannelClosed;
            channel.OnCloseTimeout -= OnChannelCloseTimeout;
            channel.OnError -= OnChannelCloseError;
        }

        /// <summary>
        /// ChannelListenerのクローズ完了コールバック除去
        /// </summary>
        /// <param name="channelListener">チャネルリスナー</param>
        private void RemoveListenerDelegatesOnClose(ChannelListener channelListener)
        {
            // The listener's OnError is shared with the accept phase; only the close-phase handler
            // is removed here.
            channelListener.OnClosed -= OnListenerClosed;
            channelListener.OnCloseTimeout -= OnListenerCloseTimeout;
            channelListener.OnError -= OnListenerCloseError;
        }

        #endregion
    }
}
