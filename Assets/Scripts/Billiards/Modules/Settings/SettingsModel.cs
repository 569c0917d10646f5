using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    /// <summary>
    /// The player's settings, as the game state carries them.
    /// </summary>
    public class SettingsModel
    {
        public NotifiableValue<bool> ChatEnabled = new NotifiableValue<bool>(true);
        public NotifiableValue<bool> MusicEnabled = new NotifiableValue<bool>(true);
        public NotifiableValue<bool> SoundEnabled = new NotifiableValue<bool>(true);
        public NotifiableValue<bool> AutoReconnectEnabled = new NotifiableValue<bool>(false);
    }
}
