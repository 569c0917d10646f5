/*
 * Contract that maps one preformatted string to a formatted string.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
    public interface ITextFormater
    {
        string Format(string preformat);
    }
}
