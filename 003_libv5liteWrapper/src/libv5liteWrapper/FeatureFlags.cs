/*
 * Exposes six groups of feature flags, each held in a BitArray32Observer, both as read-only
 * properties and as indexers keyed by a separate enum type per group. Each indexer casts its enum
 * value to int and reads that bit from the matching observer's Target, so the enum's numeric value
 * is the bit position. The @unmanaged buffer is what Dispose releases.
 */
using System;
using System.Runtime.InteropServices;

namespace libv5liteWrapper
{
	public partial class FeatureFlags
	{

		/// <summary>
		/// <para>Serves as a container for the underlying handle. This wrapping object is associated with the unmanaged object instance of the library.</para>
		/// </summary>
		private readonly privetia.NativeBuffer @unmanaged;
		/// <summary>
		/// One observer per feature group; the properties and indexers below read these fields
		/// directly.
		/// </summary>
		private BitArray32Observer conferenceOperation;
		private BitArray32Observer quickEnquete;
		private BitArray32Observer sharing;
		private BitArray32Observer cameraDevice;
		private BitArray32Observer microphoneDevice;
		private BitArray32Observer speakerDevice;

		#region ---- FIELDS / PROPERTIES ---- 

		public BitArray32Observer ConferenceOperation
		{
			get { return conferenceOperation; }
		}

		public BitArray32Observer QuickEnquete
		{
			get { return quickEnquete; }
		}

		public BitArray32Observer Sharing
		{
			get { return sharing; }
		}

		public BitArray32Observer CameraDevice
		{
			get { return cameraDevice; }
		}

		public BitArray32Observer MicrophoneDevice
		{
			get { return microphoneDevice; }
		}

		public BitArray32Observer SpeakerDevice
		{
			get { return speakerDevice; }
		}

		/// <summary>
		/// The argument's enum type picks the overload, and so the group: a
		/// V5SpeakerDeviceFeatureIndex value reads speakerDevice, never another group.
		/// </summary>
		public Boolean this[milevex5cli.V5SpeakerDeviceFeatureIndex i]
		{
			// The Boolean result is marshalled as a single byte.
			[return: MarshalAs(UnmanagedType.U1)]
			get { return speakerDevice.Target.Get((int)i); }
		}

		public Boolean this[milevex5cli.V5MicrophoneDeviceFeatureIndex i]
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return microphoneDevice.Target.Get((int)i); }
		}

		public Boolean this[milevex5cli.V5CameraDeviceFeatureIndex i]
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return cameraDevice.Target.Get((int)i); }
		}

		public Boolean this[milevex5cli.V5DesktopShareFeatureIndex i]
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return sharing.Target.Get((int)i); }
		}

		public Boolean this[milevex5cli.V5QuickEnqueteFeatureIndex i]
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return quickEnquete.Target.Get((int)i); }
		}

		public Boolean this[milevex5cli.V5ConferenceFeatureIndex i]
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return conferenceOperation.Target.Get((int)i); }
		}

		#endregion ---- FIELDS / PROPERTIES ---- 

		public void Placeholder()
		{
		}

	}
}
