using System;
using V5LiteHelper;
using Xunit;

namespace V5Lite.Tests.Helper
{
    public class ConferenceStartTests
    {
        [Fact]
        public void BlankTokenOrPortalUriIsRejectedBeforeAnythingStarts()
        {
            var manager = new ConferenceApplicationsManager();
            var app = new ConferenceApplication();
            foreach (var (token, portalURI) in new[] { ("", "https://portal.example"), (" ", "https://portal.example"), ("token", null), ("token", "\t") })
            {
                Assert.Throws<ArgumentException>(() => manager.StartNewConference(token, portalURI));
                Assert.Throws<ArgumentException>(() => app.Start(token, portalURI));
            }
            Assert.False(manager.IsAlive);
            Assert.False(app.IsAlive);
            Assert.Null(app.Token);
        }
    }
}
