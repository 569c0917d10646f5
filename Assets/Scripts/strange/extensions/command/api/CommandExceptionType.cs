namespace strange.extensions.command.api
{
#pragma warning disable 1591
    /// <summary>
    /// Error codes whose values follow declaration order, from EXECUTE_OVERRIDE at 0.
    /// </summary>
    public enum CommandExceptionType
    {
        EXECUTE_OVERRIDE,
        NULL_BINDING,
        BAD_CONSTRUCTOR
    }
#pragma warning restore 1591
}
