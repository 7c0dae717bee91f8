// Stand-in for the native conferencing SDK's C structs and enums (the V5*_tag types), which
// cannot be had here. Structs carry only the fields the wrapper reads through "->"; the rest are
// opaque, sized where the wrapper counts element bytes.
using System.Runtime.InteropServices;

public unsafe struct V5ErrorInfo_tag
{
    public int code;
    public int category;
    public int reason;
    public std.NativeString status;
}

public unsafe struct V5Participant_tag
{
    public sbyte* id;
    public sbyte* displayName;
}

public unsafe struct V5ConferenceInfo_tag
{
    public V5ConferenceStatus_tag* conferenceStatus;
    public V5Participant_tag** participants;
    public uint participantNumber;
    public V5Participant_tag* selfParticipant;
}

public unsafe struct V5ConferenceStatus_tag
{
    public sbyte* ConferenceName;
    public sbyte* RoomName;
    public sbyte* ConferenceURL;
    public sbyte* ConferencePinCode;
    public sbyte* DocumentSender;
    public long ConferenceStartTime;
    public long ConferenceEndTime;
    public long RemainTime;
    public long PastTime;
    public long MaintenanceStartTime;
    public long MaintenanceRemainTime;
    public long MaintenanceEndTime;
    public int isReserved;
    public int isRecoading;
    public int isLocked;
    public int allowRecord;
    public int autoRecord;
    public int enqueteSaveMode;
    public sbyte* OldConferenceName;
    public sbyte* OldDocumentSender;
    public long OldRemainTime;
    public long OldMaintenanceStartTime;
    public long OldMaintenanceRemainTime;
    public long OldMaintenanceEndTime;
    public int OldisRecoading;
    public int OldisLocked;
    public int ConferenceNameChanged;
    public int DocumentSenderChanged;
    public int RemainTimeChanged;
    public int MaintenanceStartTimeChanged;
    public int MaintenanceRemainTimeChanged;
    public int MaintenanceEndTimeChanged;
    public int isRecoadingChanged;
    public int isLockedChanged;
}

public unsafe struct V5ChatMessage_tag
{
    public sbyte* text;
    public sbyte* from;
    public sbyte* displayName;
    public long timestamp;
    public int isSelfMessage;
}

public struct V5DeviceName
{
    public std.NativeString name;
    public std.NativeString phyDevName;
}

public unsafe struct V5RemoteSourceChanged_tag
{
    public int sourceType;
    public sbyte* participantURI;
    public sbyte* displayName;
    public sbyte* sourceName;
}

public struct V5WindowsAndDesktops
{
    public std.NativeWindowList windows;
    public std.NativeDesktopList desktops;
}

public struct V5Window_tag
{
    public int appWindowId;
    public std.NativeString appWindowAppName;
}

public struct V5Desktop_tag
{
    public int sysDesktopId;
    public std.NativeString sysDesktopName;
    public V5VRect_tag sysDesktopRect;
}

public struct V5VRect_tag
{
    public int xPos;
    public int yPos;
    public int width;
    public int height;
}

[StructLayout(LayoutKind.Sequential, Size = 84)]
public struct V5Enquete_tag { }

[StructLayout(LayoutKind.Sequential, Size = 52)]
public struct V5EnqueteInfo_tag { }

[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct V5EnqueteAttribute_tag { }

[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct V5EnqueteAttributeLabel_tag { }

[StructLayout(LayoutKind.Sequential, Size = 96)]
public struct V5EnqueteAnswerAggregate_tag { }

[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct V5EnqueteAnswerUnanswered_tag { }

[StructLayout(LayoutKind.Sequential, Size = 96)]
public struct V5EnqueteGetOption_tag { }

public struct VideoRawFrame_tag { }
public struct V5Size_tag { }
public struct V5ResultRecordStatusInfo_tag { }
public struct V5AppParticipantLimit_tag { }
public struct V5AppCPUWarning_tag { }
public struct V5StreamAlarmInfo_teg { }
public struct V5ConferenceStatisticsAllInfo_tag { }
public struct V5StatisticsCommunicationInfo_tag { }
public struct V5StatisticsEndpointStatus_tag { }
public struct V5StatisticsBandwidthInfo_tag { }
public struct V5StatisticsConferenceInfo_tag { }
public struct V5StatisticsConnectivity_tag { }
public struct V5StatisticsSessionDisplayInfo_tag { }
public struct V5StatisticsMediaInfo_tag { }
public struct V5StatisticsParticipantInfo_tag { }
public struct V5StatisticsRateShaperInfo_tag { }
public struct V5StatisticsFrameRateInfo_tag { }
public struct V5StatisticsParticipantData_tag { }
public struct V5StatisticsParticipantStatisticsList_tag { }

public enum V5CPUUsage_tag { }
public enum V5EnqueteOwnershipType_tag { }
public enum V5EnqueteQuestionType_tag { }
