/// <summary>
/// Contract for any object with a readable and writable Paused flag.
/// </summary>
public interface IPauseable
{
    bool Paused { get; set; }
}
