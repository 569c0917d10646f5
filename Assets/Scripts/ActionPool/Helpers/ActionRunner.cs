/*
 * Scene component base whose Run does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers
{
	public abstract class ActionRunner : MonoBehaviour
	{
		//  Virtual  Methods
		public virtual void Run(){}
	}	
}
