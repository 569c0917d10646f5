namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public interface ISetPlayerModel
    {
        /// <summary>
        /// Set-only: implementers receive the model but expose no getter.
        /// </summary>
        PlayerInformationModel Model { set; }
    }
}
