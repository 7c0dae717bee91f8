/*
 * Drives the native conference event sink from managed code and checks what reaches the managed
 * listener. The constructor builds a sink in unmanaged memory and binds a Recorder to it. Each
 * test lays out native structs by hand with LowMemory, fires one Raise call per event and reads
 * the decoded arguments back from the Recorder. Strings are written as UTF-8 with Japanese and
 * accented text so that decoding is exercised. std::string and picojson values are laid out byte
 * by byte.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using libv5liteWrapper;
using milevex5cli;
using Xunit;
using Call = System.Collections.Generic.KeyValuePair<string, object[]>;

namespace V5Lite.Tests.Wrapper
{
    // The native conference sink: 12 bytes, the listener's handle at +4, the CliObjectBuilder's at +8.
    public unsafe class ConferenceEventTests
    {
        /// <summary>
        /// Records every callback by name. xUnit builds a new class instance for each test, so each
        /// test gets an empty recorder and a sink of its own.
        /// </summary>
        private readonly Recorder m_listener = new Recorder();
        private readonly V5ConferenceEventSink* m_sink;

        public ConferenceEventTests()
        {
            // The listener handle slot at +4 is allocated before SetConferenceSink binds
            // m_listener through the sink. The builder handle at +8 comes from GCHandle.Alloc,
            // which keeps the CliObjectBuilder from being collected while the sink refers to it.
            byte* sink = LowMemory.Alloc(12);
            Module1.AllocHandle((msclr.ConferenceSinkHandle*)(sink + 4), null);
            Module1.SetConferenceSink((V5ConferenceEventSink*)sink, m_listener);
            *(int*)(sink + 8) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new CliObjectBuilder()));
            m_sink = (V5ConferenceEventSink*)sink;
        }

        private static V5Participant_tag* Participant(string id, string displayName)
        {
            // Only the id and display name are filled in, each as a UTF-8 C string.
            var p = (V5Participant_tag*)LowMemory.Alloc(sizeof(V5Participant_tag));
            p->id = LowMemory.Utf8(id);
            p->displayName = LowMemory.Utf8(displayName);
            return p;
        }

        /// <summary>
        /// Flattens a decoded participant to "id/displayName", so one string comparison checks both
        /// fields.
        /// </summary>
        private static string Text(object participant) => ((V5ParticipantCli)participant).id + "/" + ((V5ParticipantCli)participant).displayName;

        [Fact]
        public void ParticipantJoinedAndLeftReachListenerDecoded()
        {
            Module1.RaiseParticipantJoined(m_sink, Participant("p-1", "山田 太郎"));
            Module1.RaiseParticipantLeaved(m_sink, Participant("p-2", "Ünal"));

            // Single fails if the event arrived zero times or more than once, so each Raise must
            // reach the listener exactly once.
            Assert.Equal("p-1/山田 太郎", Text(m_listener.Single("OnParticipantJoined")[0]));
            Assert.Equal("p-2/Ünal", Text(m_listener.Single("OnParticipantLeaved")[0]));
        }

        [Fact]
        public void ParticipantListKeepsOrderAndLength()
        {
            // A C array of two participant pointers. The second Raise passes null with a count of
            // 0, which must decode to an empty array and not to null.
            var list = (V5Participant_tag**)LowMemory.Alloc(2 * sizeof(IntPtr));
            list[0] = Participant("a", "佐藤");
            list[1] = Participant("b", "Bob");
            Module1.RaiseParticipantListUpdated(m_sink, list, 2);
            Module1.RaiseParticipantListUpdated(m_sink, null, 0);

            var calls = m_listener.All("OnParticipantListUpdated");
            Assert.Equal(new[] { "a/佐藤", "b/Bob" }, Array.ConvertAll((V5ParticipantCli[])calls[0][0], Text));
            // The count passes through as the uint second argument: 2 the first time and 0 the
            // second.
            Assert.Equal(2u, calls[0][1]);
            Assert.Empty((V5ParticipantCli[])calls[1][0]);
            Assert.Equal(0u, calls[1][1]);
        }

        [Fact]
        public void JoinedConferenceCarriesStatusFlagsParticipantsAndSelf()
        {
            var status = (V5ConferenceStatus_tag*)LowMemory.Alloc(sizeof(V5ConferenceStatus_tag));
            // One empty UTF-8 string is shared by all the status fields the test does not check.
            sbyte* empty = LowMemory.Utf8("");
            status->ConferenceName = LowMemory.Utf8("定例会議");
            status->ConferenceURL = LowMemory.Utf8("https://example.invalid/c/1");
            status->RoomName = status->ConferencePinCode = status->DocumentSender = status->OldConferenceName = status->OldDocumentSender = empty;
            status->RemainTime = 600;
            // The flags are given 2, not 1. isReserved still decodes to true, while autoRecord
            // keeps 2 as an int.
            status->isReserved = 2;
            status->autoRecord = 2;
            var participants = (V5Participant_tag**)LowMemory.Alloc(sizeof(IntPtr));
            *participants = Participant("p-9", "鈴木");
            var info = (V5ConferenceInfo_tag*)LowMemory.Alloc(sizeof(V5ConferenceInfo_tag));
            info->conferenceStatus = status;
            info->participants = participants;
            info->participantNumber = 1;
            info->selfParticipant = Participant("me", "自分");

            Module1.RaiseJoinedConference(m_sink, info);

            var joined = (V5ConferenceInfoCli)m_listener.Single("OnJoinedConference")[0];
            Assert.Equal("定例会議", joined.conferenceStatus.ConferenceName);
            Assert.Equal("https://example.invalid/c/1", joined.conferenceStatus.ConferenceURL);
            Assert.Equal(600, joined.conferenceStatus.RemainTime);
            Assert.True(joined.conferenceStatus.isReserved);
            Assert.False(joined.conferenceStatus.isLocked);
            Assert.Equal(2, joined.conferenceStatus.autoRecord);
            Assert.Equal(1u, joined.participantNumber);
            Assert.Equal("p-9/鈴木", Text(Assert.Single(joined.participants)));
            Assert.Equal("me/自分", Text(joined.selfParticipant));
        }

        [Fact]
        public void ErrorInfoCarriesCodeCategoryReasonAndStatusText()
        {
            var err = (V5ErrorInfo_tag*)LowMemory.Alloc(sizeof(V5ErrorInfo_tag));
            err->code = 7;
            err->category = 3;
            err->reason = 404;
            // "Not Found" is 9 bytes and stays inline in the std::string, so this event and the
            // next one read the two std::string layouts.
            LowMemory.PutStdString(&err->status, "Not Found");
            // The same err is overwritten for the second event. The first call's status still
            // reads "Not Found" afterwards, so the decoded object must have copied the text.
            Module1.RaiseBeginSessionFailed(m_sink, err);
            // A status of 16 bytes or more is held through the heap pointer.
            LowMemory.PutStdString(&err->status, "接続がタイムアウトしました");
            Module1.RaiseInviteMailIsSent(m_sink, err, LowMemory.Utf8("408"), LowMemory.Utf8("田中@example.jp"));

            var failed = (V5ErrorInfoCli)m_listener.Single("OnBeginSessionFailed")[0];
            Assert.Equal((V5ErrorCode_tag)7, failed.code_deprecated);
            Assert.Equal((V5Component_tag)3, failed.category);
            Assert.Equal((V5ErrorReason_tag)404, failed.reason);
            Assert.Equal("Not Found", failed.status);
            var mail = m_listener.Single("OnInviteMailIsSent");
            Assert.Equal("接続がタイムアウトしました", ((V5ErrorInfoCli)mail[0]).status);
            // The two extra strings arrive as the second and third arguments, in the order they
            // were passed.
            Assert.Equal(new[] { "408", "田中@example.jp" }, new[] { mail[1], mail[2] });
        }

        // picojson: a 16-byte value, type at 0, storage at 8; a map node is left/parent/right, nil at 13, key at 16, value at 40.
        private static void PutString(byte* value, string text)
        {
            *(int*)value = 3;
            // Type 3 is picojson's string. Its storage holds a pointer to a separate std::string,
            // not the text itself.
            LowMemory.PutPtr(value + 8, LowMemory.StdString(text));
        }

        private static byte* Node(byte* head, string key)
        {
            // Both child links start at the head, which serves as nil. The key std::string is then
            // written at 16, leaving the value slot at 40 to the caller.
            byte* node = LowMemory.Alloc(56);
            LowMemory.PutPtr(node, head);
            LowMemory.PutPtr(node + 8, head);
            LowMemory.PutStdString(node + 16, key);
            return node;
        }

        [Fact]
        public void SessionLinkedGivesLogoObjectAsDictionary()
        {
            // The head is marked nil, and its parent link is set to the root below; this is how
            // the map reaches the tree.
            byte* head = LowMemory.Alloc(56);
            head[13] = 1;
            // "show" is placed as the left child, "url" at the root and "width" as the right
            // child, so an in-order walk gives the sorted order std::map keeps.
            byte* root = Node(head, "url"), left = Node(head, "show"), right = Node(head, "width");
            LowMemory.PutPtr(root, left);
            LowMemory.PutPtr(root + 8, right);
            LowMemory.PutPtr(head + 4, root);
            PutString(root + 40, "https://example.invalid/logo.png");
            *(int*)(right + 40) = 2;
            *(double*)(right + 48) = 120;
            *(int*)(left + 40) = 1;
            left[48] = 1;
            // The std::map itself is the head pointer followed by the element count 3, which
            // matches the three nodes.
            byte* map = LowMemory.Alloc(8);
            LowMemory.PutPtr(map, head);
            *(int*)(map + 4) = 3;
            byte* logo = LowMemory.Alloc(16);
            *(int*)logo = 5;
            LowMemory.PutPtr(logo + 8, map);

            Module1.RaiseSessionLinked(m_sink, LowMemory.Utf8("会議室A"), (picojson.value*)logo);
            // A logo that is not a JSON object reaches the listener as null.
            byte* text = LowMemory.Alloc(16);
            PutString(text, "logo");
            Module1.RaiseSessionLinked(m_sink, LowMemory.Utf8("B"), (picojson.value*)text);

            var calls = m_listener.All("OnSessionLinked");
            Assert.Equal("会議室A", calls[0][0]);
            var dictionary = Assert.IsType<Dictionary<string, object>>(calls[0][1]);
            Assert.Equal(3, dictionary.Count);
            Assert.Equal("https://example.invalid/logo.png", dictionary["url"]);
            // Numbers come back as double and booleans as bool, boxed in the dictionary.
            Assert.Equal(120.0, dictionary["width"]);
            Assert.Equal(true, dictionary["show"]);
            Assert.Null(calls[1][1]);
        }

        [Fact]
        public void RequestAndVersionStringsReachListener()
        {
            Module1.RaiseReceiveJoinConferenceRequest(m_sink, LowMemory.Utf8("tok-123"), LowMemory.Utf8("https://example.invalid/join"));
            Module1.RaiseVersionUnmatched(m_sink, LowMemory.Utf8("5.2.0"));

            // The callback has two string parameters, so the third recorded slot is the null
            // default from Add.
            Assert.Equal(new object[] { "tok-123", "https://example.invalid/join", null }, m_listener.Single("OnReceiveJoinConferenceRequest"));
            Assert.Equal("5.2.0", m_listener.Single("OnVersionUnmatched")[0]);
        }

        [Fact]
        public void ClearedSinkReachesNobodyAndKeepsItsHandle()
        {
            // After clearing, raised events must not reach m_listener. Setting the same listener
            // again on the same sink then works, and the last Raise arrives exactly once.
            Module1.ClearConferenceSink(m_sink);
            Module1.RaiseParticipantJoined(m_sink, Participant("p-1", "x"));
            Module1.RaiseUnwatchShare(m_sink);
            Assert.Empty(m_listener.Calls);

            Module1.SetConferenceSink(m_sink, m_listener);
            Module1.RaiseUnwatchShare(m_sink);
            // Called for its assertion: there is exactly one OnUnwatchShare, the one raised after
            // the sink was set again.
            m_listener.Single("OnUnwatchShare");
        }

        private sealed class Recorder : IV5ConferenceEventSinkCli
        {
            /// <summary>
            /// Each entry pairs the callback name with three argument slots, and unused slots are
            /// null.
            /// </summary>
            public readonly List<Call> Calls = new List<Call>();

            /// <summary>
            /// CallerMemberName supplies the interface method's name, so each callback records
            /// itself under its own name.
            /// </summary>
            private void Add(object a = null, object b = null, object c = null, [CallerMemberName] string name = null) => Calls.Add(new Call(name, new[] { a, b, c }));

            /// <summary>
            /// Asserts exactly one call of that name and returns its argument array.
            /// </summary>
            public object[] Single(string name) => Assert.Single(Calls, c => c.Key == name).Value;

            /// <summary>
            /// Returns every call of that name in the order received, for events that are raised
            /// more than once.
            /// </summary>
            public List<object[]> All(string name) => Calls.FindAll(c => c.Key == name).ConvertAll(c => c.Value);

            public void OnSessionLinked(string a, object b) => Add(a, b);
            public void OnBeginSessionFailed(V5ErrorInfoCli a) => Add(a);
            public void OnVersionUnmatched(string a) => Add(a);
            public void OnParticipantJoined(V5ParticipantCli a) => Add(a);
            public void OnParticipantLeaved(V5ParticipantCli a) => Add(a);
            public void OnReceiveJoinConferenceRequest(string a, string b) => Add(a, b);
            public void OnJoinConferenceFailed(V5ErrorInfoCli a) => Add(a);
            public void OnJoinedConference(V5ConferenceInfoCli a) => Add(a);
            public void OnLeavedConference(V5ErrorInfoCli a) => Add(a);
            public void OnRemoteSourceAdded(V5RomoteSourceChangedCli a) => Add(a);
            public void OnRemoteSourceRemove(V5RomoteSourceChangedCli a) => Add(a);
            public void OnParticipantListUpdated(V5ParticipantCli[] a, uint b) => Add(a, b);
            public void OnConferenceStatusUpdated(V5ConferenceStatusCli a) => Add(a);
            public void OnAddShare(string a, bool b) => Add(a, b);
            public void OnRemoveShare(string a, bool b) => Add(a, b);
            public void OnUnwatchShare() => Add();
            public void OnSelectedParticipantsUpdated(int a) => Add(a);
            public void OnReconnectConference(V5ConferenceInfoCli a) => Add(a);
            public void OnAsyncError(V5ErrorInfoCli a) => Add(a);
            public void OnInviteMailIsSent(V5ErrorInfoCli a, string b, string c) => Add(a, b, c);
            public void OnFloatingWindow(IntPtr a) => Add(a);
            public void OnRcvRejectParticipant(V5ParticipantCli a) => Add(a);
            public void OnPastTimeStart() => Add();
            public void OnPastTimeStop() => Add();
            public void OnConferenceNameChangeFailed(string a) => Add(a);
            public void OnNowMaintenance(long a, long b) => Add(a, b);
            public void OnConferenceStatisticsNotice(V5ConferenceStatisticsAllInfoCli a) => Add(a);
            public void OnConferenceEndTimeOverNotice(int a) => Add(a);
            public void OnLibFatalError(V5ErrorInfoCli a) => Add(a);
            public void OnResultRecordStatus(V5ResultRecordStatusInfoCli a) => Add(a);
            public void OnSharingWindowPointingApproval(V5RemoteDesktopInfo a) => Add(a);
            public void OnEnqueteListIsFailed(V5ErrorInfoCli a) => Add(a);
            public void OnEnqueteListIsSuccess(Quabero.Enquete[] a) => Add(a);
            public void OnEnqueteDetailIsFailed(V5ErrorInfoCli a) => Add(a);
            public void OnEnqueteDetailIsSuccess(Quabero.Enquete a, Quabero.EnqueteAttribute[] b) => Add(a, b);
            public void OnCreateEnqueteIsFailed(V5ErrorInfoCli a) => Add(a);
            public void OnEnqueteAnswerAggregateEnd() => Add();
            public void OnParticipantLimitInfo(Quabero.ParticipantLimit a) => Add(a);
            public void OnCPUUsageWarningInfo(Quabero.CPUWarning a) => Add(a);
            public void OnStreamAlarmInfo(Quabero.StreamAlarmInfo a) => Add(a);
        }
    }
}
