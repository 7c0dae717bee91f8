/*
 * Owns a heap copy of a native buffer: the constructor allocates 8 bytes through NativeMethods and
 * copy-constructs the source into them, and either Dispose path destroys and frees that copy.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using std;
namespace privetia
{
	public class NativeCopyHolder : IDisposable
	{
		private unsafe std.NativeBuffer* sptr;
		public unsafe NativeCopyHolder( std.NativeBuffer* sp )
		{
			std.NativeBuffer* p = (std.NativeBuffer*) NativeMethods.@new(8u);
			// If allocation returns null, sptr stays null and both release paths skip the native
			// calls.
			if (p != null)
				sptr = NativeMethods.CopyConstructBuffer(p,sp);
			else
				sptr = null;
		}
		private unsafe void DisposeNative()
		{
			std.NativeBuffer* p = sptr;
			if (p != null) {
				NativeMethods.DestroyBuffer( p );
				NativeMethods.delete(p);
			}
			// Clearing sptr turns a repeated Dispose into a no-op instead of a second free.
			sptr = null;
		}
		private unsafe void FinalizeNative()
		{
			std.NativeBuffer* p = sptr;
			if (p != null) {
				NativeMethods.DestroyBuffer( p );
				NativeMethods.delete(p);
			}
			sptr = null;
			
		}
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				DisposeNative();
			else
			{
				FinalizeNative();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
