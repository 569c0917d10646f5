namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public enum PlayerTypes
    {
        /// <summary>
        /// USER is 0 and the default; OPPONENT is 1.
        /// </summary>
        USER,
        OPPONENT
    }
}
