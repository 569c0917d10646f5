/*
 * Runs the loot box reveal window. Start wires up the child components, passes ItemsToSpawn to
 * LootBoxSpawn, sets the box texture from boxID, fades the background in and listens for clicks.
 * The first click plays the opening animation and shows the first item after 3.5 seconds. Each
 * later click shrinks and destroys the current item and brings in the next one from LootBoxSpawn.
 * When no item is left, the background fades out and the window destroys itself. canAdvance
 * ignores clicks while an animation runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using DG.Tweening;

namespace Assets.Scripts.ActionPool.Gacha {
    class LootBoxController : StrangeBehaviour {
        [SerializeField] private AudioClip collectClip;
        [SerializeField] private GameObject itemHolder;

        private Button button;
        private Image backgroundImage;

        private Animation boxAnimation;

        private AudioSource audioSource;

        private bool opened = false;

        public int boxID;

        private LootBoxSpawn boxSpawn;

        private GameObject currentlyDisplayed;

        private bool canAdvance = true;

        public List<GachaItem> ItemsToSpawn { get; set; }
        
        protected override void Start() {
            base.Start();
            button = GetComponentInChildren<Button>();
            backgroundImage = GetComponentInChildren<Image>();
            boxAnimation = GetComponentInChildren<Animation>();
            audioSource = GetComponentInChildren<AudioSource>();

            // The idle animation loops until the first click switches it to play once.
            boxAnimation.wrapMode = WrapMode.Loop;

            boxSpawn = GetComponentInChildren<LootBoxSpawn>();
            // ItemsToSpawn and boxID must be set before Start runs, as BuyGachaResponseCommand
            // does right after instantiating the window.
            boxSpawn.ItemsToSpawn = ItemsToSpawn;

            GetComponentInChildren<LootBoxUpdateTexture>().UpdateTexture(boxID);
            
            backgroundImage.color = new Color(0, 0, 0, 0);
            backgroundImage.DOFade(0.75f, 0.5f);
            button.onClick.AddListener(onButtonClicked);
        }

        private void AnimateNextItem() {
            canAdvance = false;
            if (currentlyDisplayed) {
                // Copied into a local so the tween callback destroys this object even after
                // currentlyDisplayed is reassigned below.
                GameObject localValue = currentlyDisplayed;
                currentlyDisplayed.transform.DOScale(0, 0.3f).OnComplete(() => {
                    Destroy(localValue);
                });
                currentlyDisplayed = null;
            }
            GameObject next = boxSpawn.GetSpawnedItemFromTheBox();
            if (next != null) {
                currentlyDisplayed = next;
                next.transform.SetParent(itemHolder.transform, true);
                next.transform.localRotation = Quaternion.identity;
                next.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                // Moves the item to the holder's origin in x and y while keeping its current local
                // z.
                next.transform.DOLocalMove(new Vector3(0f, 0f, next.transform.localPosition.z), 0.5f);
                // Clicks are accepted again only when this 0.5 s scale-up completes.
                next.transform.DOScale(1, 0.5f).OnComplete(() => {
                    canAdvance = true;
                });
                
                // The sound starts 0.3 s in, partway through the 0.5 s entry.
                DOVirtual.DelayedCall(0.3f, () => {
                    audioSource.clip = collectClip;
                    audioSource.Play();
                });
            }
        }

        private void onButtonClicked() {
            //If it can advance to the next animation, and it has not been opened
            //Fetch an object from the box then from future clicks on it display the fetched objects
            if (canAdvance) {
                if (!opened) {
                    opened = true;
                    // Clicks are blocked until the first item finishes arriving. The 3.5 s delay
                    // is fixed and does not depend on the length of the animation clip.
                    canAdvance = false;
                    boxAnimation.CrossFade("Loot_Box_open", 0.3f);
                    boxAnimation.wrapMode = WrapMode.Once;
                    DOVirtual.DelayedCall(3.5f, AnimateNextItem);
                } else {
                    AnimateNextItem();
                    // AnimateNextItem leaves currentlyDisplayed null when LootBoxSpawn has no item
                    // left. canAdvance then stays false, so further clicks do nothing while the
                    // window closes.
                    if (currentlyDisplayed == null) {
                        canAdvance = false;
                        backgroundImage.DOFade(0f, 0.5f).OnComplete(() => {
                            Destroy(gameObject);
                        });
                    }
                }
            }
        }
    }
}
