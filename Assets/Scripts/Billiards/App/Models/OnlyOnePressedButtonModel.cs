/*
 * Holds two notifiable GameObject slots, a pressed button and a released button, both null at
 * start.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class OnlyOnePressedButtonModel
    {
        public NotifiableValue<GameObject> ButtonPressed { get; set; }
        public NotifiableValue<GameObject> ButtonReleased { get; set; }

        public OnlyOnePressedButtonModel()
        {
            ButtonPressed = new NotifiableValue<GameObject>(null);
            ButtonReleased = new NotifiableValue<GameObject>(null);
        }
    }
}
