using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Avatars.Services
{
    /// <summary>
    /// The names of the default avatars, by avatar index, read once from the avatar_names.json
    /// resource (a JSON array of strings).
    /// </summary>
    public class AvatarNames
    {
        private static AvatarNames instance;

        public static AvatarNames Instance
        {
            get { return instance ?? (instance = new AvatarNames()); }
        }

        public List<string> Names { get; private set; }

        private AvatarNames()
        {
            Names = new List<string>();
            foreach (var name in new JSON(Resources.Load<TextAsset>("avatar_names").text).list)
            {
                Names.Add(name.str);
            }
        }
    }
}
