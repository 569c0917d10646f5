/*
 * Wires sound effects to app signals. Execute adds listeners that play a click, a delayed jingle
 * for the welcome message and a whoosh whenever a window is shown. Replies to currency conversion
 * and to currency, item, table item and gacha purchases get a jingle, or an error sound when they
 * carry an error. The listeners stay on the signals after the command finishes.
 */
using Assets.Scripts.ActionPool.WelcomeScreen;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Utils;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Assets.Scripts.ActionPool.Currency.Signals;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class MapRootSoundsCommand : strange.extensions.command.impl.Command
    {
        [Inject] public SoundSystem SoundSystem { get; set; }
        [Inject] public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }
        [Inject] public OpenWelcomeMessageSignal OpenWelcomeMessageSignal { get; set; }
        [Inject] public OnCurrencyConvertResultSignal OnCurrencyConvertResultSignal { get; set; }
        [Inject] public OnBuyCurrencyMessageSignal OnBuyCurrencyMessageSignal { get; set; }
        [Inject] public OnBuyItemMessageSignal OnBuyItemMessageSignal { get; set; }
        [Inject] public OnBuyTableItemMessageSignal OnBuyTableItemMessageSignal { get; set; }
        [Inject] public ShowWindowSignal ShowWindowSignal { get; set; }
        [Inject] public OnBuyGachaBoxSignal OnBuyGachaBoxSignal { get; set; }

        public override void Execute()
        {
            PlayButtonClickSoundSignal.AddListener(() => { SoundSystem.PlaySound("click"); });

            OpenWelcomeMessageSignal.AddListener(() =>
            {
                // The jingle starts half a second after the welcome signal, through a DOTween
                // delayed call.
                DOVirtual.DelayedCall(0.5f, () => { SoundSystem.PlaySound("tc_jingle5"); });
            });

            OnCurrencyConvertResultSignal.AddListener((msg) => { PlayOnSucceed(msg, "tc_jingle5"); });
            OnBuyCurrencyMessageSignal.AddListener((msg) =>  { PlayOnSucceed(msg, "tc_jingle5"); });
            OnBuyItemMessageSignal.AddListener((msg) =>  { PlayOnSucceed(msg, "tc_jingle1"); });
            OnBuyTableItemMessageSignal.AddListener((msg) =>  { PlayOnSucceed(msg, "tc_jingle1"); });

            ShowWindowSignal.AddListener(wvo => { SoundSystem.PlaySound("tc_window_whoosh1"); });

            OnBuyGachaBoxSignal.AddListener(msg =>  { PlayOnSucceed(msg, "tc_jingle1"); });
        }

        private void PlayOnSucceed(string msg, string soundName)
        {
            // Each reply is parsed as JSON. Any error field, whatever its value, plays the wrong
            // sound instead of the given jingle.
            var msgJson = new JSON(msg);
            if (!msgJson.HasField("error"))
            {
                SoundSystem.PlaySound(soundName);
            }
            else
            {
                SoundSystem.PlaySound("wrong");
            }
        }
    }
}
