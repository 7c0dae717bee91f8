/*
 * Declares the wrapper's native C++ classes as opaque managed structs marked NativeCppClass, so
 * managed code can hold and pass pointers to them without seeing their fields. Where managed code
 * reads into one of these objects, the StructLayout Size fixes its byte size for the 32-bit
 * layout.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace libv5liteWrapper
{
    // The wrapper's own native classes. Each is opaque; the conference sink keeps the listener's
    // GCHandle at offset 4 and the CliObjectBuilder's at offset 8, and each request wrapper keeps
    // its managed request's GCHandle at offset 4.
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct V5ConferenceEventSink { }

    /// <summary>
    /// The chat and device sinks give no Size, so managed code has no declared layout to read into
    /// them.
    /// </summary>
    [NativeCppClass]
    public struct V5ChatEventSink { }

    [NativeCppClass]
    public struct V5DeviceEventSink { }

    /// <summary>
    /// Size 8 covers the 4-byte GCHandle at offset 4; the same holds for every request wrapper
    /// below.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct StartRecordRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct StopRecordRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct CancelRecordRequestWrapper { }

    /// <summary>
    /// The remote-pointing wrappers use the same 8-byte layout as the record requests.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct RequestRemotePointingWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct RemotePointingWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct ReleaseRemotePointingWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct RequestStartEnqueteRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct AnswerEnqueteRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct PauseEnqueteRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct ResumeEnqueteRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct FinishEnqueteRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NoticeAnswerEnqueteRequestWrapper { }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NoticeAnswerCloseRequestWrapper { }
}
