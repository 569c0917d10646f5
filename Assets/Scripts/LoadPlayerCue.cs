/*
 * Applies the player's currently active cue to this object's CueChanger on Start.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Common.Helpers;

public class LoadPlayerCue : StrangeBehaviour
{
    private CueChanger CueChanger;

    [Inject]
    public PlayerGamestateModel PlayerGamestateModel { get; set; }

    protected override void Start()
    {
        base.Start();
        // The cue comes from the player's active collectible. A CueChanger must be on the same
        // GameObject.
        GetComponent<CueChanger>().SetCue(PlayerGamestateModel.ActiveCollectible.ActiveCue.Value);
    }

}
