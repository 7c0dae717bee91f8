/*
 * Owns a heap copy of a native session pointer. The constructor allocates an 8-byte holder and
 * copy-constructs the given pointer into it. Dispose destroys and deletes that holder, then clears
 * the field.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace privetia
{
    public class NativeBuffer: IDisposable
    {
        unsafe std.NativeSessionPointer* sptr;

        public unsafe NativeBuffer(std.NativeSessionPointer* sp)
        {
            std.NativeSessionPointer* holder = (std.NativeSessionPointer*)Module1.@new(8);
            // If the allocation returns null, sptr stays null and disposal later skips the release
            // entirely.
            if (holder != null)
            {
                sptr = Module1.CopyConstructSessionPointer(holder, sp);
            }
            else
            {
                sptr = null;
            }
        }

        unsafe void ReleaseOnDispose()
        {
            std.NativeSessionPointer* current = sptr;
            if (current != null)
            {
                Module1.DestroySessionPointer(current);
                Module1.delete(current);
            }
            // Clearing sptr turns any later Dispose call into a no-op instead of a second destroy
            // and delete.
            sptr = null;
        }

        unsafe void ReleaseOnFinalize()
        {
            std.NativeSessionPointer* current = sptr;
            if (current != null)
            {
                Module1.DestroySessionPointer(current);
                Module1.delete(current);
            }
            sptr = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseOnDispose();
            }
            else
            {
                ReleaseOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the holder has already been released.
            GC.SuppressFinalize(this);
        }
    }
}
