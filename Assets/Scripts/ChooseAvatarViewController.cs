/*
 * Fills an avatar grid with every configured avatar view each time the object leaves its pool,
 * marks the one the player has equipped, and sizes the grid to fit. Spawning goes through
 * ChooseCollectibleItemGenerator; afterSpawnAction, if set, runs for each item after its active
 * controller is set up.
 */
using Assets.Scripts.ActionPool.ChooseCollectible.Generators;
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChooseAvatarViewController : StrangeBehaviour, IPoolableBehaviour
{
    [Inject]
    public ConfigModel ConfigModel { get; set; }
    
    [Inject]
    public PlayerGamestateModel PlayerGamestateModel { get; set; }

    [Inject]
    public PoolGlobal PoolGlobal { get; set; }
    
    [SerializeField]
    private GameObject AvatarPrefab;
    
    [SerializeField]
    private ChooseCollectibleItemGenerator CollectibleItemGenerator;

    [SerializeField]
    private ScrollRect scrollRect;

    public UnityAction<GameObject> afterSpawnAction;

    public void StartAfterPool()
    {
        GenerateAvatarsView();
    }

    //---------------------------------------------------------------------

    public void OnReturnToPool()
    {
    }

    //---------------------------------------------------------------------

    public void GenerateAvatarsView()
    {
        CollectibleItemGenerator.ChangeItems(ConfigModel.AvatarViews, AvatarPrefab, obj =>
            {
                // The prefab must have a ChooseCollectibleActiveController in its children, since
                // Init is called on the result without a null check.
                obj.GetComponentInChildren<ChooseCollectibleActiveController>()
                    .Init(PlayerGamestateModel.ActiveCollectible.AvatarView);
                if (afterSpawnAction != null)
                {
                    afterSpawnAction(obj);
                }
            }
        );

        CalculateHeight(ConfigModel.AvatarViews.Count);
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    // --------------------------------------------------

    private void CalculateHeight(int count)
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        GridLayoutGroup gridLayoutGroup = GetComponent<GridLayoutGroup>();
        // Example: width 500 with cells 150 wide and tall and spacing 10 fits floor(500 / 160) = 3
        // per row; Max keeps at least one per row when the width is under one cell. Seven items
        // give 3 rows, times 150 + 10, so 480.
        float lineCount = Mathf.Max(1f, Mathf.Floor(rectTransform.rect.width / (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x)));
        // Rows are count divided by per row, rounded up. Example: 10 items at 3 per row gives
        // 4.
        lineCount = Mathf.Ceil(count / lineCount);
        lineCount *= (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineCount);
    }
}
