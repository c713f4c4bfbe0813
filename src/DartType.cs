/// <summary>
/// The kind of board section a dart lands in. A Dart's value is the score, so a Double 20 is 40.
/// </summary>
public enum DartType
{
    Single,
    Double,
    Triple,
    SBull,
    Bull
}
