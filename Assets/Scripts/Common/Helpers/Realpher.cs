/*
 * Sets one alpha on every SpriteRenderer under this object and keeps each renderer's RGB.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Assets.Scripts.Common.Helpers {
	public class Realpher : StrangeBehaviour {

		private IEnumerable<SpriteRenderer> Renderers = null;

		public void SetAlpha(float alpha)
		{
			if(Renderers == null) 
			{
				// Found once on the first call and cached. Renderers added later, or inactive at
				// that time, are never changed.
				Renderers = GetComponentsInChildren<SpriteRenderer>();
			}

			foreach (var spriteRenderer in Renderers)
			{
				spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
			}
		}
	}
}
