/*
 * Holds an editable copy of the network preference for binding. The constructor loads a
 * NetworkPreference through the given PersistenceManager and copies its eight values into bindable
 * properties. Edits stay in this object until ApplyNetworkSettingCommand runs, which copies all
 * eight values back in one pass and saves them. Dropping the view model without applying leaves
 * the stored preference as it was loaded.
 */
using System;
using System.Windows.Input;
using V5Lite;
using V5Lite.Preferences;

namespace V5LiteHelper.Preferences
{
    public class NetworkPreferenceVM : BindableBase
    {
        /// <summary>
        /// These fields hold the working values that SavePreference writes back, not the stored
        /// ones.
        /// </summary>
        private bool m_useTCP;
        private bool m_useProxySetting;
        private bool m_isSecure;
        private string m_serverName;
        /// <summary>
        /// The port stays text here and is passed to the preference unparsed, so whatever text the
        /// view supplies is what gets stored.
        /// </summary>
        private string m_portNumber;
        private bool m_usePasswordAuthentication;
        private string m_userName;
        private string m_password;

        /// <summary>
        /// Built once in the constructor and exposed only through a getter, so the command instance
        /// never changes.
        /// </summary>
        private ICommand m_applyNetworkPreferenceCommand;

        /// <summary>
        /// Created and owned by this view model; the same instance is read at construction and
        /// written on every apply.
        /// </summary>
        private NetworkPreference m_networkPreference;

        public bool UseTCP
        {
            get
            {
                return m_useTCP;
            }
            set
            {
                SetProperty(ref m_useTCP, value);
            }
        }

        public bool UseProxySetting
        {
            get
            {
                return m_useProxySetting;
            }
            set
            {
                SetProperty(ref m_useProxySetting, value);
            }
        }

        public bool IsSecure
        {
            get
            {
                return m_isSecure;
            }
            set
            {
                SetProperty(ref m_isSecure, value);
            }
        }

        public string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {
                SetProperty(ref m_serverName, value);
            }
        }

        public string PortNumber
        {
            get
            {
                return m_portNumber;
            }
            set
            {
                SetProperty(ref m_portNumber, value);
            }
        }

        public bool UsePasswordAuthentication
        {
            get
            {
                return m_usePasswordAuthentication;
            }
            set
            {
                SetProperty(ref m_usePasswordAuthentication, value);
            }
        }

        public string UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                SetProperty(ref m_userName, value);
            }
        }

        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
            }
        }

        public ICommand ApplyNetworkSettingCommand
        {
            get
            {
                return m_applyNetworkPreferenceCommand;
            }
        }

        public NetworkPreferenceVM(PersistenceManager persistanceManager)
        {
            m_networkPreference = new NetworkPreference(persistanceManager);
            // Load must run before InitializeProperties, or the properties would be filled from
            // values that were never read from storage.
            m_networkPreference.Load();
            this.InitializeProperties();
            m_applyNetworkPreferenceCommand =
                new DelegateCommand(this.ApplyNetworkPreference);
        }

        /// <summary>
        /// The command parameter is ignored; each execution saves whatever the properties hold at
        /// that moment.
        /// </summary>
        private void ApplyNetworkPreference(object obj)
        {
            this.SavePreference();
        }

        /// <summary>
        /// Copies the loaded values in through the property setters, so each assignment takes the
        /// same path as an edit from the view.
        /// </summary>
        private void InitializeProperties()
        {
            UseTCP = m_networkPreference.UseTCP;
            UseProxySetting = m_networkPreference.UseProxySetting;
            IsSecure = m_networkPreference.IsSecure;
            ServerName = m_networkPreference.ServerName;
            PortNumber = m_networkPreference.PortNumber;
            UsePasswordAuthentication = m_networkPreference.UsePasswordAuthentication;
            UserName = m_networkPreference.UserName;
            Password = m_networkPreference.Password;
        }

        /// <summary>
        /// Writes all eight values back before a single Save call, so every save stores the full
        /// set, including values left unchanged.
        /// </summary>
        private void SavePreference()
        {
            m_networkPreference.UseTCP = UseTCP;
            m_networkPreference.UseProxySetting = UseProxySetting;
            m_networkPreference.IsSecure = IsSecure;
            m_networkPreference.ServerName = ServerName;
            m_networkPreference.PortNumber = PortNumber;
            m_networkPreference.UsePasswordAuthentication = UsePasswordAuthentication;
            m_networkPreference.UserName = UserName;
            m_networkPreference.Password = Password;
            m_networkPreference.Save();
        }
    }
}
