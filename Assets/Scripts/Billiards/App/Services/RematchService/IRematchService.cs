/*
 * Contract with one parameterless call that requests a rematch.
 */
namespace Assets.Scripts.Billiards.App.Services.RematchService
{
    public interface IRematchService
    {
        void Rematch();
    }
}
