/*
 * Starts the game in a HostProcess over a temporary data folder and checks its printed output and
 * screen dumps. One test checks start-up: statistics start, and the ad result printed is True
 * normally and False with noAds. It also checks that the menu and the name prompt open on their
 * layers. The other test checks that entering a name saves a PlayerScore record to the "tmp" file,
 * so a later process skips the prompt.
 */
using System;
using System.IO;
using ClientServerCommon;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartUpOpensMenuAndPromptAndTakesTheServersAdSetting()
    {
        string data = Directory.CreateTempSubdirectory("start").FullName;
        using (HostProcess host = new HostProcess(data))
        {
            string output = host.Run("wait\nshow");
            Assert.Contains("MtaService: start statistics with app key", output);
            Assert.Contains("result:True\n", output);
            Assert.Contains("  BottomLayer\n    UIMenu\n", HostProcess.LastScreen(output));
            Assert.Contains("  TopLayer\n    UIInputName\n", HostProcess.LastScreen(output));
        }
        using (HostProcess host = new HostProcess(data, noAds: true))
        {
            Assert.Contains("result:False\n", host.Run("wait", "result:"));
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void NameEntrySavesTheNameAndClosesThePromptForGood()
    {
        string data = Directory.CreateTempSubdirectory("start").FullName;
        // An unreadable player file counts as none: a fresh record with no name, so the prompt opens.
        File.WriteAllText(Path.Combine(data, "tmp"), "not a record");
        using (HostProcess host = new HostProcess(data))
        {
            // Pressing OK with an empty name leaves the prompt open.
            Assert.Contains("UIInputName", HostProcess.LastScreen(host.Run("click ButtonOk\nshow")));
            Assert.DoesNotContain("UIInputName", HostProcess.LastScreen(host.Run("type TextName Ann\nclick ButtonOk\nshow")));
        }
        byte[] bytes = File.ReadAllBytes(Path.Combine(data, "tmp"));
        // Reading the file back with ProbuffDeserializer shows it holds a PlayerScore with the
        // typed name and a generated UUID.
        Probuff.PlayerScore saved = (Probuff.PlayerScore)new ProbuffDeserializer<Probuff.PlayerScore>().deserialize(bytes);
        Assert.Equal("Ann", saved.userName);
        Assert.False(string.IsNullOrEmpty(saved.userUUID));
        using (HostProcess host = new HostProcess(data))
        {
            string again = HostProcess.LastScreen(host.Run("show"));
            Assert.Contains("UIMenu", again);
            Assert.DoesNotContain("UIInputName", again);
        }
        Directory.Delete(data, true);
    }
}
