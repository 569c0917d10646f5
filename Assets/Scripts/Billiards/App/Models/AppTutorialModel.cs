/*
 * Persists tutorial progress in PlayerPrefs, storing the last finished step and a finished flag.
 * Each write calls PlayerPrefs.Save at once, while TutorialReady lives only in memory.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class AppTutorialModel
    {
        public AppTutorialModel()
        {

        }

        public int LastFinishedStep
        {
            get
            {
                // Returns -1 when no step has been stored yet.
                return PlayerPrefs.GetInt("LastTutorialStep", -1);
            }
        }

        public bool TutorialFinished
        {
            get
            {
                // The flag is stored as int 1; a missing key reads as 0, so the result is false.
                return PlayerPrefs.GetInt("TutorialFinished", 0) == 1;
            }
        }

        public void FinishTutorial()
        {
            PlayerPrefs.SetInt("TutorialFinished", 1);
            PlayerPrefs.Save();
        }

        public void FinishStep(int step)
        {
            PlayerPrefs.SetInt("LastTutorialStep", step);
            PlayerPrefs.Save();
        }
       
        public bool TutorialReady { get; set; }
    }
}
