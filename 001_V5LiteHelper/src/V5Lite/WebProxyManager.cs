/*
 * Builds the proxy part of the wyUpdate command line from saved settings. WebProxyManager reads
 * the proxy flag, host, port and user ID from the PersistenceManager. It recovers the stored
 * password only when password authentication is on, and packs everything into a WyProxyInfo value.
 * GetProxyCommandArgument then turns that value into -proxy, -proxyu and -proxyp switches. Each
 * quoted value goes through EscapeQuoted so that backslashes and quotes survive command-line
 * parsing.
 */
using System;

using V5LiteHelper;
using V5Lite.Util;
using System.Text;

namespace V5Lite
{
    /// <summary>
    /// WebProxyを管理するクラス
    /// </summary>
    class WebProxyManager
    {
        /// <summary>
        /// Supplied by the constructor; GetWyUpdateInfo reads every proxy setting from it at call
        /// time, so each call reflects the values saved at that moment.
        /// </summary>
        PersistenceManager m_persistenceManager;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="persistenceManager"></param>
        public WebProxyManager(PersistenceManager persistenceManager)
        {
            m_persistenceManager = persistenceManager;
        }

        /// <summary>
        /// 現在のWeb Proxy設定を取得する
        /// </summary>
        public WyProxyInfo GetWyUpdateInfo()
        {
            // Both stay null when password authentication is off; GetProxyCommandArgument turns a
            // null into an empty quoted value only when its own password flag is set.
            string passwordAuthUserID = null;
            string passwordAuthUserPW = null;

            // パスワード認証の有効設定
            bool usePasswordAuthentication = m_persistenceManager.GetUsePasswordAuthentication();

            // パスワード認証ユーザIDとパスワードを更新
            if (usePasswordAuthentication)
            {
                passwordAuthUserID = m_persistenceManager.GetProxyUserId();

                // The stored password goes through Cipher.Unprotect with a fixed second argument,
                // and the bytes are decoded as UTF-16 (Encoding.Unicode), so the stored form has
                // to have been made from UTF-16 bytes with that same argument.
                Cipher cipher = new Cipher();
                byte[] passwordBytes = cipher.Unprotect(m_persistenceManager.GetProxyPassword(), "ENTROPY_PLACEHOLDER");
                passwordAuthUserPW = Encoding.Unicode.GetString(passwordBytes);
            }

            return new WyProxyInfo(
                m_persistenceManager.GetUseWebProxy(),
                m_persistenceManager.GetProxyHost(),
                m_persistenceManager.GetProxyPort(),
                m_persistenceManager.GetUsePasswordAuthentication(),
                passwordAuthUserID,
                passwordAuthUserPW);
        }

        /// <summary>
        /// WebProxy設定情報のstructure
        /// </summary>
        public struct WyProxyInfo
        {
            bool m_useProxy;

            string m_host;
            /// <summary>
            /// The port is kept as text and put into the URL as it stands, with no range check.
            /// </summary>
            string m_port;

            bool m_usePassword;

            string m_userName;
            string m_password;

            public WyProxyInfo(bool useProxy, string host, string port, bool usePassword, string userName, string password)
            {
                m_useProxy = useProxy;

                m_host = host;
                m_port = port;

                m_usePassword = usePassword;
                m_userName = userName;
                m_password = password;
            }

            /// <summary>
            /// wyUpdateのコマンド引数のうちProxy設定部分を返す
            /// </summary>
            public string GetProxyCommandArgument()
            {
                // A disabled proxy yields an empty string with no switches at all.
                if (!m_useProxy)
                {
                    return "";
                }

                if (m_host.EndsWith("/"))
                {
                    m_host = m_host.Substring(0, m_host.Length - 1);
                }

                // urlを生成
                string urlStr = String.Format("http://{0}:{1}/", m_host, m_port);
                // -proxy:"http://host:8080/"の形で引数を生成して返す
                string retStrUrl = String.Format("-proxy:\"{0}\"", EscapeQuoted(urlStr));

                // userid
                string retStrProxyUser = "";
                // password
                string retStrproxyPw = "";
                // パスワード認証ユーザ指定あり
                if (m_usePassword)
                {
                    // Null values become empty strings, so the switches are still emitted as
                    // -proxyu:"" and -proxyp:"".
                    if (m_userName == null)
                    {
                        m_userName = "";
                    }
                    if (m_password == null)
                    {
                        m_password = "";
                    }
                    retStrProxyUser = String.Format("-proxyu:\"{0}\"", EscapeQuoted(m_userName));
                    retStrproxyPw = String.Format("-proxyp:\"{0}\"", EscapeQuoted(m_password));
                }

                // wyUpdate起動時の引数を返す。
                // 起動時引数として、-proxy:"http://host:port/" -proxyu:user -proxyp:password
                string retStr = String.Format("{0} {1}", retStrUrl, retStrProxyUser);

                // The logged string holds only the URL and user switches; the password switch is
                // kept out of the log.
                Logging.Instance.Log(Logging.Level.DEBUG, "[Out] GetProxyCommandArgument()");
                Logging.Instance.Log(Logging.Level.DEBUG, "  proxyArg={0}", retStr);

                // The parts are joined with spaces; with password authentication off, the two
                // empty parts leave two trailing spaces after the -proxy switch.
                return String.Format("{0} {1} {2}", retStrUrl, retStrProxyUser, retStrproxyPw);
            }

            /// <summary>
            /// 二重引用符で囲む引数値をエスケープする
            /// </summary>
            private static string EscapeQuoted(string value)
            {
                // A null value becomes an empty string, so the caller still emits an empty quoted
                // pair.
                if (value == null)
                {
                    return "";
                }
                StringBuilder sb = new StringBuilder();
                int backslashes = 0;
                // Follows the Windows command-line rule that backslashes are literal unless they
                // come before a double quote: a run of backslashes is counted, not appended, until
                // the next character shows which case applies.
                foreach (char c in value)
                {
                    if (c == '\\')
                    {
                        backslashes++;
                        continue;
                    }
                    // Before a quote the run is doubled plus one so that the quote stays literal,
                    // e.g. a\"b becomes a\\\"b; before any other character the run is copied
                    // unchanged, so a\b stays a\b.
                    sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                    backslashes = 0;
                    sb.Append(c);
                }
                // A trailing run is doubled because the caller's closing quote follows it, e.g.
                // C:\dir\ becomes C:\dir\\.
                sb.Append('\\', backslashes * 2);
                return sb.ToString();
            }
        }
    }
}
