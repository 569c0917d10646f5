using System;
using System.Reflection;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers 
{
	/// <summary>
	/// Moves each listed behaviour onto the spawned object: adds a component of the same type,
	/// copies its state, then destroys the original.
	/// </summary>
	public class RecreateBehavioursInitializer : MonoBehaviour, IInitializer 
	{
	
		public MonoBehaviour[] behaviours;

		#region IInitializer

		public int InitializeOrder { get; set; }

		public void Initialize(GameObject spawnedObject)
		{
			foreach (var behaviour in behaviours)
			{
				var type = behaviour.GetType();

				var newComponent = spawnedObject.AddComponent(type);
				CopyTo(newComponent, behaviour);

				// DestroyImmediate removes the source in the same frame, after its values were
				// copied.
				DestroyImmediate(behaviour);
			}
		}

		#endregion

		/// <summary>
		/// DeclaredOnly limits copying to members declared on the concrete type. Fields and
		/// properties inherited from base classes keep their new-component values.
		/// </summary>
		private Component CopyTo(Component comp, Component other) {
			// Get the node type in order to be able to create the same node type
			Type type = comp.GetType();
			// comp and other are not nodes of the same type return null because comp cannot be transformed in other.
			if (type != other.GetType()) {
				return null;
			}
			// Define some binding flags for the get and set property
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// Get the properties of the "other" node
			PropertyInfo[] propertyInfos = type.GetProperties(flags);
			// Set the same property for comp node with "other" values.
			foreach (var propertyInfo in propertyInfos) 
			{
				// A setter that throws is skipped. Fields below are copied without such a guard.
				if (propertyInfo.CanWrite) {
					try {
						propertyInfo.SetValue(comp, propertyInfo.GetValue(other, null), null);
					} catch {
					}
				}
			}
			
			// Get all the Fields of the "other" node
			FieldInfo[] fieldInfos = type.GetFields(flags);
			// Set all the Fields for "comp" node with "other" values
			foreach (var fieldInfo in fieldInfos) {
				fieldInfo.SetValue(comp, fieldInfo.GetValue(other));
			}
			
			return comp;
		}
	}
}
