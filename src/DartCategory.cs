/// <summary>
/// Number of darts in a finish.
/// </summary>
public enum DartCategory
{
    One,
    Two,
    Three
}
