/*
 * Tints a LineRenderer for the HierarchyTinter base by setting the colour of its material.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	public class LineHierarchyTinter : HierarchyTinter {
		
		private LineRenderer lineRenderer;

		private void Awake() {
			lineRenderer = this.GetComponent<LineRenderer>();
		}

		protected override void SetColor(Color color) {
			// Reading renderer.material gives this renderer its own material instance, so other
			// lines sharing the asset keep their colour.
			lineRenderer.material.color = color;
		}
	}
}
