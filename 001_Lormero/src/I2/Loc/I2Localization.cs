/*
 * Compile-time term keys for localized text, grouped into nested static classes, plus small enums
 * for translation origin, language loading flags, plural categories and spreadsheet import modes.
 * Every key string is its class name, a slash, then the field name, so ScriptTerms.Main.game_name
 * equals "Main/game_name" and ScriptTerms.Generic.generic_ok equals "Generic/generic_ok". The keys
 * are const, so C# copies each literal into every place that uses it, and a changed value only
 * takes effect where that code is recompiled. Nothing here holds state or is instantiated.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace I2.Loc
{
    /// <summary>
    /// Static container only; renaming a field breaks callers at compile time, while changing a
    /// value quietly points them at a different term.
    /// </summary>
    public static class ScriptTerms
    {
        /// <summary>
        /// Keys prefixed "Main/"; the prefix matches the class name, and a new key added here keeps
        /// the lookup consistent only if it follows the same pattern.
        /// </summary>
        public static class Main
        {
            /// <summary>
            /// Tutorial keys share a stem per section and end in _1 or _2; build second stadium,
            /// entrance upgrade, first guests, stadium upgrade, start, timed generator and welcome
            /// each have both.
            /// </summary>
            public const string tutorial_buildsecondstadium_1 = "Main/tutorial_buildsecondstadium_1";
            public const string tutorial_buildsecondstadium_2 = "Main/tutorial_buildsecondstadium_2";
            public const string tutorial_entranceupgrade_1 = "Main/tutorial_entranceupgrade_1";
            public const string tutorial_entranceupgrade_2 = "Main/tutorial_entranceupgrade_2";
            /// <summary>
            /// Final explanation, first prestige and prestige completed have only a _1 key, so no
            /// second text exists for them among these constants.
            /// </summary>
            public const string tutorial_finalexplanation_1 = "Main/tutorial_finalexplanation_1";
            public const string tutorial_firstguests_1 = "Main/tutorial_firstguests_1";
            public const string tutorial_firstguests_2 = "Main/tutorial_firstguests_2";
            public const string tutorial_firstprestige_1 = "Main/tutorial_firstprestige_1";
            public const string tutorial_prestigecompleted_1 = "Main/tutorial_prestigecompleted_1";
            public const string tutorial_stadiumupgrade_1 = "Main/tutorial_stadiumupgrade_1";
            public const string tutorial_stadiumupgrade_2 = "Main/tutorial_stadiumupgrade_2";
            public const string tutorial_start_1 = "Main/tutorial_start_1";
            public const string tutorial_start_2 = "Main/tutorial_start_2";
            public const string tutorial_timedgenerator_1 = "Main/tutorial_timedgenerator_1";
            public const string tutorial_timedgenerator_2 = "Main/tutorial_timedgenerator_2";
            public const string tutorial_welcome_1 = "Main/tutorial_welcome_1";
            public const string tutorial_welcome_2 = "Main/tutorial_welcome_2";
            /// <summary>
            /// Helper keys carry no number; this one is followed by schedule keys, and the
            /// remaining tutorial_helper_ keys appear further down with the same prefix.
            /// </summary>
            public const string tutorial_helper_bottleneck_entrance = "Main/tutorial_helper_bottleneck_entrance";
            /// <summary>
            /// Schedule keys: the three schedule_event_description_ entries differ only in their
            /// suffix (guest_rate, faster_matches, earnings), and each is a separate term.
            /// </summary>
            public const string schedule_bonus_reward_description = "Main/schedule_bonus_reward_description";
            public const string schedule_button_host = "Main/schedule_button_host";
            public const string schedule_timer_next_description = "Main/schedule_timer_next_description";
            public const string schedule_event_description_guest_rate = "Main/schedule_event_description_guest_rate";
            public const string schedule_event_description_faster_matches = "Main/schedule_event_description_faster_matches";
            public const string schedule_event_description_earnings = "Main/schedule_event_description_earnings";
            public const string schedule_event_ongoing = "Main/schedule_event_ongoing";
            public const string schedule_timer_start = "Main/schedule_timer_start";
            /// <summary>
            /// Earned-item keys come as a soft and a hard currency pair.
            /// </summary>
            public const string item_earned_soft_currency = "Main/item_earned_soft_currency";
            public const string item_earned_hard_currency = "Main/item_earned_hard_currency";
            /// <summary>
            /// Idle reward keys are spread across this class: away description and generic get
            /// here, max time and manager hired below, hire manager later still.
            /// </summary>
            public const string idle_reward_away_description = "Main/idle_reward_away_description";
            public const string idle_reward_generic_get = "Main/idle_reward_generic_get";
            public const string generic_max_time = "Main/generic_max_time";
            /// <summary>
            /// Purchase keys come in title, short description and description triples: no_ads and
            /// offline_time here, earnings a few lines below in the order description, short
            /// description, title.
            /// </summary>
            public const string iap_no_ads_title = "Main/iap_no_ads_title";
            public const string iap_no_ads_short_description = "Main/iap_no_ads_short_description";
            public const string iap_no_ads_description = "Main/iap_no_ads_description";
            public const string iap_offline_time_title = "Main/iap_offline_time_title";
            public const string iap_offline_time_short_description = "Main/iap_offline_time_short_description";
            public const string iap_offline_time_description = "Main/iap_offline_time_description";
            public const string idle_reward_max_time_description = "Main/idle_reward_max_time_description";
            public const string idle_reward_manager_hired_description = "Main/idle_reward_manager_hired_description";
            public const string generic_hire = "Main/generic_hire";
            public const string generic_hired = "Main/generic_hired";
            public const string currency_hard_icon = "Main/currency_hard_icon";
            public const string iap_earnings_description = "Main/iap_earnings_description";
            public const string iap_earnings_short_description = "Main/iap_earnings_short_description";
            public const string iap_earnings_title = "Main/iap_earnings_title";
            public const string generic_active = "Main/generic_active";
            /// <summary>
            /// Each ad offer has its own key set: profit_increase_ad has description, title and
            /// bonus_description; city_boost_ad and investor_reward_ad follow later with their own
            /// keys.
            /// </summary>
            public const string profit_increase_ad_description = "Main/profit_increase_ad_description";
            public const string profit_increase_ad_title = "Main/profit_increase_ad_title";
            public const string profit_increase_ad_bonus_description = "Main/profit_increase_ad_bonus_description";
            public const string city_total_stadiums_count = "Main/city_total_stadiums_count";
            /// <summary>
            /// Three currency exchange keys, each with an _alternative counterpart made of the same
            /// stem plus that suffix, six keys in all.
            /// </summary>
            public const string currency_exchange_description = "Main/currency_exchange_description";
            public const string currency_exchange_trade_description = "Main/currency_exchange_trade_description";
            public const string currency_exchange_trade_button = "Main/currency_exchange_trade_button";
            public const string currency_exchange_description_alternative = "Main/currency_exchange_description_alternative";
            public const string currency_exchange_trade_description_alternative = "Main/currency_exchange_trade_description_alternative";
            public const string currency_exchange_trade_button_alternative = "Main/currency_exchange_trade_button_alternative";
            /// <summary>
            /// Further helper keys, one per feature: quests, schedule, a generic locked text, epic
            /// upgrades, shop, ad campaign and cities screen.
            /// </summary>
            public const string tutorial_helper_quests = "Main/tutorial_helper_quests";
            public const string tutorial_helper_schedule = "Main/tutorial_helper_schedule";
            public const string tutorial_helper_locked_generic = "Main/tutorial_helper_locked_generic";
            public const string tutorial_helper_epic_upgrades = "Main/tutorial_helper_epic_upgrades";
            public const string tutorial_helper_shop = "Main/tutorial_helper_shop";
            public const string tutorial_helper_ad_campaign = "Main/tutorial_helper_ad_campaign";
            public const string tutorial_helper_cities_screen = "Main/tutorial_helper_cities_screen";
            /// <summary>
            /// Upgrade description keys per building: stadium earnings, queue and seats, then
            /// entrance improve and queues; a hard earnings stadium key appears later.
            /// </summary>
            public const string stadium_ui_earnings_upgrade_description = "Main/stadium_ui_earnings_upgrade_description";
            public const string stadium_ui_queue_upgrade_description = "Main/stadium_ui_queue_upgrade_description";
            public const string stadium_ui_seats_upgrade_description = "Main/stadium_ui_seats_upgrade_description";
            public const string entrance_ui_improve_upgrade_description = "Main/entrance_ui_improve_upgrade_description";
            public const string entrance_ui_queues_upgrade_description = "Main/entrance_ui_queues_upgrade_description";
            public const string quests_main_description = "Main/quests_main_description";
            public const string quests_main_title = "Main/quests_main_title";
            public const string investor_reward_ad_title = "Main/investor_reward_ad_title";
            public const string city_boost_ad_title = "Main/city_boost_ad_title";
            public const string idle_reward_hire_manager_description = "Main/idle_reward_hire_manager_description";
            public const string city_stadium_requirements = "Main/city_stadium_requirements";
            public const string city_boost_ad_bonus_description = "Main/city_boost_ad_bonus_description";
            public const string city_boost_ad_description = "Main/city_boost_ad_description";
            public const string investor_reward_ad_description = "Main/investor_reward_ad_description";
            /// <summary>
            /// This iOS notification popup pair lives under Main; Generic has its own
            /// generic_ios_notification_popup_title and _description pair, and the two are
            /// different terms.
            /// </summary>
            public const string ios_notification_popup_title = "Main/ios_notification_popup_title";
            public const string ios_notification_popup_description = "Main/ios_notification_popup_description";
            /// <summary>
            /// Epic upgrade keys exist for numbers 3 and 4 only, each as a title and description
            /// pair.
            /// </summary>
            public const string epic_upgrades_3_title = "Main/epic_upgrades_3_title";
            public const string epic_upgrades_3_description = "Main/epic_upgrades_3_description";
            public const string epic_upgrades_4_title = "Main/epic_upgrades_4_title";
            public const string epic_upgrades_4_description = "Main/epic_upgrades_4_description";
            public const string stadium_ui_hard_earnings_upgrade_description = "Main/stadium_ui_hard_earnings_upgrade_description";
            public const string epic_migration_text_description = "Main/epic_migration_text_description";
            public const string iap_earnings_ad_campaign_description = "Main/iap_earnings_ad_campaign_description";
            public const string generic_get_more = "Main/generic_get_more";
            /// <summary>
            /// The two _bundle_description_2 keys below have no matching _1 key among these
            /// constants.
            /// </summary>
            public const string iap_earnings_current_description = "Main/iap_earnings_current_description";
            public const string game_name = "Main/game_name";
            public const string iap_earnings_bundle_description_2 = "Main/iap_earnings_bundle_description_2";
            public const string iap_offline_time_bundle_description_2 = "Main/iap_offline_time_bundle_description_2";
        }
        /// <summary>
        /// Keys prefixed "Generic/" for shared texts: rating prompts, rewards, purchase errors,
        /// connectivity, save conflicts, sign-in platforms, time formats and popups.
        /// </summary>
        public static class Generic
        {
            /// <summary>
            /// Rating prompt keys share the generic_rate_ stem; generic_rate_description comes
            /// later in the class.
            /// </summary>
            public const string generic_rate_us = "Generic/generic_rate_us";
            public const string generic_rate_love = "Generic/generic_rate_love";
            public const string generic_rate_improve = "Generic/generic_rate_improve";
            public const string generic_rate_feedback = "Generic/generic_rate_feedback";
            public const string generic_rate_enjoying = "Generic/generic_rate_enjoying";
            public const string generic_no = "Generic/generic_no";
            public const string generic_reward_bonus = "Generic/generic_reward_bonus";
            public const string generic_you_got = "Generic/generic_you_got";
            public const string generic_congratulations = "Generic/generic_congratulations";
            public const string privacy_policy_accept_passive = "Generic/privacy_policy_accept_passive";
            public const string generic_get_reward = "Generic/generic_get_reward";
            public const string generic_watch = "Generic/generic_watch";
            public const string generic_buy = "Generic/generic_buy";
            public const string shop_purchase_error_title = "Generic/shop_purchase_error_title";
            public const string shop_purchase_error = "Generic/shop_purchase_error";
            public const string generic_activate = "Generic/generic_activate";
            public const string generic_max = "Generic/generic_max";
            public const string generic_level_abbreviation = "Generic/generic_level_abbreviation";
            public const string generic_level_number = "Generic/generic_level_number";
            public const string generic_no_internet = "Generic/generic_no_internet";
            public const string generic_ad_no_fill = "Generic/generic_ad_no_fill";
            public const string generic_loading_game = "Generic/generic_loading_game";
            /// <summary>
            /// Save replacement keys as a cloud and local pair.
            /// </summary>
            public const string generic_save_replace_cloud = "Generic/generic_save_replace_cloud";
            public const string generic_save_replace_local = "Generic/generic_save_replace_local";
            public const string generic_game_center = "Generic/generic_game_center";
            public const string generic_google_play_games = "Generic/generic_google_play_games";
            /// <summary>
            /// Time format keys for second, minute, hour and day, one term each.
            /// </summary>
            public const string time_format_second = "Generic/time_format_second";
            public const string time_format_minute = "Generic/time_format_minute";
            public const string time_format_hour = "Generic/time_format_hour";
            public const string time_format_day = "Generic/time_format_day";
            public const string disk_full_popup_title = "Generic/disk_full_popup_title";
            public const string disk_full_popup_description = "Generic/disk_full_popup_description";
            public const string generic_no_thanks = "Generic/generic_no_thanks";
            public const string generic_ios_notification_popup_title = "Generic/generic_ios_notification_popup_title";
            public const string generic_ios_notification_popup_description = "Generic/generic_ios_notification_popup_description";
            public const string generic_rate_description = "Generic/generic_rate_description";
            /// <summary>
            /// Ad tracking popup description keys are numbered and declared out of order; only 1,
            /// 2, 3, 6, 7 and 9 have constants.
            /// </summary>
            public const string ad_tracking_popup_description_3 = "Generic/ad_tracking_popup_description_3";
            public const string ad_tracking_popup_description_2 = "Generic/ad_tracking_popup_description_2";
            public const string ad_tracking_popup_description_1 = "Generic/ad_tracking_popup_description_1";
            public const string generic_offer_value_complete = "Generic/generic_offer_value_complete";
            public const string generic_ok = "Generic/generic_ok";
            public const string ad_tracking_popup_description_6 = "Generic/ad_tracking_popup_description_6";
            public const string ad_tracking_popup_description_7 = "Generic/ad_tracking_popup_description_7";
            public const string ad_tracking_popup_description_9 = "Generic/ad_tracking_popup_description_9";
        }
        
	}

    /// <summary>
    /// Byte-backed; 1 and 2 are separate bits, so a combined value would be 3, though the enum
    /// carries no Flags attribute.
    /// </summary>
    public enum TranslationFlag : byte
    {
        Normal = 1,
        AutoTranslated = 2
    }

    /// <summary>
    /// Values are powers of two, 1, 2 and 4, so they can be combined, for example KEEP_LOADED |
    /// NOT_LOADED is 6, and tested with a bitwise AND.
    /// </summary>
    public enum eLanguageDataFlags
    {
        DISABLED = 1,
        KEEP_LOADED = 2,
        NOT_LOADED = 4
    }

    /// <summary>
    /// Plural categories numbered 0 for Zero through 5 for Plural, in declaration order.
    /// </summary>
    public enum ePluralType
    {
        Zero,
        One,
        Two,
        Few,
        Many,
        Plural
    }

    /// <summary>
    /// None is 0, so an unset field defaults to it; Replace, Merge and AddNewTerms are 1, 2 and 3.
    /// </summary>
    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }

}
