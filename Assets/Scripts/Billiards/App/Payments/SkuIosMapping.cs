/*
 * Translates between shop SKU bases and iOS product names through a fixed table of coin and gold
 * packs built in the static constructor. GetMapping tries the value as given, then lower-cased,
 * and otherwise returns the input unchanged. GetReverseMapping returns the key whose name matches,
 * or else the input upper-cased.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Billiards.App.Payments
{
    public static class SkuIosMapping
    {
        static Dictionary<string, string> mapping;

        static SkuIosMapping()
        {
            mapping = new Dictionary<string, string>();
            mapping["coins_item_1"] = "COINS_PACK_1";
            mapping["coins_item_2"] = "COINS_PACK_2";
            mapping["coins_item_3"] = "COINS_PACK_3";
            mapping["coins_item_4"] = "COINS_PACK_4";
            mapping["coins_item_5"] = "COINS_PACK_5";
            mapping["coins_item_6"] = "COINS_PACK_6";

            mapping["gold_item_1"] = "GOLD_PACK_1";
            mapping["gold_item_2"] = "GOLD_PACK_2";
            mapping["gold_item_3"] = "GOLD_PACK_3";
            mapping["gold_item_4"] = "GOLD_PACK_4";
            mapping["gold_item_5"] = "GOLD_PACK_5";
            mapping["gold_item_6"] = "GOLD_PACK_6";

        }

        /// <summary>
        /// Example: "COINS_ITEM_2" misses, its lower-case form "coins_item_2" hits and yields
        /// "COINS_PACK_2", while "other" comes back as "other".
        /// </summary>
        public static string GetMapping(string value)
        {
            if (mapping.ContainsKey(value))
            {
                return mapping[value];
            }
            else if (mapping.ContainsKey(value.ToLower()))
            {
                return mapping[value.ToLower()];
            }

            return value;
        }

        /// <summary>
        /// Example: "GOLD_PACK_3" yields "gold_item_3", and the unmatched "abc" yields "ABC".
        /// </summary>
        public static string GetReverseMapping(string value)
        {
            if (mapping.ContainsValue(value))
            {
                return mapping.First(x => x.Value == value).Key;
            }
            return value.ToUpper();
        }
    }
}
