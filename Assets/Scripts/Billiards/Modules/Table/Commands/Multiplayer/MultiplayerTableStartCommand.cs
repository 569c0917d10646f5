/*
 * Sets up a multiplayer table when play begins. It moves the app state machine to BEGIN_PLAY and
 * requests the opponent's profile. It then fills the two avatar models the table shows: local
 * player values come from PlayerGamestateModel and its social, collectible and statistics
 * sub-models, and opponent values come from what TableConnectionModel holds. Finally it gives
 * DragModel the IDragArea components of the two injected drag area objects.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Services.Player;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class MultiplayerTableStartCommand: Command
    {
        [Inject("Cue")]
        public GameObject PlayerCue { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject("DragBaseArea")]
        public GameObject BaseDragArea { get; set; }

        [Inject("DragArea")]
        public GameObject DragArea { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.BEGIN_PLAY);

            // The avatar fields below do not use the result of this call; the opponent's values
            // are read from TableConnectionModel instead.
            PlayerService.LoadPlayerProfile(TableConnectionModel.OpponentUserID);

            TableModel.ActuallCue = PlayerCue;

            // Each pair below sets the local player from PlayerGamestateModel and the opponent
            // from TableConnectionModel, writing through Value.
            PlayerAvatarModel.UserID.Value = PlayerGamestateModel.PlayerSocialModel.ID;
            OpponentAvatarModel.UserID.Value = TableConnectionModel.OpponentUserID;

            PlayerAvatarModel.Avatar.Value = PlayerGamestateModel.PlayerSocialModel.AvatarTexture;
            OpponentAvatarModel.Avatar.Value = TableConnectionModel.OpponentAvatarTexture;
			
			PlayerAvatarModel.AvatarFrame.Value = PlayerGamestateModel.ActiveCollectible.AvatarFrame.Value;
			OpponentAvatarModel.AvatarFrame.Value = TableConnectionModel.OpponentAvatarFrame;
			
			PlayerAvatarModel.AvatarView.Value = PlayerGamestateModel.ActiveCollectible.AvatarView.Value;
			OpponentAvatarModel.AvatarView.Value = TableConnectionModel.OpponentAvatarView;
            
            PlayerAvatarModel.Nickname.Value = PlayerGamestateModel.PlayerSocialModel.Nickname;
            OpponentAvatarModel.Nickname.Value = TableConnectionModel.OpponentNick;
            
            PlayerAvatarModel.Level.Value = PlayerGamestateModel.GameStatisticsModel.Level;
            // No opponent level is read from the connection model, so the opponent always shows
            // level 1.
            OpponentAvatarModel.Level.Value = 1;
            
            PlayerAvatarModel.Country.Value = PlayerGamestateModel.PlayerSocialModel.Country;
            OpponentAvatarModel.Country.Value = TableConnectionModel.OpponentCountry;

            // GetComponent returns null when the object has no IDragArea component, so both drag
            // area objects must carry one or DragModel ends up with null areas.
            DragModel.BaseDragArea = BaseDragArea.GetComponent<IDragArea>();
            DragModel.DragArea = DragArea.GetComponent<IDragArea>();
        }
        
    }
}
