using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using V5LiteConnection;
using V5LiteConnection.Messages;
using Xunit;

namespace V5Lite.Tests.Connection
{
    public class MessageBodyTests
    {
        // The wire form that DuplexChannel sends: a message created from the body, read back with GetBody.
        private static MessageBody RoundTrip(MessageBody body)
        {
            Message message = Message.CreateMessage(new NetNamedPipeBinding().MessageVersion, "send", body);
            // Buffering serializes the body, and the copy is read back as a separate message, so
            // only what survives serialization reaches the asserts. int.MaxValue sets no cap on
            // the buffer.
            var buffer = message.CreateBufferedCopy(int.MaxValue);
            return buffer.CreateMessage().GetBody<MessageBody>();
        }

        [Fact]
        public void ConnectionInfoResponceKeepsTypeTokenAndPortalUri()
        {
            MessageBody received = RoundTrip(MessageBody.ConferenceConnectionInfoResponce("tok-1", "https://portal.example/"));

            Assert.Equal(MessageTypes.ConferenceConnectionInfoResponce, received.Type);
            Assert.Equal("tok-1", received.Parameters[MessageParameterKeys.TOKEN]);
            Assert.Equal("https://portal.example/", received.Parameters[MessageParameterKeys.PORTAL_URI]);
        }

        [Fact]
        public void BodyWithoutParametersHasEmptyDictionaryAfterRoundTrip()
        {
            MessageBody received = RoundTrip(MessageBody.ExitOrder());

            Assert.Equal(MessageTypes.ExitOrder, received.Type);
            // A body with no parameters must still come back with a dictionary, never null.
            Assert.NotNull(received.Parameters);
            Assert.Empty(received.Parameters);
        }
    }

    public class ConnectionRuleTests
    {
        [Fact]
        public void ServerConnectionRejectsBlankAddress()
        {
            Assert.Throws<ArgumentException>(() => new ServerConnection(null));
            // Whitespace counts as blank, as well as null.
            Assert.Throws<ArgumentException>(() => new ServerConnection(" "));
        }

        [Fact]
        public void SendAndCloseBeforeOpenThrow()
        {
            var server = new ServerConnection("pipe-1");
            var client = new ClientConnection("pipe-1");

            // Use before open throws at once in the caller, not later through an event.
            Assert.Throws<InvalidOperationException>(() => server.SendMessage(TimeSpan.FromSeconds(1), MessageBody.ExitOrder()));
            Assert.Throws<InvalidOperationException>(() => server.BeginClose());
            Assert.Throws<InvalidOperationException>(() => client.SendMessage(TimeSpan.FromSeconds(1), MessageBody.ExitOrder()));
            Assert.Throws<InvalidOperationException>(() => client.BeginClose());
        }
    }
}
