namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    /// <summary>
    /// FAQ and RATING follow OTHER; appending keeps the existing values 0 to 4 stable.
    /// </summary>
    public enum FeedbackType
    {
        PAYMENTS,
        TECHNICAL,
        ACCOUNT,
        SUGGESTIONS,
        OTHER,
        FAQ,
        RATING
    }
}
