/// <summary>
/// The lane a car drives in.
/// </summary>
public enum CarPositionType
{
    Left,
    Middle,
    Right,
}
