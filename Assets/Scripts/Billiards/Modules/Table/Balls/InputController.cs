/*
 * Turns mouse button presses and releases over this object's 2D collider into Pressed, Released
 * and ReleasedOutside events. A release raises an event only if the press started on this
 * collider: Released if the cursor is still over it, ReleasedOutside otherwise. Nothing is handled
 * while an overlay window is open, or before StartAfterPool has looked up the table camera.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class InputController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }

		[SerializeField]
		Collider2D myCollider;

        [Inject("TableCamera")]
        public GameObject CameraObject { get; set; }
        Camera Camera;

        bool isPressed;

		#region IPoolableBehaviour implementation

		public void StartAfterPool() {
            Camera = CameraObject.GetComponent<Camera>();
		}

		public void OnReturnToPool() { }

		#endregion

        public event Action<InputController> Pressed;

        public event Action<InputController> Released;

        public event Action<InputController> ReleasedOutside;

        void Update()
		{
			if (!this.InputEnabledModel.OverlayWindowOpened.Value)
			{
				// Mouse-up is checked first, so if both happen in one frame only the release is
				// handled. isPressed is cleared on every release, whether or not it began here.
				if (Input.GetMouseButtonUp(0) && Camera)
                {
                    var point = Camera.ScreenToWorldPoint(Input.mousePosition);

                    if (isPressed)
                    {
                        if (myCollider.OverlapPoint(point))
                        {
                            if (Released != null)
							{
                                Released(this);
							}
                        }
                        else 
                        {
                            if (ReleasedOutside != null)
                            {
                                ReleasedOutside(this);
                            }
                        }
                    }

                    isPressed = false;
				}

				else if (Input.GetMouseButtonDown(0) && Camera)
				{
					var point = Camera.ScreenToWorldPoint(Input.mousePosition);

					if (myCollider.OverlapPoint(point))
					{
						if (Pressed != null)
						{
							Pressed(this);
						}

                        isPressed = true;
                    }
				}


			}
		}
	}
}
