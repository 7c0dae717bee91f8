namespace V5LiteConnection
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using V5LiteConnection.Messages;

    /// <summary>
    /// 记法通道抽象基类
    /// </summary>
    public abstract class ConnectionBase
    {
        private NetNamedPipeBinding m_binding;

        /// <summary>
        /// 释放
        /// </summary>
        public abstract void Release();

        /// <summary>
        /// 初始化 <see cref="ConnectionBase" /> 类的新实例
        /// </summary>
        protected ConnectionBase()
        {
            var binding = new NetNamedPipeBinding();
            #region 打开连接时 自动接收消息

            // Receive has no time limit, so a long silence never faults the session.
            binding.ReceiveTimeout = TimeSpan.MaxValue; //无时限接收消息

            #endregion

            // Each connection owns one binding, built in this constructor and shared by its
            // factory and its message version.
            m_binding = binding;
        }

        #region 事件

        #region - [Event] 公开事件 -

        /// <summary>
        /// 已发送消息事件
        /// </summary>
        public event Action<MessageBody> OnMessageSent;

        /// <summary>
        /// 已触发发送消息超时事件
        /// </summary>
        public event Action<MessageBody> OnSendMessageTimeout;

        /// <summary>
        /// 已触发发送消息错误事件
        /// </summary>
        public event Action<Exception, MessageBody> OnSendMessageError;

        /// <summary>
        /// 已接收消息事件
        /// </summary>
        public event Action<MessageBody> OnMessageReceived;

        /// <summary>
        /// 已触发接收消息错误事件
        /// </summary>
        public event Action<Exception> OnReceiveMessageError; 

        #endregion

        #region - [Event] 私有事件 -

        #endregion

        #endregion

        #region 属性 字段

        #region - [Property] 可继承属性 -

        /// <summary>
        /// 用于创建服务器的 Binding
        /// </summary>
        protected NetNamedPipeBinding Binding { get { return m_binding; } }

        #endregion

        #endregion

        #region 方法

        #region - [Method] 保护方法 -

        /// <summary>
        /// 触发已发送消息事件
        /// </summary>
        /// <param name="messageBody"> 已发送消息 </param>
        protected void RaiseOnMessageSent(MessageBody messageBody)
        {
            #region 事件触发

            // A null check stands in for subscribers, so raising an event with no listeners does
            // nothing.
            if (OnMessageSent != null) { OnMessageSent(messageBody); }

            #endregion
        }

        /// <summary>
        /// 触发已触发发送消息超时事件
        /// </summary>
        /// <param name="messageBody"> 已发送消息 </param>
        protected void RaiseOnSendMessageTimeout(MessageBody messageBody)
        {
            #region 事件触发

            if (OnSendMessageTimeout != null) { OnSendMessageTimeout(messageBody); }

            #endregion
        }

        /// <summary>
        /// 触发已触发发送消息错误事件
        /// </summary>
        /// <param name="e"> 异常 </param>
        /// <param name="messageBody"> 已发送消息 </param>
        protected void RaiseOnSendMessageError(Exception e, MessageBody messageBody)
        {
            #region 事件触发

            if (OnSendMessageError != null) { OnSendMessageError(e, messageBody); }

            #endregion
        }

        /// <summary>
        /// 触发已触发接收消息错误事件
        /// </summary>
        /// <param name="e"> 异常 </param>
        protected void RaiseOnReceiveMessageError(Exception e)
        {
            #region 事件触发

            if (OnReceiveMessageError != null) { OnReceiveMessageError(e); }

            #endregion
        }

        /// <summary>
        /// 触发已接收消息事件
        /// </summary>
        /// <param name="messageBody"> 已接收消息 </param>
        protected void RaiseOnMessageReceived(MessageBody messageBody)
        {
            #region 事件触发

            // Received bodies are raised on whatever thread the channel delivers them on; handlers
            // must not assume the UI thread.
            if (OnMessageReceived != null) { OnMessageReceived(messageBody); }

            #endregion
        }

        #endregion

        #region - [Method] 私有方法 -

        #endregion

        #endregion
    }
}
