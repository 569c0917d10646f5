namespace Assets.Scripts.Billiards.Modules.Lobby
{
    /// <summary>
    /// Internal, so visible only inside this assembly, unlike IChooseStake.
    /// </summary>
    internal enum AnimationType
    {
        APPEARIANCE,
        DISAPPEARIANCE
    }

    public interface IChooseStake
    {
        int StakeID { get; set; }
    }
}
