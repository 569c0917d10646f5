/*
 * Feeds two profiles to a side-by-side comparison view, one for each column. Each column has a
 * statistics panel and an animated game-statistics panel, and assigning Model fills all four of
 * them.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
    public class ComparisionPlayersController : MonoBehaviour
    {
        [SerializeField] private PlayerStatisticController PlayerStatistic;
        [SerializeField] private PlayerStatisticController OpponentStatistic;

        [SerializeField] private GameStatisticsAnimationController PlayerGameStatistics;
        [SerializeField] private GameStatisticsAnimationController OpponentGameStatistics;

        /// <summary>
        /// Write-only. The viewer's own profile (the secondary one) goes to the Player column and
        /// the selected user's profile goes to the Opponent column; each component receives the
        /// shared notifiable value rather than a snapshot.
        /// </summary>
        public PlayerProfileModelController Model
        {
            set
            {
                PlayerStatistic.Model = value.SecondaryPlayerProfileModel;
                PlayerGameStatistics.Model = value.SecondaryPlayerProfileModel;

                OpponentStatistic.Model = value.PlayerProfileModel;
                OpponentGameStatistics.Model = value.PlayerProfileModel;
            }
        }
    }
}
