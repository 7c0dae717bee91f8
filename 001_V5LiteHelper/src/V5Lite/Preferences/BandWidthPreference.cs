/*
 * Holds the video quality and the send and receive bandwidth choices, and copies them from and to
 * PersistenceManager as ints. Until Load runs, the properties hold enum defaults (Best, false,
 * NO_LIMIT). Save rewrites the settings file once for each of the four values.
 */
namespace V5Lite.Preferences
{
    /// <summary>
    /// 帯域制御設定
    /// </summary>
    public class BandWidthPreference
    {
        /// <summary>
        /// 映像品質
        /// </summary>
        public enum VideoQualityValues
        {
            Best,
            High,
            Medium,
            Low,
            ForNarrowBand,
            Auto
        }

        /// <summary>
        /// 帯域(kbps)
        /// </summary>
        public enum BandWidthValues
        {
            /// <summary>
            /// Members are kbps and are saved as these numbers, so BPS_1_2M stores 1228.
            /// </summary>
            NO_LIMIT = 0,
            BPS_128K = 128,
            BPS_192K = 192,
            BPS_256K = 256,
            BPS_384K = 384,
            BPS_512K = 512,
            BPS_768K = 768,
            BPS_1_0M = 1024,
            BPS_1_2M = 1228,
            BPS_1_5M = 1536,
            BPS_1_7M = 1740,
            BPS_2_0M = 2048,
            BPS_3_0M = 3072
        }

        private PersistenceManager m_persistenceManager;

        public VideoQualityValues Quality { get; set; }
        public bool IsAdvanced { get; set; }
        public BandWidthValues SendBandWidth { get; set; }
        public BandWidthValues ReceiveBandWidth { get; set; }

        public BandWidthPreference(PersistenceManager persistenceManager)
        {
            m_persistenceManager = persistenceManager;
        }

        public void Load()
        {
            // The casts accept any int, so a saved number that matches no member, such as 5000,
            // loads as an unnamed enum value; a missing value gives 0, which is Best for quality
            // and NO_LIMIT for bandwidth.
            Quality = (VideoQualityValues)m_persistenceManager.GetVideoQuality();
            IsAdvanced = m_persistenceManager.GetIsAdvancedBandWidth();
            SendBandWidth = (BandWidthValues)m_persistenceManager.GetSendBandWidth();
            ReceiveBandWidth = (BandWidthValues)m_persistenceManager.GetReceiveBandWidth();
        }

        public void Save()
        {
            m_persistenceManager.SetVideoQuality((int)Quality);
            m_persistenceManager.SetIsAdvancedBandWidth(IsAdvanced);
            m_persistenceManager.SetSendBandWidth((int)SendBandWidth);
            m_persistenceManager.SetReceiveBandWidth((int)ReceiveBandWidth);
        }
    }
}
