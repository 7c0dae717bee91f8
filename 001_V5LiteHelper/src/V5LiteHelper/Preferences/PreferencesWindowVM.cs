/*
 * Groups the server, network and bandwidth preference view models behind one object, so a
 * preferences window can bind each tab to its own part. The three are passed in, checked and
 * stored once, and never replaced.
 */
using System;

namespace V5LiteHelper.Preferences
{
    public class PreferencesWindowVM : BindableBase
    {
        private ServerPreferenceVM m_serverPreferenceVM;
        public ServerPreferenceVM ServerPreferenceVM
        {
            get
            {
                return m_serverPreferenceVM;
            }
        }

        private NetworkPreferenceVM m_networkPreferenceVM;
        public NetworkPreferenceVM NetworkPreferenceVM
        {
            get
            {
                return m_networkPreferenceVM;
            }
        }

        private BandWidthPreferenceVM m_bandWidthPreferenceVM;
        public BandWidthPreferenceVM BandWidthPreferenceVM
        {
            get
            {
                return m_bandWidthPreferenceVM;
            }
        }

        /// <summary>
        /// Checks the arguments in the order server, network, bandwidth and throws on the first
        /// null, so no half-filled instance is created.
        /// </summary>
        public PreferencesWindowVM(ServerPreferenceVM serverPreferenceVM,
            NetworkPreferenceVM networkPreferenceVM,
            BandWidthPreferenceVM bandWidthPreferenceVM)
        {
            if (serverPreferenceVM == null)
            {
                throw new ArgumentNullException("serverPreferenceVM is null.");
            }
            if (networkPreferenceVM == null)
            {
                throw new ArgumentNullException("networkPreferenceVM is null.");
            }
            if (bandWidthPreferenceVM == null)
            {
                throw new ArgumentNullException("bandWidthPreferenceVM is null.");
            }

            // These assignments run only after every check passes. The getters have no setters, so
            // the references stay fixed for the object's lifetime.
            m_serverPreferenceVM = serverPreferenceVM;
            m_networkPreferenceVM = networkPreferenceVM;
            m_bandWidthPreferenceVM = bandWidthPreferenceVM;
        }
    }
}
