/*
 * Wires table signals to the sound system. Low time starts the ticking sound and a timeout stops
 * it. The results signal plays the win or lose clip chosen by its flag, and level up plays its own
 * clip.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Registers the multiplayer sound listeners: the low-time ticking, the results and the level
    /// up. Running it again adds duplicate listeners.
    /// </summary>
    public class MapMulitplayerTableSoundsCommand : Command
    {
        [Inject]
        public SoundSystem SoundSystem { get; set; }

        [Inject]
        public LowTimeSignal LowTimeSignal { get; set; }

        [Inject]
        public TimeoutSignal TimeoutSignal { get; set; }

        [Inject]
        public PlayResultsSoundSignal PlayResultsSoundSignal { get; set; }

        [Inject]
        public PlayLevelUpSoundSignal PlayLevelUpSoundSignal { get; set; }

        public override void Execute()
        {
            LowTimeSignal.AddListener(SoundSystem.PlayLowTimeSound);
            TimeoutSignal.AddListener(SoundSystem.StopLowTimeSound);
            // The clip names must match sounds the sound system knows. The flag is true for the
            // winner.
            PlayResultsSoundSignal.AddListener(isWinner => SoundSystem.PlaySound(isWinner ? "game_win" : "game_lose"));
            PlayLevelUpSoundSignal.AddListener(() => SoundSystem.PlaySound("level_up"));
        }
    }
}
