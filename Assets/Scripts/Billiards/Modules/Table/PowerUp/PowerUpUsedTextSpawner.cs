/*
 * Pops up a label under this transform, with "-" in front of the text, that rises and fades out
 * and then destroys itself.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpUsedTextSpawner : StrangeBehaviour
    {
        [SerializeField]
        private GameObject PaidLabelPrefab;

        public void SpawnText(string text)
        {

            var newItem = Instantiate(PaidLabelPrefab);
            var label = newItem.GetComponentInChildren<Text>();
            label.text = "-" + text;
            newItem.transform.SetParent(transform, false);


            // The 1.5 s rise ends together with the fade, which waits 1 s and lasts 0.5 s before
            // the label is destroyed.
            newItem.transform.DOLocalMoveY(100, 1.5f);
            label.GetComponent<Text>().DOFade(0, 0.5f).SetDelay(1).OnComplete(() =>
            {
                Destroy(newItem);
            });
        }
    }
}
