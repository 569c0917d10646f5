using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	/// <summary>
	/// Turns mouse or single-touch input into press, drag, release and tap events in world units.
	/// A release is also a tap when the pointer moved less than tapThreshold pixels since the press.
	/// </summary>
	public class DailyBonusInputController : MonoBehaviour
	{
		[SerializeField]
		Camera camera;

		[SerializeField]
		float tapThreshold = 10f;

		public event Action<Vector3> Pressed;
		public event Action<Vector3> Released;
		/// <summary>
		/// Carries the world distance from the pointer's new position back to its last one, the
		/// move that keeps the content under the finger.
		/// </summary>
		public event Action<Vector3> Moving;
		public event Action Tapped;

		public bool IsEnabled { get; set; } = true;

		bool isPressed;
		Vector3 pressedPosition;
		Vector3 lastPosition;

		void Update ()
		{
			if (!IsEnabled)
			{
				return;
			}

			Vector3 position = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				isPressed = true;
				pressedPosition = lastPosition = position;
				if (Pressed != null) Pressed(ToWorld(position));
			}
			else if (isPressed && Input.GetMouseButtonUp(0))
			{
				isPressed = false;
				if (Released != null) Released(ToWorld(position));
				if (Tapped != null && Vector3.Distance(pressedPosition, position) < tapThreshold) Tapped();
			}
			else if (isPressed && Vector3.Distance(position, lastPosition) > 0f)
			{
				if (Moving != null) Moving(ToWorld(lastPosition) - ToWorld(position));
				lastPosition = position;
			}
		}

		Vector3 ToWorld (Vector3 screenPosition)
		{
			return camera.ScreenToWorldPoint(screenPosition);
		}
	}
}
