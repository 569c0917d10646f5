/*
 * ITextFormater that wraps the input between fixed prefix and suffix strings, then fills
 * placeholders from stored arguments.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
    public class AppendTextFormater : ITextFormater
    {
        private string BeforeText;
        private string AfterText;
        private object[] parameters;

        public AppendTextFormater(
            string BeforeText = "", 
            string AfterText = "",
            params object[] parameters)
        {
            this.BeforeText = BeforeText;
            this.AfterText = AfterText;
            this.parameters = parameters;
        }

        public string Format(string preformat)
        {
            // The joined text is used as a composite format string, so braces in any part count as
            // placeholders: "Win " + "{0} coins" + "!" with parameters {5} gives "Win 5 coins!"; a
            // placeholder with no matching argument makes string.Format throw.
            return string.Format(BeforeText + preformat + AfterText, parameters);
        }
    }
}
