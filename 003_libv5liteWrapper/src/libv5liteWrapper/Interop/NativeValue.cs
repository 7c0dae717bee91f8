/*
 * A four-byte native value whose copy and destroy go through the weak-handle helpers in Module1:
 * AssignFrom copies other into self, and DestroyNative frees self.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace libv5liteWrapper.Interop
{
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
    internal struct NativeValue
    {
        [SpecialName]
        public unsafe static void AssignFrom(NativeValue* self, NativeValue* other)
        {
            Module1.CopyWeakHandle((msclr.NativeCopyTarget*)self, (msclr.NativeCopyTarget*)other);
        }

        [SpecialName]
        public unsafe static void DestroyNative(NativeValue* self)
        {
            Module1.FreeWeakHandle((msclr.NativeCopyTarget*)self);
        }
    }
}
