//战斗单元的类型, 值为 FightTags 中对应的位
public enum FightUnitType
{
    Aircraft = 1,
    AircraftCarrier = 2,
    Radar = 3,
    Cannon = 4,
    AirDefenseArtillery = 5,
}
