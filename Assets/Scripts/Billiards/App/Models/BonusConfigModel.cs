/*
 * Settable bonus settings: coin bonus delay and amount, and scratchcard bonus delay, all zero
 * until assigned.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public class BonusConfigModel
    {
        public BonusConfigModel()
        {
        }

        public long CoinsBonusDelay { get; set; }

        public int CoinsBonusAmount { get; set; }

        public long ScratchcardsBonusDelay { get; set; }
    }
}
