/*
 * Builds a raw statistics block in zeroed low memory at the offsets the native struct uses, raises
 * it through the recorder's sink and checks the managed object that reaches the listener. Texts,
 * flags and counters go to fixed offsets, and the assertions tie each offset to a managed field;
 * the -1 and -5 written here show how signed words convert. The second test relies on zeroed
 * memory alone to give empty lists.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    /// <summary>
    /// The native side hands the statistics as one fixed block of sub-structs at fixed offsets;
    /// the participant block is a set of parallel arrays with its count at 9048.
    /// </summary>
    public unsafe class StatisticsTests
    {
        /// <summary>
        /// Participants is where the participant block starts; ParticipantStats is the statistics
        /// list, with its count at +4 and 432-byte entries from +8.
        /// </summary>
        private const int Participants = 1688, ParticipantStats = 10816;
        private readonly NoticeRecorder m_rec = new NoticeRecorder();

        private static void Put(byte* at, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text + "\0");
            Marshal.Copy(bytes, 0, (IntPtr)at, bytes.Length);
        }

        /// <summary>
        /// Returns the first argument the recorder keeps for OnConferenceStatisticsNotice; each
        /// raise replaces the one before.
        /// </summary>
        private V5ConferenceStatisticsAllInfoCli Raise(byte* block)
        {
            Module1.RaiseConferenceStatisticsNotice(m_rec.Sink, (V5ConferenceStatisticsAllInfo_tag*)block);
            return (V5ConferenceStatisticsAllInfoCli)m_rec.Arg("OnConferenceStatisticsNotice");
        }

        [Fact]
        public void StatisticsNoticeConvertsConnectivityMediaAndParticipants()
        {
            // 11688 bytes: the list header plus two 432-byte entries, 10816 + 8 + 864.
            byte* b = LowMemory.Alloc(ParticipantStats + 8 + 2 * 432);
            byte* c = b + 80;
            string[] texts = { "server.example", "8443", "vm-7", "ユーザー名", "portal.example", "5.1.0", "tokyo",
                "proxy.example", "3128", "client.example", "rproxy.example", "443" };
            // Offsets within the connectivity part at b + 80, paired by index with texts; for
            // example 8443 goes to c + 192.
            int[] at = { 0, 192, 201, 265, 455, 583, 839, 879, 1007, 1016, 1068, 1196 };
            for (int k = 0; k < at.Length; k++)
                Put(c + at[k], texts[k]);
            // A nonzero byte such as 2 reads as serverSecured true; the -1 below reads back as
            // proxyType uint.MaxValue.
            c[200] = 2;
            *(int*)(c + 1064) = -1;
            Put(b + 1288, "Talking");
            int* media = (int*)(b + 1672);
            media[0] = 11; media[1] = 12; media[2] = 13; media[3] = 14;
            // Only participant 1 is filled: name slots are 64 bytes from p, URI slots 257 bytes
            // from p + 1536, and the fourteen counters are arrays 96 bytes apart from p + 7704, so
            // index 1 sits at +4 in each; participant 0 stays zero and reads as an empty name.
            byte* p = b + Participants;
            *(int*)(p + 9048) = 2;
            Put(p + 64, "Hanako");
            Put(p + 1536 + 257, "uri:hanako");
            for (int k = 0; k < 14; k++)
                *(int*)(p + 7704 + k * 96 + 4) = 100 + k;
            *(int*)(b + 10740 + 60) = 9;
            *(int*)(b + 10804 + 8) = 30;
            *(int*)(b + ParticipantStats + 4) = 2;
            // Entry 1 of the statistics list: uri at 0, name at 257, signed xPos at 388, then
            // height, receive rate and displayed frame rate at 400, 404 and 428.
            byte* d = b + ParticipantStats + 8 + 432;
            Put(d, "uri:taro");
            Put(d + 257, "Taro");
            *(int*)(d + 388) = -5;
            *(int*)(d + 400) = 720;
            *(int*)(d + 404) = 512;
            *(int*)(d + 428) = 25;

            var s = Raise(b);
            var n = s.connectivity;
            Assert.Equal(texts, new[] { n.serverAddress, n.serverPort, n.vmIdentity, n.userName, n.portalAddress, n.portalVersion,
                n.locationTag, n.vidyoProxyAddress, n.vidyoProxyPort, n.clientExternalIPAddress, n.reverseProxyAddress, n.reverseProxyPort });
            Assert.True(n.serverSecured);
            Assert.False(n.guestLogin);
            Assert.Equal(uint.MaxValue, n.proxyType);
            Assert.Equal("Talking", s.sessionDisplayInfo.sessionDisplayText);
            Assert.Equal(new[] { 11u, 12u, 13u, 14u }, new[] { s.mediaInfo.numIFrames, s.mediaInfo.numFirs, s.mediaInfo.numNacks, s.mediaInfo.mediaRTT });
            Assert.Equal(9u, s.rateShaperInfo.numDroppedAppPriorityRetransmit);
            Assert.Equal(30u, s.frameRateInfo.sendFrameRate);

            Assert.Equal(2, s.participantInfo.Length);
            var q = s.participantInfo[1];
            Assert.Equal("Hanako", q.Name);
            Assert.Equal("uri:hanako", q.URI);
            Assert.Equal(new uint[] { 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113 },
                new[] { q.bytesRcvd, q.numFirsSent, q.numNacksSent, q.numDistinctNacksSent, q.receivedFrameRate, q.decodedFrameRate,
                    q.displayedFrameRate, q.receivedPacketRate, q.receivedBpsVideo, q.receivedBpsAudio, q.receivedWidth,
                    q.receivedHeight, q.receivedBytesVideo, q.receivedBytesAudio });
            Assert.Equal("", s.participantInfo[0].Name);

            var e = s.participantStatisticsList.statistics;
            Assert.Equal(2, e.Length);
            Assert.Equal(new[] { "uri:taro", "Taro" }, new[] { e[1].uri, e[1].name });
            Assert.Equal(-5, e[1].videoResolution.xPos);
            Assert.Equal(720u, e[1].videoResolution.height);
            Assert.Equal(512u, e[1].videoKBitsPerSecRecv);
            Assert.Equal(25u, e[1].videoDisplayedFrameRate);
        }

        [Fact]
        public void ZeroCountsGiveEmptyParticipantLists()
        {
            // Just the header area, all zero, so both participant counts are 0.
            var s = Raise(LowMemory.Alloc(ParticipantStats + 8));
            Assert.Empty(s.participantInfo);
            Assert.Empty(s.participantStatisticsList.statistics);
        }
    }
}
