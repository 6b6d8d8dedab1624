/// <summary>
/// Declares plain enumerations of option, state and result codes, with no behavior of their own.
/// Members without an explicit value are numbered from 0 in declaration order, so inserting or
/// reordering them shifts every integer they map to. Explicitly numbered enums keep their values
/// whatever the order. Where numbering starts at 1, a zero value, including default(T), names no
/// member.
/// </summary>
public enum AN_Bool
{
	/// <summary>
	/// Yes is 0 and No is 1, so a default or zero-initialized AN_Bool reads as Yes, the reverse of
	/// a plain bool.
	/// </summary>
	Yes,
	No
}

public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}

public enum AN_InAppType
{
	Consumable,
	NonConsumable,
	Subscription
}

public enum AN_LicenseRequestResult
{
	RESULT_LICENSED,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS,
	ERROR_INVALID_PACKAGE_NAME,
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN
}

public enum AN_PermissionState
{
	/// <summary>
	/// Granted is 0 and denied is -1, so any other integer cast to this enum names no member.
	/// </summary>
	PERMISSION_GRANTED	=	0,
	PERMISSION_DENIED	=	-1
}

public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}

public enum AN_PlusBtnSize
{
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}

public enum AN_PushNotificationService
{
	Google,
	OneSignal,
	Parse
}

public enum AN_SoomlaEventType
{
	SOOMLA_EVENT_STARTED	=	1,
	SOOMLA_EVENT_FINISHED	=	2,
	SOOMLA_EVENT_CNACELED	=	3,
	SOOMLA_EVENT_FAILED		=	4
}

public enum AN_SoomlaSocialProvider
{
	FACEBOOK	=	1,
	TWITTER		=	2,
	GOOGLE		=	3,
	INSTAGRAM	=	4
}

public enum AdroidActivityResultCodes
{
	/// <summary>
	/// OK is -1 and canceled is 0, so a zero result means canceled rather than success.
	/// </summary>
	RESULT_OK			=	-1,
	RESULT_CANCELED		=	0,
	RESULT_FIRST_USER	=	1
}

public enum AndroidCameraImageFormat
{
	JPG,
	PNG
}

public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

public enum FB_AppRequestState
{
	Pending,
	Deleted
}

public enum FB_Gender
{
	Male	=	1,
	Female	=	2
}

public enum FB_HttpMethod
{
	GET,
	POST,
	DELETE
}

public enum FB_PermissionStatus
{
	Granted,
	Declined
}

public enum FB_ProfileImageSize
{
	large,
	normal,
	small,
	square
}

public enum FB_RequestActionType
{
	Send,
	AskFor,
	Turn,
	Undefined
}

public enum GADBannerSize
{
	BANNER				=	1,
	SMART_BANNER		=	2,
	FULL_BANNER			=	3,
	LEADERBOARD			=	4,
	MEDIUM_RECTANGLE	=	5
}

public enum GADInAppResolution
{
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED
}

public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}

public enum GPAchievementType
{
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}

/// <summary>
/// Declared from widest to narrowest but valued the other way: TODAY is 0, WEEK 1, ALL_TIME 2.
/// </summary>
public enum GPBoardTimeSpan
{
	ALL_TIME	=	2,
	WEEK		=	1,
	TODAY		=	0
}

public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public enum GPGameRequestType
{
	TYPE_GIFT	=	1,
	TYPE_WISH	=	2
}

public enum GPLogLevel
{
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}

public enum GP_AppStateStatusCodes
{
	STATUS_OK								=	0,
	STATUS_INTERNAL_ERROR					=	1,
	STATUS_CLIENT_RECONNECT_REQUIRED		=	2,
	STATUS_NETWORK_ERROR_STALE_DATA			=	3,
	STATUS_NETWORK_ERROR_NO_DATA			=	4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED	=	5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED	=	6,
	STATUS_DEVELOPER_ERROR					=	7,
	/// <summary>
	/// The numbering jumps from 7 to 14 and again to 2000 for the write and key codes, so values in
	/// the gaps name no member.
	/// </summary>
	STATUS_INTERRUPTED						=	14,
	STATUS_TIMEOUT							=	15,
	STATUS_WRITE_OUT_OF_DATE_VERSION		=	2000,
	STATUS_WRITE_SIZE_EXCEEDED				=	2001,
	STATUS_STATE_KEY_NOT_FOUND				=	2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED			=	2003
}

public enum GP_GamesActivityResultCodes
{
	/// <summary>
	/// The first three members carry the same values as AdroidActivityResultCodes, so one int can
	/// be cast to either enum; the rest start at 10001.
	/// </summary>
	RESULT_OK					=	-1,
	RESULT_CANCELED				=	0,
	RESULT_FIRST_USER			=	1,
	RESULT_RECONNECT_REQUIRED	=	10001,
	RESULT_SIGN_IN_FAILED		=	10002,
	RESULT_LICENSE_FAILED		=	10003,
	RESULT_APP_MISCONFIGURED	=	10004,
	RESULT_LEFT_ROOM			=	10005,
	RESULT_NETWORK_FAILURE		=	10006,
	RESULT_SEND_REQUEST_FAILED	=	10007,
	RESULT_INVALID_ROOM			=	10008
}

public enum GP_InvitationType
{
	INVITATION_TYPE_REAL_TIME,
	INVITATION_TYPE_TURN_BASED
}

public enum GP_PlayServicesStatus
{
	SUCCESS							=	0,
	SERVICE_MISSING					=	1,
	/// <summary>
	/// Declaration order does not follow value order: SERVICE_UPDATING is 18 though listed before
	/// 2, and 4 to 8 and 10 to 17 name no member.
	/// </summary>
	SERVICE_UPDATING				=	18,
	SERVICE_VERSION_UPDATE_REQUIRED	=	2,
	SERVICE_DISABLED				=	3,
	SERVICE_INVALID					=	9
}

public enum GP_QuestSortOrder
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST,
	SORT_ORDER_ENDING_SOON_FIRST
}

public enum GP_QuestState
{
	STATE_UPCOMING	=	1,
	STATE_OPEN		=	2,
	STATE_ACCEPTED	=	3,
	STATE_COMPLETED	=	4,
	STATE_EXPIRED	=	5,
	STATE_FAILED	=	6
}

public enum GP_RTM_MessageType
{
	Reliable,
	Unreliable
}

public enum GP_RTM_PackageType
{
	/// <summary>
	/// Matches GP_RTM_MessageType by position, both using 0 and 1, so an int cast maps reliable to
	/// reliable.
	/// </summary>
	RELIABLE,
	UNRELIABLE
}

public enum GP_RTM_ParticipantStatus
{
	STATUS_NOT_INVITED_YET,
	STATUS_INVITED,
	STATUS_JOINED,
	STATUS_DECLINED,
	STATUS_LEFT,
	STATUS_FINISHED,
	STATUS_UNRESPONSIVE
}

public enum GP_RTM_RoomStatus
{
	/// <summary>
	/// The default variant is -1, so 0 already means ROOM_STATUS_INVITING.
	/// </summary>
	ROOM_VARIANT_DEFAULT		=	-1,
	ROOM_STATUS_INVITING		=	0,
	ROOM_STATUS_AUTO_MATCHING	=	1,
	ROOM_STATUS_CONNECTING		=	2,
	ROOM_STATUS_ACTIVE			=	3
}

public enum GP_TBM_MatchStatus
{
	MATCH_STATUS_AUTO_MATCHING,
	MATCH_STATUS_ACTIVE,
	MATCH_STATUS_COMPLETE,
	MATCH_STATUS_EXPIRED,
	MATCH_STATUS_CANCELED
}

public enum GP_TBM_MatchTurnStatus
{
	MATCH_TURN_STATUS_INVITED,
	MATCH_TURN_STATUS_MY_TURN,
	MATCH_TURN_STATUS_THEIR_TURN,
	MATCH_TURN_STATUS_COMPLETE
}

public enum GP_TBM_MatchesSortOrder
{
	SORT_ORDER_MOST_RECENT_FIRST,
	SORT_ORDER_SOCIAL_AGGREGATION
}

public enum GP_TBM_ParticipantResult
{
	/// <summary>
	/// Uninitialized is -1, so a zero value already means a win rather than an unset result.
	/// </summary>
	MATCH_RESULT_UNINITIALIZED	=	-1,
	MATCH_RESULT_WIN			=	0,
	MATCH_RESULT_LOSS			=	1,
	MATCH_RESULT_TIE			=	2,
	MATCH_RESULT_NONE			=	3,
	MATCH_RESULT_DISCONNECT		=	4,
	MATCH_RESULT_DISAGREED		=	5
}

public enum GoogleGender
{
	Unknown,
	Male,
	Female
}

public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}

public enum InstagramPostResult
{
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
