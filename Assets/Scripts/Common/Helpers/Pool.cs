/*
 * Keeps a stack of instances of one prefab parented under a holder object. GetPooledObject pops an
 * instance or creates one. The start callback and each IPoolableBehaviour.StartAfterPool run
 * later, through a zero-delay DOTween call, so the caller can first parent and place the instance.
 * ReturnPooledObject calls OnReturnToPool and pushes the object back. CreateCoRoutine pre-fills
 * the pool with baseCount instances, one per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.injector.api;
using DG.Tweening;

namespace Assets.Scripts.Common.Helpers {
public class Pool : StrangeBehaviour {

	[Inject]
	public IInjector Injector { get; set; }
	
	private Stack<GameObject> pooledObjects = new Stack<GameObject>();

	[SerializeField] private GameObject pooledObjectsHolder;

	public int baseCount;

	public GameObject prefab;

	protected override void Start ()
	{
		base.Start ();
	}

	public IEnumerator CreateCoRoutine() {
		var count = 0;
		
		// Creates baseCount new instances whatever the stack already holds, yielding a frame after
		// each: a baseCount of 3 spans three frames.
		while (count < baseCount) {
			CreateObject ();
			yield return null;
			count ++;
		}
	}

	public GameObject GetPooledObject(){
		return GetPooledObject (delegate(GameObject x) {});
	}

	public GameObject GetPooledObject(System.Action<GameObject> functionToCallOnStart) {
		var createdInstance = GetOrCreateObject ();

		// Runs after the instance has been returned to the caller, not inside this call.
		DOVirtual.DelayedCall (0, delegate {
			functionToCallOnStart(createdInstance);

			// The true argument includes inactive children, so disabled parts are also told they
			// were reused.
			var poolableBehaviours = createdInstance.GetComponentsInChildren<IPoolableBehaviour>(true);
			foreach (var poolableBehaviour in poolableBehaviours)
			{
				poolableBehaviour.StartAfterPool();
			}
		});

		return createdInstance;
	}

	public void ReturnPooledObject(GameObject pooledObject){
		// Does nothing when the object or the holder is null.
		if (pooledObject != null && pooledObjectsHolder != null) 
		{
			var poolableBehaviours = pooledObject.GetComponentsInChildren<IPoolableBehaviour>(true);
			foreach (var poolableBehaviour in poolableBehaviours)
			{
				poolableBehaviour.OnReturnToPool();
			}

			pooledObjects.Push (pooledObject);
			pooledObject.transform.SetParent (pooledObjectsHolder.transform);
		}
	}

	/// <summary>
	/// An empty stack makes CreateObject push one fresh instance, so the Pop that follows has
	/// something to take.
	/// </summary>
	private GameObject GetOrCreateObject() {
		if (pooledObjects.Count == 0) {
			CreateObject();
		}

		var result = pooledObjects.Pop();

		return result;
	}

	private GameObject CreateObject() {
		var gameObject = GameObjectHelper.InstantiateWithSubPrefabs (this.prefab, Injector);
		gameObject.transform.SetParent (pooledObjectsHolder.transform);

		pooledObjects.Push (gameObject);
		gameObject.transform.SetParent (pooledObjectsHolder.transform);

		return gameObject;
	}
	
}
}
