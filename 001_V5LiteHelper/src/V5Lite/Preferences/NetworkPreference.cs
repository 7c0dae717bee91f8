/*
 * Holds the connection and web-proxy settings and moves them to and from PersistenceManager, one
 * key per property. The password is the only value that is transformed: Save encodes it as UTF-16,
 * encrypts it with Cipher for the current user and stores the result, and Load reverses those
 * steps.
 */
using System.Text;
using V5Lite.Util;

namespace V5Lite.Preferences
{
    /// <summary>
    /// ネットワーク・プロキシ設定
    /// パスワードは Encoding.Unicode のバイト列を暗号化して保存する(WebProxyManager が同じエントロピーで復号する)
    /// </summary>
    public class NetworkPreference
    {
        private PersistenceManager m_persistenceManager;

        public bool UseTCP { get; set; }
        public bool UseProxySetting { get; set; }
        public bool IsSecure { get; set; }
        public string ServerName { get; set; }
        public string PortNumber { get; set; }
        public bool UsePasswordAuthentication { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public NetworkPreference(PersistenceManager persistenceManager)
        {
            m_persistenceManager = persistenceManager;
        }

        public void Load()
        {
            UseTCP = m_persistenceManager.GetUseTCP();
            UseProxySetting = m_persistenceManager.GetUseWebProxy();
            IsSecure = m_persistenceManager.GetIsSecureProxy();
            ServerName = m_persistenceManager.GetProxyHost();
            PortNumber = m_persistenceManager.GetProxyPort();
            UsePasswordAuthentication = m_persistenceManager.GetUsePasswordAuthentication();
            UserName = m_persistenceManager.GetProxyUserId();

            // 未保存なら空
            byte[] encryptedPassword = m_persistenceManager.GetProxyPassword();
            // An empty array means nothing was saved, so decryption is skipped; data saved under
            // another Windows account cannot be decrypted with CurrentUser scope, and Unprotect
            // throws.
            Password = (encryptedPassword.Length == 0) ? "" : Encoding.Unicode.GetString(new Cipher().Unprotect(encryptedPassword, "ENTROPY_PLACEHOLDER"));
        }

        public void Save()
        {
            m_persistenceManager.SetUseTCP(UseTCP);
            m_persistenceManager.SetUseWebProxy(UseProxySetting);
            m_persistenceManager.SetIsSecureProxy(IsSecure);
            m_persistenceManager.SetProxyHost(ServerName);
            m_persistenceManager.SetProxyPort(PortNumber);
            m_persistenceManager.SetUsePasswordAuthentication(UsePasswordAuthentication);
            m_persistenceManager.SetProxyUserId(UserName);
            // A null password is saved as the encryption of an empty string, which is a non-empty
            // array, so Load decrypts it back to "".
            m_persistenceManager.SetProxyPassword(new Cipher().Protect(Encoding.Unicode.GetBytes(Password ?? ""), "ENTROPY_PLACEHOLDER"));
        }
    }
}
