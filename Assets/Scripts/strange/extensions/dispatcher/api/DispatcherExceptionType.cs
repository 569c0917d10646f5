namespace strange.extensions.dispatcher.api
{
#pragma warning disable 1591
    public enum DispatcherExceptionType
    {
	    /// <summary>
	    /// NULL_FACTORY is 0; ILLEGAL_CALLBACK_HANDLER is 1.
	    /// </summary>
	    NULL_FACTORY,
	    ILLEGAL_CALLBACK_HANDLER
    }
#pragma warning restore 1591
}
