namespace Assets.Scripts.Common.Helpers
{
    public interface IInputable
    { 
        void MouseUp();

        /// <summary>
        /// Separate from MouseUp so a release off the object can be handled apart.
        /// </summary>
        void MouseUpOutside();

        void MouseDown();

        void MouseDrag();
    }
}
