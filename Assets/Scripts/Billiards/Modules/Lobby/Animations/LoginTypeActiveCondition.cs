using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Animations
{
    /// <summary>
    /// Serializable so Unity can save it in component fields.
    /// </summary>
    [System.Serializable]
    public struct LoginTypeActiveCondition
    {
        public InOutAnimation AnimatedObject;
        public List<LoginTypes> DeactivateOnLoginTypes;
    }
}
