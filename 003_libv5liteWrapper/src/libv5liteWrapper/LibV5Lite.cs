using System;
using System.Runtime.ExceptionServices;
using milevex5cli;
using privetia;

namespace libv5liteWrapper
{
    /// <summary>
    /// wraps a all functions of the library, abstracts the native pointers into accessible objects.
    /// </summary>
    public class LibV5Lite : IDisposable
    {
        private readonly V5ClientHandle client;
        private readonly ConferenceEventHandle m_v5ConferenceEventSink;
        private readonly ChatEventHandle m_v5ChatEventSink;
        private readonly DeviceEventHandle m_v5DeviceEventSink;

        /// <summary>
        ///     UTF-8 converter class
        /// </summary>
        private Utf8UnicodeConverter m_utf8UnicodeConverter = null;

        /// <summary>
        ///     CliObjectBuilder class.
        /// </summary>
        private CliObjectBuilder m_cliObjectBuilder = null;

        /// <summary>
        ///     Current feature permissions
        /// </summary>
        private FeatureFlags m_cliFeaturePermissions;

        /// <summary>
        /// Creates the native client and the three sink holders, the converter and the builder;
        /// Dispose releases each of them once.
        /// </summary>
        public LibV5Lite()
        {
            client = new V5ClientHandle();
            m_v5ConferenceEventSink = new ConferenceEventHandle();
            m_v5ChatEventSink = new ChatEventHandle();
            m_v5DeviceEventSink = new DeviceEventHandle();
            m_utf8UnicodeConverter = new Utf8UnicodeConverter();
            m_cliObjectBuilder = new CliObjectBuilder();
        }

        private void ReleaseMembers()
        {
            // The client is reset before the converter and builder are released.
            client.reset();

            // The as-cast yields null when the field is null or its type is not IDisposable, and
            // both cases are skipped.
            IDisposable utfDispose = m_utf8UnicodeConverter as IDisposable;
            if (utfDispose != null)
            {
                utfDispose.Dispose();
            }

            IDisposable buildDispose = m_cliObjectBuilder as IDisposable;
            if (buildDispose != null)
            {
                buildDispose.Dispose();
            }
        }

        public static V5CODE_tag Uninitalize()
        {
            return Module1.GetV5CodeDefault();
        }

        /// <summary>
        /// Getter for current feature permissions
        /// </summary>
        /// <returns>Current feature permissions</returns>
        public FeatureFlags FeaturePermissions
        {
            get { return m_cliFeaturePermissions; }
        }

        /// <summary>
        /// The attribute lets corrupted-state exceptions from the native calls, such as access
        /// violations, reach this method's handlers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
                // With false this method releases nothing.
                if (disposing)
                {
                    try
                    {
                        ReleaseMembers();
                    }
                    finally
                    {
                        // Each nested finally runs its release even if an earlier step throws. The
                        // order is device, chat, then conference sink, and the client handle goes
                        // last because ReleaseMembers still calls reset on it.
                        try
                        {
                            m_v5DeviceEventSink.Dispose();
                        }
                        finally
                        {
                            try
                            {
                                m_v5ChatEventSink.Dispose();
                            }
                            finally
                            {
                                try
                                {
                                    m_v5ConferenceEventSink.Dispose();
                                }
                                finally
                                {
                                    try
                                    {
                                        client.Dispose();
                                    }
                                    finally
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// Method for releasing resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This tells the garbage collector that no finalization is needed after an explicit
            // release.
            GC.SuppressFinalize(this);
        }
    }
}
