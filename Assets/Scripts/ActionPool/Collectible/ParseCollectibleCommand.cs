/*
 * Runs on GameConfigResultSignal, as CollectibleContextConfig binds it, and rebuilds the
 * ConfigModel's four collectible lists from the reply's table_items object. Each list is cleared
 * first, so a repeated reply replaces entries rather than appending to them. Each sub-array is
 * then parsed into CollectibleItemConfigModel entries tagged with the type that array stands for.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.ActionPool.Collectible
{
    public class ParseCollectibleCommand : Command
    {
        [Inject]
        public JSON jsonData { set; get; }

        [Inject]
        public ConfigModel ConfigModel { set; get; }

        public override void Execute()
        {
            ParseTableItems(jsonData);
        }

        void ParseTableItems(JSON data)
        {
            ConfigModel.AvatarViews.Clear();
            ConfigModel.AvatarFrames.Clear();
            ConfigModel.BallsView.Clear();
            ConfigModel.CueView.Clear();
            JSON tableItems = data["table_items"];

            ConfigModel.CueView.AddRange(ParseList(tableItems["cue_view"], CollectibleType.CUE));
            ConfigModel.AvatarFrames.AddRange(ParseList(tableItems["avatar_frame"], CollectibleType.AVATAR_FRAME));
            ConfigModel.AvatarViews.AddRange(ParseList(tableItems["avatar_view"], CollectibleType.AVATAR_VIEW));
            ConfigModel.BallsView.AddRange(ParseList(tableItems["balls_view"], CollectibleType.BALL_MATERIAL));
        }

        private List<CollectibleItemConfigModel> ParseList(JSON listObject, CollectibleType type)
        {
            var list = new List<CollectibleItemConfigModel>();
            // Each element becomes one entry, kept in array order; an empty array gives an empty
            // list.
            foreach (JSON config in listObject.list)
            {
                var cue = new CollectibleItemConfigModel();
                cue.id = config["id"].str;
                // Price, order and hidden fall back to 0, 0 and false when absent; order is read
                // from the order_value key.
                cue.price = config.GetInt("price", 0);
                cue.order = config.GetInt("order_value", 0);
                cue.hidden = config.GetBool("hidden", false);
                cue.Type = type;
                cue.currency = config["currency"].str;
                list.Add(cue);
            }

            return list;
        }
    }
}
