namespace Assets.Scripts.Billiards.Modules.Lobby.Animations
{
    /// <summary>
    /// Values run 0 to 3; LEFT is the default for an unset field.
    /// </summary>
    public enum AnimationDirection
    {
        LEFT,
        RIGHT,
        UP,
        DOWN
    }

}
