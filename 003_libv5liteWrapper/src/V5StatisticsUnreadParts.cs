// The statistics parts that V5ConferenceStatisticsAllInfoCli builds but whose fields nothing reads.
public class V5StatisticsCommunicationInfoCli
{
	/// <summary>
	/// The constructor ignores src, so creating one copies nothing from native memory.
	/// </summary>
	internal unsafe V5StatisticsCommunicationInfoCli( V5StatisticsCommunicationInfo_tag* src )
	{
	}
}
/// <summary>
/// The endpoint, bandwidth and conference parts below behave the same way.
/// </summary>
public class V5StatisticsEndpointStatusCli
{
	internal unsafe V5StatisticsEndpointStatusCli( V5StatisticsEndpointStatus_tag* src )
	{
	}
}
public class V5StatisticsBandwidthInfoCli
{
	internal unsafe V5StatisticsBandwidthInfoCli( V5StatisticsBandwidthInfo_tag* src )
	{
	}
}
public class V5StatisticsConferenceInfoCli
{
	internal unsafe V5StatisticsConferenceInfoCli( V5StatisticsConferenceInfo_tag* src )
	{
	}
}
