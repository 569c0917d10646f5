using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	public static class Vector3Helper {

		/// <summary>
		/// Gives the angle a signed by the side of the normal n that a×b points to. With a = right,
		/// b = forward and n = up, the cross product is (0,-1,0), so the result is -90.
		/// </summary>
		public static float  SignedAngleBetween (Vector3 a, Vector3 b, Vector3 n) {
			// angle in [0,180]
			float angle = Vector3.Angle(a,b);
			// Mathf.Sign returns 1 for 0, so parallel or opposite vectors, or n perpendicular to
			// the cross product, give a positive angle, for example +180.
			float sign = Mathf.Sign(Vector3.Dot(n,Vector3.Cross(a,b)));
			
			// angle in [-180,180]
			float signed_angle = angle * sign;
			return signed_angle;
		}
	}
}
