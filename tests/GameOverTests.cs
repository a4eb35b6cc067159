using System.IO;
using System.Text.RegularExpressions;
using ClientServerCommon;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    const string FirstStart = "type TextName Ann\nclick ButtonOk\nwait\nclick ButtonStart\nshow";

    /// <summary>
    /// Sends the commands that start a run, drives it into the traffic (the car stays in its lane)
    /// until the result shows, and returns all the output since the start.
    /// </summary>
    static string crash(HostProcess host, string start)
    {
        string output = host.Run(start);
        for (int i = 0; i < 60 && !HostProcess.LastScreen(output).Contains("UIResult"); i++)
        {
            output += host.Run("frames 50\nshow");
        }
        return output;
    }

    /// <summary>
    /// The score text of the named view on the last screen of the output.
    /// </summary>
    static string score(string output, string view)
    {
        return Regex.Match(HostProcess.LastScreen(output), view + "\n(.*\n)*?.*TextScore \"(\\d+)\"").Groups[2].Value;
    }

    [Fact]
    public void ACrashShowsTheResultSavesTheBestAndOkGoesBackToTheMenu()
    {
        string data = Directory.CreateTempSubdirectory("over").FullName;
        using (HostProcess host = new HostProcess(data))
        {
            string output = crash(host, FirstStart);
            Assert.Contains("GoogleMobileAds: show interstitial", output);
            string result = score(output, "UIResult");
            Assert.NotEqual("", result);
            // The world holds still while the result shows.
            string playing = score(output, "UIPlaying");
            Assert.NotEqual("", playing);
            Assert.Equal(playing, score(host.Run("frames 50\nshow"), "UIPlaying"));
            Probuff.PlayerScore saved = (Probuff.PlayerScore)new ProbuffDeserializer<Probuff.PlayerScore>().deserialize(File.ReadAllBytes(Path.Combine(data, "tmp")));
            Assert.Equal(int.Parse(result), saved.userScore);
            string menu = HostProcess.LastScreen(host.Run("click ButtonOk\nshow"));
            Assert.Contains("UIMenu", menu);
            Assert.DoesNotContain("UIPlaying", menu);
            Assert.DoesNotContain("UIResult", menu);
            // A fresh run starts from 0, and its game over shows an interstitial too.
            Assert.Contains("TextScore \"0\"", host.Run("click ButtonStart\nshow"));
            Assert.Contains("GoogleMobileAds: show interstitial", crash(host, "show"));
        }
        using (HostProcess host = new HostProcess(Directory.CreateTempSubdirectory("over").FullName, noAds: true))
        {
            Assert.DoesNotContain("GoogleMobileAds: show interstitial", crash(host, FirstStart));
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
