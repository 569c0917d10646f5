/*
 * Writes a profile's game statistics into text fields and a level slider. Numeric fields go
 * through SetupTextField, which stores the number in a ComparisonValueHolder when the field has
 * one, so a comparison view can colour it; otherwise it only sets the text.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision;
using Common.Vocabularies;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    public class GameStatisticsController : StrangeBehaviour
    {

        [SerializeField] private Text GamesWon;
        [SerializeField] private Text CupsWon;
        [SerializeField] private Text WinPercentage;
        [SerializeField] private Text DailyWinnings;
        [SerializeField] private Text Level;
        /// <summary>
        /// Optional; public so the animation controller can animate it.
        /// </summary>
        [SerializeField] public SliderController SliderLevel;
        [SerializeField] private Text HighestBreak;
        [SerializeField] private List<GameObject> HighestBreakObject = new List<GameObject>();

        /// <summary>
        /// Model must be non-null, because its gamesStatistics is read at once. The slider is
        /// optional and starts from 0 up to the level.
        /// </summary>
        public void UpdateValues(PlayerProfileModel Model)
        {
            var statistics = Model.gamesStatistics;

            if(SliderLevel != null)
            {
                SliderLevel.UpdateSlider(0, statistics.Level);
            }

            SetHighestBreak(Model);
            // Games and cups are shown as plain "won / played" text and are not stored for
            // comparison.
            GamesWon.text = ValueOfValue(statistics.GamesWon, statistics.GamesPlayed);
            CupsWon.text = ValueOfValue(statistics.CupsWon, statistics.CupsPlayed);
            SetWinPercentage(statistics);
            SetDailyWinnings(statistics);
            Level.text = statistics.Level.ToString();
        }

        private void SetHighestBreak(PlayerProfileModel Model)
        {
            var stringHighestBreak = Model.HighestBreak.ToString();
            SetupTextField(HighestBreak, Model.HighestBreak, stringHighestBreak);
        }

        /// <summary>
        /// Uses float division and rounds to one decimal place; for example, 7 wins in 9 games
        /// gives 77.777… and then "77.8%". With no games played the result is "0%", which avoids
        /// dividing by zero.
        /// </summary>
        private void SetWinPercentage(PlayerProfileGameStatisticsModel statistics)
        {
            var percentValue = statistics.GamesPlayed > 0 ? ((float)statistics.GamesWon / (float)statistics.GamesPlayed) * 100.0f : 0;
            percentValue = (float)Math.Round(percentValue, 1);
            var percentValueString = percentValue.ToString() + "%";
            SetupTextField(WinPercentage, percentValue, percentValueString);
        }

        private void SetDailyWinnings(PlayerProfileGameStatisticsModel statistics)
        {
            var dailyWinnings = GamechipsHelpers.NumberWithFormat(statistics.DailyWinnings);
            SetupTextField(DailyWinnings, statistics.DailyWinnings, dailyWinnings);
        }

        /// <summary>
        /// When a holder exists it receives both the number and the string; the holder sets the
        /// text itself.
        /// </summary>
        private void SetupTextField(Text text, float value, string valueString)
        {
            var comaprisionStatisticController = text.GetComponent<ComparisonValueHolder>();

            if (comaprisionStatisticController != null)
            {
                comaprisionStatisticController.SetValue(value, valueString);
            }
            else
            {
                text.text = valueString;
            }
        }

        /// <summary>
        /// For example, 3 and 10 give "3 / 10".
        /// </summary>
        private string ValueOfValue(int a, int b)
        {
            return a.ToString() + " / " + b.ToString();
        }
    }
}
