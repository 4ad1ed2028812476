/*
 * Exposes each localization term as a static string property whose getter asks I2's
 * LocalizationManager for the translation of a fixed "Category/term" key. The two nested classes
 * mirror the categories: properties under Generic read keys starting "Generic/", those under Main
 * read keys starting "Main/". Nothing is cached, so every read performs a fresh lookup and
 * reflects the language active at that moment, while a caller holding on to a returned string
 * keeps the old language after a switch. Property names and key literals are separate, so renaming
 * a property leaves the lookup unchanged, while editing a literal changes which term is fetched.
 */
using I2.Loc;

namespace I2.Loc
{
  /// <summary>
  /// Class generated from terms on the localization spreadsheet.
  /// This class provides static properties for each of the terms in the spreadsheet.
  /// </summary>
  public static class ScriptLocalization
  {
    /// <summary>
    /// Every key here begins with "Generic/"; if a term is moved to another category on the sheet,
    /// its literal must be changed here too or the lookup stops matching.
    /// </summary>
    public static class Generic
    {
      /// <summary>
      /// The rate-prompt lines (us, love, improve, feedback, enjoying, and generic_rate_description
      /// further down) are separate keys, so each line of text is looked up on its own.
      /// </summary>
      public static string generic_rate_us
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_rate_us"); }
      }

      public static string generic_rate_love
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_rate_love"); }
      }

      public static string generic_rate_improve
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_rate_improve"); }
      }

      public static string generic_rate_feedback
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_rate_feedback"); }
      }

      public static string generic_rate_enjoying
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_rate_enjoying"); }
      }

      /// <summary>
      /// A short answer label, distinct from generic_no_thanks, which is its own key, so changing
      /// one translation leaves the other untouched.
      /// </summary>
      public static string generic_no
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_no"); }
      }

      public static string generic_reward_bonus
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_reward_bonus"); }
      }

      public static string generic_you_got
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_you_got"); }
      }

      public static string generic_congratulations
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_congratulations"); }
      }

      /// <summary>
      /// Sits in the Generic category despite lacking the generic_ prefix; the key literal, not the
      /// property name, decides the category.
      /// </summary>
      public static string privacy_policy_accept_passive
      {
        get { return LocalizationManager.GetTranslation("Generic/privacy_policy_accept_passive"); }
      }

      public static string generic_get_reward
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_get_reward"); }
      }

      public static string generic_watch
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_watch"); }
      }

      public static string generic_buy
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_buy"); }
      }

      /// <summary>
      /// Title half of a pair with shop_purchase_error below; the two are fetched independently, so
      /// each must exist on the sheet.
      /// </summary>
      public static string shop_purchase_error_title
      {
        get { return LocalizationManager.GetTranslation("Generic/shop_purchase_error_title"); }
      }

      public static string shop_purchase_error
      {
        get { return LocalizationManager.GetTranslation("Generic/shop_purchase_error"); }
      }

      public static string generic_activate
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_activate"); }
      }

      public static string generic_max
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_max"); }
      }

      /// <summary>
      /// The abbreviation and the full level-number text are two separate terms; nothing here
      /// derives one from the other.
      /// </summary>
      public static string generic_level_abbreviation
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_level_abbreviation"); }
      }

      public static string generic_level_number
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_level_number"); }
      }

      /// <summary>
      /// Fetched at call time, so a message shown after a language change already uses the new
      /// language.
      /// </summary>
      public static string generic_no_internet
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_no_internet"); }
      }

      public static string generic_ad_no_fill
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_ad_no_fill"); }
      }

      public static string generic_loading_game
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_loading_game"); }
      }

      /// <summary>
      /// Paired with generic_save_replace_local below; each read is its own lookup of its own key.
      /// </summary>
      public static string generic_save_replace_cloud
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_save_replace_cloud"); }
      }

      public static string generic_save_replace_local
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_save_replace_local"); }
      }

      /// <summary>
      /// Platform names are translated terms too, and each is a separate lookup, so a problem with
      /// one entry does not affect the other.
      /// </summary>
      public static string generic_game_center
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_game_center"); }
      }

      public static string generic_google_play_games
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_google_play_games"); }
      }

      /// <summary>
      /// First of four unit terms (second, minute, hour, day); each unit is a separate key and a
      /// separate lookup on every read.
      /// </summary>
      public static string time_format_second
      {
        get { return LocalizationManager.GetTranslation("Generic/time_format_second"); }
      }

      public static string time_format_minute
      {
        get { return LocalizationManager.GetTranslation("Generic/time_format_minute"); }
      }

      public static string time_format_hour
      {
        get { return LocalizationManager.GetTranslation("Generic/time_format_hour"); }
      }

      public static string time_format_day
      {
        get { return LocalizationManager.GetTranslation("Generic/time_format_day"); }
      }

      /// <summary>
      /// Title and description pair; both keys carry the Generic/ prefix even though the names
      /// start with disk_full_.
      /// </summary>
      public static string disk_full_popup_title
      {
        get { return LocalizationManager.GetTranslation("Generic/disk_full_popup_title"); }
      }

      public static string disk_full_popup_description
      {
        get { return LocalizationManager.GetTranslation("Generic/disk_full_popup_description"); }
      }

      public static string generic_no_thanks
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_no_thanks"); }
      }

      /// <summary>
      /// Generic's iOS notification popup title; Main has ios_notification_popup_title under a
      /// different key, so the two can hold different text.
      /// </summary>
      public static string generic_ios_notification_popup_title
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_ios_notification_popup_title"); }
      }

      public static string generic_ios_notification_popup_description
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_ios_notification_popup_description"); }
      }

      public static string generic_rate_description
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_rate_description"); }
      }

      /// <summary>
      /// The trailing digit is part of the term name, not an index: these descriptions are listed
      /// out of order and each is fetched only through its own property.
      /// </summary>
      public static string ad_tracking_popup_description_3
      {
        get { return LocalizationManager.GetTranslation("Generic/ad_tracking_popup_description_3"); }
      }

      public static string ad_tracking_popup_description_2
      {
        get { return LocalizationManager.GetTranslation("Generic/ad_tracking_popup_description_2"); }
      }

      public static string ad_tracking_popup_description_1
      {
        get { return LocalizationManager.GetTranslation("Generic/ad_tracking_popup_description_1"); }
      }

      public static string generic_offer_value_complete
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_offer_value_complete"); }
      }

      public static string generic_ok
      {
        get { return LocalizationManager.GetTranslation("Generic/generic_ok"); }
      }

      /// <summary>
      /// Another fixed-suffix description; a new numbered description would need a new property
      /// with its own literal key.
      /// </summary>
      public static string ad_tracking_popup_description_6
      {
        get { return LocalizationManager.GetTranslation("Generic/ad_tracking_popup_description_6"); }
      }

      public static string ad_tracking_popup_description_7
      {
        get { return LocalizationManager.GetTranslation("Generic/ad_tracking_popup_description_7"); }
      }

      public static string ad_tracking_popup_description_9
      {
        get { return LocalizationManager.GetTranslation("Generic/ad_tracking_popup_description_9"); }
      }
    }

    /// <summary>
    /// Keys here begin with "Main/", including terms named generic_ such as generic_max_time,
    /// generic_hire and generic_get_more, which therefore resolve in Main and not in Generic.
    /// </summary>
    public static class Main
    {
      /// <summary>
      /// Tutorial terms are numbered per step; the suffix is literal text in the key, so each
      /// step's line needs its own property.
      /// </summary>
      public static string tutorial_buildsecondstadium_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_buildsecondstadium_1"); }
      }

      public static string tutorial_buildsecondstadium_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_buildsecondstadium_2"); }
      }

      public static string tutorial_entranceupgrade_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_entranceupgrade_1"); }
      }

      public static string tutorial_entranceupgrade_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_entranceupgrade_2"); }
      }

      public static string tutorial_finalexplanation_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_finalexplanation_1"); }
      }

      public static string tutorial_firstguests_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_firstguests_1"); }
      }

      public static string tutorial_firstguests_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_firstguests_2"); }
      }

      /// <summary>
      /// The prestige start and prestige completion lines are distinct terms, looked up
      /// independently.
      /// </summary>
      public static string tutorial_firstprestige_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_firstprestige_1"); }
      }

      public static string tutorial_prestigecompleted_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_prestigecompleted_1"); }
      }

      public static string tutorial_stadiumupgrade_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_stadiumupgrade_1"); }
      }

      public static string tutorial_stadiumupgrade_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_stadiumupgrade_2"); }
      }

      public static string tutorial_start_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_start_1"); }
      }

      public static string tutorial_start_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_start_2"); }
      }

      public static string tutorial_timedgenerator_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_timedgenerator_1"); }
      }

      public static string tutorial_timedgenerator_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_timedgenerator_2"); }
      }

      public static string tutorial_welcome_1
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_welcome_1"); }
      }

      public static string tutorial_welcome_2
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_welcome_2"); }
      }

      /// <summary>
      /// Like every getter here, returns whatever GetTranslation yields for the current language,
      /// with no formatting or substitution applied in this class.
      /// </summary>
      public static string tutorial_helper_bottleneck_entrance
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_bottleneck_entrance"); }
      }

      /// <summary>
      /// Nothing in this class maps CalendarEventType values to the schedule event description
      /// terms; each description is reached only through its own property name.
      /// </summary>
      public static string schedule_bonus_reward_description
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_bonus_reward_description"); }
      }

      public static string schedule_button_host
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_button_host"); }
      }

      public static string schedule_timer_next_description
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_timer_next_description"); }
      }

      public static string schedule_event_description_guest_rate
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_event_description_guest_rate"); }
      }

      public static string schedule_event_description_faster_matches
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_event_description_faster_matches"); }
      }

      public static string schedule_event_description_earnings
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_event_description_earnings"); }
      }

      public static string schedule_event_ongoing
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_event_ongoing"); }
      }

      public static string schedule_timer_start
      {
        get { return LocalizationManager.GetTranslation("Main/schedule_timer_start"); }
      }

      /// <summary>
      /// One term per currency kind; the properties take no arguments, so choosing between the soft
      /// and hard text is left to the caller.
      /// </summary>
      public static string item_earned_soft_currency
      {
        get { return LocalizationManager.GetTranslation("Main/item_earned_soft_currency"); }
      }

      public static string item_earned_hard_currency
      {
        get { return LocalizationManager.GetTranslation("Main/item_earned_hard_currency"); }
      }

      public static string idle_reward_away_description
      {
        get { return LocalizationManager.GetTranslation("Main/idle_reward_away_description"); }
      }

      public static string idle_reward_generic_get
      {
        get { return LocalizationManager.GetTranslation("Main/idle_reward_generic_get"); }
      }

      /// <summary>
      /// Despite the generic_ prefix, this key is "Main/generic_max_time", so it will not find a
      /// term placed under Generic on the sheet.
      /// </summary>
      public static string generic_max_time
      {
        get { return LocalizationManager.GetTranslation("Main/generic_max_time"); }
      }

      /// <summary>
      /// IAP terms come as a title, a short description and a description for each offer; each
      /// piece is a separate lookup, so all three must exist on the sheet.
      /// </summary>
      public static string iap_no_ads_title
      {
        get { return LocalizationManager.GetTranslation("Main/iap_no_ads_title"); }
      }

      public static string iap_no_ads_short_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_no_ads_short_description"); }
      }

      public static string iap_no_ads_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_no_ads_description"); }
      }

      public static string iap_offline_time_title
      {
        get { return LocalizationManager.GetTranslation("Main/iap_offline_time_title"); }
      }

      public static string iap_offline_time_short_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_offline_time_short_description"); }
      }

      public static string iap_offline_time_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_offline_time_description"); }
      }

      public static string idle_reward_max_time_description
      {
        get { return LocalizationManager.GetTranslation("Main/idle_reward_max_time_description"); }
      }

      /// <summary>
      /// The manager-hired description is its own term, separate from
      /// idle_reward_hire_manager_description further down.
      /// </summary>
      public static string idle_reward_manager_hired_description
      {
        get { return LocalizationManager.GetTranslation("Main/idle_reward_manager_hired_description"); }
      }

      /// <summary>
      /// generic_hire and generic_hired are two terms, not one term with a state suffix; the caller
      /// picks which one to read.
      /// </summary>
      public static string generic_hire
      {
        get { return LocalizationManager.GetTranslation("Main/generic_hire"); }
      }

      public static string generic_hired
      {
        get { return LocalizationManager.GetTranslation("Main/generic_hired"); }
      }

      /// <summary>
      /// A currency icon stored as a translatable term, so its text can differ per language like
      /// any other entry.
      /// </summary>
      public static string currency_hard_icon
      {
        get { return LocalizationManager.GetTranslation("Main/currency_hard_icon"); }
      }

      public static string iap_earnings_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_earnings_description"); }
      }

      public static string iap_earnings_short_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_earnings_short_description"); }
      }

      public static string iap_earnings_title
      {
        get { return LocalizationManager.GetTranslation("Main/iap_earnings_title"); }
      }

      public static string generic_active
      {
        get { return LocalizationManager.GetTranslation("Main/generic_active"); }
      }

      /// <summary>
      /// The profit increase ad terms form a title, description and bonus description set, each
      /// read by its own key.
      /// </summary>
      public static string profit_increase_ad_description
      {
        get { return LocalizationManager.GetTranslation("Main/profit_increase_ad_description"); }
      }

      public static string profit_increase_ad_title
      {
        get { return LocalizationManager.GetTranslation("Main/profit_increase_ad_title"); }
      }

      public static string profit_increase_ad_bonus_description
      {
        get { return LocalizationManager.GetTranslation("Main/profit_increase_ad_bonus_description"); }
      }

      public static string city_total_stadiums_count
      {
        get { return LocalizationManager.GetTranslation("Main/city_total_stadiums_count"); }
      }

      /// <summary>
      /// Each currency exchange term has an _alternative twin further down; both sets are always
      /// readable here, so choosing between them is up to the caller.
      /// </summary>
      public static string currency_exchange_description
      {
        get { return LocalizationManager.GetTranslation("Main/currency_exchange_description"); }
      }

      public static string currency_exchange_trade_description
      {
        get { return LocalizationManager.GetTranslation("Main/currency_exchange_trade_description"); }
      }

      public static string currency_exchange_trade_button
      {
        get { return LocalizationManager.GetTranslation("Main/currency_exchange_trade_button"); }
      }

      /// <summary>
      /// First of the _alternative twins; each is a full separate key, not a suffix added at lookup
      /// time.
      /// </summary>
      public static string currency_exchange_description_alternative
      {
        get { return LocalizationManager.GetTranslation("Main/currency_exchange_description_alternative"); }
      }

      public static string currency_exchange_trade_description_alternative
      {
        get { return LocalizationManager.GetTranslation("Main/currency_exchange_trade_description_alternative"); }
      }

      public static string currency_exchange_trade_button_alternative
      {
        get { return LocalizationManager.GetTranslation("Main/currency_exchange_trade_button_alternative"); }
      }

      /// <summary>
      /// Helper terms for individual screens; each is fetched from the Main category on every read.
      /// </summary>
      public static string tutorial_helper_quests
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_quests"); }
      }

      public static string tutorial_helper_schedule
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_schedule"); }
      }

      public static string tutorial_helper_locked_generic
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_locked_generic"); }
      }

      public static string tutorial_helper_epic_upgrades
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_epic_upgrades"); }
      }

      public static string tutorial_helper_shop
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_shop"); }
      }

      public static string tutorial_helper_ad_campaign
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_ad_campaign"); }
      }

      public static string tutorial_helper_cities_screen
      {
        get { return LocalizationManager.GetTranslation("Main/tutorial_helper_cities_screen"); }
      }

      /// <summary>
      /// Stadium upgrade descriptions cover earnings, queue and seats, with the hard-currency
      /// earnings description further down as a separate key.
      /// </summary>
      public static string stadium_ui_earnings_upgrade_description
      {
        get { return LocalizationManager.GetTranslation("Main/stadium_ui_earnings_upgrade_description"); }
      }

      public static string stadium_ui_queue_upgrade_description
      {
        get { return LocalizationManager.GetTranslation("Main/stadium_ui_queue_upgrade_description"); }
      }

      public static string stadium_ui_seats_upgrade_description
      {
        get { return LocalizationManager.GetTranslation("Main/stadium_ui_seats_upgrade_description"); }
      }

      /// <summary>
      /// Entrance upgrade descriptions, improve and queues, each looked up through its own key.
      /// </summary>
      public static string entrance_ui_improve_upgrade_description
      {
        get { return LocalizationManager.GetTranslation("Main/entrance_ui_improve_upgrade_description"); }
      }

      public static string entrance_ui_queues_upgrade_description
      {
        get { return LocalizationManager.GetTranslation("Main/entrance_ui_queues_upgrade_description"); }
      }

      /// <summary>
      /// The quests description and title are separate keys, read independently.
      /// </summary>
      public static string quests_main_description
      {
        get { return LocalizationManager.GetTranslation("Main/quests_main_description"); }
      }

      public static string quests_main_title
      {
        get { return LocalizationManager.GetTranslation("Main/quests_main_title"); }
      }

      /// <summary>
      /// The investor reward and city boost ad terms are interleaved below; each title, description
      /// and bonus description is its own key.
      /// </summary>
      public static string investor_reward_ad_title
      {
        get { return LocalizationManager.GetTranslation("Main/investor_reward_ad_title"); }
      }

      public static string city_boost_ad_title
      {
        get { return LocalizationManager.GetTranslation("Main/city_boost_ad_title"); }
      }

      public static string idle_reward_hire_manager_description
      {
        get { return LocalizationManager.GetTranslation("Main/idle_reward_hire_manager_description"); }
      }

      public static string city_stadium_requirements
      {
        get { return LocalizationManager.GetTranslation("Main/city_stadium_requirements"); }
      }

      public static string city_boost_ad_bonus_description
      {
        get { return LocalizationManager.GetTranslation("Main/city_boost_ad_bonus_description"); }
      }

      public static string city_boost_ad_description
      {
        get { return LocalizationManager.GetTranslation("Main/city_boost_ad_description"); }
      }

      public static string investor_reward_ad_description
      {
        get { return LocalizationManager.GetTranslation("Main/investor_reward_ad_description"); }
      }

      /// <summary>
      /// Main's own iOS notification popup title; Generic holds a separately keyed generic_
      /// version, and these properties never fall back to each other.
      /// </summary>
      public static string ios_notification_popup_title
      {
        get { return LocalizationManager.GetTranslation("Main/ios_notification_popup_title"); }
      }

      public static string ios_notification_popup_description
      {
        get { return LocalizationManager.GetTranslation("Main/ios_notification_popup_description"); }
      }

      /// <summary>
      /// The 3 in this term equals the value of EpicUpgradeId.EntranceIncome, but the key is a
      /// fixed literal: nothing here builds it from the enum, so renumbering the enum would not
      /// change which text is read.
      /// </summary>
      public static string epic_upgrades_3_title
      {
        get { return LocalizationManager.GetTranslation("Main/epic_upgrades_3_title"); }
      }

      public static string epic_upgrades_3_description
      {
        get { return LocalizationManager.GetTranslation("Main/epic_upgrades_3_description"); }
      }

      /// <summary>
      /// Same pattern for 4, the value of EpicUpgradeId.StadiumsIncome; title and description are
      /// separate lookups.
      /// </summary>
      public static string epic_upgrades_4_title
      {
        get { return LocalizationManager.GetTranslation("Main/epic_upgrades_4_title"); }
      }

      public static string epic_upgrades_4_description
      {
        get { return LocalizationManager.GetTranslation("Main/epic_upgrades_4_description"); }
      }

      /// <summary>
      /// A hard-currency earnings wording kept apart from stadium_ui_earnings_upgrade_description,
      /// so the two can differ per language.
      /// </summary>
      public static string stadium_ui_hard_earnings_upgrade_description
      {
        get { return LocalizationManager.GetTranslation("Main/stadium_ui_hard_earnings_upgrade_description"); }
      }

      public static string epic_migration_text_description
      {
        get { return LocalizationManager.GetTranslation("Main/epic_migration_text_description"); }
      }

      /// <summary>
      /// One of several earnings descriptions (ad campaign, current, bundle), each a separate key
      /// read on demand.
      /// </summary>
      public static string iap_earnings_ad_campaign_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_earnings_ad_campaign_description"); }
      }

      public static string generic_get_more
      {
        get { return LocalizationManager.GetTranslation("Main/generic_get_more"); }
      }

      public static string iap_earnings_current_description
      {
        get { return LocalizationManager.GetTranslation("Main/iap_earnings_current_description"); }
      }

      /// <summary>
      /// Even the game name is a translated term, so it follows the current language.
      /// </summary>
      public static string game_name
      {
        get { return LocalizationManager.GetTranslation("Main/game_name"); }
      }

      /// <summary>
      /// Bundle wording for earnings, kept apart from iap_earnings_description so the two contexts
      /// can hold different text.
      /// </summary>
      public static string iap_earnings_bundle_description_2
      {
        get { return LocalizationManager.GetTranslation("Main/iap_earnings_bundle_description_2"); }
      }

      public static string iap_offline_time_bundle_description_2
      {
        get { return LocalizationManager.GetTranslation("Main/iap_offline_time_bundle_description_2"); }
      }
    }
  }
}
