/*
 * Holds four balances (gamechips, gold, hearts and reward points), each a NotifiableValue<long>
 * starting at zero. The public setters allow a whole wrapper to be replaced, and anything still
 * holding the old instance will not see the new one.
 */
using Assets.Scripts.Billiards.App.Services.TableService;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Models
{
    public class InGameCurrency
    {
        public InGameCurrency()
        {
            Gamechips = new NotifiableValue<long>(0);
            Gold = new NotifiableValue<long>(0);
            Hearts = new NotifiableValue<long>(0);
            RewardPoints = new NotifiableValue<long>(0);
        }

        public NotifiableValue<long> Gamechips { get; set; }
        public NotifiableValue<long> Gold { get; set; }
        public NotifiableValue<long> Hearts { get; set; }
        public NotifiableValue<long> RewardPoints { get; set; }
    }
}
