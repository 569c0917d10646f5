/*
 * ITextFormater that breaks text longer than ten characters onto two lines at its first space.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
    public class SplitTextFormatter : ITextFormater
    {

        public SplitTextFormatter()
        {
        }

        public string Format(string preformat)
        {
            string text = preformat;
            const int endOfFirstLine = 10;
            int index;
            // Only the first space is used: "Play with friends" (17 characters) becomes "Play
            // \nwith friends"; text of ten characters or fewer, or with no space, is returned
            // unchanged.
            if (text.Length > endOfFirstLine && (index = text.IndexOf(' ')) != -1)
            {
                text = text.Insert(index + 1, "\n");
            }
            return text;
        }
    }
}
