/*
 * Holds the string constants that go into the Event_name and Event_category fields of every
 * analytics payload. AnalyticsEvents passes one name and one category to its base builder per
 * event. Some names, such as bonus_status, are shared by several builders that differ only in
 * their extra fields. Changing a value here changes what is reported for every event that uses it.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
    public static class AnalyticsEventHelper
    {
        /// <summary>
        /// Category values, sent as Event_category. One category covers several events: gameplay,
        /// for example, is used for game, matching, tutorial and tournament status.
        /// </summary>
        public static readonly string CATEGORY_PLAYER_INFO = "player_info";
        public static readonly string CATEGORY_DEBUG = "debug";
        public static readonly string CATEGORY_GAMEPLAY = "gameplay";
        public static readonly string CATEGORY_ACTIVITY = "activity";
        public static readonly string CATEGORY_MONETISATION = "monetisation";
        public static readonly string CATEGORY_BONUS = "bonus";
        public static readonly string CATEGORY_FUNNEL = "funnel";
        public static readonly string CATEGORY_MOBILE_ONLY = "mobile_only";
        public static readonly string CATEGORY_UI = "ui";

        /// <summary>
        /// Event names, sent as Event_name. An identifier and its string need not match, as
        /// NAME_MAIL_LOBBY_SELECTION holds "main_lobby_selection".
        /// </summary>
        public static readonly string NAME_PLAYERD_ENTERED = "player_entered";
        public static readonly string NAME_FB_DEMOGRAPHY = "fb_demography";
        public static readonly string NAME_TRAFFIC_SOURCE = "traffic_source";
        public static readonly string NAME_LEVEL_UP = "level_up";
        public static readonly string NAME_ACHIEVEMENT_UNLOCKED = "achievement_unlocked";
        public static readonly string NAME_DEBUG_INFO = "debug_info";
        public static readonly string NAME_RECONNECTION = "reconnection";
        public static readonly string NAME_GAME_STATUS = "game_status";
        public static readonly string NAME_MATCHING_STATUS = "matching_status";
        public static readonly string NAME_TUTORIAL_STATUS = "tutorial_status";
        public static readonly string NAME_TOURNAMENT_STATUS = "tournament_status";
        public static readonly string NAME_TRAINING_STATUS = "training_status";
        public static readonly string NAME_PURCHASE_ATTEMPT = "purchase_attempt";
        public static readonly string NAME_PURCHASE_SUCCESS = "purchase_success";
        public static readonly string NAME_BONUS_STATUS = "bonus_status";
        public static readonly string NAME_SESSION_FUNNEL_STEP = "session_funnel_step";
        public static readonly string NAME_LOGIN_STATUS = "login_status";
        public static readonly string NAME_UPDATE_STATUS = "app_update_status";
        public static readonly string NAME_TOOLTIP_STATUS = "tooltip_status";
        public static readonly string NAME_BUTTON_CLICKED = "button_clicked";
        public static readonly string NAME_SPECIAL_OFFER_WINDOW = "special_offer_window";
        public static readonly string NAME_AB_TEST_GROUPS = "ab_test_groups";
        public static readonly string NAME_MAIL_LOBBY_SELECTION = "main_lobby_selection";
    }
}
