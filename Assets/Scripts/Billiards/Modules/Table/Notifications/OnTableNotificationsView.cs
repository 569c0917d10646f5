/*
 * Hosts one notification panel at a time in windowArea. To show a panel, it slides the area down
 * by the panel's height; to hide it, it slides the area back to zero and destroys the panel when
 * that finishes. Show waits until any visible panel is hidden, and the timed overload also queues
 * an auto-hide. Pending tweens are killed when the object is pooled or destroyed.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class OnTableNotificationsView : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        RectTransform windowArea;

        /// <summary>
        /// This is non-null from forceShow until the hide tween completes, so a panel that is still
        /// sliding out counts as visible.
        /// </summary>
        GameObject currentWindowContent;

        Tween hideTween;

        protected override void OnDestroy()
        {
            OnReturnToPool();
            base.OnDestroy();
        }

        public void StartAfterPool()
        { }

        public void OnReturnToPool()
        {
            DOTween.Kill(currentWindowContent, false);
            DOTween.Kill(windowArea, false);
            DOTween.Kill(this, false);
        }

        public bool IsVisible
        {
            get { return currentWindowContent != null; }
        }

        public void Show(GameObject windowContent, float time)
        {
            // The content waits under windowArea, inactive, until it can be shown. If a panel is
            // up, Show hides it and retries after 0.55 seconds, just past the 0.5-second hide
            // tween. The retry targets this object, so Hide does not cancel it.
            windowContent.transform.SetParent(windowArea.transform, false);
            windowContent.SetActive(false);
            if (canShow(windowContent))
            {
                forceShow(windowContent);
                DOVirtual.DelayedCall(time, () => { Hide(); }).SetTarget(windowArea);
            }
            else
            {
                Hide();
                DOVirtual.DelayedCall(0.55f, () => { Show(windowContent, time); }).SetTarget(this);
            }
        }

        public void Show(GameObject windowContent)
        {
            windowContent.transform.SetParent(windowArea.transform, false);
            windowContent.SetActive(false);
            if (canShow(windowContent))
            {
                forceShow(windowContent);
            }
            else
            {
                Hide();
                DOVirtual.DelayedCall(0.55f, () => { Show(windowContent); }).SetTarget(this);
            }
        }

        private bool canShow(GameObject windowContent)
        {
            return (!IsVisible);
        }

        private void forceShow(GameObject windowContent)
        {
            currentWindowContent = windowContent;
            currentWindowContent.SetActive(true);
            RectTransform contentRect = currentWindowContent.GetComponent<RectTransform>();
            currentWindowContent.transform.SetParent(windowArea, false);
            DOTween.Kill(windowArea, false);
            // Example: a panel 200 units high leaves the area at y = -200.
            windowArea.DOLocalMoveY(-contentRect.sizeDelta.y, 0.5f);
        }

        public void Hide()
        {
            // A hide that is already running is left to finish, so repeated calls do not restart
            // it.
            if (hideTween.IsActive())
            {
                return;
            }
            // Killing the pending windowArea tweens here also cancels any queued auto-hide.
            DOTween.Kill(currentWindowContent, false);
            DOTween.Kill(windowArea, false);
            hideTween = windowArea.DOLocalMoveY(0f, 0.5f).OnComplete(onHideComplete);
        }

        private void onHideComplete()
        {
            if (currentWindowContent != null)
            {
                Destroy(currentWindowContent);
                currentWindowContent = null;
            }
        }
    }
}
