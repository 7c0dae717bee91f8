/*
 * View model for a bandwidth settings screen. It loads a BandWidthPreference from the given
 * PersistenceManager, turns the stored quality and send/receive bandwidth values into selectable
 * items, and exposes fixed candidate lists for binding. IsAdvanced decides which controls are
 * enabled: the quality choice in simple mode, the two bandwidth choices in advanced mode.
 * ApplyBandWidthPreferenceCommand copies the four selections back to the model, saves it, and
 * raises PreferenceSaved. BandWidthItem is a closed set of static instances, each pairing a
 * resource label with a BandWidthValues entry, looked up through a dictionary that falls back to
 * NoLimit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using V5Lite;
using V5Lite.Preferences;

namespace V5LiteHelper.Preferences
{
    public class BandWidthPreferenceVM : BindableBase
    {
        // BandWidthPreference の状態を反映したもの
        private VideoQualityItem       m_selectedVideoQuality;
        private BandWidthItem    m_selectedSendBandWidth;
        private BandWidthItem    m_selectedReceiveBandWidth;
        private bool             m_isAdvanced;

        // Model
        private BandWidthPreference m_bandWidthPreference;

        /// <summary>
        /// Raised only after Save returns, so subscribers see values that have already been
        /// persisted.
        /// </summary>
        public event Action PreferenceSaved;

        // 全候補リスト
        private List<VideoQualityItem> m_videoQualityItems       = new List<VideoQualityItem>();
        private List<BandWidthItem>    m_sendBandWidthItems    = new List<BandWidthItem>();
        private List<BandWidthItem>    m_receiveBandWidthItems = new List<BandWidthItem>();

        /// <summary>
        /// Load must come before Initialize so the selections reflect stored values. The command is
        /// created last, so it is still null while Initialize sets properties.
        /// </summary>
        public BandWidthPreferenceVM(PersistenceManager persistanceManager)
        {
            m_bandWidthPreference = new BandWidthPreference(persistanceManager);
            m_bandWidthPreference.Load(); // 現在の preference の値を反映する
            Initialize();

            m_applyBandWidthPreferenceCommand = new DelegateCommand( SavePreference );
        }

        public VideoQualityItem SelectedVideoQuality
        {
            get { return m_selectedVideoQuality; }
            // The setter goes through the inherited SetProperty; nothing checks that the value is
            // one of VideoQualityItems.
            set { SetProperty(ref m_selectedVideoQuality, value); }
        }
        public List<VideoQualityItem> VideoQualityItems
        {
            // The list is handed out by reference and filled once at construction. Being a plain
            // List, it sends no change notifications if edited later.
            get { return m_videoQualityItems; }
        }

        public BandWidthItem SelectedSendBandWidth
        {
            get { return m_selectedSendBandWidth; }
            set { SetProperty(ref m_selectedSendBandWidth, value); }
        }
        public List<BandWidthItem> SendBandWidthItems
        {
            get { return m_sendBandWidthItems; }
        }

        public BandWidthItem SelectedReceiveBandWidth
        {
            get { return m_selectedReceiveBandWidth; }
            set{ SetProperty(ref m_selectedReceiveBandWidth, value); }
        }
        public List<BandWidthItem> ReceiveBandWidthItems
        {
            get { return m_receiveBandWidthItems; }
        }

        public bool IsAdvanced
        {
            get { return m_isAdvanced; }
            set
            {
                // The three Is*Enabled properties have no setters and are derived from this flag,
                // so their change must be announced here for the bindings to refresh.
                SetProperty(ref m_isAdvanced, value);
                RaisePropertyChanged( "IsVideoQualityEnabled" );
                RaisePropertyChanged( "IsSendBandWidthEnabled" );
                RaisePropertyChanged( "IsReceiveBandWidthEnabled" );
            }
        }

        public bool IsVideoQualityEnabled
        {
            // The opposite of the bandwidth flags: simple mode picks a quality preset, advanced
            // mode picks explicit rates.
            get { return ! IsAdvanced; }
        }

        public bool IsSendBandWidthEnabled
        {
            get { return IsAdvanced; }
        }

        public bool IsReceiveBandWidthEnabled
        {
            get { return IsAdvanced; }
        }

        // 以下, Apply パターン
        // BandWidthPreferenceVM の状態を BandWidthPreference にセットしてから PersistenceManager に永続化する
        private ICommand m_applyBandWidthPreferenceCommand;
        public ICommand ApplyBandWidthPreferenceCommand
        {
            get { return m_applyBandWidthPreferenceCommand; }
        }

        /// <summary>
        /// Each step sets its selection before filling its list. The selected objects are the same
        /// static instances that go into the lists, so a selector can match them by reference.
        /// </summary>
        private void Initialize()
        {
            InitializeVideoQuality();
            InitializeIsAdvanced();
            InitializeSendBandWidth();
            InitializeReceiveBandWidth();

        }

        private void RaisePreferenceSaved()
        {
            if( PreferenceSaved != null )
            {
                PreferenceSaved();
            }
        }

        /// <summary>
        /// The command parameter is ignored. The three selections must be non-null: a null one
        /// throws after earlier fields were copied to the model but before Save runs, so nothing is
        /// persisted.
        /// </summary>
        private void SavePreference(object obj)
        {
            m_bandWidthPreference.Quality = SelectedVideoQuality.Quality;
            m_bandWidthPreference.IsAdvanced = IsAdvanced;
            m_bandWidthPreference.SendBandWidth = SelectedSendBandWidth.KBPS;
            m_bandWidthPreference.ReceiveBandWidth = SelectedReceiveBandWidth.KBPS;
            m_bandWidthPreference.Save();

            RaisePreferenceSaved();
        }

        /// <summary>
        /// Six presets are offered, in the fixed order from Auto to ForNarrowBand.
        /// </summary>
        private void InitializeVideoQuality()
        {
            SelectedVideoQuality = VideoQualityItem.GetVideoQualityItem(m_bandWidthPreference.Quality);
            m_videoQualityItems.Clear();
            m_videoQualityItems.Add(VideoQualityItem.Auto);
            m_videoQualityItems.Add(VideoQualityItem.Best);
            m_videoQualityItems.Add(VideoQualityItem.High);
            m_videoQualityItems.Add(VideoQualityItem.Mid);
            m_videoQualityItems.Add(VideoQualityItem.Low);
            m_videoQualityItems.Add(VideoQualityItem.ForNarrowBand);

        }

        private void InitializeIsAdvanced()
        {
            IsAdvanced = m_bandWidthPreference.IsAdvanced;
        }

        /// <summary>
        /// Thirteen choices from NoLimit to 3.0M. A stored value with no matching item is shown as
        /// NoLimit through GetBandWidthItem's fallback.
        /// </summary>
        private void InitializeSendBandWidth()
        {
            SelectedSendBandWidth = BandWidthItem.GetBandWidthItem(m_bandWidthPreference.SendBandWidth);
            m_sendBandWidthItems.Clear();
            m_sendBandWidthItems.Add(BandWidthItem.NoLimit);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_128k);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_192k);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_256k);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_384k);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_512k);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_768k);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_1_0m);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_1_2m);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_1_5m);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_1_7m);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_2_0m);
            m_sendBandWidthItems.Add(BandWidthItem.BPS_3_0m);
        }

        /// <summary>
        /// Same candidates as the send side, but in a separate list object; only the item instances
        /// are shared.
        /// </summary>
        private void InitializeReceiveBandWidth()
        {
            SelectedReceiveBandWidth = BandWidthItem.GetBandWidthItem(m_bandWidthPreference.ReceiveBandWidth);
            m_receiveBandWidthItems.Clear();
            m_receiveBandWidthItems.Add(BandWidthItem.NoLimit);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_128k);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_192k);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_256k);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_384k);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_512k);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_768k);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_1_0m);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_1_2m);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_1_5m);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_1_7m);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_2_0m);
            m_receiveBandWidthItems.Add(BandWidthItem.BPS_3_0m);
        }
    }

    /// <summary>
    /// The constructor is private, so the thirteen static fields are the only instances and
    /// identity comparison is enough.
    /// </summary>
    public class BandWidthItem
    {
        // 表示ラベルの文字列を通すとちょっといやなのでリソース管理してるところ経由で間接参照する
        public static readonly BandWidthItem NoLimit      = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_NO_LIMIT, BandWidthPreference.BandWidthValues.NO_LIMIT );
        public static readonly BandWidthItem BPS_128k     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_128,      BandWidthPreference.BandWidthValues.BPS_128K );
        public static readonly BandWidthItem BPS_192k     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_192,      BandWidthPreference.BandWidthValues.BPS_192K );
        public static readonly BandWidthItem BPS_256k     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_256,      BandWidthPreference.BandWidthValues.BPS_256K );
        public static readonly BandWidthItem BPS_384k     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_384,      BandWidthPreference.BandWidthValues.BPS_384K );
        public static readonly BandWidthItem BPS_512k     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_512,      BandWidthPreference.BandWidthValues.BPS_512K );
        public static readonly BandWidthItem BPS_768k     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_768,      BandWidthPreference.BandWidthValues.BPS_768K );
        public static readonly BandWidthItem BPS_1_0m     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_1024,     BandWidthPreference.BandWidthValues.BPS_1_0M );
        public static readonly BandWidthItem BPS_1_2m     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_1228,     BandWidthPreference.BandWidthValues.BPS_1_2M );
        public static readonly BandWidthItem BPS_1_5m     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_1536,     BandWidthPreference.BandWidthValues.BPS_1_5M );
        public static readonly BandWidthItem BPS_1_7m     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_1740,     BandWidthPreference.BandWidthValues.BPS_1_7M );
        public static readonly BandWidthItem BPS_2_0m     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_2048,     BandWidthPreference.BandWidthValues.BPS_2_0M );
        public static readonly BandWidthItem BPS_3_0m     = new BandWidthItem( Properties.Resources.BAND_WIDTH_ITEM_LABEL_3072,     BandWidthPreference.BandWidthValues.BPS_3_0M );

        /// <summary>
        /// Static fields initialize in textual order, so this map sees the items above already
        /// built; declared earlier, it would read KBPS from null and fail type initialization. Two
        /// items with the same KBPS would make the initializer's Add throw.
        /// </summary>
        private static Dictionary<BandWidthPreference.BandWidthValues, BandWidthItem> bandWidthToItem = new Dictionary<BandWidthPreference.BandWidthValues,BandWidthItem>()
        {
            { NoLimit.KBPS, NoLimit },
            { BPS_128k.KBPS, BPS_128k },
            { BPS_192k.KBPS, BPS_192k },
            { BPS_256k.KBPS, BPS_256k },
            { BPS_384k.KBPS, BPS_384k },
            { BPS_512k.KBPS, BPS_512k },
            { BPS_768k.KBPS, BPS_768k },
            { BPS_1_0m.KBPS, BPS_1_0m },
            { BPS_1_2m.KBPS, BPS_1_2m },
            { BPS_1_5m.KBPS, BPS_1_5m },
            { BPS_1_7m.KBPS, BPS_1_7m },
            { BPS_2_0m.KBPS, BPS_2_0m },
            { BPS_3_0m.KBPS, BPS_3_0m },
        };

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// An enum value from BandWidthPreference, stored back unchanged by SavePreference.
        /// </summary>
        public BandWidthPreference.BandWidthValues KBPS
        {
            get { return m_KBPS; }
        }

        private string m_Name;
        private BandWidthPreference.BandWidthValues m_KBPS;

        private BandWidthItem(string name, BandWidthPreference.BandWidthValues kbps )
        {
            this.m_Name = name;
            this.m_KBPS = kbps;
        }

        /// <summary>
        /// Any value missing from the map, such as an enum value cast from an unlisted number,
        /// returns NoLimit instead of failing.
        /// </summary>
        public static BandWidthItem GetBandWidthItem(BandWidthPreference.BandWidthValues kbps)
        {
            BandWidthItem defaultBandWidth = NoLimit;

            return bandWidthToItem.ContainsKey(kbps) ? bandWidthToItem[kbps] : defaultBandWidth;
        }
    }
}
