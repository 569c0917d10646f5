/*
 * Samples a Bezier curve whose control points are the serialized positions and stores the samples
 * in smoothCurvePoints, which GetPoints returns through ILinePointsHolder. GetPoints returns the
 * serialized list until CalculateSmoothCurve has run. The gizmos draw both lists, shifted by the
 * object's world position only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers 
{
	public class LineCurver : MonoBehaviour, ILinePointsHolder 
	{
		[SerializeField]
		private List<Vector3> positions;
		[SerializeField, Range(1, 10)]
		private int smoothness;
		[SerializeField]
		private List<Vector3> smoothCurvePoints;
		
		#region ILinePointsHolder

		public List<Vector3> GetPoints() 
		{
			return smoothCurvePoints;
		}

		#endregion

		public List<Vector3> Positions 
		{
			get
			{
				return positions;
			}
		}


		public List<Vector3> CalculateSmoothCurve() 
		{
			// There are positions.Count * smoothness + 1 samples, evenly spaced in t from 0 to 1
			// inclusive: 4 positions with smoothness 2 give 9 samples at t = 0, 0.125 … 1.
			int movesCount = positions.Count * smoothness;
			List<Vector3> tempResult = new List<Vector3>();

			for (int i = 0; i <= movesCount; i++)
			{
				float normalizedLength = Mathf.InverseLerp(0.0f, movesCount, i);
				Vector3 pointOnCurve = GetPointOnCurve(normalizedLength);
				tempResult.Add(pointOnCurve);
			}

			smoothCurvePoints = tempResult;
			return tempResult;
		}
		
		private Vector3 GetPointOnCurve(float normalizedLength) 
		{
			// This is De Casteljau's method on a copy, so positions is left unchanged. Each pass
			// replaces entry j with the lerp of entries j and j+1, and after Count-1 passes entry
			// 0 is the point; for three points at t 0.5 that is (P0 + 2P1 + P2) / 4.
			var copiedList = new List<Vector3>(positions);
			
			for (int i = positions.Count - 1; i > 0; i--) 
			{
				for (int j = 0; j < i; j++) 
				{
					copiedList[j] = (1.0f - normalizedLength) * copiedList[j] + normalizedLength * copiedList[j + 1];
				}
			}
			
			return copiedList[0];
		}
		
		private void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.red;
			
			foreach (var p in smoothCurvePoints)
			{
				Gizmos.DrawWireSphere(transform.position + p, 0.1f);
			}
			
			Gizmos.color = Color.white;
			
			foreach (var point in positions)
			{
				Gizmos.DrawWireSphere(transform.position + point, 0.1f);
			}
		}
	}
}
