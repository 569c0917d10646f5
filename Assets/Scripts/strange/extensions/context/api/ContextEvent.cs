namespace strange.extensions.context.api
{
    public enum ContextEvent
    {
        /// <summary>
        /// Only member, value 0, so default(ContextEvent) equals START.
        /// </summary>
        START
    }
}
