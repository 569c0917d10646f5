namespace strange.extensions.context.api
{
#pragma warning disable 1591
    public enum ContextKeys
    {
        /// <summary>
        /// Four keys on one line, with values 0 to 3 in order.
        /// </summary>
        CONTEXT, CONTEXT_VIEW, CONTEXT_DISPATCHER, CROSS_CONTEXT_DISPATCHER
    }
#pragma warning restore 1591
}
