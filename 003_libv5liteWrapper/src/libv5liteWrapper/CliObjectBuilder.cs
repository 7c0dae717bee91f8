/*
 * Converts native conference-library structures, reached through raw pointers, into managed
 * objects. Each Build method creates a managed object, copies numeric fields, turns integer flags
 * into bools by comparing with zero, and decodes text with Utf8UnicodeConverter.ToUnicode, either
 * straight from a pointer or after Module1.GetCString takes the C string out of an embedded string
 * object. The array builders take a pointer-to-pointers and a count and call the single-item
 * builder for each element, and BuildV5ConferenceInfo combines the status, participant and
 * self-participant builders. BuildV5AnyObject and AddTreeNodes walk a JSON value by reading fixed
 * memory offsets and recurse to produce nested lists and dictionaries. The converter instance
 * created in the constructor is the class's only state and is released by Dispose.
 */
using System;
using System.Linq;
using milevex5cli;
using std;

namespace libv5liteWrapper
{
    class CliObjectBuilder : IDisposable
    {
        /// <summary>
        /// Created in the constructor and used only by Dispose; the builders call ToUnicode through
        /// the type, not through this instance.
        /// </summary>
        private Utf8UnicodeConverter m_utf8UnicodeConverter;

        public CliObjectBuilder()
        {
            m_utf8UnicodeConverter = new Utf8UnicodeConverter();
        }

        /// <summary>
        /// conferenceInfo, its conferenceStatus and its selfParticipant are all dereferenced, so
        /// each must point to a valid native structure.
        /// </summary>
        public unsafe V5ConferenceInfoCli BuildV5ConferenceInfo(V5ConferenceInfo_tag* conferenceInfo)
        {
            V5ConferenceInfoCli conferenceInfoCli = new V5ConferenceInfoCli();
            
            conferenceInfoCli.conferenceStatus = BuildV5ConferenceStatus(conferenceInfo->conferenceStatus);
            // participantNumber sets the array length and is also copied unchanged below; with 3,
            // participants[0] to participants[2] are read and converted, and with 0 the result is
            // an empty array.
            conferenceInfoCli.participants = BuildV5ParticipantArray(conferenceInfo->participants, conferenceInfo->participantNumber);
            conferenceInfoCli.participantNumber = conferenceInfo->participantNumber;
            conferenceInfoCli.selfParticipant = BuildV5Participant(conferenceInfo->selfParticipant);
            return conferenceInfoCli;
        }

        public unsafe V5ConferenceStatusCli BuildV5ConferenceStatus(V5ConferenceStatus_tag* conferenceStatus)
        {
            V5ConferenceStatusCli conferenceStatusCli = new V5ConferenceStatusCli();

            conferenceStatusCli.ConferenceName = Utf8UnicodeConverter.ToUnicode(conferenceStatus->ConferenceName);
            conferenceStatusCli.RoomName = Utf8UnicodeConverter.ToUnicode(conferenceStatus->RoomName);
            // Unlike the name fields, the URL and PIN code skip UTF-8 decoding: the string
            // constructor reads the pointer up to its terminating zero.
            conferenceStatusCli.ConferenceURL = new string(conferenceStatus->ConferenceURL);
            conferenceStatusCli.ConferencePinCode = new string(conferenceStatus->ConferencePinCode);
            conferenceStatusCli.DocumentSender = Utf8UnicodeConverter.ToUnicode(conferenceStatus->DocumentSender);
            conferenceStatusCli.ConferenceStartTime = conferenceStatus->ConferenceStartTime;
            conferenceStatusCli.ConferenceEndTime = conferenceStatus->ConferenceEndTime;
            conferenceStatusCli.RemainTime = conferenceStatus->RemainTime;
            conferenceStatusCli.PastTime = conferenceStatus->PastTime;
            conferenceStatusCli.MaintenanceStartTime = conferenceStatus->MaintenanceStartTime;
            conferenceStatusCli.MaintenanceRemainTime = conferenceStatus->MaintenanceRemainTime;
            conferenceStatusCli.MaintenanceEndTime = conferenceStatus->MaintenanceEndTime;
            // Any non-zero native flag becomes true, so 1 and 2 both give true and only 0 gives
            // false.
            conferenceStatusCli.isReserved = (conferenceStatus->isReserved!=0);
            conferenceStatusCli.isRecoading = (conferenceStatus->isRecoading != 0);
            conferenceStatusCli.isLocked = (conferenceStatus->isLocked != 0);
            conferenceStatusCli.allowRecord = (conferenceStatus->allowRecord != 0);
            // autoRecord and enqueteSaveMode keep their native values and are not turned into
            // bools.
            conferenceStatusCli.autoRecord = conferenceStatus->autoRecord;
            conferenceStatusCli.enqueteSaveMode = conferenceStatus->enqueteSaveMode;
            // The Old* fields and *Changed flags follow the same rules as the fields above: text
            // is UTF-8 decoded, times are copied and flags are compared with zero.
            conferenceStatusCli.OldConferenceName = Utf8UnicodeConverter.ToUnicode(conferenceStatus->OldConferenceName);
            conferenceStatusCli.OldDocumentSender = Utf8UnicodeConverter.ToUnicode(conferenceStatus->OldDocumentSender);
            conferenceStatusCli.OldRemainTime = conferenceStatus->OldRemainTime;
            conferenceStatusCli.OldMaintenanceStartTime = conferenceStatus->OldMaintenanceStartTime;
            conferenceStatusCli.OldMaintenanceRemainTime = conferenceStatus->OldMaintenanceRemainTime;
            conferenceStatusCli.OldMaintenanceEndTime = conferenceStatus->OldMaintenanceEndTime;
            conferenceStatusCli.OldisRecoading = (conferenceStatus->OldisRecoading != 0);
            conferenceStatusCli.OldisLocked = (conferenceStatus->OldisLocked != 0);
            conferenceStatusCli.ConferenceNameChanged = (conferenceStatus->ConferenceNameChanged != 0);
            conferenceStatusCli.DocumentSenderChanged = (conferenceStatus->DocumentSenderChanged != 0);
            conferenceStatusCli.RemainTimeChanged = (conferenceStatus->RemainTimeChanged != 0);
            conferenceStatusCli.MaintenanceStartTimeChanged = (conferenceStatus->MaintenanceStartTimeChanged != 0);
            conferenceStatusCli.MaintenanceRemainTimeChanged = (conferenceStatus->MaintenanceRemainTimeChanged != 0);
            conferenceStatusCli.MaintenanceEndTimeChanged = (conferenceStatus->MaintenanceEndTimeChanged != 0);
            conferenceStatusCli.isRecoadingChanged = (conferenceStatus->isRecoadingChanged != 0);
            conferenceStatusCli.isLockedChanged = (conferenceStatus->isLockedChanged != 0);

            return conferenceStatusCli;
        }

        public unsafe V5ParticipantCli BuildV5Participant(V5Participant_tag* participant)
        {
            V5ParticipantCli participantCli = new V5ParticipantCli();

            participantCli.id = new string(participant->id);
            participantCli.displayName = Utf8UnicodeConverter.ToUnicode(participant->displayName);

            return participantCli;
        }

        /// <summary>
        /// participants must hold length valid pointers; with length 0 the loop never runs and the
        /// pointer is never read.
        /// </summary>
        public unsafe V5ParticipantCli[] BuildV5ParticipantArray(V5Participant_tag** participants, UInt32 length)
        {
            V5ParticipantCli[] participantsCli = new V5ParticipantCli[length];

            for (uint i = 0; i < length; i++)
                participantsCli[i] = BuildV5Participant(participants[i]);

            return participantsCli;
        }

        /// <summary>
        /// text, from and displayName are UTF-8 decoded, timestamp is copied and the self flag
        /// becomes true for any non-zero value.
        /// </summary>
        public unsafe V5ChatMessageCli BuildV5ChatMessage(V5ChatMessage_tag* chatMessage)
        {
            V5ChatMessageCli chatMessageCli = new V5ChatMessageCli();

            chatMessageCli.text = Utf8UnicodeConverter.ToUnicode(chatMessage->text);
            chatMessageCli.from = Utf8UnicodeConverter.ToUnicode(chatMessage->from);
            chatMessageCli.displayName = Utf8UnicodeConverter.ToUnicode(chatMessage->displayName);
            chatMessageCli.timestamp = chatMessage->timestamp;
            chatMessageCli.isSelfMessage = (chatMessage->isSelfMessage != 0);

            return chatMessageCli;
        }

        /// <summary>
        /// chatMessages must hold length valid pointers; each one is converted in order, so index i
        /// of the result matches index i of the native array.
        /// </summary>
        public unsafe V5ChatMessageCli[] BuildV5ChatMessageArray(V5ChatMessage_tag** chatMessages, UInt32 length)
        {
            V5ChatMessageCli[] chatMessagesCli = new V5ChatMessageCli[length];

            for (uint i = 0; i < length; i++)
                chatMessagesCli[i] = BuildV5ChatMessage(chatMessages[i]);

            return chatMessagesCli;
        }

        public unsafe V5DeviceNameCli BuildV5DeviceName(V5DeviceName* deviceName)
        {
            V5DeviceNameCli deviceNameCli = new V5DeviceNameCli();

            // The name buffers sit inside the struct, and GetCString reads them before UTF-8
            // decoding.
            deviceNameCli.name = Utf8UnicodeConverter.ToUnicode(Module1.GetCString(&deviceName->name));
            deviceNameCli.phyDevName = Utf8UnicodeConverter.ToUnicode(Module1.GetCString(&deviceName->phyDevName));

            return deviceNameCli;
        }

        /// <summary>
        /// Error info を作る。
        /// </summary>
        /// <param name="errInfo"></param>
        /// <returns></returns>
        public unsafe V5ErrorInfoCli BuildV5ErrorInfo(V5ErrorInfo_tag* errInfo)
        {
            V5ErrorInfoCli errInfoCli = new V5ErrorInfoCli();

            // These are plain casts to the enum types, so an integer with no matching member
            // passes through unchanged, because C# enum casts do not check the value.
            errInfoCli.code_deprecated = (V5ErrorCode_tag)errInfo->code;
            errInfoCli.category = (V5Component_tag)errInfo->category;
            errInfoCli.reason = (V5ErrorReason_tag)errInfo->reason;
            errInfoCli.status = Utf8UnicodeConverter.ToUnicode(Module1.GetCString(&errInfo->status));

            return errInfoCli;
        }

        /// <summary>
        /// V5WindowsAndDesktopsを作る。
        /// </summary>
        /// <param name="v5WindowsAndDesktops"></param>
        /// <returns></returns>
        public unsafe V5WindowsAndDesktopsCli BuildV5WindowsAndDesktops(V5WindowsAndDesktops* v5WindowsAndDesktops)
        {
            // Both counts come from Module1 on lists embedded in the struct and are cast to int so
            // they can serve as array lengths; a count of 0 gives an empty array.
            int desktopNumber, i;
            NativeDesktopList* desktops = &v5WindowsAndDesktops->desktops;
            desktopNumber = (int)Module1.GetDesktopCount(desktops);
            V5WindowsAndDesktopsCli v5WindowsAndDesktopsCli = new V5WindowsAndDesktopsCli();
            V5DesktopCli[] windowsAndDesktopsCli = new V5DesktopCli[desktopNumber];
            int windowNumber, j;

            // windows
            NativeWindowList* windows = &v5WindowsAndDesktops->windows;
            windowNumber = (int)Module1.GetWindowCount(windows);
            V5WindowCli[] v5WindowsCli = new V5WindowCli[windowNumber];
            // Each window is fetched by index from the native list, and the managed array keeps
            // the same order.
            for (j = 0; j < windowNumber; ++j)
            {
                v5WindowsCli[j] = BuildV5Window(Module1.GetWindowAt(windows, (uint)j));
            }
            v5WindowsAndDesktopsCli.windows = v5WindowsCli;

            // desktops
            for (i = 0; i < desktopNumber; ++i)
            {
                // Desktops are built after the windows, into the array sized from the desktop
                // count taken at the start.
                windowsAndDesktopsCli[i] = BuildV5Desktop(Module1.GetDesktopAt(desktops, (uint)i));
            }
            v5WindowsAndDesktopsCli.desktops = windowsAndDesktopsCli;

            return v5WindowsAndDesktopsCli;
        }

        /// <summary>
        /// V5RemoteSourceChanged を作る。
        /// </summary>
        /// <param name="remoteSourceChanged">remote source changed</param>
        /// <returns>remote source changed cli</returns>
        public unsafe V5RomoteSourceChangedCli BuidV5RemoteSourceChanged(V5RemoteSourceChanged_tag* remoteSourceChanged)
        {
            V5RomoteSourceChangedCli romoteSourceChanged = new V5RomoteSourceChangedCli();

            // source type
            romoteSourceChanged.sourceType = remoteSourceChanged->sourceType;

            // 参加者URI
            romoteSourceChanged.participantURI = Utf8UnicodeConverter.ToUnicode(remoteSourceChanged->participantURI);

            // display name
            romoteSourceChanged.displayName = Utf8UnicodeConverter.ToUnicode(remoteSourceChanged->displayName);

            // source name
            romoteSourceChanged.sourceName = Utf8UnicodeConverter.ToUnicode(remoteSourceChanged->sourceName);

            return romoteSourceChanged;
        }

        public unsafe V5ConferenceStatisticsAllInfoCli BuildV5ConferenceStatisticsAllInfo(V5ConferenceStatisticsAllInfo_tag* confStatInfo)
        {
            // The whole conversion is left to the V5ConferenceStatisticsAllInfoCli constructor,
            // which receives the raw pointer.
            return new V5ConferenceStatisticsAllInfoCli(confStatInfo);
        }

        /// <summary>
        /// V5WindowCli を作る。
        /// </summary>
        /// <param name="v5Window"></param>
        /// <returns></returns>
        private unsafe V5WindowCli BuildV5Window(V5Window_tag* v5Window)
        {
            V5WindowCli v5WindowCli = new V5WindowCli();

            // The id goes through an int cast before it is wrapped, so the IntPtr holds at most a
            // 32-bit value.
            v5WindowCli.appWindowId = new IntPtr((int)v5Window->appWindowId);
            v5WindowCli.appWindowAppName = Utf8UnicodeConverter.ToUnicode(Module1.GetCString(&v5Window->appWindowAppName));

            return v5WindowCli;
        }

        /// <summary>
        /// V5DesktopCli を作る。
        /// </summary>
        /// <param name="v5Desktop"></param>
        /// <returns></returns>
        private unsafe V5DesktopCli BuildV5Desktop(V5Desktop_tag* v5Desktop)
        {
            V5DesktopCli v5DesktopCli = new V5DesktopCli();
            // The id and the size fields are cast to uint, while xPos and yPos keep the native
            // type.
            v5DesktopCli.sysDesktopId = (uint)v5Desktop->sysDesktopId;
            v5DesktopCli.sysDesktopName = Utf8UnicodeConverter.ToUnicode(Module1.GetCString(&v5Desktop->sysDesktopName));
            v5DesktopCli.sysDesktopRect.xPos = v5Desktop->sysDesktopRect.xPos;
            v5DesktopCli.sysDesktopRect.yPos = v5Desktop->sysDesktopRect.yPos;
            v5DesktopCli.sysDesktopRect.width = (uint)v5Desktop->sysDesktopRect.width;
            v5DesktopCli.sysDesktopRect.height = (uint)v5Desktop->sysDesktopRect.height;

            return v5DesktopCli;
        }

        /// <summary>
        /// JSON値からマネージオブジェクトを作る。
        /// A value is 16 bytes: the type at offset 0 and the storage at offset 8. null gives null,
        /// a boolean a bool and a number a double; a string, an array or an object is held through
        /// a 4-byte pointer to a std::string, to a std::vector of values, or to a std::map of
        /// string to value, and becomes a string, a List&lt;object&gt; or a
        /// Dictionary&lt;string, object&gt;.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public unsafe object BuildV5AnyObject(picojson.value* value)
        {
            // For a number, the type word at offset 0 is 2 and the 8 bytes from offset 8 are read
            // as a double.
            byte* storage = (byte*)value + 8;
            switch (*(int*)value)
            {
                case 1: // boolean
                    // Only the first storage byte is tested, and any non-zero byte gives true.
                    return *storage != 0;
                case 2: // number
                    return *(double*)storage;
                case 3: // string
                    // The storage holds a pointer, read as a 32-bit uint and cast back, so this
                    // layout reading assumes 4-byte pointers.
                    return Utf8UnicodeConverter.ToUnicode(Module1.GetCString((NativeString*)*(uint*)storage));
                case 4: // array
                    // The vector's first word points to its element buffer, and GetCount gives the
                    // element count.
                    std.NativeValueList* array = (std.NativeValueList*)*(uint*)storage;
                    uint count = Module1.GetCount(array);
                    var list = new System.Collections.Generic.List<object>((int)count);
                    for (uint i = 0; i < count; i++)
                        list.Add(BuildV5AnyObject((picojson.value*)(*(uint*)array + i * 16u)));
                    return list;
                case 5: // object
                    var dictionary = new System.Collections.Generic.Dictionary<string, object>();
                    // The map holds its head node at offset 0; the head's parent (offset 4) is the
                    // root of the tree.
                    AddTreeNodes(dictionary, (TreeNode*)*(uint*)((byte*)*(uint*)*(uint*)storage + 4));
                    return dictionary;
                // Type 0, and any code other than 1 to 5, returns null.
                default: // null
                    return null;
            }
        }

        /// <summary>
        /// Tree node: left, parent and right pointers at 0, 4 and 8, the nil flag at 13, the key
        /// string at 16 and its value at 40.
        /// </summary>
        private unsafe void AddTreeNodes(System.Collections.Generic.Dictionary<string, object> dictionary, TreeNode* node)
        {
            // A node whose nil byte is set is a sentinel with no entry, which ends the recursion
            // along that branch.
            if (*((byte*)node + 13) != 0)
                return;
            // The walk goes left subtree, node, right subtree, so keys are added in tree order and
            // the recursion depth equals the tree height.
            AddTreeNodes(dictionary, (TreeNode*)*(uint*)node);
            // The key string at node+16 is UTF-8 decoded, and the value at node+40 goes back
            // through BuildV5AnyObject, so nested JSON objects recurse through both methods.
            dictionary[Utf8UnicodeConverter.ToUnicode(Module1.GetCString((NativeString*)((byte*)node + 16)))] = BuildV5AnyObject((picojson.value*)((byte*)node + 40));
            AddTreeNodes(dictionary, (TreeNode*)*(uint*)((byte*)node + 8));
        }

        #region disposeメソッド

        #region Dispose(bool disposing)

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        /// <param name="disposing">
        /// マネージファイルを開放する時は <c>true</c>、それ以外は <c>false</c>。
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The converter is released only on the disposing path, and this class defines no
            // finalizer of its own.
            if (disposing)
            {
                // マネージ リソースの破棄
                IDisposable eltDisposable = m_utf8UnicodeConverter as IDisposable;
                if (eltDisposable != null) eltDisposable.Dispose();
            }
        }

        #endregion Dispose(bool disposing)

        #region public void Dispose()

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization matters only for a derived class that adds a finalizer,
            // since this class has none.
            GC.SuppressFinalize(this);
        }

        #endregion public void Dispose()

        #endregion disposeメソッド
    }
}
