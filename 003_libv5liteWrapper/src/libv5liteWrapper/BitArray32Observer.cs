/*
 * Mirrors a native bit set in a 32-bit managed BitArray, replacing the array and raising OnChange
 * on each Update; the constructor keeps a private native copy of the buffer it is given.
 */
using System.Collections;
using privetia;
using std;
using quabero;
using libv5liteWrapper;
using libv5liteWrapper.signals; // for AutoDisconnect

namespace libv5liteWrapper
{
	public partial class BitArray32Observer
	{
		public delegate void ChangeEventHandler( BitArray32Observer bits );
		public event ChangeEventHandler OnChange;
	
		private volatile BitArray target;
		private NativeCopyHolder m_unmanaged;

		private AutoDisconnect m_onChangeConnection;

		public BitArray Target { get { return target; } }
		
		public unsafe BitArray32Observer( std.NativeBuffer* unmanaged )
		{
			target = new BitArray(32);

			m_unmanaged = new NativeCopyHolder(unmanaged);
			listen( this, unmanaged );
		}
		internal unsafe void Update( NativeBitSource* unmanaged )
		{
			uint idx;
			
			BitArray state;
			ChangeEventHandler handler;
			// A new array is filled and then published with one volatile assignment, so Target
			// never exposes a half-copied state; bits beyond the native count stay false.
			state = new BitArray(32);

			var bits = NativeMethods.GetBitSet(unmanaged);
			idx = 0;
			if( idx < NativeMethods.GetBitCount( bits ) ) {
				do {
					state.Set((int)idx, NativeMethods.GetBit(bits,idx));
					++idx;
				} while( idx < NativeMethods.GetBitCount( bits ) );
			}

			target = state;
			
			handler = OnChange;
			if (handler != null) { handler(this); }
		}

	}
}
