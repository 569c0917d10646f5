/*
 * Contract of three parameterless scratch-card calls: get one, request a charge and request an
 * award.
 */
namespace Assets.Scripts.Billiards.App.Services.Item
{
    public interface IItemService
    {
        void GetScratchCard();
        void RequestScratchcardCharged();
        void RequestScratchcardAward();
    }
}
