/*
 * Defines plain managed data classes that carry SDK results to the rest of the wrapper: errors,
 * participants, conference status, chat messages, devices, remote content changes, and the windows
 * and desktops that can be shared. They have public fields and no logic; the only exception is the
 * desktop constructor, which fills in its rectangle.
 */
using System;
using milevex5cli;

//エラー情報クラス
public class V5ErrorInfoCli
{
    public V5ErrorCode_tag code_deprecated;
    public V5Component_tag category;
    public V5ErrorReason_tag reason;
    public String status;
}

//パーティシパント情報クラス
public class V5ParticipantCli
{
    public String id;
    public String displayName;
}

//会議情報クラス
public class V5ConferenceInfoCli
{
    public V5ConferenceStatusCli conferenceStatus;
    public V5ParticipantCli[] participants;
    /// <summary>
    /// participantNumber is a separate field from the participants array, and nothing here keeps
    /// the two in step.
    /// </summary>
    public uint participantNumber;
    public V5ParticipantCli selfParticipant;
}

//会議ステータスクラス
public class V5ConferenceStatusCli
{
    public String ConferenceName;
    public String RoomName;
    public String ConferenceURL;
    public String ConferencePinCode;
    public String DocumentSender;
    public long ConferenceStartTime;
    public long ConferenceEndTime;
    public long RemainTime;
    public long PastTime;
    public long MaintenanceStartTime;
    public long MaintenanceRemainTime;
    public long MaintenanceEndTime;
    public bool isReserved;
    public bool isRecoading;
    public bool isLocked;
    public bool allowRecord;
    public int autoRecord;
    public int enqueteSaveMode;
    public String OldConferenceName;
    public String OldDocumentSender;
    public long OldRemainTime;
    public long OldMaintenanceStartTime;
    public long OldMaintenanceRemainTime;
    public long OldMaintenanceEndTime;
    public bool OldisRecoading;
    public bool OldisLocked;
    public bool ConferenceNameChanged;
    public bool DocumentSenderChanged;
    public bool RemainTimeChanged;
    public bool MaintenanceStartTimeChanged;
    public bool MaintenanceRemainTimeChanged;
    public bool MaintenanceEndTimeChanged;
    public bool isRecoadingChanged;
    public bool isLockedChanged;
}

//チャットメッセージクラス
public class V5ChatMessageCli
{
    public String text;
    public String from;
    public String displayName;
    public long timestamp;
    public bool isSelfMessage;
}

//デバイス名クラス
public class V5DeviceNameCli
{
    public String name;
    public String phyDevName;
}

//外部コンテンツ変更情報クラス
public class V5RomoteSourceChangedCli
{
    public int sourceType;
    public String participantURI;
    public String displayName;
    public String sourceName;
}

//ウィンドウとデスクトップの一覧クラス
public class V5WindowsAndDesktopsCli
{
    public V5WindowCli[] windows;
    public V5DesktopCli[] desktops;
}

//ウィンドウ情報クラス
public class V5WindowCli
{
    /// <summary>
    /// appWindowId is an IntPtr, so its size follows the process bitness.
    /// </summary>
    public IntPtr appWindowId;
    public String appWindowAppName;
}

//デスクトップ情報クラス
public class V5DesktopCli
{
    public uint sysDesktopId;
    public String sysDesktopName;
    public V5VRectCli sysDesktopRect;

    //コンストラクタ: 矩形は0で始まる
    public unsafe V5DesktopCli()
    {
        // default gives a rectangle with every field zero.
        V5VRect_tag rect = default(V5VRect_tag);
        // &rect points at a stack local that ends with this constructor, so the pointer is valid
        // only while the V5VRectCli constructor runs.
        sysDesktopRect = new V5VRectCli(&rect);
    }
}
