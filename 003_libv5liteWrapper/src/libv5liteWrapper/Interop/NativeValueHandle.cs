/*
 * Describes a 4-byte native value whose copy and destroy hooks forward to Module1's weak-handle
 * routines, reinterpreting both pointers as msclr.NativeCopyTarget*.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace libv5liteWrapper.Interop
{
   [NativeCppClass]
   [StructLayout ( LayoutKind.Sequential, Size = 4 )]
   internal struct NativeValueHandle
   {
      [SpecialName]
      unsafe public static void CopyValue ( NativeValueHandle* target, NativeValueHandle* source )
      {
         // CopyValue passes target before source, matching the argument order of CopyWeakHandle.
         Module1.CopyWeakHandle ( (msclr.NativeCopyTarget*) target, (msclr.NativeCopyTarget*) source );
      }
      [SpecialName]
      unsafe public static void DestroyValue ( NativeValueHandle* target )
      {
         Module1.FreeWeakHandle ( (msclr.NativeCopyTarget*) target );
      }
   }
}
