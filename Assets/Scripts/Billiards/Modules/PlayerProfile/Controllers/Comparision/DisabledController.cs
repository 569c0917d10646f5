/*
 * Shows or hides its own GameObject according to NotForMyPlayer's visibility result.
 */
namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
    public class DisabledController : NotForMyPlayer
    {
        protected override void Action(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
