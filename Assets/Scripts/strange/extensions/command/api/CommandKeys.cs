namespace strange.extensions.command.api
{
#pragma warning disable 1591
    public enum CommandKeys
    {
        /// <summary>
        /// Only member, so its value is 0, the same as the default.
        /// </summary>
        COMMAND_POOL
    }
#pragma warning restore 1591
}
