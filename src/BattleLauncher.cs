using UnityEngine;

//航母对战 的启动
//两个阵营 各一艘航母, 每艘配 雷达, 火炮, 防空火炮, 飞机, 然后都切换到 战斗模式
public class BattleLauncher : MonoBehaviour
{
    void Start()
    {
        AircraftCarrier carrierA = createAircraftCarrier(FightUnitCamp.CampA, new Vector3(-30, 0, 0));
        AircraftCarrier carrierB = createAircraftCarrier(FightUnitCamp.CampB, new Vector3(30, 0, 0));

        carrierA.changeToBattleMode();
        carrierB.changeToBattleMode();
    }

    protected AircraftCarrier createAircraftCarrier(FightUnitCamp camp, Vector3 position)
    {
        FightUnitFactory factory = Singleton<FightUnitFactory>.getSingleton();

        AircraftCarrier carrier = factory.createFightUnit(FightUnitType.AircraftCarrier, 0) as AircraftCarrier;
        // The camp is set before AddFightUnit, which copies it to each unit.
        carrier.Camp = camp;
        carrier.Position = position;

        // Positions 0..3 are the carrier's nodes Cube1..Cube4.
        carrier.AddFightUnit(factory.createFightUnit(FightUnitType.Radar, 0), 0);
        carrier.AddFightUnit(factory.createFightUnit(FightUnitType.Cannon, 0), 1);
        carrier.AddFightUnit(factory.createFightUnit(FightUnitType.AirDefenseArtillery, 0), 2);
        carrier.AddFightUnit(factory.createFightUnit(FightUnitType.Aircraft, 0), 3);

        return carrier;
    }
}
