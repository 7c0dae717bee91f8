// Stand-in for the native functions the wrapper reaches through NativeMethods: operator new and
// delete, std::string copy and destroy, the opaque buffer's copy and destroy (which do nothing)
// and the feature-bit vector's reads on the 32-bit layout.
using System;
using System.Runtime.InteropServices;

internal static class NativeMethods
{
    internal static unsafe void* @new(uint size) => Marshal.AllocHGlobal((int)size).ToPointer();

    internal static unsafe void delete(void* p) => Marshal.FreeHGlobal((IntPtr)p);

    internal static unsafe void CopyConstructString(std.NativeString* value0, std.NativeString* value1) => Module1.ConstructNativeBlock24(value0, value1);

    internal static unsafe void DestroyString(std.NativeString* value0) => Module1.TidyString(value0, true, 0);

    internal static unsafe void CopyAssignCopyable(std.NativeCopyable* value0, std.NativeCopyable* value1) { }

    internal static unsafe std.NativeBuffer* CopyConstructBuffer(std.NativeBuffer* p, std.NativeBuffer* sp) => p;

    internal static unsafe void DestroyBuffer(std.NativeBuffer* p) { }

    internal static unsafe std.NativeBitVector* GetBitSet(quabero.NativeBitSource* source) => (std.NativeBitVector*)source;

    internal static unsafe uint GetBitCount(std.NativeBitVector* bits) => *(uint*)((byte*)bits + 12);

    internal static unsafe bool GetBit(std.NativeBitVector* bits, uint idx) => ((((uint*)*(uint*)bits)[idx >> 5] >> (int)(idx & 31u)) & 1u) != 0u;
}
