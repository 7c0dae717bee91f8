/*
 * Bridges a native conference library to managed code. Each Raise method takes a native event-sink
 * object and reads the GCHandle word stored 4 bytes into it to find the managed
 * IV5ConferenceEventSinkCli. It converts the native arguments, mostly through the object builder
 * reached by the handle 8 bytes in, and calls the matching interface method; when no target is set
 * the event is dropped. AllocHandle must have stored a handle before SetConferenceSink,
 * ClearConferenceSink or any Raise call, and FreeHandle ends its life. The remaining helpers read
 * native contiguous arrays described by a begin word at offset 0 and an end word at offset 4,
 * count elements as the byte span divided by the element size, and allocate and destroy buffers of
 * 16-byte JSON values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Copy-constructs a native string in place at i from _Right. The words at offsets 16 and 20
    /// are zeroed before TidyString runs, so it works on a known state rather than whatever memory
    /// was there; only then is _Right assigned. Returns i so the call can be used like a
    /// constructor.
    /// </summary>
    [SpecialName]
    internal unsafe static std.NativeString* ConstructNativeBlock24 (std.NativeString* i, std.NativeString* _Right)
    {
        *(int*)((byte*)i + 16) = 0;
        *(int*)((byte*)i + 20) = 0;
        TidyString(i, false, 0);
        // uint.MaxValue is passed as the length, meaning copy to the end of the source.
        AssignString(i, _Right, 0, uint.MaxValue);
        return i;
    }

    /// <summary>
    /// Default-constructs the same layout: the same zeroing and TidyString call as the copying
    /// overload, but no source is assigned.
    /// </summary>
    internal static unsafe std.NativeString* ConstructNativeBlock24(std.NativeString* i)
    {
        *(int*)((byte*)i + 16) = 0;
        *(int*)((byte*)i + 20) = 0;
        TidyString(i, false, 0);
        return i;
    }

    internal unsafe static void RaiseSessionLinked (libv5liteWrapper.V5ConferenceEventSink* i, sbyte* displayName, picojson.value* logoUrl)
    {
        // The managed sink's GCHandle lives 4 bytes into the native sink object; every Raise
        // method reads it at this same offset and the object builder handle at offset 8.
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        // With no target set (never set, or cleared by ClearConferenceSink) the event is dropped
        // before any argument is converted.
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // The display name goes through Utf8UnicodeConverter. Logo data is converted by the
            // object builder and cast with as, so any result that is not a Dictionary<string,
            // object> reaches the sink as null.
            ReadSinkHandleForCall(sinkHandle).OnSessionLinked(libv5liteWrapper.Utf8UnicodeConverter.ToUnicode(displayName), GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5AnyObject(logoUrl) as Dictionary<string, object>);
        }
        return;
    }

    internal unsafe static void RaiseBeginSessionFailed (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnBeginSessionFailed(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseVersionUnmatched (libv5liteWrapper.V5ConferenceEventSink* i, sbyte* requireVersion)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // Decoded with the sbyte* string constructor, not Utf8UnicodeConverter; token, URL,
            // share URI and mail status below are handled the same way.
            string version = new string(requireVersion);
            ReadSinkHandleForCall(sinkHandle).OnVersionUnmatched(version);
        }
        return;
    }

    internal unsafe static void RaiseParticipantJoined (libv5liteWrapper.V5ConferenceEventSink* i, V5Participant_tag* participant)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnParticipantJoined(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5Participant(participant));
        }
        return;
    }

    internal unsafe static void RaiseParticipantLeaved (libv5liteWrapper.V5ConferenceEventSink* i, V5Participant_tag* participant)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnParticipantLeaved(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5Participant(participant));
        }
        return;
    }

    internal unsafe static void RaiseReceiveJoinConferenceRequest (libv5liteWrapper.V5ConferenceEventSink* i, sbyte* token, sbyte* V5LiteURL)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            string tokenText = new string(token);
            string url = new string(V5LiteURL);
            ReadSinkHandleForCall(sinkHandle).OnReceiveJoinConferenceRequest(tokenText, url);
        }
        return;
    }

    internal unsafe static void RaiseJoinConferenceFailed (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnJoinConferenceFailed(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseVideoRawFrame (libv5liteWrapper.V5ConferenceEventSink* i, VideoRawFrame_tag* rawFrame)
    {
        ReadSinkHandle((msclr.ConferenceSinkHandle*)((byte*)i + 4));
    }

    internal unsafe static void RaiseJoinedConference (libv5liteWrapper.V5ConferenceEventSink* i, V5ConferenceInfo_tag* conferenceInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnJoinedConference(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ConferenceInfo(conferenceInfo));
        }
        return;
    }

    internal unsafe static void RaiseLeavedConference (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnLeavedConference(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseRemoteSourceAdded (libv5liteWrapper.V5ConferenceEventSink* i, V5RemoteSourceChanged_tag* change)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnRemoteSourceAdded(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuidV5RemoteSourceChanged(change));
        }
        return;
    }

    internal unsafe static void RaiseRemoteSourceRemove (libv5liteWrapper.V5ConferenceEventSink* i, V5RemoteSourceChanged_tag* change)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnRemoteSourceRemove(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuidV5RemoteSourceChanged(change));
        }
        return;
    }

    internal unsafe static void RaiseParticipantListUpdated (libv5liteWrapper.V5ConferenceEventSink* i, V5Participant_tag** participants, uint length)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // length is used twice: to tell the builder how many entries the pointer array holds,
            // and again as the sink's second argument.
            ReadSinkHandleForCall(sinkHandle).OnParticipantListUpdated(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ParticipantArray(participants, length), length);
        }
        return;
    }

    internal unsafe static void RaiseConferenceStatusUpdated (libv5liteWrapper.V5ConferenceEventSink* i, V5ConferenceStatus_tag* conferenceStatus)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnConferenceStatusUpdated(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ConferenceStatus(conferenceStatus));
        }
        return;
    }

    internal unsafe static void RaiseAddShare (libv5liteWrapper.V5ConferenceEventSink* i, sbyte* uri, [MarshalAs(UnmanagedType.U1)] bool isSelfShare)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            string uriText = new string(uri);
            ReadSinkHandleForCall(sinkHandle).OnAddShare(uriText, isSelfShare);
        }
        return;
    }

    internal unsafe static void RaiseRemoveShare (libv5liteWrapper.V5ConferenceEventSink* i, sbyte* uri, [MarshalAs(UnmanagedType.U1)] bool isSelfShare)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            string uriText = new string(uri);
            ReadSinkHandleForCall(sinkHandle).OnRemoveShare(uriText, isSelfShare);
        }
        return;
    }

    internal unsafe static void RaiseUnwatchShare (libv5liteWrapper.V5ConferenceEventSink* i)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnUnwatchShare();
        }
        return;
    }

    internal unsafe static void RaiseSelectedParticipantsUpdated (libv5liteWrapper.V5ConferenceEventSink* i, std.NativeStringList* selectedURI)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // Only the element count of the native list is forwarded, not the URIs themselves;
            // GetSelectedCount shows the arithmetic.
            ReadSinkHandleForCall(sinkHandle).OnSelectedParticipantsUpdated((int)GetSelectedCount(selectedURI));
        }
        return;
    }

    internal unsafe static void RaiseReconnectConference (libv5liteWrapper.V5ConferenceEventSink* i, V5ConferenceInfo_tag* conferenceInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnReconnectConference(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ConferenceInfo(conferenceInfo));
        }
        return;
    }

    internal unsafe static void RaiseAsyncError (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnAsyncError(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseInviteMailIsSent (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo, sbyte* status, sbyte* mailAddress)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            string statusText = new string(status);
            // The HTTP status text uses the sbyte* constructor, while the mail address goes
            // through Utf8UnicodeConverter like the display name.
            ReadSinkHandleForCall(sinkHandle).OnInviteMailIsSent(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo), statusText, libv5liteWrapper.Utf8UnicodeConverter.ToUnicode(mailAddress));
        }
        return;
    }

    internal unsafe static void RaiseFloatingWindow (libv5liteWrapper.V5ConferenceEventSink* i, HWND__* window)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // The window handle is only reinterpreted as an IntPtr; it is neither dereferenced nor
            // checked here.
            IntPtr handle = (IntPtr)(void*)window;
            ReadSinkHandleForCall(sinkHandle).OnFloatingWindow(handle);
        }
        return;
    }

    internal unsafe static void RaiseRcvRejectParticipant (libv5liteWrapper.V5ConferenceEventSink* i, V5Participant_tag* participant)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnRcvRejectParticipant(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5Participant(participant));
        }
        return;
    }

    internal unsafe static void RaisePastTimeStart (libv5liteWrapper.V5ConferenceEventSink* i)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnPastTimeStart();
        }
        return;
    }

    internal unsafe static void RaisePastTimeStop (libv5liteWrapper.V5ConferenceEventSink* i)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnPastTimeStop();
        }
        return;
    }

    internal unsafe static void RaiseConferenceNameChangeFailed (libv5liteWrapper.V5ConferenceEventSink* i, sbyte* nowConferenceName)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnConferenceNameChangeFailed(libv5liteWrapper.Utf8UnicodeConverter.ToUnicode(nowConferenceName));
        }
        return;
    }

    internal unsafe static void RaiseNowMaintenance (libv5liteWrapper.V5ConferenceEventSink* i, long maintenanceStartTime, long maintenanceEndTime)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnNowMaintenance(maintenanceStartTime, maintenanceEndTime);
        }
        return;
    }

    internal unsafe static void RaiseConferenceStatisticsNotice (libv5liteWrapper.V5ConferenceEventSink* i, V5ConferenceStatisticsAllInfo_tag* confStatInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnConferenceStatisticsNotice(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ConferenceStatisticsAllInfo(confStatInfo));
        }
        return;
    }

    internal unsafe static void RaiseConferenceEndTimeOverNotice (libv5liteWrapper.V5ConferenceEventSink* i, int minutes)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnConferenceEndTimeOverNotice(minutes);
        }
        return;
    }

    internal unsafe static void RaiseLibFatalError (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnLibFatalError(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseResultRecordStatus (libv5liteWrapper.V5ConferenceEventSink* i, V5ResultRecordStatusInfo_tag* recStatus)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // Like the participant limit, CPU warning, stream alarm and remote desktop events,
            // this wraps the native pointer with a constructor instead of going through the object
            // builder.
            ReadSinkHandleForCall(sinkHandle).OnResultRecordStatus(new V5ResultRecordStatusInfoCli(recStatus));
        }
        return;
    }

    internal unsafe static void RaiseSharingWindowPointingApproval (libv5liteWrapper.V5ConferenceEventSink* i, std.NativeString* uri, V5Size_tag* size)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnSharingWindowPointingApproval(new libv5liteWrapper.V5RemoteDesktopInfo(uri, size));
        }
        return;
    }

    internal unsafe static void RaiseEnqueteListIsFailed (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnEnqueteListIsFailed(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseEnqueteListIsSuccess (libv5liteWrapper.V5ConferenceEventSink* i, std.NativeEnqueteList* enqueteList)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            // The array is sized from the count read here, while the loop re-reads the count each
            // pass, so the native list must stay unchanged while this runs.
            int count = (int)GetEnqueteCount(enqueteList);
            var enquetes = new Quabero.Enquete[count];
            for (uint index = 0; index < GetEnqueteCount(enqueteList); index++)
            {
                // Index maps to begin + index * 84 bytes; index 2, for example, is 168 bytes past
                // the first record.
                enquetes[index] = new Quabero.Enquete(GetEnqueteAt(enqueteList, index));
            }
            ReadSinkHandleForCall(sinkHandle).OnEnqueteListIsSuccess(enquetes);
        }
        return;
    }

    internal unsafe static void RaiseEnqueteDetailIsFailed (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnEnqueteDetailIsFailed(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseEnqueteDetailIsSuccess (libv5liteWrapper.V5ConferenceEventSink* i, V5Enquete_tag* enquete, std.NativeEnqueteAttributeList* attrList)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            var enqueteCS = new Quabero.Enquete(enquete);
            // Attribute records are 72 bytes each, so a list spanning 216 bytes yields an array of
            // 3.
            int count = (int)GetAttributeCount(attrList);
            Quabero.EnqueteAttribute[] attrArray = new Quabero.EnqueteAttribute[count];
            for (uint j = 0; (j < GetAttributeCount(attrList)); j += 1)
            {
                attrArray[j] = new Quabero.EnqueteAttribute(GetAttributeAt(attrList, j));
            }
            ReadSinkHandleForCall(sinkHandle).OnEnqueteDetailIsSuccess(enqueteCS, attrArray);
        }
        return;
    }

    internal unsafe static void RaiseCreateEnqueteIsFailed (libv5liteWrapper.V5ConferenceEventSink* i, V5ErrorInfo_tag* errInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnCreateEnqueteIsFailed(GetObjectBuilder((msclr.ObjectBuilderHandle*)((byte*)i + 8)).BuildV5ErrorInfo(errInfo));
        }
        return;
    }

    internal unsafe static void RaiseEnqueteAnswerAggregateEnd (libv5liteWrapper.V5ConferenceEventSink* i)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnEnqueteAnswerAggregateEnd();
        }
        return;
    }

    internal unsafe static void RaiseParticipantLimitInfo (libv5liteWrapper.V5ConferenceEventSink* i, V5AppParticipantLimit_tag* participantLimit)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnParticipantLimitInfo(new Quabero.ParticipantLimit(participantLimit));
        }
        return;
    }

    internal unsafe static void RaiseCPUUsageWarningInfo (libv5liteWrapper.V5ConferenceEventSink* i, V5AppCPUWarning_tag* cpuWarning)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnCPUUsageWarningInfo(new Quabero.CPUWarning(cpuWarning));
        }
        return;
    }

    internal unsafe static void RaiseStreamAlarmInfo (libv5liteWrapper.V5ConferenceEventSink* i, V5StreamAlarmInfo_teg* streamAlarmInfo)
    {
        msclr.ConferenceSinkHandle* sinkHandle = (msclr.ConferenceSinkHandle*)((byte*)i + 4);
        if (ReadSinkHandle(sinkHandle) != null)
        {
            ReadSinkHandleForCall(sinkHandle).OnStreamAlarmInfo(new Quabero.StreamAlarmInfo(streamAlarmInfo));
        }
        return;
    }

    /// <summary>
    /// Replaces the target of the existing GCHandle rather than allocating a new one, so
    /// AllocHandle must already have stored a handle; GCHandle.FromIntPtr throws on a zero word.
    /// </summary>
    internal unsafe static void SetConferenceSink (libv5liteWrapper.V5ConferenceEventSink* i, libv5liteWrapper.IV5ConferenceEventSinkCli iV5ConferenceEventSinkCli)
    {
        SetHandleTarget((msclr.ConferenceSinkHandle*)((byte*)i + 4), iV5ConferenceEventSinkCli);
    }

    /// <summary>
    /// Sets the target to null but keeps the handle allocated, so later Raise calls find no target
    /// and return without calling the sink; FreeHandle is still needed to release the handle.
    /// </summary>
    internal unsafe static void ClearConferenceSink (libv5liteWrapper.V5ConferenceEventSink* i)
    {
        SetHandleTarget((msclr.ConferenceSinkHandle*)((byte*)i + 4), null);
    }

    /// <summary>
    /// Destroys every element and releases the buffer through DestroyElements; a list whose begin
    /// word is zero is left as it is.
    /// </summary>
    internal static unsafe void Clear(std.NativeValueList* i)
    {
        DestroyElements(i);
    }

    /// <summary>
    /// Subtraction binds tighter than &gt;&gt;, so this is (end - begin) / 16 for 16-byte JSON
    /// values; a 48-byte span gives 3.
    /// </summary>
    internal static unsafe uint GetCount(std.NativeValueList* i)
    {
        return (uint)(*(int*)((byte*)i + 4) - *(int*)i >> 4);
    }

    /// <summary>
    /// Allocates a normal GCHandle for the sink and stores it as a 32-bit word at i, the word every
    /// Raise, Set and Read helper decodes. While the handle is allocated the sink stays reachable
    /// by the garbage collector. Calling this again on the same slot without FreeHandle overwrites
    /// the word, and the earlier handle can then no longer be freed through it.
    /// </summary>
    internal unsafe static msclr.ConferenceSinkHandle* AllocHandle (msclr.ConferenceSinkHandle* i, libv5liteWrapper.IV5ConferenceEventSinkCli t)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)i = (int)handle.ToPointer();
        return i;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeHandle(msclr.ConferenceSinkHandle* i)
    {
        // After Free the stored word is zeroed, so any later Raise, SetHandleTarget or Read on
        // this slot throws from GCHandle.FromIntPtr; free only once the native side can no longer
        // raise events.
        IntPtr h = new IntPtr(*(int*)i);
        GCHandle handle = GCHandle.FromIntPtr(h);
        handle.Free();
        *(int*)i = 0;
    }

    /// <summary>
    /// Retargets the handle in place. The word at i is unchanged, so native code holding the sink
    /// object keeps finding the same handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static msclr.ConferenceSinkHandle* SetHandleTarget (msclr.ConferenceSinkHandle* i, libv5liteWrapper.IV5ConferenceEventSinkCli t)
    {
        IntPtr h = new IntPtr(*(int*)i);
        GCHandle handle = GCHandle.FromIntPtr(h);
        handle.Target = t;
        return i;
    }

    /// <summary>
    /// Turns the stored word back into a GCHandle and returns its target, or null when none is set.
    /// The cast cannot fail for targets set through AllocHandle or SetHandleTarget, since both only
    /// accept IV5ConferenceEventSinkCli.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static libv5liteWrapper.IV5ConferenceEventSinkCli ReadSinkHandle(msclr.ConferenceSinkHandle* i)
    {
        IntPtr h = new IntPtr(*(int*)i);
        GCHandle handle = GCHandle.FromIntPtr(h);
        return (libv5liteWrapper.IV5ConferenceEventSinkCli)handle.Target;
    }

    /// <summary>
    /// Body identical to ReadSinkHandle. The Raise methods use that one for the null check and this
    /// one to get the object they call.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static libv5liteWrapper.IV5ConferenceEventSinkCli ReadSinkHandleForCall(msclr.ConferenceSinkHandle* i)
    {
        IntPtr h = new IntPtr(*(int*)i);
        GCHandle handle = GCHandle.FromIntPtr(h);
        return (libv5liteWrapper.IV5ConferenceEventSinkCli)handle.Target;
    }

    /// <summary>
    /// Selected URIs occupy 24 bytes each, so a begin-to-end span of 72 bytes gives 3.
    /// </summary>
    internal static unsafe uint GetSelectedCount(std.NativeStringList* i)
    {
        return (uint)((*(int*)((byte*)i + 4) - *(int*)i) / 24);
    }

    /// <summary>
    /// Same begin/end arithmetic with 84-byte enquete records; integer division drops any partial
    /// remainder.
    /// </summary>
    internal static unsafe uint GetEnqueteCount(std.NativeEnqueteList* i)
    {
        return (uint)((*(int*)((byte*)i + 4) - *(int*)i) / 84);
    }

    /// <summary>
    /// No bounds check is made, so callers must keep _Pos below GetEnqueteCount. The begin word is
    /// read as an address and advanced by _Pos * 84 bytes.
    /// </summary>
    internal static unsafe V5Enquete_tag* GetEnqueteAt(std.NativeEnqueteList* i, uint _Pos)
    {
        return (V5Enquete_tag*)(*(int*)i + (int)(_Pos * 84u));
    }

    /// <summary>
    /// Attribute records are 72 bytes; a 144-byte span counts as 2.
    /// </summary>
    internal static unsafe uint GetAttributeCount(std.NativeEnqueteAttributeList* i)
    {
        return (uint)((*(int*)((byte*)i + 4) - *(int*)i) / 72);
    }

    /// <summary>
    /// Like GetEnqueteAt, this is unchecked, and _Pos must be below GetAttributeCount.
    /// </summary>
    internal static unsafe V5EnqueteAttribute_tag* GetAttributeAt(std.NativeEnqueteAttributeList* i, uint _Pos)
    {
        return (V5EnqueteAttribute_tag*)(*(int*)i + (int)(_Pos * 72u));
    }

    /// <summary>
    /// Label records are 28 bytes each, so a 56-byte span gives 2 labels.
    /// </summary>
    internal static unsafe uint GetLabelCount(std.NativeEnqueteAttributeLabelList* i)
    {
        return (uint)((*(int*)((byte*)i + 4) - *(int*)i) / 28);
    }

    /// <summary>
    /// Unchecked; _Pos must be below GetLabelCount.
    /// </summary>
    internal static unsafe V5EnqueteAttributeLabel_tag* GetLabelAt(std.NativeEnqueteAttributeLabelList* i, uint _Pos)
    {
        return (V5EnqueteAttributeLabel_tag*)(*(int*)i + (int)(_Pos * 28u));
    }

    /// <summary>
    /// The shift by 2 divides the byte span by the 4-byte int size; a 12-byte span holds 3 ints.
    /// </summary>
    internal static unsafe uint GetIntCount(std.NativeIntList* i)
    {
        return (uint)(*(int*)((byte*)i + 4) - *(int*)i >> 2);
    }

    /// <summary>
    /// Returns the address of the element, not its value, and does no bounds check.
    /// </summary>
    internal static unsafe int* GetIntAt(std.NativeIntList* i, uint _Pos)
    {
        return (int*)(*(int*)i + (int)(_Pos * 4u));
    }

    /// <summary>
    /// Aggregate records are 96 bytes; a 192-byte span gives 2.
    /// </summary>
    internal static unsafe uint GetAggregateCount(std.NativeEnqueteAnswerAggregateList* i)
    {
        return (uint)((*(int*)((byte*)i + 4) - *(int*)i) / 96);
    }

    /// <summary>
    /// Unchecked; _Pos must be below GetAggregateCount.
    /// </summary>
    internal static unsafe V5EnqueteAnswerAggregate_tag* GetAggregateAt(std.NativeEnqueteAnswerAggregateList* i, uint _Pos)
    {
        return (V5EnqueteAnswerAggregate_tag*)(*(int*)i + (int)(_Pos * 96u));
    }

    /// <summary>
    /// Unanswered records are 48 bytes; a 144-byte span gives 3.
    /// </summary>
    internal static unsafe uint GetUnansweredCount(std.NativeEnqueteAnswerUnansweredList* i)
    {
        return (uint)((*(int*)((byte*)i + 4) - *(int*)i) / 48);
    }

    /// <summary>
    /// Unchecked; _Pos must be below GetUnansweredCount.
    /// </summary>
    internal static unsafe V5EnqueteAnswerUnanswered_tag* GetUnansweredAt(std.NativeEnqueteAnswerUnansweredList* i, uint _Pos)
    {
        return (V5EnqueteAnswerUnanswered_tag*)(*(int*)i + (int)(_Pos * 48u));
    }

    /// <summary>
    /// Returns the second argument; i is not read.
    /// </summary>
    internal static unsafe std.fj* PassThroughFj(std.fj* i, std.fj* p)
    {
        return p;
    }

    /// <summary>
    /// Writes the list's begin word into the single-word handle p; CopyEndTo does the same with the
    /// end word at offset 4.
    /// </summary>
    internal static unsafe std.NodeHandle* CopyBeginTo(std.NativeValueList* i, std.NodeHandle* p)
    {
        *(int*)p = *(int*)i;
        return p;
    }

    internal static unsafe std.NodeHandle* CopyEndTo(std.NativeValueList* i, std.NodeHandle* p)
    {
        *(int*)p = *(int*)((byte*)i + 4);
        return p;
    }

    internal static unsafe void DestroyElements(std.NativeValueList* i)
    {
        // A zero begin word means no buffer was ever allocated, so there is nothing to destroy or
        // free.
        if (*(int*)i != 0)
        {
            // Iterators are detached before the storage they refer to is destroyed.
            OrphanIterators((std._Container_base0*)i);
            picojson.value* end = (picojson.value*)(*(int*)((byte*)i + 4));
            picojson.value* current;
            // Each 16-byte value from begin up to end is destroyed before the buffer itself is
            // released.
            for (current = (picojson.value*)(*(int*)i); current != end; current = (picojson.value*)((byte*)current + 16))
            {
                DestroyJsonValue(current, 0u);
            }
            // After delete, the begin, end and third word are all zeroed, so the list reads as
            // empty and a second call does nothing.
            delete((void*)(*(int*)i));
            *(int*)i = 0;
            *(int*)((byte*)i + 4) = 0;
            *(int*)((byte*)i + 8) = 0;
        }
    }

    /// <summary>
    /// None of the allocator helpers from here on read any field of the allocator, so construction,
    /// copying and selection just hand back one of the pointers.
    /// </summary>
    internal static unsafe std.ValueAllocator* ConstructValueAllocator(std.ValueAllocator* i)
    {
        return i;
    }

    /// <summary>
    /// Zeroes the three words at offsets 0, 4 and 8; the allocator argument is not read.
    /// </summary>
    internal static unsafe std.fv* InitFvEmpty(std.fv* i, std.ValueAllocator* A_0)
    {
        *(int*)i = 0;
        *(int*)((byte*)i + 4) = 0;
        *(int*)((byte*)i + 8) = 0;
        return i;
    }

    internal static unsafe std.ValueAllocatorRef* ReturnValueAllocatorRef(std.fv* i, std.ValueAllocatorRef* p)
    {
        return p;
    }

    internal static unsafe std.ValueAllocatorRef* PassThroughValueAllocatorRef(std.ValueAllocatorRef* i, std.ValueAllocatorRef* p)
    {
        return p;
    }

    internal static unsafe std.NodeAllocatorRef* PassThroughNodeAllocatorRef(std.NodeAllocatorRef* i, std.NodeAllocatorRef* p)
    {
        return p;
    }

    /// <summary>
    /// Nothing is copied from _Right; i is returned untouched.
    /// </summary>
    internal static unsafe std.fj* ConstructFjFromFh(std.fj* i, std.fh* _Right)
    {
        return i;
    }

    /// <summary>
    /// Unlike PassThroughFj, this returns the first argument and ignores the second.
    /// </summary>
    internal static unsafe std.fh* PassThroughFh(std.fh* i, std.fh* _Al)
    {
        return i;
    }

    /// <summary>
    /// 268435455 is the largest count whose byte size at 16 bytes each fits in 32 bits: 268435455 *
    /// 16 = 4294967280, and one more would pass uint.MaxValue.
    /// </summary>
    internal static unsafe uint GetMaxSize(std.NativeValueList* i)
    {
        return 268435455u;
    }

    /// <summary>
    /// Destroys the values in [_First, _Last), stepping 16 bytes, but frees no memory; the buffer
    /// stays with whoever allocated it. Equal pointers mean an empty range, and nothing is done.
    /// </summary>
    internal unsafe static void DestroyRange (std.NativeValueList* i, picojson.value* _First, picojson.value* _Last)
    {
        while (_First != _Last)
        {
            DestroyJsonValue(_First, 0u);
            _First = (picojson.value*)((byte*)_First + 16);
        }
    }

    internal static unsafe std.ValueAllocatorRef* ConstructValueAllocatorRef(std.ValueAllocatorRef* i)
    {
        return i;
    }

    internal static unsafe std.ValueAllocatorRef* ConstructValueAllocatorRef(std.ValueAllocatorRef* i, std.ValueAllocator* _Right)
    {
        return i;
    }

    /// <summary>
    /// A zero count returns null without allocating. Counts above 268435455 are refused before
    /// multiplying, because _Count * 16 would wrap in 32-bit arithmetic: 268435456 * 16 is exactly
    /// 2^32, which wraps to 0.
    /// </summary>
    internal static unsafe picojson.value* AllocateValues(std.ValueAllocatorRef* i, uint _Count)
    {
        void* result = null;
        if (_Count != 0u)
        {
            if (268435455u < _Count)
            {
                ThrowBadAlloc();
                return null;
            }
            // The byte size cannot overflow here because of the check above.
            result = @new(_Count * 16u);
            // A null result from new is also reported through ThrowBadAlloc.
            if (result == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }
        return (picojson.value*)result;
    }

    internal static unsafe void DeallocateValues(std.ValueAllocatorRef* i, picojson.value* _Ptr, uint _Count)
    {
        // The count is ignored because plain delete does not need the size; memory must come from
        // AllocateValues.
        delete(_Ptr);
    }

    internal static unsafe std.ValueAllocator* PassThroughValueAllocator(std.ValueAllocator* i, std.ValueAllocator* _Al)
    {
        return i;
    }

    /// <summary>
    /// Zeroes three words at offsets 0, 4 and 8, the same as InitFvEmpty.
    /// </summary>
    internal static unsafe std.gy* InitGyEmpty(std.gy* i)
    {
        *(int*)i = 0;
        *(int*)((byte*)i + 4) = 0;
        *(int*)((byte*)i + 8) = 0;
        return i;
    }

    internal static unsafe std.NodeAllocatorRef* ConstructNodeAllocatorRef(std.NodeAllocatorRef* i)
    {
        return i;
    }

    internal static unsafe std.NodeAllocatorRef* ConstructNodeAllocatorRef(std.NodeAllocatorRef* i, std.NodeAllocator* _Right)
    {
        return i;
    }

    internal static unsafe std.NodeAllocator* PassThroughNodeAllocator(std.NodeAllocator* i, std.NodeAllocator* _Al)
    {
        return i;
    }

    /// <summary>
    /// Stores the element pointer as the handle's only word; the container argument is not used.
    /// </summary>
    internal static unsafe std.NodeHandle* InitFromParg(std.NodeHandle* i, picojson.value* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)i = (int)_Parg;
        return i;
    }

    /// <summary>
    /// Returns the second argument; i is not read.
    /// </summary>
    internal static unsafe std.fh* SelectFhArgument(std.fh* i, std.fh* p)
    {
        return p;
    }

    /// <summary>
    /// Assignment copies nothing; i is returned unchanged.
    /// </summary>
    [SpecialName]
    internal static unsafe std.fh* AssignFh(std.fh* i, std.fh* A_0)
    {
        return i;
    }

    [SpecialName]
    internal static unsafe std.fo* AssignFo(std.fo* i, std.fo* A_0)
    {
        return i;
    }

    internal static unsafe std.ValueAllocator* SelectValueAllocatorArgument(std.ValueAllocator* i, std.ValueAllocator* p)
    {
        return p;
    }

    [SpecialName]
    internal static unsafe std.ValueAllocator* ConstructValueAllocator(std.ValueAllocator* i, std.ValueAllocator* A_0)
    {
        return i;
    }

    /// <summary>
    /// Same as the ValueAllocatorRef overload: plain delete does not need the count, and the memory
    /// must come from AllocateValues.
    /// </summary>
    internal static unsafe void DeallocateValues(std.ValueAllocator* i, picojson.value* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Same rules as the ValueAllocatorRef overload: zero gives null without allocating, and counts
    /// above 268435455 or a failed new go to ThrowBadAlloc.
    /// </summary>
    internal static unsafe picojson.value* AllocateValues(std.ValueAllocator* i, uint _Count)
    {
        void* result = null;
        if (_Count != 0u)
        {
            if (268435455u < _Count)
            {
                ThrowBadAlloc();
                return null;
            }
            result = @new(_Count * 16u);
            if (result == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }
        return (picojson.value*)result;
    }

    /// <summary>
    /// Reports the same limit that AllocateValues enforces, so a count within it is never refused
    /// for its size alone.
    /// </summary>
    internal static unsafe uint GetMaxSize(std.ValueAllocatorRef* i)
    {
        return 268435455u;
    }

    /// <summary>
    /// Node memory is released with plain delete; _Count is not read.
    /// </summary>
    internal static unsafe void DeallocateNodes(std.NodeAllocatorRef* i, std.TreeNode* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.NodeAllocator* SelectNodeAllocatorArgument(std.NodeAllocator* i, std.NodeAllocator* p)
    {
        return p;
    }

    internal static unsafe std.NodeAllocator* ReturnNodeAllocatorSelf(std.NodeAllocator* i)
    {
        return i;
    }
}
