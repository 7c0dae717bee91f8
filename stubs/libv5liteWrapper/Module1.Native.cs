// Stand-in for the native helper functions that the C++/CLI compiler placed on Module1: operator
// new and delete, std::string and std::vector access on the 32-bit layout, std::stoi, and the
// holders' constructors, destructors and copies. Destructors and copies of opaque objects do
// nothing; no SDK behaviour is reproduced.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // operator new / operator delete
    internal static unsafe void* @new(uint size) => Marshal.AllocHGlobal((int)size).ToPointer();

    internal static unsafe void delete(void* p) => Marshal.FreeHGlobal((IntPtr)p);

    // The allocation error routine (std::_Xbad_alloc); it throws.
    internal static void ThrowBadAlloc() => throw new OutOfMemoryException();

    // std::string: text inline while the capacity at offset 20 is below 16, else a 4-byte
    // pointer at offset 0; the size is at offset 16.
    internal static unsafe sbyte* GetCString(std.NativeString* s) => 16u <= *(uint*)((byte*)s + 20) ? (sbyte*)*(uint*)s : (sbyte*)s;

    /// <summary>
    /// std::string::_Tidy: with built set, frees heap text after keeping its first newSize
    /// bytes inline; then the string is inline with capacity 15 and the given size.
    /// </summary>
    internal static unsafe void TidyString(std.NativeString* s, bool built, uint newSize)
    {
        if (built && 16u <= *(uint*)((byte*)s + 20))
        {
            byte* heap = (byte*)*(uint*)s;
            Buffer.MemoryCopy(heap, s, 16, newSize);
            delete(heap);
        }
        *(uint*)((byte*)s + 20) = 15u;
        *(uint*)((byte*)s + 16) = newSize;
        *((byte*)s + newSize) = 0;
    }

    /// <summary>
    /// std::string::assign(right, pos, count): copies at most count bytes of right from pos on,
    /// moving the text to a heap block from operator new when it no longer fits inline.
    /// </summary>
    internal static unsafe std.NativeString* AssignString(std.NativeString* s, std.NativeString* right, uint pos, uint count)
    {
        uint size = *(uint*)((byte*)right + 16);
        uint num = Math.Min(count, size - pos);
        byte* source = (byte*)GetCString(right) + pos;
        if (*(uint*)((byte*)s + 20) < num)
        {
            if (16u <= *(uint*)((byte*)s + 20))
                delete((void*)*(uint*)s);
            *(uint*)s = (uint)@new(num + 1u);
            *(uint*)((byte*)s + 20) = num;
        }
        byte* text = (byte*)GetCString(s);
        Buffer.MemoryCopy(source, text, num, num);
        text[num] = 0;
        *(uint*)((byte*)s + 16) = num;
        return s;
    }

    /// <summary>
    /// std::stoi: reads an optional sign and decimal digits after leading white space; the
    /// index out-pointer is null at every call.
    /// </summary>
    internal static unsafe int StringToInt(std.NativeString* s, uint idx, int @base)
    {
        string text = new string(GetCString(s)).TrimStart();
        int end = text.Length > 0 && (text[0] == '-' || text[0] == '+') ? 1 : 0;
        while (end < text.Length && char.IsDigit(text[end]))
            end++;
        return Convert.ToInt32(text.Substring(0, end), @base);
    }

    // std::vector of V5Window_tag and of V5Desktop_tag: {begin, end, capacity} of 4-byte pointers.
    internal static unsafe uint GetWindowCount(std.NativeWindowList* v) => (*(uint*)((byte*)v + 4) - *(uint*)v) / (uint)sizeof(V5Window_tag);

    internal static unsafe V5Window_tag* GetWindowAt(std.NativeWindowList* v, uint pos) => (V5Window_tag*)(*(uint*)v + pos * (uint)sizeof(V5Window_tag));

    internal static unsafe uint GetDesktopCount(std.NativeDesktopList* v) => (*(uint*)((byte*)v + 4) - *(uint*)v) / (uint)sizeof(V5Desktop_tag);

    internal static unsafe V5Desktop_tag* GetDesktopAt(std.NativeDesktopList* v, uint pos) => (V5Desktop_tag*)(*(uint*)v + pos * (uint)sizeof(V5Desktop_tag));

    internal static milevex5cli.V5CODE_tag GetV5CodeDefault() => default(milevex5cli.V5CODE_tag);

    /// <summary>
    /// Registers the managed pointer with the native one: a GCHandle to it in the 4-byte slot.
    /// </summary>
    internal static unsafe void RegisterRemotePointer(std.NativePointerHandle* pointer, libv5liteWrapper.V5RemotePointer target)
    {
        *(int*)pointer = GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt32();
    }

    // The 8-byte holders: constructed empty, the held pointer as a 4-byte int at offset 0.
    internal static unsafe std.NativeV5Client* ConstructClientHolder(std.NativeV5Client* i) { *(long*)i = 0; return i; }
    internal static unsafe std.NativeConferenceSink* ConstructConferenceSinkHolder(std.NativeConferenceSink* i) { *(long*)i = 0; return i; }
    internal static unsafe std.NativeChatSink* ConstructChatSinkHolder(std.NativeChatSink* i) { *(long*)i = 0; return i; }
    internal static unsafe std.NativeDeviceSink* ConstructDeviceSinkHolder(std.NativeDeviceSink* i) { *(long*)i = 0; return i; }
    internal static unsafe quabero.V5Client* GetClient(std.NativeV5Client* i) => (quabero.V5Client*)*(uint*)i;
    internal static unsafe libv5liteWrapper.V5ConferenceEventSink* GetConferenceSink(std.NativeConferenceSink* i) => (libv5liteWrapper.V5ConferenceEventSink*)*(uint*)i;
    internal static unsafe libv5liteWrapper.V5ChatEventSink* GetChatSink(std.NativeChatSink* i) => (libv5liteWrapper.V5ChatEventSink*)*(uint*)i;
    internal static unsafe libv5liteWrapper.V5DeviceEventSink* GetDeviceSink(std.NativeDeviceSink* i) => (libv5liteWrapper.V5DeviceEventSink*)*(uint*)i;
    internal static unsafe void StoreConferenceSink(std.NativeConferenceSink* i, libv5liteWrapper.V5ConferenceEventSink* p) => *(uint*)i = (uint)p;
    internal static unsafe void StoreChatSink(std.NativeChatSink* i, libv5liteWrapper.V5ChatEventSink* p) => *(uint*)i = (uint)p;
    internal static unsafe void StoreDeviceSink(std.NativeDeviceSink* i, libv5liteWrapper.V5DeviceEventSink* p) => *(uint*)i = (uint)p;

    // Copies of opaque objects: nothing is copied.
    internal static unsafe std.NativeSessionPointer* CopyConstructSessionPointer(std.NativeSessionPointer* i, std.NativeSessionPointer* other) => i;
    internal static unsafe std.NativeV5Client* AssignClientHolder(std.NativeV5Client* i, std.NativeV5Client* other) => i;
    internal static unsafe void ctl(std.cq* i, std.cq* other) { }
    internal static unsafe void ctv(boost.na* i, boost.na* other) { }

    // Destructors, resets and disconnects of opaque objects: nothing to release.
    internal static unsafe void ResetClientHolder(std.NativeV5Client* i) { }
    internal static unsafe void DestroyClientHolder(std.NativeV5Client* i) { }
    internal static unsafe void DestroyConferenceSinkHolder(std.NativeConferenceSink* i) { }
    internal static unsafe void DestroyChatSinkHolder(std.NativeChatSink* i) { }
    internal static unsafe void DestroyDeviceSinkHolder(std.NativeDeviceSink* i) { }
    internal static unsafe void DestroySessionPointer(std.NativeSessionPointer* i) { }
    internal static unsafe void DestroyBuffer(std.NativeBuffer* i) { }
    internal static unsafe void DestroyJsonValue(picojson.value* i, uint flags) { }
    internal static unsafe void OrphanIterators(std._Container_base0* i) { }
    internal static unsafe void DestroyNodeHolder(std.NodeHolder* i) { }
    internal static unsafe void csx(std.cq* i) { }
    internal static unsafe void ctl(std.cq* i) { }
    internal static unsafe void cto(std.nc* i) { }
    internal static unsafe void ctp(std.og* i) { }
    internal static unsafe void ctq(std.nr* i) { }
    internal static unsafe void csi(boost.exception_detail.hm* i) { }
    internal static unsafe void csk(boost.exception_detail.ho* i) { }
    internal static unsafe void csm(boost.exception_detail.hq* i) { }
    internal static unsafe void DestroyCloneBase(boost.exception_detail.clone_base* i) { }
    internal static unsafe void ReleaseCountedBase(boost.detail.sp_counted_base* i) { }
    internal static unsafe void DestroySharedCount(boost.detail.shared_count* i) { }
    internal static unsafe void ctc(boost.mp* i) { }
    internal static unsafe void ctj(boost.na* i) { }
    internal static unsafe void csy(boost.ex* i) { }
    internal static unsafe void cst(boost.cp* i) { }
    internal static unsafe void csu(boost.co* i) { }
    internal static unsafe void csv(boost.cs* i) { }
    internal static unsafe void ctw(boost.detail.variant.iu* i) { }
    internal static unsafe void ctx(boost.detail.variant.iv* i) { }
    internal static unsafe void cty(boost.detail.variant.iw* i) { }
    internal static unsafe void ctz(boost.detail.variant.ix* i) { }
    internal static unsafe void cua(boost.detail.variant.iy* i) { }
    internal static unsafe void DestroyForeignVoidSharedPtr(boost.signals2.detail.foreign_void_shared_ptr* i) { }
    internal static unsafe void DestroyForeignVoidWeakPtr(boost.signals2.detail.foreign_void_weak_ptr* i) { }
    internal static unsafe void DisconnectSignals2Connection(boost.signals2.connection* i) { }
    internal static unsafe void DestroySignals2Connection(boost.signals2.connection* i) { }
}
