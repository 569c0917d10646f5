/*
 * Highlights a toggle's image when the toggle turns on and restores it when it turns off, by
 * setting alpha, horizontal offset and scale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
	public class ChangeColorOnToogle : MonoBehaviour
	{
		[SerializeField]
		private Image Image;
		[SerializeField]
		private Toggle Toggle;
		[SerializeField]
		private float alphaOn;
		[SerializeField]
		private float alphaOff;

		public void OnChangeValue(bool active)
		{
			if (active)
			{
				ChangeAlpha(alphaOn);
				// On: the image is shifted right by 2% of its width and scaled to 1.2, and the
				// toggle is moved last among its siblings so the enlarged image draws on top.
				MoveAndScale(Image.rectTransform.sizeDelta.x * 0.02f, 1.2f);
                Toggle.transform.SetAsLastSibling();
            }
			else
			{
				ChangeAlpha(alphaOff);
				// Off: the image is shifted left by 10% of its width at normal scale, so a
				// 200-wide image moves to x -20.
				MoveAndScale(-(Image.rectTransform.sizeDelta.x * 0.1f), 1);
			}
		}

		private void ChangeAlpha(float a)
		{
			var col = Image.color;
			col.a = a;
			Image.color = col;
		}

		private void MoveAndScale(float x, float scale)
		{
			// Stops any tweens on the image so they cannot overwrite the values set here.
			Image.DOKill();
			Image.rectTransform.anchoredPosition = new Vector2(x, Image.rectTransform.anchoredPosition.y);
			Image.rectTransform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
