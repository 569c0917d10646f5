/*
 * Shows the player's active avatar frame, loading its sprite by name from the asset manager at
 * start and again whenever the frame id changes.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class AvatarFrameController : StrangeBehaviour
{
    [Inject]
    public BilliardsAssetManager BilliardsAssetManager { set; get; }

    [Inject]
    public PlayerGamestateModel GamestateModel { set; get; }

    [SerializeField]
    private Image AvatarFrameImage;

    protected override void Start()
    {
        base.Start();
        GamestateModel.ActiveCollectible.AvatarFrame.ValueChanged += ChangeAvatarFrame;
        ChangeAvatarFrame();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The null check covers the case where no model was ever injected, since unsubscribing
        // would otherwise throw.
        if (GamestateModel != null)
        {
            GamestateModel.ActiveCollectible.AvatarFrame.ValueChanged -= ChangeAvatarFrame;
        }
    }

    public void ChangeAvatarFrame()
    {
        var avatarFrame = GamestateModel.ActiveCollectible.AvatarFrame.Value;
        LoadAvatarFor(avatarFrame);
    }

    public void LoadAvatarFor(string assetName)
    {
        // An empty id leaves the current sprite in place instead of clearing it.
        if (assetName != string.Empty)
        {
            var packFrame = BilliardsAssetManager.GetByName<Sprite>(assetName);
            AvatarFrameImage.sprite = packFrame;
        }
    }
}
