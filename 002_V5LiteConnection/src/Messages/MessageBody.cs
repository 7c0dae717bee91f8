/*
 * Defines the message payload exchanged over the connection: a message type plus a string-keyed
 * parameter dictionary. The data contract serializer writes the private fields directly. Static
 * factory methods build each kind of message. Only the connection-info response carries
 * parameters, stored under the keys in MessageParameterKeys; every other factory passes null,
 * which becomes an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace V5LiteConnection.Messages
{
    public class MessageParameterKeys
    {
        /// <summary>
        /// Keys under which ConferenceConnectionInfoResponce stores its two values; a receiver
        /// reads the parameters back with the same strings.
        /// </summary>
        public static readonly string TOKEN = "token";
        public static readonly string PORTAL_URI = "portalURI";
    }

    [DataContract()]
    public class MessageBody
    {
        /// <summary>
        /// DataMember on the private fields means the fields themselves are serialized, while the
        /// public properties stay read-only.
        /// </summary>
        [DataMember()]
        private MessageTypes m_type;
        [DataMember()]
        private Dictionary<string, object> m_parameters;

        public MessageTypes Type { get { return m_type; } }
        /// <summary>
        /// Returns the stored dictionary itself, so a caller that changes it changes this message.
        /// </summary>
        public Dictionary<string, object> Parameters { get { return m_parameters; } }

        public MessageBody(MessageTypes action, Dictionary<string, object> parameters = null)
        {
            m_type = action;

            // A null argument is replaced with an empty dictionary, so a constructed message never
            // has null Parameters.
            if (parameters == null)
                m_parameters = new Dictionary<string, object>();
            else
                m_parameters = parameters;
        }

        #region 生成メソッド

        public static MessageBody ConferenceConnectionInfoRequest()
        {
            return new MessageBody(MessageTypes.ConferenceConnectionInfoRequest, null);
        }

        public static MessageBody ConferenceConnectionInfoResponce(string token, string portalURI)
        {
            var parameters = new Dictionary<string, object>();
            // Add throws on a duplicate key; the two keys differ, so both always go in, and a null
            // token or URI is stored as a null value.
            parameters.Add(MessageParameterKeys.TOKEN, token);
            parameters.Add(MessageParameterKeys.PORTAL_URI, portalURI);

            return new MessageBody(MessageTypes.ConferenceConnectionInfoResponce, parameters);
        }

        public static MessageBody ExitOrder()
        {
            return new MessageBody(MessageTypes.ExitOrder, null);
        }

        public static MessageBody ApplyBandWidthSettingsOrder()
        {
            return new MessageBody(MessageTypes.ApplyBandWidthSettingsOrder, null);
        }

        public static MessageBody ShowConnectionStatusOrder()
        {
            return new MessageBody(MessageTypes.ShowConnectionStatusOrder, null);
        }

        #endregion
    }
}
