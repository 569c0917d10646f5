/*
 * Builds and shows the warmup bonus window. The BonusWindow prefab is instantiated with its
 * sub-prefabs through the injector. Its controller gets the formatted first match prize, the
 * animation and collect signals, title and description text IDs and non-gold currency. The
 * finished object is then handed to ShowWindowSignal.
 */
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Lobby.BonusWindow;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.WindowManager;

public class ShowWarmupBonusCommand : Command
{
	[Inject]
	public IInjector Injector { get; set; }

	[Inject]
	public ShowWindowSignal ShowWindowSignal { get; set; }

	[Inject]
	public PlayerGamestateModel PlayerGamestateModel { get; set; }

	[Inject]
	public GamechipsBonusAnimationSignal GamechipsBonusAnimationSignal { get; set; }

	[Inject]
	public CollectWarmupBonusSignal CollectWarmupBonusSignal { get; set; }

	public override void Execute ()
	{
		GameObject go = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Windows/Bonus/BonusWindow"), Injector);

		BonusWindowController bonus = go.GetComponent<BonusWindowController>();
		bonus.SetAwardValue(GamechipsHelpers.NumberWithFormat(PlayerGamestateModel.ExtrasModel.FirstMatchPrize));
		bonus.StartCounterBonusAnimationSignal = GamechipsBonusAnimationSignal;
		bonus.CollectBonusSignal = CollectWarmupBonusSignal;
		bonus.SetTitleIds("IDS_WARMUP_BONUS_TITLE");
		bonus.SetDescriptionIds("IDS_KEEP_ON_PLAYING");
		bonus.SetUseGoldCurrency(false);

		// The window is dispatched only after every setter has run, so it is never shown half
		// configured.
		ShowWindowSignal.Dispatch(new WindowContentVO(go, true, Window.OTHER, true, null));
	}
}
