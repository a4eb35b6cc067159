/// <summary>
/// 标签。
/// </summary>
public class FightTags
{
    /// <summary>
    /// 啥也不是。
    /// </summary>
    public static readonly int None = 0;
    /// <summary>
    /// 飞机。
    /// </summary>
    public static readonly int Aircraft = 1 << 1;
    /// <summary>
    /// 航母。
    /// </summary>
    public static readonly int AircraftCarrier = 1 << 2;
    /// <summary>
    /// 雷达。
    /// </summary>
    public static readonly int Radar = 1 << 3;
    /// <summary>
    /// 加农炮。
    /// </summary>
    public static readonly int Cannon = 1 << 4;
    /// <summary>
    /// 防空火炮。
    /// </summary>
    public static readonly int AirDefenseArtillery = 1 << 5;

    /// <summary>
    /// 所有定义。
    /// </summary>
    public static readonly int All = Aircraft | AircraftCarrier | Radar | Cannon | AirDefenseArtillery;
}
