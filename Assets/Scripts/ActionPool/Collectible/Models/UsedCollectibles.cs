/*
 * Keeps the ids of collectibles the player has already seen. They are loaded from PlayerPrefs on
 * construction as one semicolon-separated string and written back only when Save or Clear is
 * called. Add raises OnAddNewItem only for ids not already present, and the badge controllers use
 * that event to refresh.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.ActionPool.Collectible;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Collectible.Models
{
    public class UsedCollectibles
    {
        public Action OnAddNewItem;

        const string SAVE_USED_COLLECTIBLES = "SaveUsedCollectibles";

        private List<string> Used = new List<string>();

        public UsedCollectibles()
        {
            string str = PlayerPrefs.GetString(SAVE_USED_COLLECTIBLES);
            // A missing key reads as an empty string, and splitting it yields one empty id in the
            // list.
            Used.AddRange(str.Split(';'));
        }

        public void Add(string id)
        {
            // Duplicates are ignored, so the list and the saved string hold each id once.
            if (!Used.Contains(id))
            {
                Used.Add(id);
                if (OnAddNewItem != null)
                {
                    OnAddNewItem();
                }
            }
        }

        public bool IsUsed(string id)
        {
            return Used.Contains(id);
        }

        public List<CollectibleItemConfigModel> IsNotUsed(List<CollectibleItemConfigModel> listId)
        {
            var list = new List<CollectibleItemConfigModel>();
            foreach (var id in listId)
            {
                if (!IsUsed(id.id))
                {
                    list.Add(id);
                }
            }
            return list;
        }

        public void Save()
        {
            // Persists the ToString form; for example, the ids cue1 and ball2 become "cue1;ball2".
            PlayerPrefs.SetString(SAVE_USED_COLLECTIBLES, ToString());
        }

        public void Clear()
        {
            Used.Clear();
            // Clears memory and storage together, without raising OnAddNewItem.
            PlayerPrefs.SetString(SAVE_USED_COLLECTIBLES, string.Empty);
        }

        public override string ToString()
        {
            string result = string.Empty;

            if (Used.Count > 0)
            {
                result = Used[0];
            }

            for (int i = 1; i < Used.Count; i++)
            {
                result = result + ";" + Used[i];
            }

            return result;
        }
    }
}
