using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using V5LiteConnection;
using V5LiteConnection.Messages;
using V5LiteHelper;
using Xunit;

namespace V5Lite.Tests.Helper
{
    public class ConferenceStartTests
    {
        /// <summary>
        /// Private members are reached by name, so renaming any member named in these tests breaks
        /// them only at run time.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Field(object target, string name) => target.GetType().GetField(name, Private).GetValue(target);

        private static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, Private).Invoke(target, args);

        [Fact]
        public void BlankTokenOrPortalUriIsRejectedBeforeAnythingStarts()
        {
            var manager = new ConferenceApplicationsManager();
            var app = new ConferenceApplication();
            // Empty, whitespace, null and tab are all blank, in either argument.
            foreach (var (token, portalURI) in new[] { ("", "https://portal.example"), (" ", "https://portal.example"), ("token", null), ("token", "\t") })
            {
                Assert.Throws<ArgumentException>(() => manager.StartNewConference(token, portalURI));
                Assert.Throws<ArgumentException>(() => app.Start(token, portalURI));
            }
            Assert.False(manager.IsAlive);
            Assert.False(app.IsAlive);
            // Rejection comes before any state is set.
            Assert.Null(app.Token);
        }

        // The pipe can't open here, so the tests below set up what Start leaves behind and raise the
        // connection's events through the handlers that the program wires.
        [Fact]
        public void SendTimeoutReachesTheOwnerAsConnectionError()
        {
            var app = new ConferenceApplication();
            var connection = new ServerConnection("pipe-timeout");
            typeof(ConferenceApplication).GetField("m_serverConnection", Private).SetValue(app, connection);
            Call(app, "OnServerConnectionOpened");
            Exception error = null;
            app.ConnectionError += (sender, e) => error = e;

            Call(connection, "RaiseOnSendMessageTimeout", MessageBody.ExitOrder());

            Assert.Contains("Timeout", error.Message);
        }

        [Fact]
        public void MeetingThatFailedToStartIsKilledAndReleased()
        {
            var manager = new ConferenceApplicationsManager();
            var running = new ConferenceApplication();
            // sleep is found through PATH, so this test needs a system that has that command.
            var process = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
            // Exited is raised only while EnableRaisingEvents is on.
            process.EnableRaisingEvents = true;
            process.Exited += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), running, "OnProcessExited");
            typeof(ConferenceApplication).GetField("m_process", Private).SetValue(running, process);
            // A client that has already exited, its exit handled before the start failed.
            var exited = new ConferenceApplication();
            var list = (List<ConferenceApplication>)Field(manager, "m_conferenceApplications");
            list.AddRange(new[] { running, exited });

            Call(manager, "OnConferenceStartError", running);
            // This one has no process to kill, yet it must still leave the list.
            Call(manager, "OnConferenceStartError", exited);

            // Removal follows the Exited event on another thread, so the list is polled for up to
            // 10 s (100 × 100 ms).
            for (int i = 0; i < 100 && list.Count > 0; i++)
                Thread.Sleep(100);
            Assert.True(process.HasExited);
            Assert.Empty(list);
        }
    }
}
