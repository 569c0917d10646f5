/*
 * Observable state of the strength metter: whether it is used, active and visible. All three start
 * false, and listeners on each NotifiableValue can react when other table code sets them.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.General.Numbers;
using strange.extensions.mediation.impl;
using Assets.Scripts.Billiards.Modules.Table;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class StrengthMetterModel
    {
        public NotifiableValue<bool> IsUsed { get; set; }
        public NotifiableValue<bool> IsActive { get; set; }
        public NotifiableValue<bool> IsVisible { get; set; }
    
        public StrengthMetterModel()
        {
            IsUsed = new NotifiableValue<bool>(false);
            IsActive = new NotifiableValue<bool>(false);
            IsVisible = new NotifiableValue<bool>(false);
        }
    }
}
