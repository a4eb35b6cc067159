/// <summary>
/// Shared z depths for the background, traffic cars and player car.
/// </summary>
public class GlobalZValues
{
    public static float BackGroundZ;
    public static float CarZ = -1.0f;
    public static float PlayerCarZ = -2.0f;
}
