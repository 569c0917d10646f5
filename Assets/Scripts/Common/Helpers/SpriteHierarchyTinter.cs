/*
 * Tints a SpriteRenderer for the HierarchyTinter base by setting its colour.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	public class SpriteHierarchyTinter : HierarchyTinter {
		
		private SpriteRenderer spriteRenderer;

		private void Awake() {
			spriteRenderer = this.GetComponent<SpriteRenderer>();
		}

		protected override void SetColor(Color color) {
			// If the object has no SpriteRenderer, the tint is ignored.
			if (spriteRenderer != null) {
				spriteRenderer.color = color;
			}
		}
	}
}
