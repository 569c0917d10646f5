namespace strange.extensions.dispatcher.eventdispatcher.api
{
#pragma warning disable 1591
    public enum EventCallbackType
    {
        /// <summary>
        /// NOT_FOUND comes last at 2, so the default is NO_ARGUMENTS.
        /// </summary>
        NO_ARGUMENTS,
        ONE_ARGUMENT,
        NOT_FOUND
    }
#pragma warning restore 1591
}
