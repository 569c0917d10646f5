/*
 * Shows a gacha box's price on its shop button and serves as a not-enough-currency handler by
 * tinting the price red and back to black.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.ActionPool.ChooseCollectible;

namespace Assets.Scripts.ActionPool.Gacha {
	public class GachaInfoLoader : StrangeBehaviour, INotEnoughCurrencyAnimationHandler
    {
		[Inject]
		public GachaConfigModel GachaConfigModel { get; set; }
	    
		[SerializeField] private Text priceLabel;
		[SerializeField] private int id;

	    protected override void Start() {
	        base.Start();
	        GachaModel gachaModel = GachaConfigModel.GetGacha(id);
	        // A cost of -1 disables the button and hides the label's parent object instead of
	        // showing a price.
	        if (gachaModel.cost == -1)
	        {
	            GetComponent<Button>().interactable = false;
                priceLabel.transform.parent.gameObject.SetActive(false);
            }
	        else
	        {
                priceLabel.text = gachaModel.cost + string.Empty;
	        }
	    }

	    public void StartNotEnoughAnimation()
	    {
	        priceLabel.color = Color.red;
	    }

	    public void StopNotEnoughAnimation()
	    {
            priceLabel.color = Color.black;
        }
	}
}
