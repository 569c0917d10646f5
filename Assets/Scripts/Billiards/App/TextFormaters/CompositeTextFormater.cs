/*
 * Chains formatters: Format passes the text through each one in the order given, each getting the
 * previous output, and returns the input unchanged when there are none.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.TextFormaters
{
    public class CompositeTextFormater : ITextFormater
    {   
        IEnumerable<ITextFormater> formaters;

        public CompositeTextFormater(params ITextFormater[] formaters)
        {
            this.formaters = formaters;
        }

        public string Format(string preformat)
        {
            string result = preformat;
            foreach (var formater in formaters)
            {
                result = formater.Format(result);
            }

            return result;
        }
    }
}
