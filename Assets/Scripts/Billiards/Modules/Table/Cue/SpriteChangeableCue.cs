/*
 * Swaps the sprite on a serialized renderer, so callers can change the cue's look at runtime.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class SpriteChangeableCue : StrangeBehaviour
	{
		[SerializeField]
		private SpriteRenderer Sprite;

		public void SetSprite(Sprite sprite)
		{
			Sprite.sprite = sprite;
		}
	}
}
