using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace libv5liteWrapper
{
	public partial class FeatureFlags : IDisposable
	{
		/// <summary>
		/// <para>
		/// This method will dispose of the structure wrapped by this class, according to IDisposable functionality.
		/// </para>
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
		{
			// Only an explicit Dispose frees the native object. A call with disposing false
			// releases nothing.
			if (disposing)
			{
				try
				{
					
				}
				finally
				{
					// free unmanaged resources

					((IDisposable)@unmanaged).Dispose();

				}
			}
		}
		/// <summary>
		/// <para>Disposes of wrapped unmanaged resources.</para>
		/// <para>The instance of this wrapping class will be in an undefined state after this call.</para>
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// Skips finalization, since the native object was released above.
			System.GC.SuppressFinalize(this);
		}
	}
}
