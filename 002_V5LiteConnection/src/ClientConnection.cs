/*
 * Drives a client connection through a two-stage asynchronous open and close. A ChannelFactory
 * opens first and yields a raw duplex session channel, which is then wrapped in a DuplexChannel
 * and opened; closing runs channel first, then factory. Each callback removes its phase's handlers
 * and then returns early unless m_state still matches the operation that started it, so late
 * callbacks from an abandoned phase are ignored. Once the connection is open, the channel's send
 * and receive events are forwarded to the base class events, and every outcome is reported only
 * through events.
 */
namespace V5LiteConnection
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using V5LiteConnection.Messages;

    /// <summary>
    /// 表示客户端连接
    /// </summary>
    public class ClientConnection : ConnectionBase
    {
        #region 字段 属性

        #region - [Fields] 字段 -

        #region - [Field] 公开字段 -

        #endregion

        #region - [Field] 私有字段 -

        /// <summary>
        /// Moves from Created to Opening, Opened, Closing and Closed, or to Faulted on an open
        /// error. No path returns it to Created, so an instance opens at most once.
        /// </summary>
        private CommunicationState m_state;
        private EndpointAddress m_endpointAddress;
        /// <summary>
        /// Used by both open and close. Its single OnError event reaches OnFactoryOpenError or
        /// OnFactoryCloseError, depending on which phase's handlers are attached.
        /// </summary>
        private ChannelFactory m_channelFactory;
        /// <summary>
        /// Null until the factory has opened, and cleared again once the channel close finishes,
        /// times out or fails.
        /// </summary>
        private DuplexChannel m_channel;

        /// <summary>
        /// The two open timeouts apply one after the other, so with the defaults an open may take
        /// up to 10 + 10 = 20 seconds; the two close timeouts add up the same way.
        /// </summary>
        private TimeSpan m_channelOpenTimeout = TimeSpan.FromSeconds(10);
        private TimeSpan m_factoryOpenTimeout = TimeSpan.FromSeconds(10);
        private TimeSpan m_channelCloseTimeout = TimeSpan.FromSeconds(10);
        private TimeSpan m_factoryCloseTimeout = TimeSpan.FromSeconds(10);

        #endregion

        #endregion

        #region - [Property] 公开属性 -

        /// <summary>
        /// 客户端连接当前状态
        /// </summary>
        public CommunicationState State { get { return m_state; } }

        /// <summary>
        /// 通道打开的超时时间
        /// </summary>
        public TimeSpan ChannelOpenTimeout { get { return m_channelOpenTimeout; } set { m_channelOpenTimeout = value; } }

        /// <summary>
        /// 工厂打开的超时时间
        /// </summary>
        public TimeSpan FactoryOpenTimeout { get { return m_factoryOpenTimeout; } set { m_factoryOpenTimeout = value; } }

        /// <summary>
        /// 通道关闭的超时时间
        /// </summary>
        public TimeSpan ChannelCloseTimeout { get { return m_channelCloseTimeout; } set { m_channelCloseTimeout = value; } }

        /// <summary>
        /// 工厂关闭的超时时间
        /// </summary>
        public TimeSpan FactoryCloseTimeout { get { return m_factoryCloseTimeout; } set { m_factoryCloseTimeout = value; } }

        #endregion

        #region - [Property] 私有属性 -

        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化 <see cref="ClientConnection" /> 类的新实例
        /// </summary>
        /// <param name="endpoint">服务器端顶级节点</param>
        public ClientConnection(string endpoint)
        {
            m_endpointAddress = new EndpointAddress(String.Format("{0}/{1}", Consts.BaseAddress,endpoint));
            m_state = CommunicationState.Created;
        }
        #endregion

        #region 事件

        #region - [Event] 公开事件 -

        /// <summary>
        /// 已成功打开连接事件
        /// </summary>
        public event Action OnOpened;

        /// <summary>
        /// 打开连接超时事件
        /// </summary>
        public event Action OnOpenTimeout;

        /// <summary>
        /// 打开连接错误事件
        /// </summary>
        public event Action OnOpenError;

        /// <summary>
        /// 已成功关闭连接事件
        /// </summary>
        public event Action OnClosed;

        /// <summary>
        /// 关闭连接超时事件
        /// </summary>
        public event Action OnCloseTimeout;

        /// <summary>
        /// 关闭连接错误事件
        /// </summary>
        public event Action OnCloseError;

        #endregion

        #region - [Event] 私有事件 -

        #endregion

        #endregion

        #region 方法 属性 字段

        #region - [Method] 公开方法 -

        /// <summary>
        /// 开始打开连接
        /// </summary>
        public void BeginOpen()
        {
            #region 前提条件

            // Only a freshly created connection may open. A second call, whether while opening,
            // once open or after closing, throws.
            if (m_state != CommunicationState.Created) { throw new InvalidOperationException(); }

            #endregion

            m_state = CommunicationState.Opening;
            m_channelFactory = new ChannelFactory(Binding, m_endpointAddress);
            // Handlers are attached before BeginOpen because ChannelFactory.BeginOpen can raise
            // its events synchronously from its own catch blocks.
            m_channelFactory.OnOpened += OnFactoryOpened;
            m_channelFactory.OnOpenTimeout += OnFactoryOpenTimeout;
            m_channelFactory.OnError += OnFactoryOpenError;
            m_channelFactory.BeginOpen(FactoryOpenTimeout);
        }

        /// <summary>
        /// 开始关闭连接
        /// </summary>
        public void BeginClose()
        {
            #region 前提条件

            // Closing is allowed while the connection is still opening. The open callbacks then
            // see Closing and stop, so the open is abandoned instead of completed.
            if (m_state != CommunicationState.Opened && m_state != CommunicationState.Opening) { throw new InvalidOperationException(); }

            #endregion

            m_state = CommunicationState.Closing;
            // If no channel exists yet, only the factory is closed; this covers a close requested
            // before the factory finished opening.
            if (m_channel != null) { CloseChannel(ChannelCloseTimeout); }
            else { CloseFactory(FactoryCloseTimeout); }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="sendTimeout">发送超时时长</param>
        /// <param name="messageBody">消息体</param>
        public void SendMessage(TimeSpan sendTimeout, MessageBody messageBody)
        {
            #region 前提条件

            // Both checks are needed. The state becomes Opened only after the channel open
            // succeeds, but Release can clear m_channel without changing the state.
            if (m_state != CommunicationState.Opened) { throw new InvalidOperationException(); }

            if (m_channel == null) { throw new InvalidOperationException(); }

            #endregion
            // The outcome arrives later through OnMessageSent, OnSendMessageTimeout or
            // OnSendMessageError.
            m_channel.BeginSend(sendTimeout, Binding.MessageVersion, messageBody);
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Drops both references without closing them and leaves m_state unchanged.
            if (m_channelFactory != null)
            {
                m_channelFactory.Release();
                m_channelFactory = null;
            }

            if (m_channel != null)
            {
                m_channel.Release();
                m_channel = null;
            }
        }

        #endregion

        #region - [Method] 私有方法 -

        private void OnFactoryOpened(IDuplexSessionChannel channel)
        {
            // The open handlers are removed first, so the factory's shared OnError can later go to
            // the close handlers without also reaching these.
            RemoveFactoryDelegatesOnOpen(m_channelFactory);

            // If BeginClose has run in the meantime, the raw channel is neither wrapped nor
            // opened.
            if (m_state != CommunicationState.Opening) { return; }

            m_channel = new DuplexChannel(channel);
            m_channel.OnOpened += OnChannelOpened;
            m_channel.OnOpenTimeout += OnChannelOpenTimeout;
            m_channel.OnError += OnChannelOpenError;
            m_channel.BeginOpen(ChannelOpenTimeout);
        }

        private void OnFactoryOpenTimeout()
        {
            RemoveFactoryDelegatesOnOpen(m_channelFactory);

            if (m_state != CommunicationState.Opening) { return; }

            // An open timeout ends in Closed and an open error ends in Faulted; neither state
            // allows BeginOpen or BeginClose again.
            m_state = CommunicationState.Closed;

            if (OnOpenTimeout != null) { OnOpenTimeout(); }
        }

        private void OnFactoryOpenError(Exception obj)
        {
            RemoveFactoryDelegatesOnOpen(m_channelFactory);

            if (m_state != CommunicationState.Opening) { return; }

            m_state = CommunicationState.Faulted;

            if (OnOpenError != null) { OnOpenError(); }
        }

        private void OnChannelOpened()
        {
            RemoveChannelDelegatesOnOpen(m_channel);

            if (m_state != CommunicationState.Opening) { return; }

            // The state becomes Opened before OnOpened fires, so SendMessage already works inside
            // a subscriber's handler.
            m_state = CommunicationState.Opened;

            m_channel.OnMessageReceived += OnChannelMessageReceived;
            m_channel.OnMessageSent += OnChannelMessageSent;
            m_channel.OnSendMessageTimeout += OnChannelSendMessageTimeout;
            m_channel.OnReceiveError += OnChannelReceiveError;
            m_channel.OnSendError += OnChannelSendError;
            // Receiving starts before subscribers are told the connection is open, so incoming
            // messages are forwarded from this point on.
            m_channel.BeginReceive();

            #region 事件触发

            if (OnOpened != null) { OnOpened(); }

            #endregion
        }

        private void OnChannelOpenTimeout()
        {
            RemoveChannelDelegatesOnOpen(m_channel);
            if (m_state != CommunicationState.Opening) { return; }

            m_state = CommunicationState.Closed;

            if (OnOpenTimeout != null) { OnOpenTimeout(); }
        }

        private void OnChannelOpenError(Exception obj)
        {
            RemoveChannelDelegatesOnOpen(m_channel);

            if (m_state != CommunicationState.Opening) { return; }

            m_state = CommunicationState.Faulted;

            if (OnOpenError != null) { OnOpenError(); }
        }

        private void CloseChannel(TimeSpan channelCloseTimeout)
        {
            // The message handlers are detached before closing, so no send or receive events are
            // forwarded once Closing has begun.
            m_channel.OnMessageReceived -= OnChannelMessageReceived;
            m_channel.OnMessageSent -= OnChannelMessageSent;
            m_channel.OnSendMessageTimeout -= OnChannelSendMessageTimeout;
            m_channel.OnReceiveError -= OnChannelReceiveError;
            m_channel.OnSendError -= OnChannelSendError;

            // The close handlers are attached only now, after the open handlers were removed, so
            // the channel's OnError reaches OnChannelCloseError and not an open handler.
            m_channel.OnClosed += OnChannelClosed;
            m_channel.OnCloseTimeout += OnChannelCloseTimeout;
            m_channel.OnError += OnChannelCloseError;
            m_channel.BeginClose(channelCloseTimeout);
        }

        private void OnChannelClosed()
        {
            RemoveChannelDelegatesOnClose(m_channel);

            if (m_state != CommunicationState.Closing) { return; }

            m_channel = null;
            // The factory is closed next, with its own timeout; OnClosed is raised only when that
            // finishes.
            CloseFactory(m_factoryCloseTimeout);
        }

        private void OnChannelCloseTimeout()
        {
            RemoveChannelDelegatesOnClose(m_channel);

            if (m_state != CommunicationState.Closing) { return; }

            m_channel = null;

            #region 事件触发

            // The factory close still follows. Subscribers may therefore see OnCloseTimeout
            // followed by OnClosed, or OnCloseTimeout twice if the factory close also times out.
            if (OnCloseTimeout != null) { OnCloseTimeout(); }

            #endregion

            CloseFactory(m_factoryCloseTimeout);
        }

        private void OnChannelCloseError(Exception obj)
        {
            RemoveChannelDelegatesOnClose(m_channel);

            if (m_state != CommunicationState.Closing) { return; }

            m_channel = null;

            #region 事件触发

            if (OnCloseError != null) { OnCloseError(); }

            #endregion

            // As with a timeout, OnCloseError comes first and the factory close may then raise
            // OnClosed, OnCloseTimeout or OnCloseError.
            CloseFactory(m_factoryCloseTimeout);
        }

        private void CloseFactory(TimeSpan factoryCloseTimeout)
        {
            if (m_channelFactory == null)
            {
                m_state = CommunicationState.Closed;

                if (OnClosed != null) { OnClosed(); }
            }
            else
            {
                // If the factory open never completed, its open handlers are still attached.
                // OnFactoryOpenError then also receives OnError, but it returns because the state
                // is Closing.
                m_channelFactory.OnClosed += OnFactoryClosed;
                m_channelFactory.OnCloseTimeout += OnFactoryCloseTimeout;
                m_channelFactory.OnError += OnFactoryCloseError;
                m_channelFactory.BeginClose(factoryCloseTimeout);
            }
        }

        private void OnFactoryClosed()
        {
            RemoveFactoryDelegatesOnClose(m_channelFactory);

            if (m_state != CommunicationState.Closing) { return; }

            // Every factory close outcome drops the factory and ends in Closed, whether the
            // factory closed cleanly, timed out or failed; only the event raised differs.
            m_channelFactory = null;
            m_state = CommunicationState.Closed;

            if (OnClosed != null) { OnClosed(); }
        }

        private void OnFactoryCloseTimeout()
        {
            RemoveFactoryDelegatesOnClose(m_channelFactory);

            if (m_state != CommunicationState.Closing) { return; }

            m_channelFactory = null;
            m_state = CommunicationState.Closed;

            #region 事件触发

            if (OnCloseTimeout != null) { OnCloseTimeout(); }

            #endregion
        }

        private void OnFactoryCloseError(Exception obj)
        {
            RemoveFactoryDelegatesOnClose(m_channelFactory);

            if (m_state != CommunicationState.Closing) { return; }

            m_channelFactory = null;
            m_state = CommunicationState.Closed;

            #region 事件触发

            if (OnCloseError != null) { OnCloseError(); }

            #endregion
        }

        /// <summary>
        /// These forwarders connect channel events to the base class events; they are attached in
        /// OnChannelOpened and detached in CloseChannel.
        /// </summary>
        private void OnChannelMessageSent(MessageBody messageBody)
        {
            RaiseOnMessageSent(messageBody);
        }

        private void OnChannelSendMessageTimeout(MessageBody messageBody)
        {
            RaiseOnSendMessageTimeout(messageBody);
        }

        private void OnChannelSendError(Exception e, MessageBody messageBody)
        {
            RaiseOnSendMessageError(e, messageBody);
        }

        private void OnChannelMessageReceived(MessageBody messageBody)
        {
            RaiseOnMessageReceived(messageBody);
        }

        private void OnChannelReceiveError(Exception e)
        {
            RaiseOnReceiveMessageError(e);
        }

        /// <summary>
        /// Removing a handler that is not attached has no effect, so these helpers can run in any
        /// callback without tracking which handlers remain.
        /// </summary>
        private void RemoveFactoryDelegatesOnOpen(ChannelFactory channelFactory)
        {
            channelFactory.OnOpened -= OnFactoryOpened;
            channelFactory.OnOpenTimeout -= OnFactoryOpenTimeout;
            channelFactory.OnError -= OnFactoryOpenError;
        }

        private void RemoveFactoryDelegatesOnClose(ChannelFactory channelFactory)
        {
            channelFactory.OnClosed -= OnFactoryClosed;
            channelFactory.OnCloseTimeout -= OnFactoryCloseTimeout;
            channelFactory.OnError -= OnFactoryCloseError;
        }

        private void RemoveChannelDelegatesOnOpen(DuplexChannel channel)
        {
            channel.OnOpened -= OnChannelOpened;
            channel.OnOpenTimeout -= OnChannelOpenTimeout;
            channel.OnError -= OnChannelOpenError;
        }

        private void RemoveChannelDelegatesOnClose(DuplexChannel channel)
        {
            // Detaches from m_channel rather than from the parameter; every caller passes
            // m_channel, so both refer to the same object.
            m_channel.OnClosed -= OnChannelClosed;
            m_channel.OnCloseTimeout -= OnChannelCloseTimeout;
            m_channel.OnError -= OnChannelCloseError;
        }

        #endregion

        #endregion
    }
}
