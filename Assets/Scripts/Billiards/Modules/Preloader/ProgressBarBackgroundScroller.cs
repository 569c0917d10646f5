/*
 * Scrolls the Image material's main texture offset from 0 to 240 in x over 120 seconds, killing
 * the tween on destroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
    public class ProgressBarBackgroundScroller : MonoBehaviour
    {
        private Material material;
        
        protected void Start()
        {
            var image = GetComponent<Image>();
            material = image.material;
            
            material.SetTextureOffset ("_MainTex", new Vector2(0f, 0f));
            material.DOOffset (new Vector2 (240f, 0f), 120f);
        }

        public void OnDestroy()
        {
            if (material != null)
            {
                material.DOKill();
            }
        }
    }
}
