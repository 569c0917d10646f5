/// <summary>
/// Classifies screen width as WIDE or NARROW, with WIDE as the default value 0.
/// </summary>
public enum ScreenWidthClassification
{
    WIDE,
    NARROW
}
