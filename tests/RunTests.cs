/*
 * Plays the game in a separate HostProcess, which takes newline-separated commands and prints
 * screen dumps. The helpers pull positions and scores out of the last dump with regular
 * expressions. The first test goes from name entry through the countdown to driving and lane
 * changes. The second test checks the lane-change event in-process against two PlayerCar
 * components.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RunTests
{
    static float[] position(string screen, string name)
    {
        // Matches a dump line such as " PlayerCar (1.2, 6.5)" and captures both coordinates.
        // Parsing with the invariant culture keeps a comma-decimal locale from misreading them.
        Match m = Regex.Match(screen, " " + name + @" \((\S+), (\S+)\)");
        return new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
    }

    static int score(string screen)
    {
        // Takes the digits inside TextScore's quotes; for example, TextScore "12" gives 12.
        return int.Parse(Regex.Match(screen, "TextScore \"(\\d+)\"").Groups[1].Value);
    }

    [Fact]
    public void ARunCountsDownThenDrivesAtTheTablesSpeedAndATouchSwitchesLane()
    {
        string data = Directory.CreateTempSubdirectory("run").FullName;
        using (HostProcess host = new HostProcess(data))
        {
            string start = HostProcess.LastScreen(host.Run("type TextName Ann\nclick ButtonOk\nclick ButtonStart\nshow"));
            Assert.Contains("TextCountDown \"3\"", start);
            Assert.Equal(0, score(start));
            // Crashes are switched off, so the run drives through the traffic.
            host.Run("gui Never Game Over\nframes 200\nshow");
            string first = HostProcess.LastScreen(host.Run("frames 50\nshow"));
            Assert.Contains("TextCountDown\n", first);
            Assert.Contains("Toggle: Never Game Over [on]", first);
            string later = HostProcess.LastScreen(host.Run("frames 50\nshow"));
            // The table's first row: 6 units a second, 0.02 s a frame.
            Assert.Equal(6f, position(later, "PlayerCar")[1] - position(first, "PlayerCar")[1], 1);
            Assert.True(score(later) > score(first) && score(first) > 0);
            // Traffic spawns ahead of the car, in the two lanes.
            MatchCollection cars = Regex.Matches(later, @" Car \((\S+), (\S+)\)");
            Assert.NotEmpty(cars);
            Assert.All(cars, car => Assert.Contains(car.Groups[1].Value, new[] { "-1.2", "1.2" }));
            Assert.Contains(cars, car => float.Parse(car.Groups[2].Value, CultureInfo.InvariantCulture) > position(later, "PlayerCar")[1]);
            // A touch at x 900 puts the car at x 1.2 within one frame, and a touch at x 100 puts
            // it back at -1.2.
            Assert.Equal(1.2f, position(HostProcess.LastScreen(host.Run("touch 900 500\nframes 1\nshow")), "PlayerCar")[0]);
            Assert.Equal(-1.2f, position(HostProcess.LastScreen(host.Run("touch 100 500\nframes 1\nshow")), "PlayerCar")[0]);
            // With crashes off, 500 more frames are expected to end without the result screen.
            Assert.DoesNotContain("UIResult", host.Run("frames 500\nshow"));
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void ALaneChangeMovesOnlyTheCarItNames()
    {
        SceneRunner.clear();
        EventSystem events = new EventSystem();
        PlayerCar first = new GameObject("first").AddComponent<PlayerCar>();
        PlayerCar second = new GameObject("second").AddComponent<PlayerCar>();
        events.subscribeEvent((int)EventIds.ChangeCarPositionType, first);
        events.subscribeEvent((int)EventIds.ChangeCarPositionType, second);
        // Sent as DirectionController sends it.
        events.dispatchEvent(new EventObject((int)GameEvents.SetStatus, new object[] { second, CarPositionType.Right }));
        Assert.Equal(CarPositionType.Left, first.CarPositionType);
        Assert.Equal(CarPositionType.Right, second.CarPositionType);
    }
}
