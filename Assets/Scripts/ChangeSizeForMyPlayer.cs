/*
 * Records each transform's starting height on awake. In the inherited Action hook, it restores
 * that height when the flag is true or reduces it by MinusHeight when the flag is false.
 */
using UnityEngine;

public class ChangeSizeForMyPlayer : Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.NotForMyPlayer
{
	[SerializeField]
	private RectTransform[] Transforms;
	[SerializeField]
	private float MinusHeight;

	private float[] StartHeight;

	protected override void Awake()
	{
		base.Awake();
		StartHeight = new float[Transforms.Length];
		int i = 0;
		foreach (var rt in Transforms)
		{
			StartHeight[i] = rt.sizeDelta.y;
			i++;
		}

	}

	protected override void Action(bool value)
	{
		int i = 0;
		foreach (var rt in Transforms)
		{
				// Heights are derived from the recorded start, so repeated calls never shrink
				// further: a start of 100 with MinusHeight 30 gives 70 each time.
				var y = (value)
						? StartHeight[i]
						: StartHeight[i] - MinusHeight;

				rt.sizeDelta = new Vector2(rt.sizeDelta.x, y);
				i++;
		}
	}
}
