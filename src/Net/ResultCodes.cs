// Result codes that the game server's replies carry (read into Net.Result.server) and the codes
// that the client's handlers set themselves (Net.Result.client). Numbered by this project: 0 is
// success and the failures follow in order.

public enum PACKET_RESULT_CODE : byte
{
    rcSUCCESS = 0,
}

/// <summary>
/// Client codes of the season handlers beside the server code: 1001 there is no season to load
/// yet, 1002 the season info is over or broken, 1003 the match already has its result, 1004 a
/// finished stage waits for its result or reward to be shown.
/// </summary>
public static class ClientResultCode
{
    public const ushort Ok = 0;
    public const ushort FindSlot = 1001;
    public const ushort InfoError = 1002;
    public const ushort SeasonMatchResult = 1003;
    public const ushort ShowResultOrReward = 1004;
}

/// <summary>
/// Server codes of the versus lobby replies (join and cancel).
/// </summary>
public static class SResult
{
    public const ushort OK = 0;
    public const ushort VERSUS_JOIN_LESS_LEVEL = 1;
    public const ushort VERSUS_JOIN_NO_MATCH_CARD = 2;
    public const ushort VERSUS_JOIN_DISCONNENT_USER = 3;
    public const ushort VERSUS_JOIN_MAX_USER = 4;
    public const ushort VERSUS_JOIN_BAN_CATEGORY = 5;
    public const ushort VERSUS_CANCEL_JOINED = 6;
    public const ushort VERSUS_CANCEL_ALREADY_MATCHED = 7;
}

/// <summary>
/// A problem that the handler found in a reply and skipped (server part of the Result) ...
/// </summary>
public enum ERROR_LEVEL : ushort
{
    IGNORE = 0,
}

/// <summary>
/// ... and the step where it found it (client part of the Result).
/// </summary>
public enum ERROR_STEP : ushort
{
    ACHIEVEMENT_LIST = 3001,
    TEAMCARD_RECHARTER_COUNT,
}

public enum ERROR : ushort
{
    NONE = 0,
}

/// <summary>
/// Mission reply errors; they share a switch with ERROR.NONE, so they start at 1.
/// </summary>
public enum MISSION_ERROR : ushort
{
    INVALID_CLUB_USER = 1,
    ALREADY_CLUB_MISSION_REWARD,
    ALREADY_COLLECTION_REWARD,
    NOT_EXIST_COLLECTION_ID,
    INVALID_SUPPORT_REWARD_UID,
    ALREADY_SUPPORT_REWARD_USER,
}

public enum ITEM_RESULT_CODE : ushort
{
    ERR_NONE = 0,
    ERR_REACH_OWNMAX,
    ERR_VALUE_OVER,
    ERR_REACH_INVENMAX,
}

/// <summary>
/// The match server's answer to R_USER_JOIN, as GProtocol reads it: Ready carries the match.
/// </summary>
public enum R_USER_JOIN : byte
{
    Ready = 0,
    // 1 and 2 are the reconnects of UserJoinResult.
    Disconnect = 3,
}

/// <summary>
/// The same answer as the versus scene reads it.
/// </summary>
public enum UserJoinResult : byte
{
    NONE = 0,
    RECONNENT_GAME = 1,
    RECONNENT_LOBBY = 2,
}

public enum INITIAL_LIST_RES : ushort
{
    SUCCESS = 0,
    FAIL,
}

public enum BASEPRICE_RES : ushort
{
    SUCCESS = 0,
    FAIL,
}

public enum AUCTION_REGIST : ushort
{
    SUCCESS = 0,
    ALREADY_FAIR,
    SHORTAGE_FEE,
    LACK_OF_BASIC_PRICE,
    PRICE_RANGER_EXCEED,
    NOT_ENOUGH_AUCTION_SLOT,
    EXCEEDED_THE_DUPLICATE,
    FAILED_LOCK,
}

public enum AUCTION_REREGIST : ushort
{
    SUCCESS = 0,
    SHORTAGE_FEE,
    PRICE_RANGER_EXCEED,
    OVER_PLAYER_GRADE,
}

public enum AUCTION_REGIST_COUNT : ushort
{
    SUCCESS = 0,
}

public enum AUCTION_RECV : ushort
{
    SUCCESS = 0,
    RECV_FAIL,
}

public enum AUCTION_BUY : ushort
{
    SUCCESS = 0,
    LACK_OF_CURRENCY,
    EXTINCTION,
    NOT_SELL_CONDITIONS,
}

public enum AUCTION_EVENT_SELL : ushort
{
    SUCCESS = 0,
    LACK_OF_CURRENCY,
    EXTINCTION,
    NO_SELL_DATA,
}

/// <summary>
/// The send flag of an auction record: a won or sold record can still be received while it is 0.
/// </summary>
public enum AUCTION_SEND : byte
{
    CAN_SEND = 0,
}

/// <summary>
/// Cost kinds of the scout option table; any other than GOODS is paid in cash.
/// </summary>
public enum NetItemType
{
    GOODS = 1,
}

/// <summary>
/// Result codes of the turn versus and lineup handlers: OK is the server's success code, the
/// others are client codes, numbered like the 1001 and up of the other handlers.
/// </summary>
public enum eResult : ushort
{
    OK = 0,
    INGAME_ERROR = 1001,
    NET_LOGIC_ERROR,
    LOADING_LIMIT,
}
