/*
 * Writes the local player's social ID into the Text on this object once at Start; prefixing an
 * empty string converts the ID to text.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;


public class LoadPlayerIDToText : StrangeBehaviour
{
    [Inject]
    public PlayerGamestateModel PlayerGamestateModel { get; set; }

    protected override void Start()
    {
        base.Start();
        GetComponent<Text>().text = string.Empty + PlayerGamestateModel.PlayerSocialModel.ID;
    }
}
