/*
 * Stores the helper's settings as key=value lines in one UTF-8 file under the user's local
 * application data folder, with a typed getter and setter for each setting. No state is kept
 * between calls: every getter rereads the whole file through Load, and every setter loads it,
 * replaces one key and rewrites all lines, so the last write wins. Booleans and integers are
 * written with ToString and read back with TryParse, and missing or unparsable text falls back to
 * a per-setting default. The proxy password arrives already encrypted and is stored as Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace V5Lite
{
    /// <summary>
    /// 設定の永続化を行うクラス
    /// 設定はユーザーごとの "key=value" 形式のファイル1つに、ログと同じフォルダに保存する
    /// </summary>
    public class PersistenceManager
    {
        #region 定数定義

        private const string kShowFirstGuidance = "SHOW_FIRST_GUIDANCE";
        private const string kServerURL = "SERVER_URL";
        private const string kUseTCP = "USE_TCP";
        private const string kUseWebProxy = "USE_WEB_PROXY";
        private const string kIsSecureProxy = "IS_SECURE_PROXY";
        private const string kProxyHost = "PROXY_HOST";
        private const string kProxyPort = "PROXY_PORT";
        private const string kUsePasswordAuthentication = "USE_PASSWORD_AUTHENTICATION";
        private const string kProxyUserId = "PROXY_USER_ID";
        private const string kProxyPassword = "PROXY_PASSWORD";
        private const string kVideoQuality = "VIDEO_QUALITY";
        private const string kIsAdvancedBandWidth = "IS_ADVANCED_BAND_WIDTH";
        private const string kSendBandWidth = "SEND_BAND_WIDTH";
        private const string kReceiveBandWidth = "RECEIVE_BAND_WIDTH";

        #endregion
        #region メソッド

        /// <summary>
        /// Defaults to true, so the guidance shows until false has been saved; every other boolean
        /// setting here defaults to false.
        /// </summary>
        public bool ShowFirstGuidance() { return GetBool(kShowFirstGuidance, true); }
        public void SetShowFirstGuidance(bool show) { SetValue(kShowFirstGuidance, show.ToString()); }

        /// <summary>
        /// 一度も保存されていなければ値なし
        /// </summary>
        public Optional<string> GetServerURL()
        {
            string value;
            // Unlike GetString, a saved empty string counts as a value here, so an empty URL is
            // kept rather than treated as never saved.
            return Load().TryGetValue(kServerURL, out value) ? new Optional<string>(value) : new Optional<string>();
        }
        public void SetServerURL(string url) { SetValue(kServerURL, url); }

        public bool GetUseTCP() { return GetBool(kUseTCP, false); }
        public void SetUseTCP(bool use) { SetValue(kUseTCP, use.ToString()); }

        public bool GetUseWebProxy() { return GetBool(kUseWebProxy, false); }
        public void SetUseWebProxy(bool use) { SetValue(kUseWebProxy, use.ToString()); }

        public bool GetIsSecureProxy() { return GetBool(kIsSecureProxy, false); }
        public void SetIsSecureProxy(bool secure) { SetValue(kIsSecureProxy, secure.ToString()); }

        public string GetProxyHost() { return GetString(kProxyHost); }
        public void SetProxyHost(string host) { SetValue(kProxyHost, host); }

        public string GetProxyPort() { return GetString(kProxyPort); }
        public void SetProxyPort(string port) { SetValue(kProxyPort, port); }

        public bool GetUsePasswordAuthentication() { return GetBool(kUsePasswordAuthentication, false); }
        public void SetUsePasswordAuthentication(bool use) { SetValue(kUsePasswordAuthentication, use.ToString()); }

        public string GetProxyUserId() { return GetString(kProxyUserId); }
        public void SetProxyUserId(string userId) { SetValue(kProxyUserId, userId); }

        /// <summary>
        /// 暗号化されたパスワード(未保存なら空)
        /// </summary>
        public byte[] GetProxyPassword() { return Convert.FromBase64String(GetString(kProxyPassword)); }
        /// <summary>
        /// Base64 of an empty array is an empty string, which GetProxyPassword decodes back to an
        /// empty array, the same result as a key never saved.
        /// </summary>
        public void SetProxyPassword(byte[] encryptedPassword) { SetValue(kProxyPassword, Convert.ToBase64String(encryptedPassword)); }

        public int GetVideoQuality() { return GetInt(kVideoQuality); }
        public void SetVideoQuality(int quality) { SetValue(kVideoQuality, quality.ToString()); }

        public bool GetIsAdvancedBandWidth() { return GetBool(kIsAdvancedBandWidth, false); }
        public void SetIsAdvancedBandWidth(bool advanced) { SetValue(kIsAdvancedBandWidth, advanced.ToString()); }

        public int GetSendBandWidth() { return GetInt(kSendBandWidth); }
        public void SetSendBandWidth(int kbps) { SetValue(kSendBandWidth, kbps.ToString()); }

        public int GetReceiveBandWidth() { return GetInt(kReceiveBandWidth); }
        public void SetReceiveBandWidth(int kbps) { SetValue(kReceiveBandWidth, kbps.ToString()); }

        private string GetString(string key)
        {
            string value;
            // A missing key gives an empty string, which the typed getters then fail to parse and
            // replace with their default.
            return Load().TryGetValue(key, out value) ? value : "";
        }

        private bool GetBool(string key, bool defaultValue)
        {
            bool value;
            // bool.TryParse reads the "True"/"False" text that bool.ToString writes, ignoring
            // case; "True" gives true, while "" or "yes" gives defaultValue.
            return bool.TryParse(GetString(key), out value) ? value : defaultValue;
        }

        private int GetInt(string key)
        {
            int value;
            // "512" gives 512; "", "1.5" or a number outside the int range gives 0.
            return int.TryParse(GetString(key), out value) ? value : 0;
        }

        /// <summary>
        /// 設定ファイルのフォルダ(ログと同じフォルダ)
        /// </summary>
        private static string SettingFolder
        {
            // The path ends with a backslash so that SettingFilePath can append the file name
            // directly.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\V-CUBE\V5Lite\Log\"; }
        }

        private static string SettingFilePath
        {
            get { return SettingFolder + "HelperSetting.conf"; }
        }

        /// <summary>
        /// 設定ファイルを読む。1行1つの "key=value"、値は最初の '=' より後ろすべて
        /// </summary>
        private Dictionary<string, string> Load()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (File.Exists(SettingFilePath))
            {
                foreach (string line in File.ReadAllLines(SettingFilePath, Encoding.UTF8))
                {
                    // Lines with no '=' or with '=' as the first character are skipped; "A=b=c"
                    // gives key "A" and value "b=c", and a later line with the same key overwrites
                    // an earlier one.
                    int index = line.IndexOf('=');
                    if (index > 0)
                    {
                        settings[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
            }
            return settings;
        }

        private void SetValue(string key, string value)
        {
            Dictionary<string, string> settings = Load();
            // Null is stored as an empty string, so later reads see "" instead of a missing key.
            settings[key] = value ?? "";

            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> setting in settings)
            {
                lines.Add(setting.Key + "=" + setting.Value);
            }
            // Does nothing if the folder exists; it must run before the write because
            // WriteAllLines does not create missing folders.
            Directory.CreateDirectory(SettingFolder);
            // Replaces the whole file, and the lines follow the dictionary's enumeration order.
            File.WriteAllLines(SettingFilePath, lines, Encoding.UTF8);
        }

        #endregion
    }
}
