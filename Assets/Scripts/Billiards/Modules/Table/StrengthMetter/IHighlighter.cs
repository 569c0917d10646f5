namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
    internal interface IHighlighter
    {
        void highlight();

        void dehighlight();

        /// <summary>
        /// Overload taking a duration; the parameterless dehighlight leaves timing to the
        /// implementer.
        /// </summary>
        void dehighlight( float duration );
    }
}
