namespace strange.extensions.dispatcher.eventdispatcher.api
{
#pragma warning disable 1591
    public enum EventDispatcherExceptionType
    {
        /// <summary>
        /// EVENT_KEY_NULL is 0 and the default.
        /// </summary>
        EVENT_KEY_NULL,
        EVENT_TYPE_MISMATCH,
        TARGET_INVOCATION
    }
#pragma warning restore 1591
}
