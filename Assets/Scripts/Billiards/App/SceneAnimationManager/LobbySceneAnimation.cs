/*
 * Lobby variant of the scene slide. It blocks input while the lobby animates out and clears the
 * block when either slide completes. Before sliding out, it has replaceContent swap the content
 * for a screenshot.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
    public class LobbySceneAnimation : AnimationBetweenScene
    {
        [Inject]
        public BlockInputModel BlockInputModel { get; set; }

        [SerializeField]
        ReplaceContentWithScreenShotNew replaceContent;

        public override void AnimationIn(float AnimationTime, Action OnComplete)
        {
            // += appends, so the caller's callback runs first and the unblock runs second. A null
            // OnComplete simply becomes the unblock.
            OnComplete += () => {
                BlockInputModel.Block.Value = false;
            };
            base.AnimationIn(AnimationTime, OnComplete);
        }

        public override void AnimationOut(float AnimationTime, Action OnComplete)
        {
            OnComplete += () => {
                BlockInputModel.Block.Value = false;
            };
            BlockInputModel.Block.Value = true;
            replaceContent.ReplaceContent();
            base.AnimationOut(AnimationTime, OnComplete);
        }
    }
}
