namespace Assets.Scripts.Billiards.App.WindowManager
{
    /// <summary>
    /// Implicit values run 0 to 3 in declaration order; reordering renumbers them.
    /// </summary>
    public enum Side
    {
        LEFT,
        TOP,
        RIGHT,
        BOTTOM
    }
}
