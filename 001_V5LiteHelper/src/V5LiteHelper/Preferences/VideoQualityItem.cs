/*
 * Pairs each video quality value with a localized label as six fixed instances that a selector can
 * list. A stored value is mapped back to its instance through a lookup built when the type is
 * initialized.
 */
using System.Collections.Generic;
using V5LiteHelper.Properties;
using VideoQualityValues = V5Lite.Preferences.BandWidthPreference.VideoQualityValues;

namespace V5LiteHelper.Preferences
{
    public class VideoQualityItem
    {
        /// <summary>
        /// Labels are read from Resources once, when the type is first initialized, so a later
        /// change to Resources.Culture does not change these names.
        /// </summary>
        public static readonly VideoQualityItem Best = new VideoQualityItem(Resources.VIDEO_QUALITY_ITEM_LABEL_BEST, VideoQualityValues.Best);
        public static readonly VideoQualityItem High = new VideoQualityItem(Resources.VIDEO_QUALITY_ITEM_LABEL_HIGH, VideoQualityValues.High);
        public static readonly VideoQualityItem Mid = new VideoQualityItem(Resources.VIDEO_QUALITY_ITEM_LABEL_MID, VideoQualityValues.Medium);
        public static readonly VideoQualityItem Low = new VideoQualityItem(Resources.VIDEO_QUALITY_ITEM_LABEL_LOW, VideoQualityValues.Low);
        public static readonly VideoQualityItem ForNarrowBand = new VideoQualityItem(Resources.VIDEO_QUALITY_ITEM_LABEL_FOR_NARROW_BAND, VideoQualityValues.ForNarrowBand);
        public static readonly VideoQualityItem Auto = new VideoQualityItem(Resources.VIDEO_QUALITY_ITEM_LABEL_AUTO, VideoQualityValues.Auto);

        private string m_Name;
        private VideoQualityValues m_Quality;

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public VideoQualityValues Quality
        {
            get
            {
                return m_Quality;
            }
        }

        /// <summary>
        /// This must stay below the six items, because static fields initialize in textual order;
        /// above them it would read Quality from null and fail type initialization. Two items with
        /// the same quality would also fail, because duplicate keys throw.
        /// </summary>
        private static Dictionary<VideoQualityValues, VideoQualityItem> qualityToItem = new Dictionary<VideoQualityValues, VideoQualityItem>
        {
            { Best.Quality, Best},
            { High.Quality, High},
            { Mid.Quality, Mid},
            { Low.Quality, Low},
            { ForNarrowBand.Quality, ForNarrowBand},
            { Auto.Quality, Auto}
        };

        private VideoQualityItem(string name, VideoQualityValues videoQuality)
        {
            m_Name = name;
            m_Quality = videoQuality;
        }

        /// <summary>
        /// Falls back to Best for any value without an entry; for example, a value cast from an
        /// integer outside the six mapped ones returns Best, never null.
        /// </summary>
        public static VideoQualityItem GetVideoQualityItem(VideoQualityValues quality)
        {
            return (qualityToItem.ContainsKey(quality)) ? qualityToItem[quality] : Best;
        }
    }
}
