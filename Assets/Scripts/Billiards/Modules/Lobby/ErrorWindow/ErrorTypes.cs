namespace Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow
{
    public enum ErrorTypes
    {
        /// <summary>
        /// LOST_SERVER_CONNECTION is 0 and the default for an unset field.
        /// </summary>
        LOST_SERVER_CONNECTION,
        SOMETHING_WENT_WRONG
    }
}
