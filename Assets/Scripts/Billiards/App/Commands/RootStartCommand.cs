/*
 * Runs at application start. It initializes the vocabulary with the device locale, starts the
 * coroutine runner, spawns the loading screen prefab with injection, and registers its instances
 * for binding.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class RootStartCommand : Command 
	{
		[Inject]
		public IVocabularyService VocabularyService{ get; set; }

		[Inject]
		public IInjector Injector { get; set; }
		
		[Inject]
		public RootContext rootContext {get;set;}

        [Inject]
        public ICoroutineRunner coroutineRunner { get; set; }

		public override void Execute()
		{
            VocabularyService.Initialize(Globalization.GetLocale());
            coroutineRunner.Init();

            GameObject go = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/AssetManager/LoadingScreen"), Injector);
            // Places the loading screen at its parent's origin.
            go.transform.localPosition = new Vector3(0, 0, 0);
            GameObjectHelper.BindInstances(go);

			// Logging is switched off only after the setup above, so messages from those calls can
			// still be logged.
			Debug.logger.logEnabled = false;
		}
	}
}
