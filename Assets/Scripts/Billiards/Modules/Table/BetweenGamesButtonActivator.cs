/*
 * Fades an image out while the table is between games and back in otherwise, following
 * TableModel.IsBetweenGames. Start subscribes to its changes and calls the handler once so the
 * image matches the current state right away.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.DefaultAssets;
using Assets.Scripts.Billiards.Modules.GachaMachine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class BetweenGamesButtonActivator : StrangeBehaviour
	{
		[SerializeField] Image toDisable;
		[Inject]
		public TableModel TableModel { get; set; }

		protected override void Start()
		{
			base.Start();
			TableModel.IsBetweenGames.ValueChanged += onValueChanged;
			onValueChanged();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			TableModel.IsBetweenGames.ValueChanged -= onValueChanged;
		}

        void onValueChanged()
        {
            if (TableModel.IsBetweenGames)
            {
				hideButton();
            }
            else
            {
				showButton();
            }
        }
        void hideButton()
        {
            // Each fade tweens only the alpha of the image colour, to 0 here or to 1 in
            // showButton, over 0.5 seconds; the image itself stays enabled.
            DG.Tweening.DOTween.ToAlpha(() => toDisable.color, x => toDisable.color = x, 0f, 0.5f);
        }

        void showButton()
        {
			DG.Tweening.DOTween.ToAlpha(() => toDisable.color, x => toDisable.color = x, 1f, 0.5f);
        }


	}
}
