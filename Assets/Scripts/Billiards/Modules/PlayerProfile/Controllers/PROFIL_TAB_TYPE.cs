namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public enum PROFIL_TAB_TYPE
    {
        /// <summary>
        /// Values are explicit, so they stay fixed if members are reordered.
        /// </summary>
        Profile = 0,
        Achievements = 1,
        MyCues = 2,
        Comparision = 3
    }
}
