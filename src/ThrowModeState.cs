/// <summary>
/// Values of UIManager.ThrowMode. BoardCanvas treats 1 as the target circle and 2 as throw on
/// press; JOYSTICK is the drag-and-release mode.
/// </summary>
public static class ThrowModeState
{
    public const int JOYSTICK = 0;
}
