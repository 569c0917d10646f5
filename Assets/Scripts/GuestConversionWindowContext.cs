/// <summary>
/// Two contexts for a guest conversion window, AFTER_BUY and AFTER_GAMES, numbered 0 and 1.
/// </summary>
public enum GuestConversionWindowContext
{
    AFTER_BUY,
    AFTER_GAMES
}
