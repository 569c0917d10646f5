 /*
  * Wraps one socket image of the balls-left bar: fillSocket sets its sprite and shows it, and show
  * and hide toggle the image's enabled flag.
  */
 using UnityEngine;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
 
 namespace Assets.Scripts.Billiards.Modules.Table.BallsSlot
 {
     class SocketController : StrangeBehaviour
     {
		[SerializeField]
		Image socketField;

        public SocketController()
        {
        }

        public void fillSocket(Sprite sprite)
		{
			socketField.sprite = sprite;
			this.show();
		}

		public void show() { socketField.enabled = true; }
		public void hide() { socketField.enabled = false; }
     }
 }
