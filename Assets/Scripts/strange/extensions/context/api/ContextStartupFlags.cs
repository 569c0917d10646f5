using System;


namespace strange.extensions.context.api
{
#pragma warning disable 1591
    [Flags]
    public enum ContextStartupFlags
    {
        /// <summary>
        /// AUTOMATIC is 0, the absence of any flag; test it with equality, since HasFlag(AUTOMATIC)
        /// is always true.
        /// </summary>
        AUTOMATIC = 0x0000,
        MANUAL_MAPPING = 0x0001,
        MANUAL_LAUNCH = 0x0002
    }
#pragma warning restore 1591
}
