/*
 * A serializable wrapper holding an achievement's icon sprites, indexed by level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	[System.Serializable]
	public class AchievementSprites
	{
		public List<Sprite> sprites;
	}
}
