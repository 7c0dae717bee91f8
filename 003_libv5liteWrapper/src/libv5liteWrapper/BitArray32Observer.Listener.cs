using System;

namespace libv5liteWrapper
{
	public partial class BitArray32Observer
	{
		/// <summary>
		/// Weak-handle slot through which Module1.UpdateObserver reaches this observer.
		/// </summary>
		internal unsafe Interop.NativeValue* m_listener;

		/// <summary>
		/// Keeps a 4-byte native slot holding a weak reference to the observer, so the observer
		/// can be collected while the slot lives on.
		/// </summary>
		private static unsafe void listen( BitArray32Observer observer, std.NativeBuffer* unmanaged )
		{
			Interop.NativeValue* slot = (Interop.NativeValue*)Module1.@new(4u);
			Module1.AllocWeakHandle((msclr.NativeCopyTarget*)slot, new WeakReference<BitArray32Observer>(observer));
			observer.m_listener = slot;
		}
	}
}
