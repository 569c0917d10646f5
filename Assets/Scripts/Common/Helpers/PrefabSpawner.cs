/*
 * Turns a placeholder object into an instance of a prefab. Spawn instantiates the prefab once, in
 * the placeholder's place in the hierarchy, with its layout and transform. It then runs the
 * IInitializer components in InitializeOrder, raises Spawned, and deactivates the placeholder,
 * destroying it one second later.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers 
{
	public class PrefabSpawner : MonoBehaviour 
	{
		[SerializeField] private GameObject prefab;
		public GameObject Prefab 
		{
			get
			{
				return prefab;
			}
			set
			{
				prefab = value;
			}
		}

		public event Action<GameObject> Spawned;
		public GameObject CreatedInstance { get; set; }

		public void Spawn() 
		{
			// The CreatedInstance check makes a repeated Spawn create nothing new. The placeholder
			// is still deactivated below.
			if (prefab != null && CreatedInstance == null) 
			{
				CreatedInstance = Instantiate(prefab);
				CreatedInstance.name = this.name;
				CreatedInstance.transform.SetParent(this.transform.parent, false);
				// The instance takes the placeholder's sibling index, which moves the placeholder
				// one place later.
				CreatedInstance.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

				GameObjectHelper.CloneRectTransform(this.gameObject, CreatedInstance.gameObject);
				CreatedInstance.transform.localPosition = this.transform.localPosition;
				CreatedInstance.transform.localRotation = this.transform.localRotation;
				CreatedInstance.transform.localScale = this.transform.localScale;

				var initializers = this.GetComponents<IInitializer>().ToList();
				// Sorted ascending, so order 0 runs before 1. List.Sort is not stable, so equal
				// orders may run in any order.
				initializers.Sort((x, y) => x.InitializeOrder.CompareTo(y.InitializeOrder));

				foreach (var initializer in initializers)
				{
					initializer.Initialize(CreatedInstance);
				}

				if (Spawned != null) 
				{
					Spawned(CreatedInstance);
				}
			}

			// Unity reports a destroyed object as null, so this skips the cleanup if an
			// initializer or a Spawned handler already destroyed the placeholder.
			if (this != null) 
			{
				this.gameObject.SetActive(false);
				Destroy(this.gameObject, 1);
			}
		}
	}
}
