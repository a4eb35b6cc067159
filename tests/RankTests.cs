/*
 * Exercises the rank screen end to end through a host process driven by text commands, and the
 * scroll list's row windowing directly in a scene. The first test enters a name, lets a client
 * component post scores until ten answers are logged, then opens the rank view, checks its order,
 * scrolls it and closes it. The second test loads the rank prefab, sets thirty items and moves the
 * content to see which indices get rows.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RankTests
{
    /// <summary>
    /// Collects every quoted TextRank value from a screen dump and sorts by the number before the
    /// first dot, so "10. ..." lands after "9. ..." rather than in text order.
    /// </summary>
    static List<string> rows(string screen)
    {
        List<string> found = new List<string>();
        foreach (Match m in Regex.Matches(screen, "TextRank \"(.*)\""))
        {
            found.Add(m.Groups[1].Value);
        }
        found.Sort((a, b) => int.Parse(a.Split('.')[0]).CompareTo(int.Parse(b.Split('.')[0])));
        return found;
    }

    [Fact]
    public void RankShowsTheServersScoresBestFirstScrollsAndCloses()
    {
        string data = Directory.CreateTempSubdirectory("rank").FullName;
        using (HostProcess host = new HostProcess(data))
        {
            // HttpClientTest sends its ten scores a batch at a time and logs "ok" for each answer.
            string output = host.Run("type TextName Ann\nclick ButtonOk\nadd HttpClientTest\nshow");
            // Polls up to 100 wait/show rounds and stops early once ten "ok" lines have appeared.
            for (int i = 0; i < 100 && Regex.Matches(output, "\nok\n").Count < 10; i++)
            {
                output += host.Run("wait\nshow");
            }
            List<string> top = rows(HostProcess.LastScreen(host.Run("click ButtonRank\nwait\nframes 1\nshow")));
            // The pooled rows fill the view: the first seven of the eleven scores, best first.
            Assert.Equal(7, top.Count);
            for (int i = 0; i < top.Count; i++)
            {
                Assert.StartsWith((i + 1) + ". Test", top[i]);
                // The score is the third space-separated word, so "1. Test 90" gives 90, and each
                // score must be no higher than the one above it.
                Assert.True(i == 0 || int.Parse(top[i].Split(' ')[2]) <= int.Parse(top[i - 1].Split(' ')[2]));
            }
            List<string> scrolled = rows(HostProcess.LastScreen(host.Run("scroll ScrollView 400\nshow")));
            Assert.Equal("5. ", scrolled[0].Substring(0, 3));
            Assert.Equal("11. Ann 0", scrolled[scrolled.Count - 1]);
            Assert.DoesNotContain("UIRank", HostProcess.LastScreen(host.Run("click ButtonClose\nshow")));
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void ScrollListShowsOnlyTheRowsInItsWindow()
    {
        SceneRunner.clear();
        GameObject root = (GameObject)Object.Instantiate(Resources.Load("UI/UIRank"));
        ScrollList list = root.GetComponentInChildren<ScrollList>();
        list.OnCreateListItem = (GameObject row, out object userData) => userData = null;
        list.OnRefreshListItem = item => { };
        list.ItemCount = 30;
        List<int> visible()
        {
            SceneRunner.runFrame();
            // After one frame, an index counts as visible only if the list returns an item for it.
            return new List<int>(System.Linq.Enumerable.Where(System.Linq.Enumerable.Range(0, 30), i => list.getListItemByIndex(i) != null));
        }
        // A 600-high view of 100-high rows: 6 rows and one more for the partly visible ones.
        Assert.Equal(System.Linq.Enumerable.Range(0, 7), visible());
        list.ScrollContent.localPosition += new Vector3(0, 250, 0);
        // A 250 offset fully hides rows 0 and 1, so the seven-row window starts at 2.
        Assert.Equal(System.Linq.Enumerable.Range(2, 7), visible());
        // At the end the window stops at the last row.
        list.ScrollContent.localPosition += new Vector3(0, 2150, 0);
        // Thirty 100-high rows in a 600-high view allow at most 2400 of scroll, which puts row 24
        // at the top and leaves six rows.
        Assert.Equal(System.Linq.Enumerable.Range(24, 6), visible());
    }
}
