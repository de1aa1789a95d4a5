/// <summary>
/// String keys for events on the strange dispatcher. Mediators in this code dispatch the HO_,
/// HOUSE_, MISSION_ keys, PURCHASE_ADD_PACKAGE, INIT_PURCHASES and UI_TRANSITION_SHOW, and
/// HouseMediator listens for HOUSE_START_ALARM. Each value equals its field name. The fields are
/// static but neither const nor readonly, so reassigning one changes the key that every dispatch
/// and listener using it sees.
/// </summary>
public static class EventId
{
    public static string INIT_USER = "INIT_USER";
    public static string INIT_LANGUAGES = "INIT_LANGUAGES";
    public static string INIT_CONFIG = "INIT_CONFIG";
    public static string INIT_PURCHASES = "INIT_PURCHASES";
    public static string RESET_USER = "RESET_USER";
    public static string SAVE_USER_STATE = "SAVE_USER_STATE";
    public static string LANGUAGE_CHANGED = "LANGUAGE_CHANGED";
    public static string HO_SET_UP_AVAILABLE_ITEMS = "HO_SET_UP_AVAILABLE_ITEMS";
    public static string HO_INITIALIZE_NEW_ITEM_SET = "HO_INITIALIZE_NEW_ITEM_SET";
    public static string HO_SET_NEW_CURRENT_ITEM = "HO_SET_NEW_CURRENT_ITEM";
    public static string HO_COLLECT_CURRENT_ITEM = "HO_COLLECT_CURRENT_ITEM";
    public static string HOUSE_PHONE_PICKED_UP = "HOUSE_PHONE_PICKED_UP";
    public static string HOUSE_START_ALARM = "HOUSE_START_ALARM";
    public static string MISSION_SELECT_SCENE = "MISSION_SELECT_SCENE";
    public static string MISSION_FINISHED = "MISSION_FINISHED";
    public static string PURCHASE_UNLOCK_PURCHASES = "PURCHASE_UNLOCK_PURCHASES";
    public static string PURCHASE_ADD_PACKAGE = "PURCHASE_ADD_PACKAGE";
    public static string BACK_BUTTON_PRESSED = "BACK_BUTTON_PRESSED";
    public static string UI_POPUP_STATUS_CHANGED = "UI_POPUP_STATUS_CHANGED";
    public static string UI_TRANSITION_SHOW = "UI_TRANSITION_SHOW";
}
