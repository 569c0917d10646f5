namespace Assets.Scripts.Common.Helpers
{
    /// <summary>
    /// Internal, so only this assembly can implement or reference it.
    /// </summary>
    internal interface IInteractable
    {
        bool Interactable { get; set; }
    }
}
