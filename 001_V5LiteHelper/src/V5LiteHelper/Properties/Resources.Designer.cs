namespace V5LiteHelper.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("V5LiteHelper.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1024kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_1024 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_1024", resourceCulture);
            }
        }
        
        public static string BAND_WIDTH_ITEM_LABEL_1228 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_1228", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 128kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_128 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_128", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1536kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_1536 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_1536", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1740kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_1740 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_1740", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 192kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_192 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2048kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_2048 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_2048", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 256kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_256 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_256", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3072kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_3072 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_3072", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 384kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_384 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_384", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 512kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_512 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_512", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 768kbps.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_768 {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_768", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Limit.
        /// </summary>
        public static string BAND_WIDTH_ITEM_LABEL_NO_LIMIT {
            get {
                return ResourceManager.GetString("BAND_WIDTH_ITEM_LABEL_NO_LIMIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        public static string BAND_WIDTH_SETTING_ADVANCED_LABEL {
            get {
                return ResourceManager.GetString("BAND_WIDTH_SETTING_ADVANCED_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string BAND_WIDTH_SETTING_APPLY {
            get {
                return ResourceManager.GetString("BAND_WIDTH_SETTING_APPLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Video Quality.
        /// </summary>
        public static string BAND_WIDTH_SETTING_VIDEO_QUALITY_LABEL {
            get {
                return ResourceManager.GetString("BAND_WIDTH_SETTING_VIDEO_QUALITY_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receiving Band Width..
        /// </summary>
        public static string BAND_WIDTH_SETTING_VIDEO_RECEIVE_LABEL {
            get {
                return ResourceManager.GetString("BAND_WIDTH_SETTING_VIDEO_RECEIVE_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmitting Band Width.
        /// </summary>
        public static string BAND_WIDTH_SETTING_VIDEO_SEND_LABEL {
            get {
                return ResourceManager.GetString("BAND_WIDTH_SETTING_VIDEO_SEND_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3. Enter the URL of the EVSATOR account you are using..
        /// </summary>
        public static string IMAGE_HELP_GUIDANCE {
            get {
                return ResourceManager.GetString("IMAGE_HELP_GUIDANCE", resourceCulture);
            }
        }
        
        public static string LABEL_ILLEGAL_EXCEPTION {
            get {
                return ResourceManager.GetString("LABEL_ILLEGAL_EXCEPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Illegal.
        /// </summary>
        public static string LABEL_ILLEGAL_EXCEPTION_TITLE {
            get {
                return ResourceManager.GetString("LABEL_ILLEGAL_EXCEPTION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EVSATOR Meeting Preferences.
        /// </summary>
        public static string LABEL_PREFERENCE {
            get {
                return ResourceManager.GetString("LABEL_PREFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string LABEL_SERVER {
            get {
                return ResourceManager.GetString("LABEL_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string LABEL_SETTING_RESET {
            get {
                return ResourceManager.GetString("LABEL_SETTING_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set.
        /// </summary>
        public static string LABEL_SETTING_SET {
            get {
                return ResourceManager.GetString("LABEL_SETTING_SET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string LABEL_TASKTRAY_APPINFO {
            get {
                return ResourceManager.GetString("LABEL_TASKTRAY_APPINFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for Updates.
        /// </summary>
        public static string LABEL_TASKTRAY_CHECK_FOR_UPDATE {
            get {
                return ResourceManager.GetString("LABEL_TASKTRAY_CHECK_FOR_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EVSATOR Meeting Help.
        /// </summary>
        public static string LABEL_TASKTRAY_HELP {
            get {
                return ResourceManager.GetString("LABEL_TASKTRAY_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferences.
        /// </summary>
        public static string LABEL_TASKTRAY_PREFERENCE {
            get {
                return ResourceManager.GetString("LABEL_TASKTRAY_PREFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string LABEL_TASKTRAY_QUIT {
            get {
                return ResourceManager.GetString("LABEL_TASKTRAY_QUIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Official Website.
        /// </summary>
        public static string LABEL_TASKTRAY_WEBSITE {
            get {
                return ResourceManager.GetString("LABEL_TASKTRAY_WEBSITE", resourceCulture);
            }
        }
        
        public static string LABEL_UPDATE_AVAILABLE {
            get {
                return ResourceManager.GetString("LABEL_UPDATE_AVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click here to update the version..
        /// </summary>
        public static string LABEL_UPDATE_CLICK_TO_UPDATE {
            get {
                return ResourceManager.GetString("LABEL_UPDATE_CLICK_TO_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can the EVSATOR Meeting version be updated to {0}.
        /// </summary>
        public static string LABEL_UPDATE_TO_NEW_VERSION {
            get {
                return ResourceManager.GetString("LABEL_UPDATE_TO_NEW_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating..
        /// </summary>
        public static string LABEL_UPDATE_UPDATING {
            get {
                return ResourceManager.GetString("LABEL_UPDATE_UPDATING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update because EVSATOR Meeting is running. Please continue updating after terminating EVSATOR Meeting..
        /// </summary>
        public static string LABEL_UPDATE_WARNING {
            get {
                return ResourceManager.GetString("LABEL_UPDATE_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EVSATOR Meeting.
        /// </summary>
        public static string LABEL_V5_LITE {
            get {
                return ResourceManager.GetString("LABEL_V5_LITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string LABEL_VERSION {
            get {
                return ResourceManager.GetString("LABEL_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Connection Status.
        /// </summary>
        public static string LABEL_VIEW_CONNCECTION_STATUS {
            get {
                return ResourceManager.GetString("LABEL_VIEW_CONNCECTION_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string NETWORKSETTING_APPLY {
            get {
                return ResourceManager.GetString("NETWORKSETTING_APPLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string NETWORKSETTING_PASSWORD {
            get {
                return ResourceManager.GetString("NETWORKSETTING_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string NETWORKSETTING_PORT {
            get {
                return ResourceManager.GetString("NETWORKSETTING_PORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy Server.
        /// </summary>
        public static string NETWORKSETTING_PROXY_SERVER {
            get {
                return ResourceManager.GetString("NETWORKSETTING_PROXY_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using secure proxy.
        /// </summary>
        public static string NETWORKSETTING_SECURE_PROXY {
            get {
                return ResourceManager.GetString("NETWORKSETTING_SECURE_PROXY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network Setting.
        /// </summary>
        public static string NETWORKSETTING_TITLE {
            get {
                return ResourceManager.GetString("NETWORKSETTING_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using Password Authentication.
        /// </summary>
        public static string NETWORKSETTING_USE_PASSWORD_AUTH {
            get {
                return ResourceManager.GetString("NETWORKSETTING_USE_PASSWORD_AUTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using TCP.
        /// </summary>
        public static string NETWORKSETTING_USE_TCP {
            get {
                return ResourceManager.GetString("NETWORKSETTING_USE_TCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using WebProxy.
        /// </summary>
        public static string NETWORKSETTING_USE_WEBPROXY {
            get {
                return ResourceManager.GetString("NETWORKSETTING_USE_WEBPROXY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username.
        /// </summary>
        public static string NETWORKSETTING_USERNAME {
            get {
                return ResourceManager.GetString("NETWORKSETTING_USERNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Band Width.
        /// </summary>
        public static string PREFERENCES_TAB_HEADER_BAND_WIDTH {
            get {
                return ResourceManager.GetString("PREFERENCES_TAB_HEADER_BAND_WIDTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network.
        /// </summary>
        public static string PREFERENCES_TAB_HEADER_NETWORK {
            get {
                return ResourceManager.GetString("PREFERENCES_TAB_HEADER_NETWORK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string PREFERENCES_TAB_HEADER_SERVER {
            get {
                return ResourceManager.GetString("PREFERENCES_TAB_HEADER_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto.
        /// </summary>
        public static string VIDEO_QUALITY_ITEM_LABEL_AUTO {
            get {
                return ResourceManager.GetString("VIDEO_QUALITY_ITEM_LABEL_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Best.
        /// </summary>
        public static string VIDEO_QUALITY_ITEM_LABEL_BEST {
            get {
                return ResourceManager.GetString("VIDEO_QUALITY_ITEM_LABEL_BEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For a narrow band.
        /// </summary>
        public static string VIDEO_QUALITY_ITEM_LABEL_FOR_NARROW_BAND {
            get {
                return ResourceManager.GetString("VIDEO_QUALITY_ITEM_LABEL_FOR_NARROW_BAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string VIDEO_QUALITY_ITEM_LABEL_HIGH {
            get {
                return ResourceManager.GetString("VIDEO_QUALITY_ITEM_LABEL_HIGH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string VIDEO_QUALITY_ITEM_LABEL_LOW {
            get {
                return ResourceManager.GetString("VIDEO_QUALITY_ITEM_LABEL_LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mid.
        /// </summary>
        public static string VIDEO_QUALITY_ITEM_LABEL_MID {
            get {
                return ResourceManager.GetString("VIDEO_QUALITY_ITEM_LABEL_MID", resourceCulture);
            }
        }
    }
}
