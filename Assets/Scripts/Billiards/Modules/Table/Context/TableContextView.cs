using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    /// <summary>
    /// The root of a table scene. CreateContext builds the table's context from the configurators
    /// of its game type, then spawns the scene's sub-prefabs in it and starts it.
    /// </summary>
    public class TableContextView : ContextView
    {
        /// <summary>
        /// The scene objects that the table's scripts inject by name.
        /// </summary>
        private static readonly string[] NamedSceneObjects = { "TableCamera", "AimArea", "Cue", "DragArea", "DragBaseArea", "Light", "BallsContainer" };

        public TypeOfGame TypeOfGame;

        /// <summary>
        /// Injected by the app before CreateContext, and again by the table's context.
        /// </summary>
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public void CreateContext()
        {
            var configurators = new List<AbstractContextConfigurator> { new SharedTableConfigurator() };
            if (TypeOfGame == TypeOfGame.MULTIPLAYER)
            {
                configurators.Add(new MultiplayerConfigurator());
                if (TableConnectionModel.IsTournament)
                    configurators.Add(new CupConfigurator());
            }
            else
            {
                configurators.Add(TypeOfGame == TypeOfGame.TUTORIAL ? new TutorialConfigurator() : new SingleplayerConfigurator());
            }
            context = new ConfigurableMVCSContext(this, OnStartContext, configurators);
        }

        private void OnStartContext(ConfigurableMVCSContext context)
        {
            GameObjectHelper.InjectAndSpawnSubPrefabs(gameObject, context.injectionBinder.injector);
            BindSceneObjects(gameObject);
            context.injectionBinder.GetInstance<TableContextStartSignal>().Dispatch();
        }

        /// <summary>
        /// Binds the named scene objects under root in the table's context.
        /// </summary>
        public void BindSceneObjects(GameObject root)
        {
            var binder = ((MVCSContext)context).injectionBinder;
            foreach (var child in root.GetComponentsInChildren<Transform>(true))
                if (Array.IndexOf(NamedSceneObjects, child.name) >= 0)
                    binder.Bind<GameObject>().ToValue(child.gameObject).ToName(child.name);
        }
    }
}
