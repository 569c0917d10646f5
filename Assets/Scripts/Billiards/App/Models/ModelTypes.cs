/*
 * Enums for camera kinds, feature kinds and login kinds, plus a contract with one call that cleans
 * up a model.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum CameraTypes
    {
        SHOP_CAMERA,
        PROFILE_CAMERA
    }

    public enum FeatureType
    {
        PROGRESSIVE_BONUS,
        SCRATCH_CARDS,
        GUEST_CONVERT_PROPOSAL,
        INSTANT_CONCEDE,
        SPECIAL_OFFERS,
        SHOP_TOOLTIP
    }

    public interface IModelCleaner
    {
        void CleanUpModel();
    }

    /// <summary>
    /// Only 0, 1 and 4 are defined, so casting 2 or 3 gives a value that matches no member.
    /// </summary>
    public enum LoginTypes
    {
        NONE = 0,
        FAKE = 1,
        GUEST = 4
    }
}
