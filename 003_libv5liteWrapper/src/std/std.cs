namespace std
{
	[System.Runtime.CompilerServices.NativeCppClass]
	[System.Runtime.CompilerServices.UnsafeValueType]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
	public struct NativeBlock24
	{
		/// <summary>
		/// Copy-construct and destroy hooks for a 24-byte opaque native value. Both forward
		/// directly to native code.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyConstruct(NativeBlock24* value0, NativeBlock24* value1)
		{
			NativeMethods.CopyConstructBlock24(value0, value1);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void Destroy(NativeBlock24* value0)
		{
			NativeMethods.DestroyBlock24(value0);
		}
	}
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeCopyable
	{
		/// <summary>
		/// Assignment goes through native code so the native type's own copy semantics are applied.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyAssign(NativeCopyable* value0, NativeCopyable* value1)
		{
			NativeMethods.CopyAssignCopyable(value0, value1);
		}
	}
}
