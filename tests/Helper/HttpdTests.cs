using System.Net;
using System.Net.Sockets;
using libv5litehttpdwrapper;
using V5LiteHelper;
using Xunit;

namespace V5Lite.Tests.Helper
{
    public class HttpdTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void AliveCheckAnswersIdleAndBadJoinIsRejected()
        {
            // App wires these the same way: the manager is the sink's status, the sink the server's.
            var httpd = new HttpdWrapper(new V5HttpdEventSinkCli(new ConferenceApplicationsManager()));
            int port = FreePort();
            httpd.HTTPDStart(port);
            try
            {
                using (var client = new WebClient())
                {
                    Assert.Equal("2", client.DownloadString("http://localhost:" + port + "/alive"));

                    // Without a portal URI the request never reaches the sink (whose join needs the WPF dispatcher).
                    var error = Assert.Throws<WebException>(() => client.DownloadString("http://localhost:" + port + "/join?token=t"));
                    Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)error.Response).StatusCode);
                }
            }
            finally
            {
                httpd.HTTPDStop();
            }
        }
    }
}
