using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using V5LiteConnection;
using V5LiteConnection.Messages;
using Xunit;

namespace V5Lite.Tests.Connection
{
    /// <summary>
    /// A session channel in memory: each Begin call completes at once on the caller's thread, as an
    /// I/O callback would, and a receive with nothing queued stays pending.
    /// </summary>
    internal class MemoryChannel : IDuplexSessionChannel
    {
        public Queue<Message> Incoming = new Queue<Message>();
        public Exception SendFailure, CloseFailure;
        public bool Aborted;
        public CommunicationState State { get; set; } = CommunicationState.Created;

        private static IAsyncResult Complete(AsyncCallback callback, object state)
        {
            // An unstarted Task serves only as an IAsyncResult carrying the caller's state. It
            // never runs, and IsCompleted and CompletedSynchronously stay false on it.
            IAsyncResult result = new System.Threading.Tasks.Task(_ => { }, state);
            // The callback runs before Begin returns, so every End call, and any failure it
            // throws, happens inside the test's own call.
            callback(result);
            return result;
        }

        public IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state) => Complete(callback, state);
        public void EndOpen(IAsyncResult result) => State = CommunicationState.Opened;
        public IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state) => Complete(callback, state);
        /// <summary>
        /// A failing close leaves State unchanged.
        /// </summary>
        public void EndClose(IAsyncResult result) { if (CloseFailure != null) throw CloseFailure; State = CommunicationState.Closed; }
        public void Abort() => Aborted = true;
        public IAsyncResult BeginSend(Message message, TimeSpan timeout, AsyncCallback callback, object state) => Complete(callback, state);
        public void EndSend(IAsyncResult result) { if (SendFailure != null) throw SendFailure; }
        /// <summary>
        /// With nothing queued, null is returned and no callback ever runs, so the receive stays
        /// pending and the chain of receives stops here.
        /// </summary>
        public IAsyncResult BeginReceive(AsyncCallback callback, object state) => Incoming.Count > 0 ? Complete(callback, state) : null;
        /// <summary>
        /// This is never reached with an empty queue, since BeginReceive completes only when a
        /// message waits.
        /// </summary>
        public Message EndReceive(IAsyncResult result) => Incoming.Dequeue();

        /// <summary>
        /// The members below throw, so a test fails if the code under test reaches any of them.
        /// </summary>
        public IDuplexSession Session => throw new NotImplementedException();
        public EndpointAddress LocalAddress => throw new NotImplementedException();
        public EndpointAddress RemoteAddress => throw new NotImplementedException();
        public Uri Via => throw new NotImplementedException();
        public event EventHandler Closed, Closing, Faulted, Opened, Opening;
        public T GetProperty<T>() where T : class => null;
        public void Open() => throw new NotImplementedException();
        public void Open(TimeSpan timeout) => throw new NotImplementedException();
        public IAsyncResult BeginOpen(AsyncCallback callback, object state) => throw new NotImplementedException();
        public void Close() => throw new NotImplementedException();
        public void Close(TimeSpan timeout) => throw new NotImplementedException();
        public IAsyncResult BeginClose(AsyncCallback callback, object state) => throw new NotImplementedException();
        public void Send(Message message) => throw new NotImplementedException();
        public void Send(Message message, TimeSpan timeout) => throw new NotImplementedException();
        public IAsyncResult BeginSend(Message message, AsyncCallback callback, object state) => throw new NotImplementedException();
        public Message Receive() => throw new NotImplementedException();
        public Message Receive(TimeSpan timeout) => throw new NotImplementedException();
        public IAsyncResult BeginReceive(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotImplementedException();
        public bool TryReceive(TimeSpan timeout, out Message message) => throw new NotImplementedException();
        public IAsyncResult BeginTryReceive(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotImplementedException();
        public bool EndTryReceive(IAsyncResult result, out Message message) => throw new NotImplementedException();
        public bool WaitForMessage(TimeSpan timeout) => throw new NotImplementedException();
        public IAsyncResult BeginWaitForMessage(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotImplementedException();
        public bool EndWaitForMessage(IAsyncResult result) => throw new NotImplementedException();
    }

    /// <summary>
    /// What the I/O callbacks do with failures that surface only when the operation ends.
    /// </summary>
    public class DuplexChannelTests
    {
        private static readonly MessageVersion Version = new NetNamedPipeBinding().MessageVersion;

        private static DuplexChannel Opened(MemoryChannel channel)
        {
            var duplex = new DuplexChannel(channel);
            // Opening completes synchronously here, so the channel is open when this returns.
            duplex.BeginOpen(TimeSpan.FromSeconds(1));
            return duplex;
        }

        [Fact]
        public void SendThatFailsAfterItStartedIsNotReportedAsSent()
        {
            var channel = new MemoryChannel();
            var duplex = Opened(channel);
            var log = new List<string>();
            duplex.OnMessageSent += body => log.Add("sent " + body.Type);
            duplex.OnSendMessageTimeout += body => log.Add("timeout " + body.Type);
            duplex.OnSendError += (e, body) => log.Add("error " + body.Type);

            duplex.BeginSend(TimeSpan.FromSeconds(1), Version, MessageBody.ExitOrder());
            // EndSend reads SendFailure during the next BeginSend, so each failure applies only to
            // the sends made after it is set.
            channel.SendFailure = new TimeoutException();
            duplex.BeginSend(TimeSpan.FromSeconds(1), Version, MessageBody.ShowConnectionStatusOrder());
            channel.SendFailure = new CommunicationException();
            duplex.BeginSend(TimeSpan.FromSeconds(1), Version, MessageBody.ApplyBandWidthSettingsOrder());

            // There is one event per send. A TimeoutException gives the timeout event, a
            // CommunicationException gives the error event, and neither gives OnMessageSent.
            Assert.Equal(new[] { "sent ExitOrder", "timeout ShowConnectionStatusOrder", "error ApplyBandWidthSettingsOrder" }, log);
        }

        [Fact]
        public void UnreadableBodyIsAReceiveError()
        {
            var channel = new MemoryChannel();
            var duplex = Opened(channel);
            var received = new List<MessageTypes>();
            var errors = new List<Exception>();
            duplex.OnMessageReceived += body => received.Add(body.Type);
            duplex.OnReceiveError += errors.Add;

            channel.Incoming.Enqueue(Message.CreateMessage(Version, "send", MessageBody.ExitOrder()));
            channel.Incoming.Enqueue(Message.CreateMessage(Version, "send", "not a message body"));
            // One call handles both queued messages, so each completed receive starts the next
            // one.
            duplex.BeginReceive();
            Assert.Equal(MessageTypes.ExitOrder, Assert.Single(received));
            // The deserialization failure is passed on as is, not wrapped, and the good message
            // before it still arrives.
            Assert.IsType<System.Runtime.Serialization.SerializationException>(Assert.Single(errors));
        }

        [Fact]
        public void CloseThatFailsOtherwiseAbortsAndRaisesOnError()
        {
            var channel = new MemoryChannel { CloseFailure = new InvalidOperationException("close failed") };
            var duplex = Opened(channel);
            Exception error = null;
            duplex.OnError += e => error = e;

            duplex.BeginClose(TimeSpan.FromSeconds(1));

            Assert.True(channel.Aborted);
            // The same object reaches OnError: the close failure is reported unwrapped, and the
            // channel is aborted as well.
            Assert.Same(channel.CloseFailure, error);
        }
    }
}
