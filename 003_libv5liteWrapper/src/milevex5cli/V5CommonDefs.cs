/*
 * Defines the numeric codes and option values that the wrapper passes around as int-backed enums.
 * One large set covers error and status reasons. Smaller sets cover send bandwidth, proxy mode,
 * recording type and status, video preference, layer count, feature bit positions, hash type and
 * media source type. The error enum packs several separate code families into one type, so many
 * names share a value, and a bare number does not say which family it came from. Because every
 * enum here is int-backed, a cast from any int compiles even when no member carries that number.
 */
namespace milevex5cli {
    // enum - V5ErrorReason_tag
    // Socket通信データ　エラー内容詳細定義 / Socket Error Reason detail
    public enum V5ErrorReason_tag {

        // Conferenceクローズステータス(サーバ起因)　/ Conference close status (From server)
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_SUCCESS 							= 200,
	    /// <summary>
	    /// This group and the four recording groups below reuse numbers between 200 and 604. C#
	    /// allows the repeats, but members with equal values compare equal, and ToString or
	    /// Enum.GetName on a repeated value may return any of the matching names. A switch also
	    /// cannot hold two case labels with the same constant.
	    /// </summary>
	    V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_CONFERENCE_TRANSRATION 			= 302,
	    V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_TOKEN_ERROR 						= 401,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_CONFERENCE_LOCKED 					= 403,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_NON_CONFERENCE_ID 					= 404,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_CONNECT_TIMEOUT 					= 408,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_PONG_TIMEOUT 						= 410,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_NO_CONNECT_PREPARE 				= 412,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_NO_VACANCY 						= 486,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_SERVER_ERROR 						= 500,
	    V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_PORTAL_ERROR 						= 504,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_RESERVE_CONFERENCE_END 			= 600,
	    V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_FORCED_TERMINATION_CONFERENCE 		= 603,
        V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_CONFERENCE_SYSTEM_REJECT 			= 604,

        // 録画開始／停止／キャンセルステータス / Recoding start / stop / cancel status
        V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_SUCCESS 								= 200,
	    /// <summary>
	    /// The record status group starts at 200 just as the close group does. So
	    /// V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_SUCCESS ==
	    /// V5_CONFERENCE_CLOSE_FROM_SERVER_CLOSE_REASON_SUCCESS is true, and likewise for 408 and
	    /// 500; only the message that carried the code tells them apart.
	    /// </summary>
	    V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_CANCELED 								= 204,
        V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_TIMEOUT 								= 408,
	    V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_PORTAL_SERVER_ERROR 					= 500,
	    V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_VIDYO_SERVER_ERROR 					= 502,
        V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_RECORDING_SERVER_BUSY 				= 503,
        V5_CONFERENCE_RESULT_RECORD_STATUS_REASON_RECORDING_SERVER_CAPACITY_SHORTAGE 	= 507,

        // 録画開始失敗ステータス / Recording Start info
	    V5_CONFERENCE_RESULT_REQUEST_START_RECORD_NACK_NO_CONFERENCE_LOGIN_USER_SHORTAGE = 403,
        V5_CONFERENCE_RESULT_REQUEST_START_RECORD_NACK_NO_CONFERENCE_VIDEO_RECORDING 	= 405,
        /// <summary>
        /// This holds the same 405 as the line above. After a cast from a received number,
        /// NO_CONFERENCE_VIDEO_RECORDING and NO_RECORDING_PARMISSION are one value and cannot be
        /// told apart.
        /// </summary>
        V5_CONFERENCE_RESULT_REQUEST_START_RECORD_NACK_NO_RECORDING_PARMISSION 			= 405,
        V5_CONFERENCE_RESULT_REQUEST_START_RECORD_NACK_NOW_RECORDING 					= 409,
        V5_CONFERENCE_RESULT_REQUEST_START_RECORD_NACK_GENERIC_ERROR 					= 603,

        // 録画停止失敗ステータス / Recording Stop info
        V5_CONFERENCE_RESULT_STOP_RECORD_NACK_STATUS_RECORDING_NOT_STARTED 				= 409,
        /// <summary>
        /// In this group, 405 is shared by three names. The 409 above also appears in the start
        /// group (NOW_RECORDING) and the cancel group (NOT_READY), and 603 recurs in all three
        /// failure groups.
        /// </summary>
        V5_CONFERENCE_RESULT_STOP_RECORD_NACK_NO_CONFERENCE_VIDEO_RECORDING 			= 405,
        V5_CONFERENCE_RESULT_STOP_RECORD_NACK_CONFERENCE_FORCE_RECORDING 				= 405,
        V5_CONFERENCE_RESULT_STOP_RECORD_NACK_NO_RECORDING_PARMISSION 					= 405,
        V5_CONFERENCE_RESULT_STOP_RECORD_NACK_GENERIC_ERROR 							= 603,

        // 録画キャンセル失敗ステータス / Recording Cancel info
        V5_CONFERENCE_RESULT_CANCEL_RECORD_NACK_STATUS_RECORDING_NOT_READY 				= 409,
        /// <summary>
        /// As in the stop group, 405 maps to three names, while 409 and 603 match the start and
        /// stop failures. A received code has to be read against the request that failed.
        /// </summary>
        V5_CONFERENCE_RESULT_CANCEL_RECORD_NACK_NO_CONFERENCE_VIDEO_RECORDING 			= 405,
        V5_CONFERENCE_RESULT_CANCEL_RECORD_NACK_CONFERENCE_FORCE_RECORDING 				= 405,
        V5_CONFERENCE_RESULT_CANCEL_RECORD_NACK_NO_RECORDING_PARMISSION					= 405,
        V5_CONFERENCE_RESULT_CANCEL_RECORD_NACK_GENERIC_ERROR 							= 603,

        // VideoPortal関連
        V5_PORTAL_GENERIC_ERROR 														= 10000,
        V5_PORTAL_JOIN_CONF_HTTP_REQUEST_SEND_NG 										= 11100,
        V5_PORTAL_JOIN_CONF_HTTP_RESPONSE_DATA_PARSE_NG 								= 11110,
        V5_PORTAL_JOIN_CONF_HTTP_RESPONSE_NOT_FILLED_WITH_DATA							= 11120,
        V5_PORTAL_JOIN_CONF_HTTP_RESPONSE_RESULT_NG 									= 11130,
        V5_PORTAL_JOIN_CONF_HTTP_SENDASYNC_FUNCCALL_NG 									= 11140,

        /// <summary>
        /// Within the portal range, the thousands digit picks the request and the last two digits
        /// step by 10 per failure stage. For the invite mail request, 12000 is the send, 12010 the
        /// parse and 12020 the missing data. The join conference request starts one step off, at
        /// 11100.
        /// </summary>
        V5_PORTAL_INVITE_MAIL_HTTP_REQUEST_SEND_NG 										= 12000,
        V5_PORTAL_INVITE_MAIL_HTTP_RESPONSE_DATA_PARSE_NG 								= 12010,
        V5_PORTAL_INVITE_MAIL_HTTP_RESPONSE_NOT_FILLED_WITH_DATA 						= 12020,
        V5_PORTAL_INVITE_MAIL_HTTP_RESPONSE_EMAIL_ADDRESS_EMPTY 						= 12030,
        V5_PORTAL_INVITE_MAIL_HTTP_RESPONSE_RESULT_NG 									= 12040,
        V5_PORTAL_INVITE_MAIL_HTTP_SENDASYNC_FUNCCALL_NG 								= 12050,
        /// <summary>
        /// Its name marks a success, yet it shares the invite mail numbering. A check on the
        /// 12000–12999 range alone would therefore group it with the failures above it.
        /// </summary>
        V5_PORTAL_INVITE_MAIL_EMAIL_SEND_SUCCESS 										= 12060,

        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_REQUEST_SEND_NG 								= 13000,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_PARSE_NG 								= 13010,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_NOT_FILLED_WITH_DATA 					= 13020,
        /// <summary>
        /// Codes 13030–13050 report a missing display name, password, or both. Codes 13060–13080
        /// give the invalid counterparts in the same name, password, both order, so the invalid
        /// code is the missing code plus 30.
        /// </summary>
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_REQUIRED_DISPLAY_NAME 				= 13030,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_REQUIRED_CONFERENCE_PW 				= 13040,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_REQUIRED_DISPLAY_NAME_AND_CONFERENCE_PW = 13050,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_INVALID_DISPLAY_NAME 					= 13060,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_INVALID_CONFERENCE_PW 				= 13070,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_INVALID_DISPLAY_NAME_AND_CONFERENCE_PW= 13080,
        V5_PORTAL_PREPARE_JOIN_CONF_HTTP_RESPONSE_RESULT_NG 							= 13090,

        V5_PORTAL_START_CONFERENCE_SESSION_HTTP_REQUEST_SEND_NG 						= 14000,
        V5_PORTAL_START_CONFERENCE_SESSION_HTTP_RESPONSE_DATA_PARSE_NG 					= 14010,
        V5_PORTAL_START_CONFERENCE_SESSION_HTTP_RESPONSE_NOT_FILLED_WITH_DATA 			= 14020,
        V5_PORTAL_START_CONFERENCE_SESSION_HTTP_RESPONSE_RESULT_NG 						= 14030,

        V5_PORTAL_ENQUETE_LIST_HTTP_REQUEST_SEND_NG 									= 15000,
        V5_PORTAL_ENQUETE_LIST_HTTP_RESPONSE_DATA_PARSE_NG 								= 15010,
        V5_PORTAL_ENQUETE_LIST_HTTP_RESPONSE_NOT_FILLED_WITH_DATA 						= 15020,
        V5_PORTAL_ENQUETE_LIST_HTTP_RESPONSE_RESULT_NG 									= 15030,
        V5_PORTAL_ENQUETE_LIST_HTTP_SENDASYNC_FUNCCALL_NG 								= 15040,
        
        V5_PORTAL_ENQUETE_DETAIL_HTTP_REQUEST_SEND_NG 									= 16000,
        V5_PORTAL_ENQUETE_DETAIL_HTTP_RESPONSE_DATA_PARSE_NG 							= 16010,
        V5_PORTAL_ENQUETE_DETAIL_HTTP_RESPONSE_NOT_FILLED_WITH_DATA 					= 16020,
        V5_PORTAL_ENQUETE_DETAIL_HTTP_RESPONSE_RESULT_NG 								= 16030,
        V5_PORTAL_ENQUETE_DETAIL_HTTP_SENDASYNC_FUNCCALL_NG 							= 16040,
        
        V5_PORTAL_CREATE_ENQUETE_HTTP_REQUEST_SEND_NG 									= 17000,
        V5_PORTAL_CREATE_ENQUETE_HTTP_RESPONSE_DATA_PARSE_NG 							= 17010,
        V5_PORTAL_CREATE_ENQUETE_HTTP_RESPONSE_NOT_FILLED_WITH_DATA 					= 17020,
        V5_PORTAL_CREATE_ENQUETE_HTTP_RESPONSE_RESULT_NG 								= 17030,
        V5_PORTAL_CREATE_ENQUETE_HTTP_SENDASYNC_FUNCCALL_NG 							= 17040,

        // VidyoClient関連
        V5_VIDYO_GENERIC_ERROR 															= 20000,
        /// <summary>
        /// Vidyo client codes from 21000 to 23900 step by 100, one code per request or event
        /// failure.
        /// </summary>
        V5_VIDYO_CLIENT_REQUEST_GET_PID_REQUEST_NG 										= 21000,
        V5_VIDYO_CLIENT_IN_EVENT_SET_FONT_FILE_REQUEST_FAILED 							= 21100,
        V5_VIDYO_CLIENT_REQUEST_GET_CONFIGURATION_REQUEST_FAILED 						= 21200,
        V5_VIDYO_CLIENT_REQUEST_SET_CONFIGURATION_REQUEST_FAILED 						= 21300,
        V5_VIDYO_CLIENT_REQUEST_GET_PARTICIPANTS_REQUEST_FAILED 						= 21400,
        V5_VIDYO_CLIENT_OUT_EVENT_SELECTED_DEVICE_ON_OS_CHANGED_IN_ILLEGAL_DEVICE_TYPE 	= 21500,
        V5_VIDYO_CLIENT_OUT_EVENT_DEVICES_CHANGED_IN_ILLEGAL_DEVICE_TYPE 				= 21600,
        V5_VIDYO_CLIENT_START_FAILED 													= 21700,
        V5_VIDYO_CLIENT_IN_EVENT_MUTE_VIDEO_EVENT_REQUEST_FAILED 						= 21800,
        V5_VIDYO_CLIENT_IN_EVENT_MUTE_AUDIO_IN_EVENT_REQUEST_FAILED 					= 21900,
        V5_VIDYO_CLIENT_IN_EVENT_MUTE_AUDIO_OUT_EVENT_REQUEST_FAILED 					= 22000,
        V5_VIDYO_CLIENT_IN_EVENT_LOGIN_EVENT_REQUEST_FAILED 							= 22100,
        V5_VIDYO_CLIENT_IN_EVENT_MUTE_VIDEO_EVENT_RECOVER_FAILED 						= 22200,
        V5_VIDYO_CLIENT_IN_EVENT_MUTE_AUDIO_IN_EVENT_RECOVER_FAILED 					= 22300,
        V5_VIDYO_CLIENT_IN_EVENT_MUTE_AUDIO_OUT_EVENT_RECOVER_FAILED 					= 22400,
        V5_VIDYO_CLIENT_IN_EVENT_START_WATCH_VIDEO_SOURCE_EVENT_REQUEST_FAILED_TO_CHANGE_PARTICIPANT = 22500,
        V5_VIDYO_CLIENT_IN_EVENT_START_WATCH_VIDEO_SOURCE_EVENT_REQUEST_FAILED_TO_SHARED_RAWFRAME = 22600,
        V5_VIDYO_CLIENT_IN_EVENT_START_WATCH_VIDEO_SOURCE_EVENT_REQUEST_FAILED_TO_VIDEO_SOURCE = 22700,
        V5_VIDYO_CLIENT_IN_EVENT_STOP_WATCH_VIDEO_SOURCE_EVENT_REQUEST_FAILED_TO_CHANGE_PARTICIPANT = 22800,
        V5_VIDYO_CLIENT_IN_EVENT_STOP_WATCH_VIDEO_SOURCE_EVENT_REQUEST_FAILED_TO_SHARED_RAWFRAME = 22900,
        V5_VIDYO_CLIENT_IN_EVENT_STOP_WATCH_VIDEO_SOURCE_EVENT_REQUEST_FAILED_TO_VIDEO_SOURCE = 23000,
        V5_VIDYO_CLIENT_REQUEST_GET_WINDOW_SHARES_EVENT_REQUEST_FAILED 					= 23100,
        V5_VIDYO_CLIENT_REQUEST_GET_WINDOW_SHARES_EVENT_REQUEST_FAILED_TO_NOTIFY_ALL_ADDSHARE = 23200,
        V5_VIDYO_CLIENT_REQUEST_SET_WINDOW_SHARES_START_EVENT_REQUEST_FAILED 			= 23300,
        V5_VIDYO_CLIENT_REQUEST_SET_WINDOW_SHARES_STOP_EVENT_REQUEST_FAILED 			= 23400,
        V5_VIDYO_CLIENT_REQUEST_GET_WINDOWS_AND_DESKTOPS_EVENT_REQUEST_FAILED 			= 23500,
        V5_VIDYO_CLIENT_OUT_EVENT_CONFERENCE_ENDED_RECIEVED 							= 23600,
        V5_VIDYO_CLIENT_OUT_EVENT_CALL_STATE_RECIEVED_STATUS_IDLE 						= 23700,
        V5_VIDYO_CLIENT_OUT_EVENT_SIGNED_OUT_RECIEVED 									= 23800,
        V5_VIDYO_CLIENT_OUT_EVENT_LICENSE_ERROR_CODE_ABNORMAL 							= 23900,
        /// <summary>
        /// These two break the step of 100 and follow 23900 by one each, so they still fall in the
        /// 23xxx block and below the 30000 conference client range.
        /// </summary>
        V5_VIDYO_FAILED_TO_VIDYO_CLIENT_IN_EVENT_START_WATCH_SELF_VIEW 					= 23901,
        V5_VIDYO_FAILED_TO_VIDYO_CLIENT_IN_EVENT_STOP_WATCH_SELF_VIEW 					= 23902,

        // VidyoCPC関連
	    V5_CONFERENCE_CLIENT_CONNECT_GENERIC_ERROR 										= 30000,
        /// <summary>
        /// Conference client codes start at 31000 and step by 10 through 31390. The connect-stage
        /// failures come first, then the close and timeout cases, then the per-event sending
        /// errors.
        /// </summary>
        V5_CONFERENCE_CLIENT_CONNECT_PARAMETER_ERROR 									= 31000,
        V5_CONFERENCE_CLIENT_SOCKET_CONNECTION_NG 										= 31010,
        V5_CONFERENCE_CLIENT_TO_CONFERENCE_SERVER_ALREADY_CONNECTED 					= 31020,
        V5_CONFERENCE_CLIENT_SPECIFIED_CONNECTION_WORDS_NOT_WS_AND_NOT_WSS 				= 31030,
        V5_CONFERENCE_CLIENT_PROXY_DATA_SET_FAILED 										= 31040,
        V5_CONFERENCE_CLIENT_CONNECT_UNKNOWN_ERR 										= 31050,
        V5_CONFERENCE_CLIENT_CONNECT_FAILED 											= 31060,
        V5_CONFERENCE_CLIENT_METHOD_NOT_ALLOWED_TO_REJECT_PARTICIPANT 					= 31070,
        V5_CONFERENCE_CLIENT_METHOD_NOT_ALLOWED_TO_LOCK_CONFERENCE 						= 31080,
        V5_CONFERENCE_CLIENT_METHOD_NOT_ALLOWED_TO_UPDATE_CONFERENCE_NAME 				= 31090,
        V5_CONFERENCE_CLIENT_METHOD_NOT_ALLOWED_TO_UNKNOWN_EVENT 						= 31100,
        V5_CONFERENCE_CLIENT_CONNECTING_CLOSE_FAILED 									= 31110,
        V5_CONFERENCE_CLIENT_RECONNECTING_CLOSE_FAILED 									= 31120,
        V5_CONFERENCE_CLIENT_ESTABLISHED_TIMEOUT_CONNECTION_CLOSE_FAILED 				= 31130,
        V5_CONFERENCE_CLIENT_ESTABLISHED_TIMEOUT_CONNECTION_CLOSE_FAILED_STATUS_RECONNECTING = 31140,
        V5_CONFERENCE_CLIENT_CLOSE_FROM_SERVER_TIMEOUT 									= 31150,
        V5_CONFERENCE_CLIENT_CLOSE_CONNECTION_TO_ESTABLISHED_TIMEOUT 					= 31160,
        V5_CONFERENCE_CLIENT_CLOSE_CONNECTION_TO_ESTABLISHED_TIMEOUT_RECONNECT 			= 31170,
        V5_CONFERENCE_CLIENT_CLOSE_FROM_SERVER_REASON_UNKNOWN 							= 31180,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_SEND_MESSAGE_SENDING_ERROR 						= 31190,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_REMOVE_FROM_CONFERENCE_SEND_ERROR 				= 31200,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_REJECT_PARTICIPANT_SEND_ERROR 					= 31210,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_LOCK_CONFERENCE_SENDING_ERROR 					= 31220,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_UPDATE_CONFERENCE_NAME_SENDING_ERROR 			= 31230,
        V5_CONFERENCE_CLIENT_RECONNECT_FAILED 											= 31240,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_REQUEST_START_RECORD_SENDING_ERROR 				= 31250,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_STOP_RECORD_SENDING_ERROR 						= 31260,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_CANCEL_RECORD_SENDING_ERROR 					= 31270,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_START_DESKTOP_SHARING_SENDING_ERROR 			= 31280,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_STOP_DESKTOP_SHARING_SENDING_ERROR 				= 31290,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_REQUEST_REMOTE_POINTING_SENDING_ERROR 			= 31300,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_REMOTE_POINTING_SENDING_ERROR 					= 31310,
	    V5_CONFERENCE_CLIENT_EVENT_TYPE_RELEASE_REMOTE_POINTING_SENDING_ERROR 			= 31320,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_REQUEST_START_ENQUETE_SENDING_ERROR 			= 31330,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_PAUSE_ENQUETE_SENDING_ERROR 					= 31340,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_RESUME_ENQUETE_SENDING_ERROR 					= 31350,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_FINISH_ENQUETE_SENDING_ERROR 					= 31360,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_ANSWER_ENQUETE_SENDING_ERROR 					= 31370,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_NOTICE_ANSWER_ENQUETE_SENDING_ERROR 			= 31380,
        V5_CONFERENCE_CLIENT_EVENT_TYPE_NOTICE_ANSWER_CLOSE_SENDING_ERROR 				= 31390,

        // Timer関連
        V5_TIMER_GENERIC_ERROR 															= 40000,
	    /// <summary>
	    /// The timer family has a single specific code at 41000, beside its generic 40000.
	    /// </summary>
	    V5_TIMER_EVENT_TYPE_JOIN_CONFERENCE_SEQUENCE_TIMER_TIMEOUT 						= 41000,

        // Internal関連
        V5_INTERNAL_GENERIC_ERROR 														= 50000,
        /// <summary>
        /// Internal status change failures step by 10 from 51000 to 51050.
        /// </summary>
        V5_INTERNAL_STATUS_CHANGE_FAILED_CLIENT_LINKED_SESSION 							= 51000,
        V5_INTERNAL_STATUS_CHANGE_FAILED_SIGNIN_TO_MEDIA_SERVER 						= 51010,
        V5_INTERNAL_STATUS_CHANGE_FAILED_CONNECTING_TO_MEDIA_SERVER 					= 51020,
        V5_INTERNAL_STATUS_CHANGE_FAILED_CONNECTING_TO_CONFERENCE_SERVER 				= 51030,
        V5_INTERNAL_STATUS_CHANGE_FAILED_IN_CONFERENCE 									= 51040,
	    V5_INTERNAL_STATUS_CHANGE_FAILED_CLIENT_LINKED_SESSION_IN_REJECT_PREPARE_JOIN_CONFERENCE = 51050,
        
        // library利用者予期のエラーではない場合、typeのみ指定/ App Leave Conference reason
	    V5_APP_LEAVE_CONFERENCE_REASON_SUCCESS 											= 60000,

        // Fatal関連
        V5_FATAL_GENERIC_ERROR 															= 70000,
        /// <summary>
        /// Fatal codes step by 1000, so 71000 and 72000 are the only specific values in the 70000
        /// range.
        /// </summary>
        V5_FATAL_STATUS_CHANGE_FAILED_REJECT_BEGIN_SESSION 								= 71000,
        V5_FATAL_STATUS_CHANGE_FAILED_VERSION_UNMUCHED									= 72000,
    };

    /// <summary>
    /// Values are not in bandwidth order. Each Mbps member holds its own megabit count, but the
    /// 786Kbps member holds 7, so comparing values does not rank bandwidth (786Kbps at 7 sorts
    /// above 6Mbps at 6). Neither 0 nor 5 has a member, and default(V5SendBandWidth_tag) is 0, an
    /// unnamed value for which Enum.IsDefined returns false.
    /// </summary>
    public enum V5SendBandWidth_tag {
	    V5_SendBandWidth_786Kbps = 7,
	    V5_SendBandWidth_1Mbps = 1 ,
        V5_SendBandWidth_2Mbps = 2,
	    V5_SendBandWidth_3Mbps = 3,
        V5_SendBandWidth_4Mbps = 4 ,
        V5_SendBandWidth_6Mbps = 6
    };

    // proxy setting
    public enum V5ProxyVidyoIEType_tag {
        /// <summary>
        /// The values run contiguously from 0 to 4. NO_SETTING at 0 is also the value an unset
        /// field of this type holds.
        /// </summary>
        V5_PROXY_VIDYO_NO_SETTING			= 0,
        V5_PROXY_VIDYO_IE 					= 1,
        V5_PROXY_VISYO_IE_AUTO_DETECT 		= 2,
        V5_PROXY_VIDYO_IE_SCRIPT 			= 3,
        V5_PROXY_VIDYO_IE_MANUAL 			= 4
    };

    // enum - recording TYPE
    public enum V5RecordingType_tag 
    {
        /// <summary>
        /// MANUAL is 0, so an unset field of this type reads as manual recording.
        /// </summary>
        V5_RECORDING_TYPE_MANUAL            = 0,
		V5_RECORDING_TYPE_AUTO              = 1,
        V5_RECORDING_TYPE_FORCE             = 2
    };

    public enum V5ResultRecordStatus_tag
    {
        /// <summary>
        /// IDLE at 0 is what an unset field of this type holds. The four states run contiguously,
        /// so a cast from 0 to 3 always lands on a named member.
        /// </summary>
        V5_RESULT_RECORD_STATUS_IDLE		= 0,
        V5_RESULT_RECORD_STATUS_RECORDING	= 1,
        V5_RESULT_RECORD_STATUS_FAILED	    = 2,
        V5_RESULT_RECORD_STATUS_CANCELED	= 3
    };

    public enum V5VideoPreferences_tag {
        V5_BEST_QUALITY					= 0,
        V5_BEST_FRAMERATE				= 1,
        V5_BEST_RESOLUTION				= 2,
        V5_LIMITED_BANDWIDTH			= 3,
        /// <summary>
        /// The basic choices use 0 to 3, and the advanced presets start at 10 and 20. This leaves
        /// 4–9 and 13–19 unnamed, so a cast such as (V5VideoPreferences_tag)5 gives a value that no
        /// member names.
        /// </summary>
        V5_ADVANCED_450p30				= 10,
        V5_ADVANCED_720p15				= 11,
        V5_ADVANCED_720p30 				= 12,
        V5_ADVANCED_1080p30				= 20,
        /// <summary>
        /// 360p30 at 21 sorts after 1080p30 at 20, so ordering by value does not follow resolution.
        /// </summary>
        V5_ADVANCED_360p30 				= 21
    };

    /// <summary>
    /// No member is 0, so default(V5SLayer_tag) is an unnamed value. Each value from 1 to 3 matches
    /// the number in its member's name.
    /// </summary>
    public enum V5SLayer_tag {
		V5_SLAYER_1 = 1,
		V5_SLAYER_2 = 2,
        V5_SLAYER_3 = 3,
    };

    /// <summary>
    /// The value is a bit position, not a mask. Position n corresponds to the mask 1 &lt;&lt; n, so
    /// MUTE at 0 gives mask 1.
    /// </summary>
    public enum V5MicrophoneDeviceFeatureIndex {
        V5_FEATURE_BIT_IDX_MICROPHONE_DEVICE_MUTE			= 0
    };

    /// <summary>
    /// As with the microphone index, MUTE is bit position 0, giving mask 1.
    /// </summary>
    public enum V5SpeakerDeviceFeatureIndex {
        V5_FEATURE_BIT_IDX_SPEAKER_DEVICE_MUTE				= 0
    };

    /// <summary>
    /// Shifting positions 0, 1 and 2 gives masks 1, 2 and 4. OR-ing the raw values instead would
    /// lose READER, since 0 | 1 | 2 = 3 cannot be told apart from ANSWERER | OWNER.
    /// </summary>
    public enum V5QuickEnqueteFeatureIndex {
        V5_FEATURE_BIT_IDX_QUICK_ENQUETE_READER				= 0,
        V5_FEATURE_BIT_IDX_QUICK_ENQUETE_ANSWERER			= 1,
        V5_FEATURE_BIT_IDX_QUICK_ENQUETE_OWNER				= 2
    };

    /// <summary>
    /// RAW is 0, so an unset field of this type reads as RAW rather than SHA1.
    /// </summary>
    public enum V5HashType_tag {
	    V5_HASH_TYPE_RAW = 0,
        V5_HASH_TYPE_SHA1 = 1
    };

    public enum V5MediaSourceType_tag {
	    /// <summary>
	    /// UNKNOWN is 3, not 0, so an unset value of this type reads as VIDEO rather than UNKNOWN.
	    /// </summary>
	    V5_MEDIA_SOURCE_TYPE_VIDEO = 0,
	    V5_MEDIA_SOURCE_TYPE_APPLICATION = 1,
        V5_MEDIA_SOURCE_TYPE_AUDIO = 2,
	    V5_MEDIA_SOURCE_TYPE_UNKNOWN = 3
    };

}
