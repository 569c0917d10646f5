/*
 * Subclass of PlayerSocialModel that adds no members, giving friend entries their own type.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Models;
using Gamedesire.SGS;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class FriendSocialModel : PlayerSocialModel
    {
        public FriendSocialModel()
        {
        }
    }
}
