/*
 * ITextFormater that returns its input in upper case.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
    public class ToUpperFormater : ITextFormater
    {
        public ToUpperFormater()
        {
        }

        public string Format(string preformat)
        {
            // ToUpper follows the current culture's casing rules.
            return preformat.ToUpper();
        }
    }
}
