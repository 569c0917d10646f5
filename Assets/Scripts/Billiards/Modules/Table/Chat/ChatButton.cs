/*
 * A chat button that toggles ChatModel.IsOpened and plays a click sound when clicked, and stays
 * active only while chat is enabled in the settings. StartAfterPool subscribes to
 * SettingsModel.ChatEnabled and applies its current value at once; OnReturnToPool unsubscribes.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
	public class ChatButton : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

		[Inject]
        public ChatModel ChatModel { get; set; }

		#region IPoolableBehaviour implementation

		public void StartAfterPool()
		{
			this.SettingsModel.ChatEnabled.ValueChanged += this.onDisabledChanged;
			onDisabledChanged();
		}

		public void OnReturnToPool()
		{
			this.SettingsModel.ChatEnabled.ValueChanged -= this.onDisabledChanged;
		}

		#endregion

        private void onDisabledChanged()
        {
			// The subscription stays in place while the object is inactive, so re-enabling chat
			// shows the button again.
			gameObject.SetActive(SettingsModel.ChatEnabled);
        }


		#region Inject

		[Inject]
        public SettingsModel SettingsModel { get; set; }


		#endregion

		public void OpenChat()
		{
            this.ChatModel.IsOpened.Value = !this.ChatModel.IsOpened.Value;
            PlayButtonClickSoundSignal.Dispatch();
		}
	}
}
