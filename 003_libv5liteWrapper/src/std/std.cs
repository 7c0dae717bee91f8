/*
 * Declares opaque value types for native C++ objects; they carry no managed fields, and their
 * copy, assignment and destruction are passed to NativeMethods.
 */
namespace std
{
	/// <summary>
	/// Size = 24 gives the field-less struct 24 bytes, so pointer arithmetic and arrays over it
	/// step by the native object's size.
	/// </summary>
	[System.Runtime.CompilerServices.NativeCppClass]
	[System.Runtime.CompilerServices.UnsafeValueType]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
	public struct NativeString
	{
		/// <summary>
		/// Copy-construct and destroy hooks for a 24-byte native std::string. Both forward
		/// directly to native code.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyConstruct(NativeString* value0, NativeString* value1)
		{
			NativeMethods.CopyConstructString(value0, value1);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void Destroy(NativeString* value0)
		{
			NativeMethods.DestroyString(value0);
		}
	}
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeCopyable
	{
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyAssign(NativeCopyable* value0, NativeCopyable* value1)
		{
			NativeMethods.CopyAssignCopyable(value0, value1);
		}
	}
}
