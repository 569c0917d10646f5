namespace Assets.Scripts.Common.Helpers
{
    public enum ScreenClassification
    {
        /// <summary>
        /// BIG is 0 and the default; only two size classes exist.
        /// </summary>
        BIG, SMALL
    }
}
