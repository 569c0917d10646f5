 /*
  * Holds the socket children of the balls-left bar and forwards fill, show and hide calls to them
  * by index. Start collects the sockets in hierarchy order, so index 0 is the first
  * SocketController found under this object.
  */
 using UnityEngine;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
 
 namespace Assets.Scripts.Billiards.Modules.Table.BallsSlot
 {
     class SocketsBarController : StrangeBehaviour
     {
        SocketController[] sockets;

        public SocketsBarController()
        {
        }
       
        protected override void Start()
        {
			base.Start();
            sockets = GetComponentsInChildren<SocketController>();
        }

        public void fillSocket(int socketIndex, Sprite sprite)
		{
			// Indexes at or past the socket count are ignored.
			if (socketIndex < sockets.Length)
			{
				sockets[socketIndex].fillSocket(sprite);
			}
		}

		public void hideSocket(int socketIndex)
		{
			if (socketIndex < sockets.Length)
			{
				sockets[socketIndex].hide();
			}
		}

		public void showSocket(int socketIndex)
		{
			if (socketIndex < sockets.Length)
			{
				sockets[socketIndex].show();
			}
		}

		public int length()
		{
			return sockets.Length;
		}

        public void setVisibilityOn(bool value)
		{
			// Toggles every child Image, sockets included, so showing the bar also re-enables
			// sockets hidden by hideSocket.
			Image[] myImages = GetComponentsInChildren<Image>();

			foreach (Image i in myImages)
			{
				i.enabled = value;
			}
		}


    }
 }
