/*
 * An initializer that puts its serialized sprite on the Image of a spawned lobby button.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class LobbyButtonImage : StrangeBehaviour, IInitializer
{
    [SerializeField]
    private Sprite buttonImage;

    public int InitializeOrder
    {
        get
        {
            return 0;
        }
    }

    public void Initialize(GameObject spawnedObject)
    {
        LobbyButton button = spawnedObject.GetComponent<LobbyButton>();
        button.GetComponent<Image>().sprite = buttonImage;
    }
}
