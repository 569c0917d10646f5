/*
 * Each frame, fits the orthographic table camera to the screen ratio: narrower ratios get a larger
 * view size, and wider ratios get a smaller size plus an upward local offset.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TableAspectScaller : StrangeBehaviour
    {
        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [SerializeField] private Camera cameraToScale;

        protected override void Awake()
        {
            base.Awake();
        }

        public void Update()
        {
            const float MinSize = 4.9f;
            var castedOffset = new Vector3(0, 0.65f, 0);
            const float MaxSize = 5.9f;

            // Maps ratios from 4/3 to 16/9 onto 0 to 1; for example, a ratio of 1.5556 gives 0.5,
            // so size 5.4 and offset y 0.325, while a ratio of 4/3 or less gives size 5.9 at the
            // origin.
            var aspectLerp = Mathf.Clamp01(Mathf.InverseLerp(1.3333333f, 1.7777778f, ScreenDataModel.Ratio));
            cameraToScale.orthographicSize = Mathf.Lerp(MinSize, MaxSize, 1f - aspectLerp);
            cameraToScale.transform.localPosition = Vector3.Lerp(Vector3.zero, castedOffset, aspectLerp);
        }
    }
}
