/*
 * Turns input on the top bar's CanvasGroup off or on as BlockTopBarInputSignal carries true or
 * false. The listener stays registered from Start to OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class TopBarInputBlocker : StrangeBehaviour
{
	[SerializeField]
	public CanvasGroup canvasGroupToBlock;

	[Inject]
	public BlockTopBarInputSignal BlockTopBarInputSignal { get; set; }

	protected override void Start()
	{
		base.Start();
		BlockTopBarInputSignal.AddListener(HandleBlockInputSignal);
	}

	private void HandleBlockInputSignal(bool block)
	{
		// Setting interactable to false blocks input without hiding the group.
		canvasGroupToBlock.interactable = !block;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		BlockTopBarInputSignal.RemoveListener(HandleBlockInputSignal);
	}
}
