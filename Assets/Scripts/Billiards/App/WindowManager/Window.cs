namespace Assets.Scripts.Billiards.App.WindowManager
{
    /// <summary>
    /// NONE sits mid-list with value 4, not 0, so default(Window) is SHOP.
    /// </summary>
    public enum Window
    {
        SHOP,
        PLAYER_PROFILE,
        RESULT_SCREEN,
        FEEDBACK_WINDOW,
        NONE,
        MODAL,
        RANKINGS,
        WINNER_SCREEN,
        UPDATE_WINDOW,
        ERROR_WINDOW,
        OTHER
    }
}
