/*
 * Points the tile's vocabulary label at a name key built from the model id; for id 42 the key is
 * "IDS_42_NAME".
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class CollectibleItemLoadNameFromIDS : StrangeBehaviour, IPoolableBehaviour
	{
		private VocabularyTextSetter Label;
		
		[UnityEngine.SerializeField]
		private CollectibleItemModelController ModelController;

		public void StartAfterPool()
		{
			base.Start();
            // Looked up on each pool start, so the label must sit on the same GameObject.
            Label = GetComponent<VocabularyTextSetter>();
            Label.IDS = "IDS_"+ModelController.Model.Value.id+"_NAME";
		}
		
		public void OnReturnToPool()
		{
		
		}
		
		
	}
}
