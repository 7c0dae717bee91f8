/*
 * Wraps a WCF channel factory for duplex session channels over a named-pipe binding, and reports
 * the results of asynchronous open and close through events instead of exceptions. The factory is
 * built once in the constructor. BeginOpen starts opening it, and once it is open, OpenCallback
 * creates a channel to the stored endpoint and hands it to OnOpened subscribers. BeginClose and
 * CloseCallback close the factory and abort it on any failure. OnError is shared by the open and
 * close phases, so subscribers must tell the phases apart themselves.
 */
namespace V5LiteConnection
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// 提供IDuplexSessionChannel类型通道工厂
    /// </summary>
    internal class ChannelFactory
    {
        #region 字段 属性

        #region - [Fields] 字段 -

        #region - [Field] 公开字段 -

        #endregion

        #region - [Field] 私有字段 -

        /// <summary>
        /// Used only when the channel is created after the factory has opened; the constructor
        /// checks the binding but not this address.
        /// </summary>
        private EndpointAddress m_endpointAddress;
        private NetNamedPipeBinding m_binding;
        /// <summary>
        /// Built once from the binding and reused for opening, channel creation and closing;
        /// Release sets it to null.
        /// </summary>
        private IChannelFactory<IDuplexSessionChannel> m_factory;

        #endregion

        #endregion
         
        #region - [Property] 公开属性 -

        #endregion

        #region - [Property] 私有属性 -

        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// 指定二进制消息类型 传输协议 双工会话型通道工厂 构造函数
        /// </summary>
        /// <param name="binding">二进制消息类型 传输协议</param>
        /// <param name="endpointAddress">终结点地址</param>
        public ChannelFactory(NetNamedPipeBinding binding, EndpointAddress endpointAddress)
        {
            #region 参数检查

            // A null binding is rejected here, before BuildChannelFactory would be called on it.
            if (binding == null) { throw new ArgumentException("binding is null."); }

            #endregion

            m_binding = binding;
            m_endpointAddress = endpointAddress;
            // An empty parameter collection means the factory takes all of its settings from the
            // binding itself.
            m_factory = m_binding.BuildChannelFactory<IDuplexSessionChannel>(new BindingParameterCollection());
        }

        #endregion

        #region 事件

        #region - [Event] 公开事件 -

        /// <summary>
        /// IDuplexSessionChannel类型通道已成功打开事件
        /// </summary>
        public event Action<IDuplexSessionChannel> OnOpened;

        /// <summary>
        /// IDuplexSessionChannel类型通道打开超时事件
        /// </summary>
        public event Action OnOpenTimeout;

        /// <summary>
        /// IDuplexSessionChannel类型通道已成功关闭事件
        /// </summary>
        public event Action OnClosed;

        /// <summary>
        /// IDuplexSessionChannel类型通道关闭超时事件
        /// </summary>
        public event Action OnCloseTimeout;

        /// <summary>
        /// IDuplexSessionChannel类型通道发生IO错误事件
        /// </summary>
        public event Action<Exception> OnError;

        #endregion

        #region - [Event] 私有事件 -

        #endregion

        #endregion

        #region 方法

        #region - [Method] 公开方法 -

        /// <summary>
        /// 开始打开
        /// </summary>
        /// <param name="openTimeout">超时时长</param>
        public void BeginOpen(TimeSpan openTimeout)
        {
            // Only failures thrown while starting the open are caught here, and other exception
            // types reach the caller. Failures during the operation surface later in OpenCallback
            // through EndOpen.
            try
            {
                // No state object is passed, because the callback reads the factory from the
                // field.
                m_factory.BeginOpen(openTimeout, OpenCallback, null);
            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
            catch (TimeoutException)
            {
                RaiseOnOpenTimeoutEvent();
            }
        }

        /// <summary>
        /// 开始关闭
        /// </summary>
        /// <param name="closeTimeout">超时时长</param>
        public void BeginClose(TimeSpan closeTimeout)
        {
            try
            {
                m_factory.BeginClose(closeTimeout, CloseCallback, null);
            }
            catch (CommunicationException ex)
            {
                // Abort forces the factory down at once, so a failed close does not leave it
                // half-closed, and then the failure is reported.
                m_factory.Abort();
                RaiseOnErrorEvent(ex);
            }
            catch (TimeoutException)
            {
                m_factory.Abort();
                RaiseOnCloseTimeoutEvent();
            }
            catch (Exception ex) { m_factory.Abort(); throw ex; }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            // Drops only the reference; the underlying factory is neither closed nor aborted here.
            m_factory = null;
        }
        #endregion

        #region - [Method] 私有方法 -

        private void OpenCallback(IAsyncResult ar)
        {
            try
            {
                // EndOpen rethrows any failure or timeout from the open, and the catch blocks
                // below turn it into an event.
                m_factory.EndOpen(ar);
                // The channel is returned unopened; opening it is left to the OnOpened subscriber.
                var channel = m_factory.CreateChannel(m_endpointAddress);

                // With no subscriber, the created channel is simply dropped.
                if (OnOpened != null)
                {
                    OnOpened(channel);
                }

            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
            catch (TimeoutException)
            {
                RaiseOnOpenTimeoutEvent();
            }
        }

        private void CloseCallback(IAsyncResult ar)
        {
            try
            {
                // EndClose rethrows failures from the close, so OnClosed fires only after a clean
                // close.
                m_factory.EndClose(ar);

                if (OnClosed != null) { OnClosed(); }
            }
            catch (CommunicationException ex)
            {
                // Every failure path here aborts the factory. Unexpected exception types are also
                // reported through OnError, because a callback has no caller to rethrow to.
                m_factory.Abort();
                RaiseOnErrorEvent(ex);
            }
            catch (TimeoutException)
            {
                m_factory.Abort();
                RaiseOnCloseTimeoutEvent();
            }
            catch (Exception ex) { m_factory.Abort(); RaiseOnErrorEvent(ex); }
        }

        /// <summary>
        /// Each raiser checks for subscribers first, so raising an event with none attached does
        /// nothing instead of throwing NullReferenceException.
        /// </summary>
        private void RaiseOnErrorEvent(Exception ex)
        {
            #region 事件触发

            if (OnError != null) { OnError(ex); }

            #endregion
        }

        private void RaiseOnOpenTimeoutEvent()
        {
            #region 事件触发

            if (OnOpenTimeout != null) { OnOpenTimeout(); }

            #endregion
        }

        private void RaiseOnCloseTimeoutEvent()
        {
            #region 事件触发

            if (OnCloseTimeout != null) { OnCloseTimeout(); }

            #endregion
        }

        #endregion

        #endregion
 
    }
}
