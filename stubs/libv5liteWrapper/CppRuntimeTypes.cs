// Stand-in for the C++ runtime types that the C++/CLI wrapper compiled against: the standard
// library (std), boost, picojson, msclr (gcroot slots), the wrapper's native quabero and c
// helpers and the SDK's milevex namespace. All are opaque; sizes are given where the managed code
// reads the 32-bit layout: std::vector {begin, end, capacity} of 4-byte pointers is 12 bytes, a
// shared_ptr holder 8 bytes, a gcroot slot 4 bytes and a picojson value 16 bytes.
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeValueList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeStringList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeEnqueteAttributeList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeEnqueteList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeEnqueteAttributeLabelList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeIntList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeEnqueteAnswerAggregateList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeEnqueteAnswerUnansweredList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct fv { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct gy { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeWindowList { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct NativeDesktopList { }
    /// <summary>
    /// A bit vector: {begin, end, capacity} of 4-byte pointers to 32-bit words, then the bit count
    /// at offset 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBitVector { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeSessionPointer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeV5Client { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeConferenceSink { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeChatSink { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeDeviceSink { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NativePointerHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NodeHandle { }
    public struct cq { }
    public struct fh { }
    public struct fj { }
    public struct fo { }
    public struct mw { }
    public struct nc { }
    public struct ng { }
    public struct nq { }
    public struct nr { }
    public struct nw { }
    public struct od { }
    public struct oe { }
    public struct og { }
    public struct NodeAllocator { }
    public struct NodeAllocatorRef { }
    public struct NodeContainer { }
    public struct NodeHolder { }
    public struct RootHolder { }
    public struct TreeNode { }
    public struct ValueAllocator { }
    public struct ValueAllocatorRef { }
    public struct _Container_base0 { }
}

namespace boost
{
    public struct co { }
    public struct cp { }
    public struct cs { }
    public struct ex { }
    public struct mn { }
    public struct mp { }
    public struct mv { }
    public struct my { }
    public struct na { }
    public struct ne { }
    public struct no { }
}

namespace boost.detail
{
    public struct im { }
    public struct os { }
    public struct ot { }
    public struct ou { }
    public struct shared_count { }
    public struct sp_counted_base { }
}

namespace boost.detail.variant
{
    public struct iu { }
    public struct iv { }
    public struct iw { }
    public struct ix { }
    public struct iy { }
}

namespace boost.exception_detail
{
    public struct clone_base { }
    public struct hm { }
    public struct ho { }
    public struct hq { }
}

namespace boost.signals2
{
    public struct connection { }
    public struct slot_base { }
}

namespace boost.signals2.detail
{
    public struct foreign_void_shared_ptr { }
    public struct foreign_void_weak_ptr { }
}

namespace picojson
{
    /// <summary>
    /// The type at offset 0, the storage at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct value { }
}

namespace msclr
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ConferenceSinkHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ObjectBuilderHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NativeCopyTarget { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StartRecordHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StopRecordHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CancelRecordHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct RequestRemotePointingHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct RemotePointingHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ReleaseRemotePointingHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct RequestStartEnqueteHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct AnswerEnqueteHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct PauseEnqueteHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ResumeEnqueteHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FinishEnqueteHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NoticeAnswerEnqueteHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NoticeAnswerCloseHandle { }
}

namespace quabero
{
    /// <summary>
    /// The native feature-bit source; it holds its bit vector (std.NativeBitVector) at offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeBitSource { }
    public struct V5Client { }
}

namespace c
{
    public struct HGlobalDeleter { }
}

namespace milevex
{
}
