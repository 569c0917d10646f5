/*
 * Edit-mode helper that manages a child preview object. On Awake it removes a leftover child named
 * "Preview". On each render it compares the PrefabSpawner's prefab with the tracked one and copies
 * this object's layout onto any existing preview.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
	[ExecuteInEditMode]
	public class PrefabPreviewer : MonoBehaviour {

		private GameObject preview;
		private GameObject currentPrefab;

		private void Awake() {
			var childToRemove = this.transform.FindChild("Preview");
			
			if(childToRemove) {
				// DestroyImmediate is used because this also runs in edit mode, where deferred
				// Destroy is not allowed.
				DestroyImmediate(childToRemove.gameObject);
			}
			
			replacePreview();
		}

		private void OnRenderObject () {
			PrefabSpawner prefabSpawner = this.GetComponent<PrefabSpawner>();
			// A missing PrefabSpawner skips the comparison but still reaches the preview check.
			if(prefabSpawner!=null && currentPrefab != prefabSpawner.Prefab) {
				replacePreview();
			}
		
			if (preview == null) {
				return;
			}

			GameObjectHelper.CloneRectTransform(this.gameObject, preview.gameObject);
		}

		private void OnDisable() {
			deletePreview();
		}

		public void replacePreview() {
			deletePreview();
			createPreview();
		}

		public void deletePreview() {
			if (preview != null) {
				DestroyImmediate(preview);
			}
		}
	
		private void createPreview() {
			if(Application.isPlaying) {
				return;
			}
		}
	}
}
