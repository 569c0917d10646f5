/*
 * Shows how many balls a player has left. When any value 0 is present, it shows a red-ball icon
 * with an "x" count; otherwise it shows the sprite for the first remaining ball.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    public class BallsLeftOnMatchController : MonoBehaviour
    {
        [SerializeField] private Image redBallImage;
        [SerializeField] private Text redBallCounter;
        [SerializeField] private Image colouredBallImage;
        [SerializeField] private List<Sprite> ballImages;

        public void SetBallsLeft(int[] ballsLeft)
        {
            int amountOfRedBalls = CountRedBalls(ballsLeft);
            bool haveRedBallsLeft = amountOfRedBalls > 0;
            redBallCounter.gameObject.SetActive(haveRedBallsLeft);
            redBallImage.gameObject.SetActive(haveRedBallsLeft);
            colouredBallImage.gameObject.SetActive(!haveRedBallsLeft);

            if (haveRedBallsLeft)
            {
                redBallCounter.text = "x" + amountOfRedBalls;
            }
            else if (ballsLeft.Length > 0)
            {
                // ballImages is indexed by ball value, so {4, 6} shows ballImages[4]. An empty
                // array leaves the coloured icon with its previous sprite.
                colouredBallImage.sprite = ballImages[ballsLeft[0]];
            }

            // The whole panel is activated on every call.
            gameObject.SetActive(true);
        }

        private int CountRedBalls(int[] ballsLeft)
        {
            int counter = 0;
            foreach (int ball in ballsLeft)
            {
                // Value 0 counts as red, so {0, 0, 5} gives "x2".
                if (ball == 0) counter++;
            }
            return counter;
        }
    }
}
