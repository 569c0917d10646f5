namespace Assets.Scripts.Billiards.Modules.Rankings.Services
{
    public interface IRankingsService
    {
        /// <summary>
        /// Returns nothing; results reach callers by some route other than this call.
        /// </summary>
        void GetRankings();
    }
}
