/*
 * Turns a native conference-statistics block into managed objects by reading each field at a fixed
 * byte offset from a raw pointer. V5ConferenceStatisticsAllInfoCli is the entry point: it slices
 * the block into sections and passes each section's address to a wrapper constructor. Those
 * constructors decode UTF-8 text slots with Utf8UnicodeConverter and read 32-bit integers and byte
 * flags directly, copying every value into public fields. Two sections vary in length: a
 * participant table addressed by index, and a counted list walked with a fixed stride.
 */
using System.Windows;
using System.Windows.Controls;
using libv5liteWrapper;
using privetia;

/// <summary>
/// Connectivity section, spanning 1204 bytes of the all-info block: it sits at 80 and the next
/// section starts at 1284.
/// </summary>
public class V5StatisticsConnectivityCli 
{
	public string serverAddress;
	public string serverPort;
	public bool serverSecured;
	public string vmIdentity;
	public string userName;
	public string portalAddress;
	public string portalVersion;
	public string locationTag;
	public string vidyoProxyAddress;
	public string vidyoProxyPort;
	public bool guestLogin;
	public string clientExternalIPAddress;
	public uint proxyType;
	public string reverseProxyAddress;
	public string reverseProxyPort;
	
	
	/// <summary>
	/// Each text field is read from the start of its slot, and the next field's offset marks where
	/// that slot ends: serverPort runs from 192 to 199 because serverSecured sits at 200. Boolean
	/// fields are single bytes where any nonzero value gives true.
	/// </summary>
	internal unsafe V5StatisticsConnectivityCli( V5StatisticsConnectivity_tag* src )
	{
		serverAddress	= Utf8UnicodeConverter.ToUnicode((sbyte*)src);
		serverPort	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 192)));
		serverSecured	= (*((byte*)src + 200) != 0);
		vmIdentity	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 201)));
		userName	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 265)));
		portalAddress	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 455)));
		portalVersion	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 583)));
		locationTag	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 839)));
		vidyoProxyAddress	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 879)));
		vidyoProxyPort	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 1007)));
		guestLogin	= (*((byte*)src + 1015) != 0);
		clientExternalIPAddress	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 1016)));
		// proxyType is a 4-byte int at 1064, so the external IP slot before it covers 1016 to
		// 1063. The uint cast keeps the bits, so in the default unchecked context a stored -1
		// reads as 4294967295.
		proxyType	= (uint)(*((int*)((byte*)src + 1064)));
		reverseProxyAddress	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 1068)));
		reverseProxyPort	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 1196)));
	}
	static unsafe string ToUnicode( sbyte* utf8 )
	{
		return Utf8UnicodeConverter.ToUnicode(utf8);
	}
}
/// <summary>
/// Session display section: a 4-byte context value, then text from offset 4; in the all-info block
/// it spans 1284 to 1671, leaving 384 bytes for the text.
/// </summary>
public class V5StatisticsSessionDisplayInfoCli 
{
	public uint sessionDisplayContext;
	public string sessionDisplayText;
	
	
	internal unsafe V5StatisticsSessionDisplayInfoCli( V5StatisticsSessionDisplayInfo_tag* src )
	{
		sessionDisplayContext	= (uint)(*((int*)src));
		sessionDisplayText	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 4)));
	}
	static unsafe string ToUnicode( sbyte* utf8 )
	{
		return Utf8UnicodeConverter.ToUnicode(utf8);
	}
}
public class V5StatisticsMediaInfoCli 
{
	public uint numIFrames;
	public uint numFirs;
	public uint numNacks;
	public uint mediaRTT;
	
	
	/// <summary>
	/// Four consecutive 32-bit counters at offsets 0, 4, 8 and 12, which fill the 16 bytes between
	/// 1672 and 1688 in the all-info block.
	/// </summary>
	internal unsafe V5StatisticsMediaInfoCli( V5StatisticsMediaInfo_tag* src )
	{
		numIFrames	= (uint)(*((int*)src));
		numFirs	= (uint)(*((int*)((byte*)src + 4)));
		numNacks	= (uint)(*((int*)((byte*)src + 8)));
		mediaRTT	= (uint)(*((int*)((byte*)src + 12)));
	}
}
/// <summary>
/// One entry of a participant table laid out as parallel arrays, so the 16 fields of one entry are
/// gathered from 16 separate arrays.
/// </summary>
public class V5StatisticsParticipantInfoCli 
{
	public string Name;
	public string URI;
	public uint bytesRcvd;
	public uint numFirsSent;
	public uint numNacksSent;
	public uint numDistinctNacksSent;
	public uint receivedFrameRate;
	public uint decodedFrameRate;
	public uint displayedFrameRate;
	public uint receivedPacketRate;
	public uint receivedBpsVideo;
	public uint receivedBpsAudio;
	public uint receivedWidth;
	public uint receivedHeight;
	public uint receivedBytesVideo;
	public uint receivedBytesAudio;
	
	
	/// <summary>
	/// src is the start of the whole table and index picks the entry. Names are 64-byte slots from
	/// 0, URIs 257-byte slots from 1536, and each numeric array holds 4-byte values, with the
	/// arrays 96 bytes apart; 1536/64, 6168/257 and 96/4 each give 24 entries. For index 2, Name is
	/// read at 128, URI at 1536 + 514 = 2050 and bytesRcvd at 7704 + 8 = 7712.
	/// </summary>
	internal unsafe V5StatisticsParticipantInfoCli( uint index, V5StatisticsParticipantInfo_tag* src )
	{
		Name	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + (index * 64))));
		URI	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + (index * 257) + 1536)));
		bytesRcvd	= (uint)(*((int*)((byte*)src + (index * 4) + 7704)));
		numFirsSent	= (uint)(*((int*)((byte*)src + (index * 4) + 7800)));
		numNacksSent	= (uint)(*((int*)((byte*)src + (index * 4) + 7896)));
		numDistinctNacksSent	= (uint)(*((int*)((byte*)src + (index * 4) + 7992)));
		receivedFrameRate	= (uint)(*((int*)((byte*)src + (index * 4) + 8088)));
		decodedFrameRate	= (uint)(*((int*)((byte*)src + (index * 4) + 8184)));
		displayedFrameRate	= (uint)(*((int*)((byte*)src + (index * 4) + 8280)));
		receivedPacketRate	= (uint)(*((int*)((byte*)src + (index * 4) + 8376)));
		receivedBpsVideo	= (uint)(*((int*)((byte*)src + (index * 4) + 8472)));
		receivedBpsAudio	= (uint)(*((int*)((byte*)src + (index * 4) + 8568)));
		receivedWidth	= (uint)(*((int*)((byte*)src + (index * 4) + 8664)));
		receivedHeight	= (uint)(*((int*)((byte*)src + (index * 4) + 8760)));
		receivedBytesVideo	= (uint)(*((int*)((byte*)src + (index * 4) + 8856)));
		receivedBytesAudio	= (uint)(*((int*)((byte*)src + (index * 4) + 8952)));
	}
	static unsafe string ToUnicode( sbyte* utf8 )
	{
		return Utf8UnicodeConverter.ToUnicode(utf8);
	}
}
public class V5StatisticsRateShaperInfoCli 
{
	public uint delayVideoPriorytyNormal;
	public uint numPacketsVideoPriorytyNormal;
	public uint numFramesVideoPriorytyNormal;
	public uint numDroppedVideoPriorytyNormal;
	public uint delayVideoPriorutyRetransmit;
	public uint numPacketsVideoPriorutyRetransmit;
	public uint numFramesVideoPriorutyRetransmit;
	public uint numDroppedVideoPriorutyRetransmit;
	public uint delayAppPriorityNormal;
	public uint numPacketsAppPriorityNormal;
	public uint numFramesAppPriorityNormal;
	public uint numDroppedAppPriorityNormal;
	public uint delayAppPriorityRetransmit;
	public uint numPacketsAppPriorityRetransmit;
	public uint numFramesAppPriorityRetransmit;
	public uint numDroppedAppPriorityRetransmit;
	
	
	/// <summary>
	/// Sixteen consecutive 32-bit values in four groups of four, each group ordered delay, packets,
	/// frames, dropped; the 64 bytes match the gap from 10740 to 10804 in the all-info block.
	/// </summary>
	internal unsafe V5StatisticsRateShaperInfoCli( V5StatisticsRateShaperInfo_tag* src )
	{
		delayVideoPriorytyNormal	= (uint)(*((int*)src));
		numPacketsVideoPriorytyNormal	= (uint)(*((int*)((byte*)src + 4)));
		numFramesVideoPriorytyNormal	= (uint)(*((int*)((byte*)src + 8)));
		numDroppedVideoPriorytyNormal	= (uint)(*((int*)((byte*)src + 12)));
		delayVideoPriorutyRetransmit	= (uint)(*((int*)((byte*)src + 16)));
		numPacketsVideoPriorutyRetransmit	= (uint)(*((int*)((byte*)src + 20)));
		numFramesVideoPriorutyRetransmit	= (uint)(*((int*)((byte*)src + 24)));
		numDroppedVideoPriorutyRetransmit	= (uint)(*((int*)((byte*)src + 28)));
		delayAppPriorityNormal	= (uint)(*((int*)((byte*)src + 32)));
		numPacketsAppPriorityNormal	= (uint)(*((int*)((byte*)src + 36)));
		numFramesAppPriorityNormal	= (uint)(*((int*)((byte*)src + 40)));
		numDroppedAppPriorityNormal	= (uint)(*((int*)((byte*)src + 44)));
		delayAppPriorityRetransmit	= (uint)(*((int*)((byte*)src + 48)));
		numPacketsAppPriorityRetransmit	= (uint)(*((int*)((byte*)src + 52)));
		numFramesAppPriorityRetransmit	= (uint)(*((int*)((byte*)src + 56)));
		numDroppedAppPriorityRetransmit	= (uint)(*((int*)((byte*)src + 60)));
	}
}
public class V5StatisticsFrameRateInfoCli 
{
	public uint captureFrameRate;
	public uint encodeFrameRate;
	public uint sendFrameRate;
	
	
	/// <summary>
	/// Three consecutive 32-bit rates, 12 bytes, which is why the participant statistics list
	/// starts at 10804 + 12 = 10816.
	/// </summary>
	internal unsafe V5StatisticsFrameRateInfoCli( V5StatisticsFrameRateInfo_tag* src )
	{
		captureFrameRate	= (uint)(*((int*)src));
		encodeFrameRate	= (uint)(*((int*)((byte*)src + 4)));
		sendFrameRate	= (uint)(*((int*)((byte*)src + 8)));
	}
}
public class V5VRectCli 
{
	public int xPos;
	public int yPos;
	public uint width;
	public uint height;
	
	
	/// <summary>
	/// xPos and yPos stay signed while width and height are reinterpreted as uint; the rectangle
	/// takes 16 bytes.
	/// </summary>
	internal unsafe V5VRectCli( V5VRect_tag* src )
	{
		xPos	= *((int*)src);
		yPos	= *((int*)((byte*)src + 4));
		width	= (uint)(*((int*)((byte*)src + 8)));
		height	= (uint)(*((int*)((byte*)src + 12)));
	}
}
public class V5StatisticsParticipantDataCli 
{
	public string uri;
	public string name;
	public V5VRectCli videoResolution;
	public uint videoKBitsPerSecRecv;
	public uint audioKBitsPerSecRecv;
	public uint firs;
	public uint nacks;
	public uint videoFrameRate;
	public uint videoDecodedFrameRate;
	public uint videoDisplayedFrameRate;
	
	
	internal unsafe V5StatisticsParticipantDataCli( V5StatisticsParticipantData_tag* src )
	{
		// uri is a 257-byte slot at offset 0, and name a 128-byte slot at offset 257.
		uri	= Utf8UnicodeConverter.ToUnicode((sbyte*)src);
		name	= Utf8UnicodeConverter.ToUnicode(((sbyte*)((byte*)src + 257)));
		// The name slot ends at 257 + 128 = 385, and the rectangle begins at 388, the next 4-byte
		// boundary. It takes 16 bytes, so the counters start at 404 and the last one ends at 432,
		// the stride the statistics list uses.
		videoResolution	= new V5VRectCli(((V5VRect_tag*)((byte*)src + 388)));
		videoKBitsPerSecRecv	= (uint)(*((int*)((byte*)src + 404)));
		audioKBitsPerSecRecv	= (uint)(*((int*)((byte*)src + 408)));
		firs	= (uint)(*((int*)((byte*)src + 412)));
		nacks	= (uint)(*((int*)((byte*)src + 416)));
		videoFrameRate	= (uint)(*((int*)((byte*)src + 420)));
		videoDecodedFrameRate	= (uint)(*((int*)((byte*)src + 424)));
		videoDisplayedFrameRate	= (uint)(*((int*)((byte*)src + 428)));
	}
	static unsafe string ToUnicode( sbyte* utf8 )
	{
		return Utf8UnicodeConverter.ToUnicode(utf8);
	}
}
public class V5StatisticsParticipantStatisticsListCli 
{
	public V5StatisticsParticipantDataCli[] statistics;
	
	
	internal unsafe V5StatisticsParticipantStatisticsListCli( V5StatisticsParticipantStatisticsList_tag* src )
	{
		statistics	= convert(src);
	}
	static unsafe V5StatisticsParticipantDataCli[] convert( V5StatisticsParticipantStatisticsList_tag* src )
	{
		uint  i;
		V5StatisticsParticipantStatisticsList_tag* p;
		
		V5StatisticsParticipantDataCli[] r;
		int  t;
		// The header holds the entry count as a signed int at offset 4. A zero count gives an
		// empty array and skips the loop, and a negative count makes the allocation throw
		// OverflowException.
		t = (*((int*)((byte*)src + 4)));
		r = new V5StatisticsParticipantDataCli[t];
		i = (uint)(0);
		if( (i < t) ) {
			p = (V5StatisticsParticipantStatisticsList_tag*)((byte*)src + 8);
			do {
				r[i] = new V5StatisticsParticipantDataCli(((V5StatisticsParticipantData_tag*)(p)));
				i = (i + 1);
				// Entries start at offset 8 and p moves 432 bytes each pass, so entry 3 is at src
				// + 8 + 3 * 432 = src + 1304. The loop condition reads the count from native
				// memory again on every pass instead of using t.
				p = (V5StatisticsParticipantStatisticsList_tag*)((byte*)p + 432);
			} while ((i < (uint)(*((int*)((byte*)src + 4)))));
		}
		return r;
	}
}
/// <summary>
/// Each section's offset equals the previous section's offset plus its size; for example,
/// connectivity at 80 plus 1204 bytes puts session display at 1284.
/// </summary>
public class V5ConferenceStatisticsAllInfoCli 
{
	public V5StatisticsCommunicationInfoCli communicationInfo;
	public V5StatisticsEndpointStatusCli endpointStatus;
	public V5StatisticsBandwidthInfoCli bandwidthInfo;
	public V5StatisticsConferenceInfoCli conferenceInfo;
	public V5StatisticsConnectivityCli connectivity;
	public V5StatisticsSessionDisplayInfoCli sessionDisplayInfo;
	public V5StatisticsMediaInfoCli mediaInfo;
	public V5StatisticsParticipantInfoCli[] participantInfo;
	public V5StatisticsRateShaperInfoCli rateShaperInfo;
	public V5StatisticsFrameRateInfoCli frameRateInfo;
	public V5StatisticsParticipantStatisticsListCli participantStatisticsList;
	
	
	internal unsafe V5ConferenceStatisticsAllInfoCli( V5ConferenceStatisticsAllInfo_tag* confStatInfo )
	{
		// confStatInfo + 0 is the block start. The other sections are addressed through byte*, so
		// their offsets count bytes and are not scaled by the size of the struct.
		communicationInfo	= new V5StatisticsCommunicationInfoCli(((V5StatisticsCommunicationInfo_tag*)(confStatInfo + 0)));
		endpointStatus	= new V5StatisticsEndpointStatusCli(((V5StatisticsEndpointStatus_tag*)((byte*)confStatInfo + 8)));
		bandwidthInfo	= new V5StatisticsBandwidthInfoCli(((V5StatisticsBandwidthInfo_tag*)((byte*)confStatInfo + 12)));
		conferenceInfo	= new V5StatisticsConferenceInfoCli(((V5StatisticsConferenceInfo_tag*)((byte*)confStatInfo + 76)));
		connectivity	= new V5StatisticsConnectivityCli(((V5StatisticsConnectivity_tag*)((byte*)confStatInfo + 80)));
		sessionDisplayInfo	= new V5StatisticsSessionDisplayInfoCli(((V5StatisticsSessionDisplayInfo_tag*)((byte*)confStatInfo + 1284)));
		mediaInfo	= new V5StatisticsMediaInfoCli(((V5StatisticsMediaInfo_tag*)((byte*)confStatInfo + 1672)));
		// The participant table spans 1688 to 10740, which is 9052 bytes: 9048 bytes of arrays
		// followed by the 4-byte count that convertForm reads.
		participantInfo	= convertForm(((V5StatisticsParticipantInfo_tag*)((byte*)confStatInfo + 1688)));
		rateShaperInfo	= new V5StatisticsRateShaperInfoCli(((V5StatisticsRateShaperInfo_tag*)((byte*)confStatInfo + 10740)));
		frameRateInfo	= new V5StatisticsFrameRateInfoCli(((V5StatisticsFrameRateInfo_tag*)((byte*)confStatInfo + 10804)));
		participantStatisticsList	= new V5StatisticsParticipantStatisticsListCli(((V5StatisticsParticipantStatisticsList_tag*)((byte*)confStatInfo + 10816)));
	}
	static unsafe V5StatisticsParticipantInfoCli[] convertForm( V5StatisticsParticipantInfo_tag* src )
	{
		
		V5StatisticsParticipantInfoCli[] p;
		
		uint  i;
		
		int  r;
		// Builds one wrapper per counted entry, each given the same table pointer and a growing
		// index. A zero count gives an empty array, and a negative one throws OverflowException at
		// allocation.
		r = (*((int*)((byte*)src + 9048)));
		p = new V5StatisticsParticipantInfoCli[r];
		i = (uint)(0);
		if( (i < r) ) {
			do {
				p[i] = new V5StatisticsParticipantInfoCli(i, src);
				i = (i + 1);
			} while ((i < (uint)(*((int*)((byte*)src + 9048)))));
		}
		return p;
	}
}
