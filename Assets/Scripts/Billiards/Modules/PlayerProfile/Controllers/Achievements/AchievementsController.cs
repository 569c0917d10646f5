/*
 * Builds and refreshes the achievements list in the player profile. Rows are kept in a dictionary
 * from achievement id to one AchievementItem per level. UpdateAchievementStatus walks it to
 * activate rows and set alternating shading, pushes each row's progress from the bound player
 * profile, writes a completed/available count into the top panel, and waits a frame before
 * clamping the scroll position. Assigning PlayerProfile replaces the profile-changed subscription,
 * and destroying the object removes it.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Helpers;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementsController : StrangeBehaviour
	{
		[SerializeField] private GameObject achievementPrefab;
		[SerializeField] private ScrollRect listScrollRect;
		[SerializeField] private GameObject achievementsList;
		[SerializeField] private GameObject topPanel;
		[SerializeField] private List<AchievementSprites> achievementSprites;

		[Inject]
		public IPlayerService PlayerService { get; set; }
		
		[Inject]
		public IInjector Injector { get; set; }

		/// <summary>
		/// Needs an AnimationCanvasGroupController on the same object. The list is refreshed before
		/// its canvas groups start fading in.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			
			CreateList();
			
			GetComponent<AnimationCanvasGroupController>().AnimationIn();
		}
		
		private void CreateList()
		{
			UpdateAchievementStatus();
		}

		/// <summary>
		/// Order matters: availability resets and recounts the available total, progress recounts
		/// completions, and only then is the top-panel text built from both counts.
		/// </summary>
		public void UpdateAchievementStatus()
		{
			SetAchievementsAvailability();
			SetPlayerProgress();
			SetTopPanelText();
			StartCoroutine(AdjustListPosition());
		}

		private void InitAchievement(AchievementConfigData achievement)
		{
			var levelCount = achievement.levels.Count == 0 ? 1 : achievement.levels.Count;
			for (var l = 0; l < levelCount; l++)
			{
				if (achievement.showInProfile)
				{
					try
					{
						// creating Achievement Item and add it to List
						CreateAchievementItem(achievement, l);
					}
					catch (System.Exception e) {
					}
				}
			}
		}

		private void CreateAchievementItem(AchievementConfigData achievement, int achievementLevel)
		{
			var newAchievementItemGameObject =
				GameObjectHelper.InstantiateWithSubPrefabs(achievementPrefab, Injector);
			
			newAchievementItemGameObject.transform.SetParent(achievementsList.transform, false);
			var achievementItem = newAchievementItemGameObject.GetComponent<AchievementItem>();
			
            if (achievementItems.ContainsKey(achievement.Id) == false)
			{
				achievementItems.Add(achievement.Id,new List<AchievementItem>());	
			}           
			achievementItems[achievement.Id].Add(achievementItem);
			
			achievementItem.SetConfigData(achievement, achievementLevel);
			achievementItem.SetIcon(achievementSprites[achievement.Id].sprites[achievementLevel]);
		}

		private void SetAchievementsAvailability()
		{
			availableAchievements = 0;
			foreach (var achievement in achievementItems)
			{
				SetAchievementLevelsAvailability(achievement.Key, achievement.Value);
			}
		}

		/// <summary>
		/// Keyed by achievement id, with one AchievementItem per level of that achievement.
		/// </summary>
		private Dictionary<int, List<AchievementItem>> achievementItems = new Dictionary<int, List<AchievementItem>>();
		
		IEnumerator AdjustListPosition()
		{
			// Waits one frame after the rows change before reading the scroll position. A
			// normalized y below 0 is clamped back to 0.
			yield return null;

			if (listScrollRect.normalizedPosition.y < 0)
			{
				Vector2 tempListScrollRectPosition = listScrollRect.normalizedPosition;
				tempListScrollRectPosition.y = 0;
				listScrollRect.normalizedPosition = tempListScrollRectPosition;
			}
		}

		private void SetAchievementLevelsAvailability(int achievementId, List<AchievementItem> achievementLevels)
		{
			bool achievementLevelAvailability = true;
			foreach (var achievementLevel in achievementLevels)
			{
				achievementLevel.gameObject.SetActive(achievementLevelAvailability);

				// The available count runs across all achievements, not per achievement, so
				// shading alternates over the whole visible list: the 1st and 3rd rows get no
				// background, the 2nd and 4th get one.
				availableAchievements += achievementLevelAvailability ? 1 : 0;

				achievementLevel.SetOdd(availableAchievements % 2 == 0);
			}
		}

		/// <summary>
		/// Source of per-achievement progress. SetPlayerProgress dereferences it, so it must be
		/// assigned before UpdateAchievementStatus runs.
		/// </summary>
		private NotifiableValue<PlayerProfileModel> playerProfile;

		public NotifiableValue<PlayerProfileModel> PlayerProfile
		{
			set
			{
				// Unsubscribing the previous value first stops an old profile from driving
				// refreshes and prevents a double subscription when the same value is set again.
				UnbindPlayerProfileChangedListener();

				playerProfile = value;
				playerProfile.ValueChanged += SetPlayerProgress;
			}
		}

		private int completedAchievements;
		private int availableAchievements;

		private void SetPlayerProgress()
		{
			completedAchievements = 0;
			foreach (var achievement in achievementItems)
			{
				var achievementLevels = achievement.Value;
				SetAchievementProgress(achievementLevels);
			}
		}

		private void SetAchievementProgress(List<AchievementItem> achievementLevels)
		{
			for (var i = 0; i < achievementLevels.Count; i++)
			{
				var achievementLevel = achievementLevels[i];
				// Every level row of an achievement gets the same progress for the achievement id,
				// and each row clamps it to its own target. Example: progress 12 against targets
				// 10 and 25 shows 10/10 and 12/25.
				int newProgress = GetAchievementLevelProgress(achievementLevel.ConfigData.Id);
				achievementLevel.SetProgress(newProgress);
				if (achievementLevel.IsCompleted())
				{
					completedAchievements++;
				}
			}
		}

		private int GetAchievementLevelProgress(int achievementId)
		{
			return playerProfile.Value.gamesStatistics.GetAchievementProgress(achievementId);
		}

		private void SetTopPanelText()
		{
			var vocabularyText = topPanel.GetComponentInChildren<VocabularyTextSetter>();
			if (vocabularyText != null)
			{
				// Passes both counts with the format " {0}/{1}" to the text for IDS_ACHIEVEMENT.
				// This is skipped when the panel has no VocabularyTextSetter.
				vocabularyText.Set("IDS_ACHIEVEMENT", new AppendTextFormater(string.Empty, " {0}/{1}", completedAchievements, availableAchievements));
			}
		}

		private void UnbindPlayerProfileChangedListener()
		{
			if (playerProfile != null)
			{
				playerProfile.ValueChanged -= SetPlayerProgress;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Removes the profile subscription so a later profile change no longer calls into this
			// destroyed object.
			UnbindPlayerProfileChangedListener();
		}
	}
}
