/*
 * Holds a single NotifiableValue<bool> named Block, initialised to false.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Models
{
    public class BlockInputModel
    {
        public NotifiableValue<bool> Block;
        public BlockInputModel()
        {
            Block = new NotifiableValue<bool>(false);
        }
    }
}
