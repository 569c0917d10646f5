namespace Assets.Scripts.Billiards.Modules.Scratch
{
    /// <summary>
    /// One prize a scratch card can reveal.
    /// </summary>
    public class ScratchReward
    {
        public int Quantity { get; private set; }

        public ScratchReward(int quantity)
        {
            Quantity = quantity;
        }
    }
}
