/*
 * Exercises the battle code through the factory, the carrier's radar callbacks and the scene
 * runner. It checks unit states, targets, positions, head-bar texts and console output. make
 * builds a unit through the shared FightUnitFactory singleton, then sets its camp and position.
 * The tests then either let BattleLauncher play a whole battle frame by frame, or call carrier
 * methods directly and run frames so that timed steps such as sinking can finish.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// FightUnitFactory keeps every unit ever made, so each test works far from where the others do.
public class BattleTests
{
    static FightUnitFactory factory
    {
        get { return Singleton<FightUnitFactory>.getSingleton(); }
    }

    /// <summary>
    /// Camp and position are set after creation, so the caller decides which side a unit fights for
    /// and where it stands.
    /// </summary>
    static FightUnit make(FightUnitType type, FightUnitCamp camp, Vector3 position)
    {
        FightUnit unit = factory.createFightUnit(type, 0);
        unit.Camp = camp;
        unit.Position = position;
        return unit;
    }

    [Fact]
    public void LauncherBattleEndsWithTheCarrierWhoseCrewIsAllDownSunk()
    {
        SceneRunner.clear();
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        AircraftCarrier sunk = null;
        try
        {
            new GameObject("Battle").AddComponent<BattleLauncher>();
            // Stops at the first frame on which any carrier reports Sunk. The 6000-frame cap makes
            // a battle that never ends fail on Assert.NotNull instead of looping forever.
            for (int frame = 0; frame < 6000 && sunk == null; frame++)
            {
                SceneRunner.runFrame();
                sunk = Object.FindObjectsOfType<AircraftCarrier>().FirstOrDefault(c => c.State == "Sunk");
            }
            // Extra frames let the sinking carrier finish its descent, which the y of -5 below
            // checks.
            SceneRunner.runFrames(300);
        }
        finally
        {
            Console.SetOut(stdout);
        }

        Assert.NotNull(sunk);
        // The crew is every other unit of the sunk carrier's camp in the scene; all four must be
        // at or below zero HP.
        FightUnit[] crew = Object.FindObjectsOfType<FightUnit>().Where(u => u.Camp == sunk.Camp && !(u is AircraftCarrier)).ToArray();
        Assert.Equal(4, crew.Length);
        Assert.All(crew, u => Assert.True(u.CurrentHp <= 0));
        Assert.Equal(-5f, sunk.Position.y, 2);
        string[] bars = Object.FindObjectsOfType<HeadBar>().Select(b => b.GetComponent<Text>().text).ToArray();
        // There is one head bar per unit in the scene, and at least the four fallen crew show
        // 0/100.
        Assert.Equal(8, bars.Length);
        Assert.True(bars.Count(t => t == "0/100") >= 4);

        string text = log.ToString();
        foreach (string line in new[] { "Shoot --> CampA Cannon", "Shoot --> CampB AirDefenseArtillery",
            "Shoot --> CampA Aircraft", "flyToTarget -->", "complete -------", "Sink -->" })
        {
            Assert.Contains(line, text);
        }
        // Any exception text printed into the battle log fails the test.
        Assert.DoesNotContain("Exception", text);
    }

    [Fact]
    public void CarrierTakesTheFirstReportOnlyAndSinksWhenItsCrewIsDown()
    {
        SceneRunner.clear();
        AircraftCarrier carrier = (AircraftCarrier)make(FightUnitType.AircraftCarrier, FightUnitCamp.CampA, new Vector3(5000, 0, 0));
        AircraftCarrier enemy = (AircraftCarrier)make(FightUnitType.AircraftCarrier, FightUnitCamp.CampB, new Vector3(5000, 0, 100));
        // Nearer, so the radar reports this one on every tick.
        AircraftCarrier other = (AircraftCarrier)make(FightUnitType.AircraftCarrier, FightUnitCamp.CampB, new Vector3(5050, 0, 0));
        FightUnit radar = factory.createFightUnit(FightUnitType.Radar, 0);
        FightUnit aircraft = factory.createFightUnit(FightUnitType.Aircraft, 0);
        carrier.AddFightUnit(radar, 0);
        carrier.AddFightUnit(aircraft, 1);

        // Before battle mode the carrier ignores radar reports: it stays Idle with no target.
        carrier.onRadarFoundTarget(enemy);
        Assert.Equal("Idle", carrier.State);
        Assert.Null(carrier.Target);

        carrier.changeToBattleMode();
        Assert.Equal("Searching", carrier.State);
        // In Searching the first report wins, and the later report of the nearer carrier is
        // ignored. The direction runs from (5000,0,0) toward the enemy at (5000,0,100), which is
        // +z, Vector3.forward.
        carrier.onRadarFoundTarget(enemy);
        carrier.onRadarFoundTarget(other);
        Assert.Equal("Battle", carrier.State);
        Assert.Same(enemy, carrier.Target);
        Assert.Equal(Vector3.forward, carrier.Direction);
        // Entering Battle also moves the aircraft the carrier holds into BattleIdle.
        Assert.Equal("BattleIdle", aircraft.State);

        // Ten frames of radar ticks reporting the nearer carrier still leave the first target in
        // place.
        SceneRunner.runFrames(10);
        Assert.Equal("Battle", carrier.State);
        Assert.Same(enemy, carrier.Target);

        // Zero and negative HP both count as down. With both crew down, 300 frames let the carrier
        // reach Sunk and sink to y -5.
        radar.CurrentHp = 0;
        aircraft.CurrentHp = -10;
        SceneRunner.runFrames(300);
        Assert.Equal("Sunk", carrier.State);
        Assert.Equal(-5f, carrier.Position.y, 2);
    }

    [Fact]
    public void NearestTargetIsALiveEnemyOfATypeInTheSeekersTag()
    {
        SceneRunner.clear();
        Vector3 at = new Vector3(0, -5000, 0);
        FightUnit cannon = make(FightUnitType.Cannon, FightUnitCamp.CampA, at);
        FightUnit gun = make(FightUnitType.AirDefenseArtillery, FightUnitCamp.CampA, at);
        make(FightUnitType.Radar, FightUnitCamp.CampA, at + new Vector3(1, 0, 0));
        FightUnit carrier = make(FightUnitType.AircraftCarrier, FightUnitCamp.CampB, at + new Vector3(3, 0, 0));
        make(FightUnitType.Aircraft, FightUnitCamp.CampB, at + new Vector3(2, 0, 0)).CurrentHp = 0;
        FightUnit radar = make(FightUnitType.Radar, FightUnitCamp.CampB, at + new Vector3(4, 0, 0));
        FightUnit aircraft = make(FightUnitType.Aircraft, FightUnitCamp.CampB, at + new Vector3(6, 0, 0));
        FightUnit farAircraft = make(FightUnitType.Aircraft, FightUnitCamp.CampB, at + new Vector3(8, 0, 0));

        // Past its own radar and the dead aircraft, to the enemy carrier (FightTags.All holds every type).
        Assert.Same(carrier, factory.findNearestTarget<FightUnit>(cannon));
        carrier.CurrentHp = 0;
        // With the carrier dead, the nearest live enemy is the radar at distance 4, ahead of the
        // aircraft at 6.
        Assert.Same(radar, factory.findNearestTarget<FightUnit>(cannon));
        // An anti-air gun's tag holds aircraft only.
        Assert.Same(aircraft, factory.findNearestTarget<FightUnit>(gun));

        // The lost HP leaves this aircraft dead, so the gun's search moves on to the aircraft at
        // distance 8.
        aircraft.CurrentHp -= 100;
        Assert.Same(farAircraft, factory.findNearestTarget<FightUnit>(gun));
    }
}
