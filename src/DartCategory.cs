/// <summary>
/// Number of darts in a finish. _3DartsDB names the three-dart table, the same one as Three.
/// </summary>
public enum DartCategory
{
    One,
    Two,
    Three,
    _3DartsDB = Three
}
