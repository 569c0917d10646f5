/*
 * Contract with two parameterless calls, one to find a game and one to leave finding it.
 */
namespace Assets.Scripts.Billiards.App.Services.FindGame
{
    public interface IFindGameService
    {
        void FindGame();
        void FindGameExit();
    }
}
