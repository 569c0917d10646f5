/*
 * Initializer run on a spawned object. It finds the first AvatarFrameController in that object's
 * hierarchy, injects it, and has it load the opponent's avatar frame from the table connection. It
 * then destroys that component alone, leaving its game object in place.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Models;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public class LoadAvatarFrameOpponentSelector : StrangeBehaviour, IInitializer
    {
        public LoadAvatarFrameOpponentSelector()
        {
        }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        [Inject]
        public IInjector Injector { get; set; }

        public System.Int32 InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            AvatarFrameController model = spawnedObject.GetComponentInChildren<AvatarFrameController>();
            Injector.Inject(model);
            model.LoadAvatarFor(TableConnectionModel.OpponentAvatarFrame);
            GameObject.Destroy(model);
        }
    }
}
