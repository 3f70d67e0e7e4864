/*
 * String names for cloud analytics events along the start-up and login path. They run from
 * application start, through Facebook and Game Center setup, the login request and main scene
 * loading, to application end. The values are const, so each one is compiled into calling code.
 * Changing a string therefore needs callers rebuilt, and it changes the event name the analytics
 * back end receives.
 */
namespace PirateKings.CloudAnalytics
{
	public static class CloudAnalyticsEventNames
	{
		public const string APPLICATION_START = "Application_Start";
		public const string PRELOGIN_DATA_RECEIVED = "Prelogin_data_received";
		public const string START_FB_INIT = "Start_FB_Init";
		public const string INITIALIZING_GAME_CENTER = "Initializing_Game_Center";
		public const string INITIALIZE_TRACKING_MANAGER = "Initialize_Tracking_Manager";
		public const string LOGIN_BUTTONS_PRESSED = "Login_Buttons_Pressed";
		public const string GAME_CONFICT = "Game_Conflict";
		public const string LOGIN_TO_FACEBOOK = "Login_to_Facebook";
		public const string FB_LOGIN_COMPLETE = "FB_login_complete";
		/// <summary>
		/// Several values are shorter than their constant names, such as this one, so search
		/// analytics data by the value, not the name.
		/// </summary>
		public const string START_WAITING_FOR_GAME_CENTER_INITIALIZATION = "Waiting_GC_initialization";
		public const string START_WAITING_FOR_PUSH_NOTIFICATION_REGISTRATION = "Waiting_push_registration";
		public const string FURTHER_CHECKS_BEFORE_SERVER_CONNECTION = "Further_checks_before_server_connection";
		public const string SENDING_LOGIN_REQUEST = "Sending_login_request";
		public const string LOGIN_COMPLETE = "Login_complete";
		public const string LOADING_MAIN_SCENE = "Loading_main_scene";
		public const string GAME_LOADED = "Game_loaded";
		public const string APPLICATION_END = "Application_End";
	}
}
