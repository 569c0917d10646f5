/*
 * Holds the table level the player has chosen. It loads that level's description text from
 * Resources, using a path built from the level's integer value.
 */
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Models
{
    public class ChooseLevelModel
    {
        public LevelType ActualLevel;

        public string GetDescriptionForActualLevel()
        {
            return GetDescriptionForLevel(ActualLevel);
        }

        public static string GetDescriptionForLevel(LevelType type)
        {
            var name = GetFileNameForLevel(type);
            // The file is loaded from a Resources folder. For a level whose value is 2, the path
            // is "TableDescription/table_2".
            TextAsset textFile = Resources.Load<TextAsset>(name);
            return textFile.text;
        }

        public static string GetFileNameForLevel(LevelType type)
        {
            var fileName = "table_" + ConvertToInt(type);
            return "TableDescription/" + fileName;
        }

        public static int ConvertToInt(LevelType type)
        {
            return (int)type;
        }
    }
}
