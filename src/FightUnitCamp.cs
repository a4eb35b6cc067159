//阵营
public enum FightUnitCamp
{
    /// <summary>
    /// CampA is 0, the default value of a FightUnitCamp field.
    /// </summary>
    CampA,
    CampB,
}
