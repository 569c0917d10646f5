namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
    public interface ICanShow
    {
        /// <summary>
        /// Implementers supply the whole rule; the interface fixes only a boolean answer.
        /// </summary>
        bool CanShow();
    }
}
