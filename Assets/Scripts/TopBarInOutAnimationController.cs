/*
 * Base for top bar controllers. It finds an IInOutAnimation and an AppStateAnimationController on
 * the same object and reacts when all windows close. If a subclass returns a signal from
 * TopBarUpdateSignal, it animates in on true and out on false at the fast speed.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.signal.impl;

public class TopBarInOutAnimationController : Assets.Scripts.Common.Helpers.StrangeBehaviour
{
	[Inject]
	public AllWindowClosedSignal AllWindowClosedSignal { get; set; }

	/// <summary>
	/// Null means no update subscription. The property is read again in OnDestroy, so it must
	/// return the same signal both times for the removal to match the add.
	/// </summary>
	protected virtual Signal<bool> TopBarUpdateSignal { get { return null; } }

	protected IInOutAnimation topbarAnimation;
	protected AppStateAnimationController animationController;

	protected override void Start()
	{
		base.Start();
		topbarAnimation = GetComponent<IInOutAnimation>();
		animationController = GetComponent<AppStateAnimationController>();
		AllWindowClosedSignal.AddListener(OnAllWindowsClosed);

		if (TopBarUpdateSignal != null)
		{
			TopBarUpdateSignal.AddListener(OnUpdate);
		}
	}

	protected override void OnDestroy()
	{
		AllWindowClosedSignal.RemoveListener(OnAllWindowsClosed);

		if (TopBarUpdateSignal != null)
		{
			TopBarUpdateSignal.RemoveListener(OnUpdate);
		}

		base.OnDestroy();
	}

	protected virtual void OnAllWindowsClosed()
	{
		// By default the app state animation controller recomputes the state, so one must exist on
		// this object.
		animationController.UpdateAnimationState();
	}

	protected virtual void OnUpdate(bool state)
	{
		if (state)
		{
			topbarAnimation.AnimateIn(WindowAnimationModel.AnimationSpeed.Fast);
		}
		else
		{
			topbarAnimation.AnimateOut(WindowAnimationModel.AnimationSpeed.Fast);
		}
	}
}
