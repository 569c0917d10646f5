/*
 * Anchor enums for horizontal and vertical placement, string constants naming AppsFlyer events for
 * registration and purchase, and a contract exposing a notifiable active flag.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public enum AnchorHorizontal
    {
        LEFT,
        CENTER,
        RIGHT
    }

    public enum AnchorVertical
    {
        TOP,
        CENTER,
        BOTTOM
    }

    public static class AppsFlyerEvents
    {
        public const string AF_COMPLETE_REGISTRATION = "af_complete_registration";
        public const string AF_PURCHASE = "af_purchase";
    }

    public interface IButtonActive
    {
        NotifiableValue<bool> IsActive { get; }
    }
}
