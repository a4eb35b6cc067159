using System.IO;
using System.Text.RegularExpressions;
using ClientServerCommon;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>
    /// Drives a run into the traffic (the car stays in its lane) until the result shows, and
    /// returns all the output since the start.
    /// </summary>
    static string crash(HostProcess host)
    {
        string output = host.Run("type TextName Ann\nclick ButtonOk\nwait\nclick ButtonStart\nshow");
        for (int i = 0; i < 60 && !HostProcess.LastScreen(output).Contains("UIResult"); i++)
        {
            output += host.Run("frames 50\nshow");
        }
        return output;
    }

    [Fact]
    public void ACrashShowsTheResultSavesTheBestAndOkGoesBackToTheMenu()
    {
        string data = Directory.CreateTempSubdirectory("over").FullName;
        using (HostProcess host = new HostProcess(data))
        {
            string output = crash(host);
            Assert.Contains("GoogleMobileAds: show interstitial", output);
            string result = Regex.Match(HostProcess.LastScreen(output), "UIResult\n(.*\n)*?.*TextScore \"(\\d+)\"").Groups[2].Value;
            Assert.NotEqual("", result);
            // The world holds still while the result shows.
            Assert.Contains("TextScore \"" + result + "\"\n", host.Run("frames 50\nshow"));
            Probuff.PlayerScore saved = (Probuff.PlayerScore)new ProbuffDeserializer<Probuff.PlayerScore>().deserialize(File.ReadAllBytes(Path.Combine(data, "tmp")));
            Assert.Equal(int.Parse(result), saved.userScore);
            string menu = HostProcess.LastScreen(host.Run("click ButtonOk\nshow"));
            Assert.Contains("UIMenu", menu);
            Assert.DoesNotContain("UIPlaying", menu);
            Assert.DoesNotContain("UIResult", menu);
            // A fresh run starts from 0.
            Assert.Contains("TextScore \"0\"", host.Run("click ButtonStart\nshow"));
        }
        using (HostProcess host = new HostProcess(Directory.CreateTempSubdirectory("over").FullName, noAds: true))
        {
            Assert.DoesNotContain("GoogleMobileAds: show interstitial", crash(host));
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void OnlyAHigherScoreReplacesTheSavedBest()
    {
        string previous = Application.persistentDataPath;
        Application.persistentDataPath = Directory.CreateTempSubdirectory("best").FullName;
        PlayDataModule play = new PlayDataModule();
        Singleton<DataModuleManager>.getSingleton().registerDataModule(play);
        GameApp app = new GameApp();
        Assert.Equal(0, app.PlayerScore.userScore);
        foreach (int score in new[] { 40, 25 })
        {
            play.Score = score;
            app.handleEvent(new EventObject(EventType.FinalScore, null));
        }
        // Read back from the file.
        Assert.Equal(40, new GameApp().PlayerScore.userScore);
        Application.persistentDataPath = previous;
    }
}
