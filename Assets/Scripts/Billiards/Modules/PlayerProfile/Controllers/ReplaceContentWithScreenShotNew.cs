/*
 * Captures a set of camera-rendered canvases into a texture, then shows that still image in a
 * RawImage while the canvases are switched off, and can restore them afterwards.
 */
using System.Linq;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
    public class ReplaceContentWithScreenShotNew : StrangeBehaviour
    {
        [SerializeField] private Canvas[] objectsToRender;
        [SerializeField] private RawImage image;
        /// <summary>
        /// Created once at the current screen size and reused, so later ReplaceContent calls show
        /// the first capture again.
        /// </summary>
        private RenderTexture renderTexture;

        /// <summary>
        /// Each canvas needs a worldCamera, which is used both for sorting and for rendering.
        /// Cameras render in ascending depth into the same texture, so higher-depth cameras draw
        /// over lower ones as they do on screen. Each camera's target is cleared afterwards so it
        /// renders to the screen again, and its culling mask and clear flags are restored.
        /// </summary>
        private void RenderToTexture()
        {
            if (renderTexture == null)
            {
                renderTexture = new RenderTexture(Screen.width, Screen.height, 0);
                var list = objectsToRender.ToList();
                list.Sort((x, y) => x.worldCamera.depth.CompareTo(y.worldCamera.depth));
                foreach (var canvas in list)
                {
                    var camera = canvas.worldCamera;
                    var cullingMask = camera.cullingMask;
                    var clearFlags = camera.clearFlags;
                    camera.targetTexture = renderTexture;
                    camera.Render();
                    camera.targetTexture = null;
                    camera.cullingMask = cullingMask;
                    camera.clearFlags = clearFlags;
                }
            }
        }

        /// <summary>
        /// The texture is rendered before the canvases are deactivated, so the image shows them as
        /// they were.
        /// </summary>
        public void ReplaceContent()
        {
            RenderToTexture();
            image.texture = renderTexture;
            image.enabled = true;
            foreach (var canvas in objectsToRender)
            {
                canvas.gameObject.SetActive(false);
            }
        }

        public void SwitchContentBack()
        {
            image.enabled = false;
            foreach (var canvas in objectsToRender)
            {
                canvas.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The RenderTexture is owned by this component and released here.
        /// </summary>
        protected override void OnDestroy()
        {
            if (renderTexture != null)
            {
                Destroy(renderTexture);
                renderTexture = null;
            }
            base.OnDestroy();
        }
    }
}
