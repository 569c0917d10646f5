/*
 * Holds the category and event-name strings used for analytics, grouped by category: preloader,
 * game start, game, shop, powers and ui. Each category constant is followed by the names of the
 * events that belong to it. The fields are static readonly rather than const, so other assemblies
 * read each value at run time instead of copying it in when they are compiled.
 */
namespace Assets.Scripts.ActionPool.Analytics.Helper
{
    public static class AnalyticsEventHelper
    {
        //--------- preloader ---------
        public static readonly string CATEGORY_PRELOADER = "preloader";  
        public static readonly string NAME_PRELOADER_START = "preloader_start";
        public static readonly string NAME_PRELOADER_END = "preloader_end";
        
        //--------- game_start ---------
        public static readonly string CATEGORY_GAME_START = "game_start";  
        /// <summary>
        /// Names for the steps from the login screen through the lobby and table choice to
        /// matchmaking status.
        /// </summary>
        public static readonly string NAME_LOGIN_SCREEN = "login_screen";
        public static readonly string NAME_LOG_IN = "log_in" ;
        public static readonly string NAME_WELCOME_PAGE = "welcome_page";
        public static readonly string NAME_MAIN_LOBBY_SCREEN = "main_lobby_screen";
        public static readonly string NAME_TABLE_CLICK = "table_click";
        public static readonly string NAME_MATCHING_STATUS = "matching_status";
        
        
        //--------- game ---------
        public static readonly string CATEGORY_GAME = "game";  
        public static readonly string NAME_START_GAME = "start_game";
        public static readonly string NAME_END_GAME = "end_game";

        
        //--------- shop ---------
        public static readonly string CATEGORY_SHOP = "shop";
        /// <summary>
        /// Shop event names cover opening the market, switching tabs, using or buying items, buying
        /// currency items and opening cases.
        /// </summary>
        public static readonly string NAME_MARKET_OPEN = "market_open";
        public static readonly string NAME_MARKET_TAB = "market_tab";
        public static readonly string NAME_USE_ITEM = "use_item";
        public static readonly string NAME_BUY_ITEM = "buy_item";
        public static readonly string NAME_BUY_CURRENCY_ITEM = "buy_currency_item";
        public static readonly string NAME_OPEN_CASE = "open_case";
        
        //--------- powers ---------
        public static readonly string CATEGORY_POWERS = "powers";
        public static readonly string NAME_POWER_USE = "power_use";
        public static readonly string NAME_POWER_OPEN = "power_open";
        public static readonly string NAME_POWER_CLOSE = "power_close";
        public static readonly string NAME_POWER_INFO = "power_info";
        
        //--------- ui ---------
        public static readonly string CATEGORY_UI = "ui";
        /// <summary>
        /// The one ui event name, used for generic button clicks.
        /// </summary>
        public static readonly string NAME_BUTTON_CLICKED = "button_clicked";
    }
}
