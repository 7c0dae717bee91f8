/*
 * NoticeRecorder stands in for the managed conference listener as a RealProxy: every call made
 * through its transparent proxy lands in Invoke, which records the arguments under the method
 * name. Its constructor prepares the native sink that the Raise entry points take as their target.
 * Each test writes a raw native struct into low memory, raises it, and reads back the converted
 * managed object to see which byte or word feeds which field and how nonzero bytes and negative
 * words convert.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using libv5liteWrapper;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    /// <summary>
    /// A conference listener that records the arguments of each call by method name, and the
    /// native conference sink that native code raises its events on.
    /// </summary>
    internal sealed unsafe class NoticeRecorder : RealProxy
    {
        /// <summary>
        /// Keyed by method name, so a later call of the same method replaces the earlier arguments.
        /// </summary>
        public readonly Dictionary<string, object[]> Calls = new Dictionary<string, object[]>();
        /// <summary>
        /// Twelve zeroed bytes: +4 holds the conference sink handle and +8 a GCHandle to a
        /// CliObjectBuilder; offset 0 is not written here.
        /// </summary>
        public readonly V5ConferenceEventSink* Sink = (V5ConferenceEventSink*)LowMemory.Alloc(12);

        public NoticeRecorder() : base(typeof(IV5ConferenceEventSinkCli))
        {
            // The +4 slot is allocated with no target first, then SetConferenceSink attaches this
            // recorder's transparent proxy to the sink.
            Module1.AllocHandle((msclr.ConferenceSinkHandle*)((byte*)Sink + 4), null);
            Module1.SetConferenceSink(Sink, (IV5ConferenceEventSinkCli)GetTransparentProxy());
            *(int*)((byte*)Sink + 8) = GCHandle.ToIntPtr(GCHandle.Alloc(new CliObjectBuilder())).ToInt32();
        }

        /// <summary>
        /// First argument of the latest call; throws KeyNotFoundException if the method was never
        /// called.
        /// </summary>
        public object Arg(string method) => Calls[method][0];

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls[call.MethodName] = call.Args;
            // Answers each call with a null return value and no out arguments.
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }

    public unsafe class SystemNoticeTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own recorder and sink.
        /// </summary>
        private readonly NoticeRecorder m_rec = new NoticeRecorder();

        [Fact]
        public void CpuWarningReadsUsageAndEachFlagAtItsOwnByte()
        {
            // Usage status is the int at offset 0 and the nine flags are single bytes from offset
            // 4; 2 and 255 read as true just like 1.
            byte* raw = LowMemory.Alloc(16);
            *(int*)raw = 2;
            byte[] flags = { 1, 0, 2, 0, 255, 0, 1, 0, 1 };
            Marshal.Copy(flags, 0, (IntPtr)(raw + 4), flags.Length);
            Module1.RaiseCPUUsageWarningInfo(m_rec.Sink, (V5AppCPUWarning_tag*)raw);

            var w = (Quabero.CPUWarning)m_rec.Arg("OnCPUUsageWarningInfo");
            Assert.Equal(2, (int)w.cpuUsageStatus);
            Assert.Equal(new[] { true, false, true, false, true, false, true, false, true },
                new[] { w.reducedToThirtyFps, w.reducedToFifteenFps, w.reducedToSevenFps, w.reducedToThreeFourthResolution,
                    w.reducedToHalfResolution, w.reducedNumberOfDecodeStreams, w.reducedToHalfEncodeFps,
                    w.reducedToThreeFourthEncodeResolution, w.reducedToHalfEncodeResolution });
        }

        [Fact]
        public void StreamAlarmReadsFifteenFlagsInFieldOrder()
        {
            byte* raw = LowMemory.Alloc(16);
            // Fifteen flags, one byte each from offset 0 in field order; 3 and 128 read as true.
            byte[] flags = { 0, 1, 0, 3, 0, 1, 0, 1, 0, 1, 0, 128, 0, 1, 0 };
            Marshal.Copy(flags, 0, (IntPtr)raw, flags.Length);
            Module1.RaiseStreamAlarmInfo(m_rec.Sink, (V5StreamAlarmInfo_teg*)raw);

            var a = (Quabero.StreamAlarmInfo)m_rec.Arg("OnStreamAlarmInfo");
            Assert.Equal(new[] { false, true, false, true, false, true, false, true, false, true, false, true, false, true, false },
                new[] { a.CPUUsage, a.TxBandWidth, a.TxDownSamplingResolutionBandWidth, a.TxDownSamplingFPSBandWidth,
                    a.TxDownSamplingResolutionCPU, a.TxReducedFPSCPU, a.RxSourcesReducedBandWidth, a.LowPowerCPURxSourcesReduced,
                    a.RxFPSReducedCPU, a.RxResolutionReducedCPU, a.RxSourcesReducedCPU, a.GUISafeModeEnabled, a.ACDC,
                    a.PowerSaver, a.UsingProxy });
        }

        [Fact]
        public void ParticipantLimitAndRecordStatusReadTheirWordsInOrder()
        {
            int* limit = (int*)LowMemory.Alloc(12);
            // The -1 in the third word reads back as uint.MaxValue for userLimit.
            limit[0] = 2048; limit[1] = 80; limit[2] = -1;
            Module1.RaiseParticipantLimitInfo(m_rec.Sink, (V5AppParticipantLimit_tag*)limit);
            var l = (Quabero.ParticipantLimit)m_rec.Arg("OnParticipantLimitInfo");
            Assert.Equal(new[] { 2048u, 80u, uint.MaxValue }, new[] { l.bandwidthLimit, l.cpuLimit, l.userLimit });

            int* rec = (int*)LowMemory.Alloc(8);
            // Status 3 maps to the CANCELED value and the second word is the reason, 41.
            rec[0] = 3; rec[1] = 41;
            Module1.RaiseResultRecordStatus(m_rec.Sink, (V5ResultRecordStatusInfo_tag*)rec);
            var s = (V5ResultRecordStatusInfoCli)m_rec.Arg("OnResultRecordStatus");
            Assert.Equal(milevex5cli.V5ResultRecordStatus_tag.V5_RESULT_RECORD_STATUS_CANCELED, s.status);
            Assert.Equal(41u, s.reason);
        }

        [Fact]
        public void RemoteDesktopInfoReadsInlineAndHeapUriAndSize()
        {
            int* size = (int*)LowMemory.Alloc(8);
            size[0] = 1920; size[1] = 1080;
            // desk/1 is 6 bytes and stays inline in the std::string block, while the 31-byte URI
            // goes through the heap pointer, so both layouts are read.
            foreach (string uri in new[] { "desk/1", "remote-desktop/room-42/screen-7" })
            {
                Module1.RaiseSharingWindowPointingApproval(m_rec.Sink, (std.NativeString*)LowMemory.StdString(uri), (V5Size_tag*)size);
                var info = (V5RemoteDesktopInfo)m_rec.Arg("OnSharingWindowPointingApproval");
                Assert.Equal(uri, info.Uri);
                Assert.Equal(1920, info.Size.width);
                Assert.Equal(1080, info.Size.height);
            }
        }
    }
}
