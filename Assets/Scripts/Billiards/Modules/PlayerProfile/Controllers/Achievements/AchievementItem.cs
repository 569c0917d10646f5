/*
 * Shows one level of one achievement as a row: title and description keys from the config for that
 * level, an icon, a progress bar with a label, and an icon material that is desaturated until the
 * level counts as completed. SetConfigData must run before SetProgress, which reads the config,
 * and it resets progress to zero.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.TextFormaters;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementItem : StrangeBehaviour,IForceInject
	{
        [SerializeField]
		private Image achievementImage;

		[SerializeField]
		private VocabularyTextSetter achievementName;

		[SerializeField]
		private VocabularyTextSetter achievementDescription;

		[SerializeField]
		private ProgressController progressBar;

		[SerializeField]
		private Text progressLabel;

        [SerializeField]
        private Material desaturatedMaterial;

		[SerializeField]
		private Image background;

		private AchievementConfigData configData;
		public AchievementConfigData ConfigData 
		{
			get { return configData; }
		}
		
		private int level;
		public int Level
		{
			get { return level; }
		}

		private int progress;
		/// <summary>
		/// Toggles the row background, which lets the list alternate row shading.
		/// </summary>
		public void SetOdd(bool odd)
		{
			background.enabled = odd;
		}

		public void SetConfigData(AchievementConfigData configData, int level)
		{
			this.configData = configData;
			this.level = level;

			achievementName.IDS = configData.GetTitleIds(level);
			achievementDescription.IDS = configData.GetDescriptionIds(level);
            
			SetProgress(0);

		}

		public void SetProgress(int progress)
		{
			this.progress = progress;
			// The level's target comes from the config's levels list, or 1 when that list is
			// empty. The raw progress is stored before clamping, so IsCompleted sees the unclamped
			// value.
			int totalProgress = (configData.levels.Count == 0) ? 1 : configData.levels[level];
			// Example: progress 7 against a target of 5 displays 5/5 and fills the bar to 1.
			progress = Mathf.Min(totalProgress, progress);

			// The bar restarts from zero and any earlier fill tween on it is killed. Then a 0.8
			// second tween fills the bar to the fraction. The tween's target is set to the bar so
			// that the next call's kill finds it.
			progressBar.Value = 0;
			DOTween.Kill(progressBar);
			var progressTweener = DOTween.To(()=>progressBar.Value, x => progressBar.Value = x, (float)progress / (float)totalProgress, 0.8f);
			progressTweener.target = progressBar;
			SetProgressLabel(progress, totalProgress);
			SetImageSaturation();
		}

		private void SetProgressLabel(int progress, int max)
		{
			progressLabel.text = progress + "/" + max;
		}

		public void SetIcon(Sprite sprite)
		{
			achievementImage.sprite = sprite;
		}

		public void SetImageSaturation()
		{
			achievementImage.material = IsCompleted() ? null : desaturatedMaterial;

		}

		public bool IsCompleted()
		{
			return configData.IsCompleted(progress,level);
		}
	}
}
