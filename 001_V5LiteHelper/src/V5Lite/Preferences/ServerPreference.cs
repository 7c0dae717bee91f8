/*
 * Loads the server URL and uses the built-in default only when no URL has ever been saved; a saved
 * empty string is kept as it is.
 */
namespace V5Lite.Preferences
{
    /// <summary>
    /// サーバ設定
    /// </summary>
    public class ServerPreference
    {
        // サーバURLが未設定の場合の既定値
        private const string kDefaultServerURL = "https://meeting-server.example";

        private PersistenceManager m_persistenceManager;

        public string ServerURL { get; set; }

        public ServerPreference(PersistenceManager persistenceManager)
        {
            m_persistenceManager = persistenceManager;
        }

        public void Load()
        {
            Optional<string> serverURL = m_persistenceManager.GetServerURL();
            ServerURL = serverURL.HasValue ? serverURL.Value : kDefaultServerURL;
        }

        public void Save()
        {
            // A null ServerURL is stored as empty text, so the next Load does not bring the
            // default back.
            m_persistenceManager.SetServerURL(ServerURL);
        }
    }
}
