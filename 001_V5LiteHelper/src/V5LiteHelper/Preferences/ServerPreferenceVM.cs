/*
 * Edits the stored server URL. The constructor loads a ServerPreference and copies its URL into a
 * bindable property. One command saves the edited URL, and the other restores a fixed address and
 * saves it at once.
 */
using System;
using System.Windows;
using System.Windows.Input;
using V5Lite;
using V5Lite.Preferences;

namespace V5LiteHelper.Preferences
{
    public class ServerPreferenceVM : BindableBase
    {
        private string m_serverURL;
        public string ServerURL
        {
            get
            {
                return m_serverURL;
            }
            set
            {
                SetProperty(ref m_serverURL, value);
            }
        }

        private ICommand m_applyServerURLCommand;
        public ICommand ApplyServerURLCommand
        {
            get
            {
                return m_applyServerURLCommand;
            }
        }

        private ICommand m_resetServerURLCommand;
        public ICommand ResetServerURLCommand
        {
            get
            {
                return m_resetServerURLCommand;
            }
        }

        private ServerPreference m_serverPreference;

        public ServerPreferenceVM(PersistenceManager persistanceManager)
        {
            m_serverPreference = new ServerPreference(persistanceManager);
            // Load must come before ServerURL is read, or the property would start from a value
            // that was never loaded.
            m_serverPreference.Load();
            ServerURL = m_serverPreference.ServerURL;
            m_applyServerURLCommand =
                new DelegateCommand(this.ApplyServerURL);
            m_resetServerURLCommand =
                new DelegateCommand(this.ResetServerURL);
        }

        private void ApplyServerURL(object sender)
        {
            SavePreference();
        }

        /// <summary>
        /// Unlike apply, reset needs no separate step: it sets the property through its setter and
        /// then saves in the same call.
        /// </summary>
        private void ResetServerURL(object sender)
        {
            ServerURL = "https://meeting-server.example";
            SavePreference();
        }

        /// <summary>
        /// Writes only the URL and then calls Save. The text is not checked, so an empty or
        /// malformed URL is stored as entered.
        /// </summary>
        private void SavePreference()
        {
            m_serverPreference.ServerURL = ServerURL;
            m_serverPreference.Save();
        }
    }
}
