namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public enum MoveModes
    {
        /// <summary>
        /// None is 0 and the default before any move mode is set.
        /// </summary>
        None,
        Wait,
        After
    }
}
