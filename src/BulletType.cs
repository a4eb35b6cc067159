//子弹类型
public enum BulletType
{
    /// <summary>
    /// Values run 0 to 2 in declaration order from here.
    /// </summary>
    CannonBullet,
    AircraftBullet,
    AirDefenseArtilleryBullet,
}
