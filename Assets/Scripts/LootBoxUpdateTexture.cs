/*
 * Gives every material slot of each listed renderer the material chosen for a loot box id: 0 is
 * blue, 1 is red, and any other id is brown.
 */
using UnityEngine;

public class LootBoxUpdateTexture : MonoBehaviour 
{
	[SerializeField]
	private MeshRenderer[] renderersToUpdate;

	[SerializeField]
	private Material brown;

	[SerializeField]
	private Material blue;

	[SerializeField]
	private Material red;

	public void UpdateTexture(int boxID)
	{
		var material = GetMaterialForBox(boxID);

		foreach (var renderer in renderersToUpdate)
		{
			var length = renderer.materials.Length;
			// A new array is filled and assigned back whole, so every slot the renderer had uses
			// the same material.
			var materials = new Material[length];
			for (int i = 0; i < length; i++)
			{
				materials[i] = material;
			}
			renderer.materials = materials;
		}
	}

	public Material GetMaterialForBox(int boxID)
	{
		if (boxID == 0)
			return blue;

		if (boxID == 1)
			return red;

		return brown;
	}
}
