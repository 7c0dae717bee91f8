using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using V5LiteConnection.Messages;

namespace V5LiteConnection
{
    /// <summary>
    /// Duplex类型的SessionChannel和requestChanel.
    /// </summary>
    internal class DuplexChannel
    {
        /// <summary>
        /// 接收Open成功标示.
        /// </summary>
        public event Action OnOpened;

        /// <summary>
        /// Open Time Out.
        /// </summary>
        public event Action OnOpenTimeout;

        /// <summary>
        /// Comunication发送异常
        /// </summary>
        public event Action<Exception> OnError;

        /// <summary>
        /// 接送关闭命令.
        /// </summary>
        public event Action OnClosed;

        /// <summary>
        /// 关闭超时.
        /// </summary>
        public event Action OnCloseTimeout;

        /// <summary>
        /// SendMessage.
        /// </summary>
        public event Action<MessageBody> OnMessageSent;

        /// <summary>
        /// 发送消息超时.
        /// </summary>
        public event Action<MessageBody> OnSendMessageTimeout;

        /// <summary>
        /// 接收到消息.
        /// </summary>
        public event Action<MessageBody> OnMessageReceived;

        /// <summary>
        /// 接收消息时发生异常
        /// </summary>
        public event Action<Exception> OnReceiveError;

        /// <summary>
        /// 发送消息时发送异常
        /// </summary>
        public event Action<Exception, MessageBody> OnSendError;

        /// <summary>
        /// Set once in the constructor and cleared only by Release.
        /// </summary>
        private IDuplexSessionChannel m_channel;

        /// <summary>
        /// 初始化DuplexChannel.传入的Session为完成会话协商的且State为Created状态.
        /// </summary>
        /// <param name="channel"></param>
        public DuplexChannel(IDuplexSessionChannel channel)
        {
            // The channel is required. A null value raises ArgumentException, not
            // ArgumentNullException.
            if(channel == null)
            {
                throw new ArgumentException("Channel is null.");
            }

            // Only an unopened channel is accepted, because BeginOpen must be the first operation
            // on it.
            if(channel.State != CommunicationState.Created)
            {
                throw new InvalidOperationException("Channel State is not [Created].");
            }

            this.m_channel = channel;
        }

        /// <summary>
        /// SessionChannel操作.开始初始化会话.
        /// </summary>
        public void BeginOpen(TimeSpan openTimeout)
        {
            // Timeouts and communication errors that happen while starting the open are reported
            // through events instead of being thrown. Other exceptions still reach the caller.
            try
            {
                m_channel.BeginOpen(openTimeout, OpenCallback, null);
            }
            catch (TimeoutException)
            {
                RaiseOnOpenTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
        }

        /// <summary>
        /// SessionChannel操作.开始关闭会话.
        /// </summary>
        public void BeginClose(TimeSpan closeTimeout)
        {
            try
            {
                m_channel.BeginClose(closeTimeout, CloseCallback, null);
            }
            catch (TimeoutException)
            {
                // Close is one-shot, so on any failure the channel is aborted to free it before
                // the event is raised or the exception is rethrown.
                m_channel.Abort();
                RaiseOnCloseTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                m_channel.Abort();
                RaiseOnErrorEvent(ex);
            }
            catch (Exception ex)
            {
                m_channel.Abort();
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        /// <summary>
        /// IDuplexSessionChannel操作,开始发送Request.
        /// </summary>
        /// <param name="sendTimeout"></param>
        /// <param name="messageBody"></param>
        public void BeginSend(TimeSpan sendTimeout, MessageVersion version, MessageBody messageBody)
        {
            // Every message uses the fixed action "send", and the MessageVersion must match the
            // channel's binding encoder.
            Message request = Message.CreateMessage(version, "send", messageBody);
            try
            {
                // The message body is passed as the async state so that SendCallback can hand the
                // same object to OnMessageSent.
                m_channel.BeginSend(request, sendTimeout, SendCallback, messageBody);
            }
            catch (TimeoutException)
            {
                if (OnSendMessageTimeout != null)
                {
                    OnSendMessageTimeout(messageBody);
                }
            }
            catch(CommunicationException ex)
            {
                RaiseSendErrorEvent(ex, messageBody);
            }
        }

        /// <summary>
        /// IDuplexSessionChannel操作,开始接收Response.
        /// </summary>
        public void BeginReceive()
        {
            try
            {
                // Call this only after OnOpened. ReceiveCallback ignores completions unless the
                // channel is Opened.
                m_channel.BeginReceive(ReceiveCallback, null);
            }
            catch (CommunicationException ex)
            {
                RaiseReceiveErrorEvent(ex);
            }
        }

        /// <summary>
        /// 释放引用.
        /// </summary>
        public void Release()
        {
            // After this, any public method throws NullReferenceException. A pending receive
            // callback sees the null and stops.
            m_channel = null;
        }

        private void OpenCallback(IAsyncResult ar)
        {
            try
            {
                // EndOpen rethrows the failure of the async open here, on the callback thread, so
                // it is mapped to the same events as a synchronous failure.
                m_channel.EndOpen(ar);
                if (OnOpened != null)
                {
                    OnOpened();
                }
            }
            catch (TimeoutException)
            {
                RaiseOnOpenTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                RaiseOnErrorEvent(ex);
            }
        }

        private void CloseCallback(IAsyncResult ar)
        {
            try
            {
                m_channel.EndClose(ar);
                if (OnClosed != null)
                {
                    OnClosed();
                }
            }
            catch (TimeoutException)
            {
                m_channel.Abort();
                RaiseOnCloseTimeoutEvent();
            }
            catch (CommunicationException ex)
            {
                m_channel.Abort();
                RaiseOnErrorEvent(ex);
            }
            catch (Exception ex)
            {
                m_channel.Abort();
                // No caller can catch an exception on the callback thread, so it is raised as OnError.
                RaiseOnErrorEvent(ex);
            }
        }

        /// <summary>
        /// EndSend rethrows a send that fails or times out after it has started, so it is mapped to
        /// the same events as in BeginSend. Nothing is done once Release has cleared the channel;
        /// the channel is read once, so a Release during the callback does not clear it here.
        /// The body comes back through AsyncState, which BeginSend sets.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            MessageBody messageBody = ar.AsyncState as MessageBody;
            IDuplexSessionChannel channel = m_channel;
            if (channel != null)
            {
                try
                {
                    channel.EndSend(ar);
                    if (OnMessageSent != null)
                    {
                        OnMessageSent(messageBody);
                    }
                }
                catch (TimeoutException)
                {
                    if (OnSendMessageTimeout != null)
                    {
                        OnSendMessageTimeout(messageBody);
                    }
                }
                catch (CommunicationException ex)
                {
                    RaiseSendErrorEvent(ex, messageBody);
                }
            }
        }

        /// <summary>
        /// Runs on a WCF I/O thread. It does nothing once Release has cleared the channel or the
        /// channel has left Opened, so receiving stops after a close and no error event is raised
        /// for it. The channel is read once, so a Release on another thread during the callback
        /// does not clear it here.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            IDuplexSessionChannel channel = m_channel;
            if (channel != null && channel.State == CommunicationState.Opened)
            {
                try
                {
                    // A null message from EndReceive is turned into a CommunicationException, so
                    // it is reported through OnReceiveError like a transport failure.
                    Message reply = channel.EndReceive(ar);
                    if (reply == null)
                    {
                        throw new CommunicationException("Message is null.");
                    }
                    MessageBody body = reply.GetBody<MessageBody>();

                    if (OnMessageReceived != null)
                    {
                        OnMessageReceived(body);
                    }
                    //继续下一个消息的接收.
                    channel.BeginReceive(ReceiveCallback, null);
                }
                catch (CommunicationException ex)
                {
                    RaiseReceiveErrorEvent(ex);
                }
                catch (SerializationException ex)
                {
                    // A body that is not a MessageBody is a receive error too; receiving stops.
                    RaiseReceiveErrorEvent(ex);
                }
            }
        }

        private void RaiseSendErrorEvent(Exception ex, MessageBody messageBody)
        {
            if (OnSendError != null)
            {
                OnSendError(ex, messageBody);
            }
        }

        private void RaiseReceiveErrorEvent(Exception e)
        {
            if (OnReceiveError != null)
            {
                OnReceiveError(e);
            }
        }

        private void RaiseOnErrorEvent(Exception e)
        {
            if (OnError != null)
            {
                OnError(e);
            }
        }

        private void RaiseOnOpenTimeoutEvent()
        {
            if (OnOpenTimeout != null)
            {
                OnOpenTimeout();
            }
        }

        private void RaiseOnCloseTimeoutEvent()
        {
            if (OnCloseTimeout != null)
            {
                OnCloseTimeout();
            }
        }
    }
}
