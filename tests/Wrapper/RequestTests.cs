/*
 * Exercises the path by which native answers reach managed request objects. Each request gets its
 * own 8-byte wrapper from low memory; a helper puts a GCHandle to the request in the +4 slot, and
 * the Ack and Nack entry points are then called on the wrapper as the native side would call them.
 * Handlers append to one shared log, so a single ordered assertion checks routing, order and the
 * Nack reasons at once. Further tests cover answers with no subscribers and how copying and
 * freeing a slot affect its handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using libv5liteWrapper;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    /// <summary>
    /// The native side answers a request through its 8-byte wrapper, whose slot at +4 holds the
    /// managed request's GCHandle.
    /// </summary>
    public unsafe class RequestTests
    {
        /// <summary>
        /// Eight zeroed bytes; these tests write only the slot at +4 and leave offset 0 zero.
        /// </summary>
        private static byte* Wrapper() => LowMemory.Alloc(8);

        [Fact]
        public void AckAndNackReachTheRequestOfEachKind()
        {
            // Shared by every handler below; each entry names the request, with + for Ack and -
            // for Nack.
            var log = new List<string>();
            byte* w;

            // A record request's Nack passes the native reason on to OnNack.
            var start = new StartRecordRequest(); start.OnAck += () => log.Add("start+"); start.OnNack += r => log.Add("start-" + (int)r);
            // The assignment inside the argument gives w a fresh wrapper, so the Ack and Nack that
            // follow reach this request and not the previous one.
            Module1.AllocStartRecordHandle((msclr.StartRecordHandle*)((w = Wrapper()) + 4), start);
            Module1.AckStartRecord((StartRecordRequestWrapper*)w, null);
            // The reason cast to int lands in the log, so this call must produce the start-409
            // expected below; stop and cancel give 603 and 405 the same way.
            Module1.NackStartRecord((StartRecordRequestWrapper*)w, milevex5cli.V5ErrorReason_tag.V5_CONFERENCE_RESULT_REQUEST_START_RECORD_NACK_NOW_RECORDING);
            var stop = new StopRecordRequest(); stop.OnAck += () => log.Add("stop+"); stop.OnNack += r => log.Add("stop-" + (int)r);
            Module1.AllocStopRecordHandle((msclr.StopRecordHandle*)((w = Wrapper()) + 4), stop);
            // Ack takes null as its second argument here, as do the later Acks and the Nacks that
            // carry no reason.
            Module1.AckStopRecord((StopRecordRequestWrapper*)w, null);
            Module1.NackStopRecord((StopRecordRequestWrapper*)w, milevex5cli.V5ErrorReason_tag.V5_CONFERENCE_RESULT_STOP_RECORD_NACK_GENERIC_ERROR);
            var cancel = new CancelRecordRequest(); cancel.OnAck += () => log.Add("cancel+"); cancel.OnNack += r => log.Add("cancel-" + (int)r);
            Module1.AllocCancelRecordHandle((msclr.CancelRecordHandle*)((w = Wrapper()) + 4), cancel);
            Module1.AckCancelRecord((CancelRecordRequestWrapper*)w, null);
            Module1.NackCancelRecord((CancelRecordRequestWrapper*)w, milevex5cli.V5ErrorReason_tag.V5_CONFERENCE_RESULT_CANCEL_RECORD_NACK_NO_RECORDING_PARMISSION);

            // Ack and then Nack on one wrapper: the handle stays allocated after either.
            var req = new RequestRemotePointingObject(); req.OnAck += () => log.Add("req+"); req.OnNack += () => log.Add("req-");
            Module1.AllocRequestRemotePointingHandle((msclr.RequestRemotePointingHandle*)((w = Wrapper()) + 4), req);
            Module1.AckRequestRemotePointing((RequestRemotePointingWrapper*)w, null);
            Module1.NackRequestRemotePointing((RequestRemotePointingWrapper*)w, null);
            var point = new RemotePointingObject(); point.OnAck += () => log.Add("point+"); point.OnNack += () => log.Add("point-");
            Module1.AllocRemotePointingHandle((msclr.RemotePointingHandle*)((w = Wrapper()) + 4), point);
            Module1.AckRemotePointing((RemotePointingWrapper*)w, null);
            Module1.NackRemotePointing((RemotePointingWrapper*)w, null);
            var release = new ReleaseRemotePointingObject(); release.OnAck += () => log.Add("release+"); release.OnNack += () => log.Add("release-");
            Module1.AllocReleaseRemotePointingHandle((msclr.ReleaseRemotePointingHandle*)((w = Wrapper()) + 4), release);
            Module1.AckReleaseRemotePointing((ReleaseRemotePointingWrapper*)w, null);
            Module1.NackReleaseRemotePointing((ReleaseRemotePointingWrapper*)w, null);
            // The enquete requests follow the same pattern as the pointing ones, with a Nack
            // handler that takes no reason.
            var begin = new RequestStartEnqueteRequest(); begin.OnAck += () => log.Add("begin+"); begin.OnNack += () => log.Add("begin-");
            Module1.AllocRequestStartEnqueteHandle((msclr.RequestStartEnqueteHandle*)((w = Wrapper()) + 4), begin);
            Module1.AckRequestStartEnquete((RequestStartEnqueteRequestWrapper*)w, null);
            Module1.NackRequestStartEnquete((RequestStartEnqueteRequestWrapper*)w, null);
            var answer = new AnswerEnqueteRequest(); answer.OnAck += () => log.Add("answer+"); answer.OnNack += () => log.Add("answer-");
            Module1.AllocAnswerEnqueteHandle((msclr.AnswerEnqueteHandle*)((w = Wrapper()) + 4), answer);
            Module1.AckAnswerEnquete((AnswerEnqueteRequestWrapper*)w, null);
            Module1.NackAnswerEnquete((AnswerEnqueteRequestWrapper*)w, null);
            var pause = new PauseEnqueteRequest(); pause.OnAck += () => log.Add("pause+"); pause.OnNack += () => log.Add("pause-");
            Module1.AllocPauseEnqueteHandle((msclr.PauseEnqueteHandle*)((w = Wrapper()) + 4), pause);
            Module1.AckPauseEnquete((PauseEnqueteRequestWrapper*)w, null);
            Module1.NackPauseEnquete((PauseEnqueteRequestWrapper*)w, null);
            var resume = new ResumeEnqueteRequest(); resume.OnAck += () => log.Add("resume+"); resume.OnNack += () => log.Add("resume-");
            Module1.AllocResumeEnqueteHandle((msclr.ResumeEnqueteHandle*)((w = Wrapper()) + 4), resume);
            Module1.AckResumeEnquete((ResumeEnqueteRequestWrapper*)w, null);
            Module1.NackResumeEnquete((ResumeEnqueteRequestWrapper*)w, null);
            var finish = new FinishEnqueteRequest(); finish.OnAck += () => log.Add("finish+"); finish.OnNack += () => log.Add("finish-");
            Module1.AllocFinishEnqueteHandle((msclr.FinishEnqueteHandle*)((w = Wrapper()) + 4), finish);
            Module1.AckFinishEnquete((FinishEnqueteRequestWrapper*)w, null);
            Module1.NackFinishEnquete((FinishEnqueteRequestWrapper*)w, null);
            var notice = new NoticeAnswerEnqueteRequest(); notice.OnAck += () => log.Add("notice+"); notice.OnNack += () => log.Add("notice-");
            Module1.AllocNoticeAnswerEnqueteHandle((msclr.NoticeAnswerEnqueteHandle*)((w = Wrapper()) + 4), notice);
            Module1.AckNoticeAnswerEnquete((NoticeAnswerEnqueteRequestWrapper*)w, null);
            Module1.NackNoticeAnswerEnquete((NoticeAnswerEnqueteRequestWrapper*)w, null);
            // The close request has no Alloc helper: its handle goes into the slot directly.
            var close = new NoticeAnswerCloseRequest(); close.OnAck += () => log.Add("close+"); close.OnNack += () => log.Add("close-");
            *(int*)((w = Wrapper()) + 4) = GCHandle.ToIntPtr(GCHandle.Alloc(close)).ToInt32();
            // Ack and Nack find the request through the slot written just above, in the same way
            // as for the helper-filled slots.
            Module1.AckNoticeAnswerClose((NoticeAnswerCloseRequestWrapper*)w, null);
            Module1.NackNoticeAnswerClose((NoticeAnswerCloseRequestWrapper*)w, null);

            // Twenty-six entries, each request's Ack directly before its Nack in call order;
            // record requests carry their numeric reason.
            Assert.Equal(new[] { "start+", "start-409", "stop+", "stop-603", "cancel+", "cancel-405", "req+", "req-", "point+", "point-", "release+", "release-",
                "begin+", "begin-", "answer+", "answer-", "pause+", "pause-", "resume+", "resume-", "finish+", "finish-",
                "notice+", "notice-", "close+", "close-" }, log);
        }

        [Fact]
        public void AnAnswerWithNoSubscriberIsDropped()
        {
            // One wrapper is reused: the second Alloc overwrites the slot, so the later answers
            // reach the AnswerEnqueteRequest rather than the start request. The test passes if
            // none of the calls throws with no handler attached.
            byte* w = Wrapper();
            Module1.AllocStartRecordHandle((msclr.StartRecordHandle*)(w + 4), new StartRecordRequest());
            Module1.AckStartRecord((StartRecordRequestWrapper*)w, null);
            Module1.AllocAnswerEnqueteHandle((msclr.AnswerEnqueteHandle*)(w + 4), new AnswerEnqueteRequest());
            Module1.AckAnswerEnquete((AnswerEnqueteRequestWrapper*)w, null);
            Module1.NackAnswerEnquete((AnswerEnqueteRequestWrapper*)w, null);
        }

        [Fact]
        public void ACopiedSlotOwnsItsHandleAndAFreedSlotIsZeroed()
        {
            // Counts Acks so the test can tell whether the request is still reached after the
            // source slot is freed.
            int acks = 0;
            var start = new StartRecordRequest();
            start.OnAck += () => acks++;
            // Both wrappers start zeroed; Alloc fills only the source slot before Copy writes the
            // copy's slot.
            byte* source = Wrapper(), copy = Wrapper();
            Module1.AllocStartRecordHandle((msclr.StartRecordHandle*)(source + 4), start);
            Module1.CopyStartRecordHandle((msclr.StartRecordHandle*)(copy + 4), (msclr.StartRecordHandle*)(source + 4));
            // The copy holds a different handle value from the source, yet resolves to the same
            // request, as the Ack through it shows.
            Assert.NotEqual(*(int*)(source + 4), *(int*)(copy + 4));

            // Freeing the source zeros its slot but leaves the copy's handle usable, so the Ack
            // that follows counts once.
            Module1.FreeStartRecordHandle((msclr.StartRecordHandle*)(source + 4));
            Assert.Equal(0, *(int*)(source + 4));
            Module1.AckStartRecord((StartRecordRequestWrapper*)copy, null);
            Assert.Equal(1, acks);

            // A freed slot resolves to nothing and cannot be freed again.
            Assert.Throws<InvalidOperationException>(() => Module1.FreeStartRecordHandle((msclr.StartRecordHandle*)(source + 4)));
            // The throw comes before any handler runs, so acks stays at 1.
            Assert.Throws<InvalidOperationException>(() => Module1.AckStartRecord((StartRecordRequestWrapper*)source, null));
            Assert.Equal(1, acks);
        }
    }
}
