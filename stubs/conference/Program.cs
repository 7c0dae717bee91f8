// Stand-in for EVSATOR_Meeting_5_Lite_Conference.exe, the outside conference client that the
// helper's ConferenceApplication starts on every join, which can't be had. It joins no meeting and
// does only what the helper's side of the pipe expects, through the real ClientConnection:
// it connects to the address in args[0], asks for the connection info once opened, prints the
// answer and each order it receives, and on ExitOrder closes the connection and ends its process.
// It ends too when the connection closes or fails to open.
using System;
using System.Threading;

using V5LiteConnection;
using V5LiteConnection.Messages;

namespace V5LiteConference
{
    static class Program
    {
        static readonly TimeSpan SEND_MESSAGE_TIMEOUT = TimeSpan.FromSeconds(10);

        static readonly ManualResetEvent m_ended = new ManualResetEvent(false);
        static ClientConnection m_connection;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: EVSATOR_Meeting_5_Lite_Conference <pipe address>");
                return 1;
            }

            m_connection = new ClientConnection(args[0]);
            m_connection.OnOpened += () => m_connection.SendMessage(SEND_MESSAGE_TIMEOUT, MessageBody.ConferenceConnectionInfoRequest());
            m_connection.OnMessageReceived += OnMessageReceived;
            // The helper closing its side ends the receive loop with an error.
            m_connection.OnReceiveMessageError += e => m_ended.Set();
            m_connection.OnOpenTimeout += () => m_ended.Set();
            m_connection.OnOpenError += () => m_ended.Set();
            m_connection.OnClosed += () => m_ended.Set();
            m_connection.OnCloseTimeout += () => m_ended.Set();
            m_connection.OnCloseError += () => m_ended.Set();
            m_connection.BeginOpen();

            m_ended.WaitOne();
            m_connection.Release();
            return 0;
        }

        static void OnMessageReceived(MessageBody messageBody)
        {
            switch (messageBody.Type)
            {
                case MessageTypes.ConferenceConnectionInfoResponce:
                    Console.WriteLine("token: {0}", messageBody.Parameters[MessageParameterKeys.TOKEN]);
                    Console.WriteLine("portalURI: {0}", messageBody.Parameters[MessageParameterKeys.PORTAL_URI]);
                    break;
                case MessageTypes.ShowConnectionStatusOrder:
                case MessageTypes.ApplyBandWidthSettingsOrder:
                    Console.WriteLine(messageBody.Type);
                    break;
                case MessageTypes.ExitOrder:
                    Console.WriteLine(messageBody.Type);
                    m_connection.BeginClose();
                    break;
                default:
                    break;
            }
        }
    }
}
