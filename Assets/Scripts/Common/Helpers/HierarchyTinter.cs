using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	/// <summary>
	/// Tints its object with its own tint times the tints of the tinters above it; a change of RawTint
	/// re-tints the tinters below too.
	/// </summary>
	public abstract class HierarchyTinter : MonoBehaviour {

		private Color rawTint = Color.white;

		public Color RawTint {
			get { return rawTint; }
			set {
				rawTint = value;
				foreach (var tinter in GetComponentsInChildren<HierarchyTinter>(true)) {
					tinter.SetColor(tinter.Tint);
				}
			}
		}

		private Color Tint {
			get {
				for (var t = transform.parent; t != null; t = t.parent) {
					var parentTinter = t.GetComponent<HierarchyTinter>();
					if (parentTinter != null) {
						return parentTinter.Tint * rawTint;
					}
				}
				return rawTint;
			}
		}

		protected abstract void SetColor(Color color);
	}
}
