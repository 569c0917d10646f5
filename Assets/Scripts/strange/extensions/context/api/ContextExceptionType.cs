namespace strange.extensions.context.api
{
#pragma warning disable 1591
    public enum ContextExceptionType
    {
        /// <summary>
        /// NO_CONTEXT_VIEW is 0; NO_MEDIATION_BINDER is 1.
        /// </summary>
        NO_CONTEXT_VIEW,
        NO_MEDIATION_BINDER
    }
#pragma warning restore 1591
}
