using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the UI sprites that code picks by name (currency icons, power-up images), loading each once.
/// </summary>
public class DynamicSprite
{
	private const string FOLDER = "DynamicSprites/";

	private readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	public Sprite GetSprityBy(string name)
	{
		Sprite sprite;
		if (!sprites.TryGetValue(name, out sprite))
		{
			sprite = Resources.Load<Sprite>(FOLDER + name);
			sprites[name] = sprite;
		}
		return sprite;
	}
}
