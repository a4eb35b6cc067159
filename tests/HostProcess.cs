using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

/// <summary>
/// The host example (examples/Host) in a child process, with the given data folder and a fresh
/// working folder of its own. Run sends command lines and returns the output up to a marker line.
/// </summary>
sealed class HostProcess : IDisposable
{
    static readonly string ms_hostDll = typeof(HostProcess).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "HostDll").Value;
    readonly Process m_process;
    readonly string m_workDir = Directory.CreateTempSubdirectory("host-work").FullName;
    readonly BlockingCollection<string> m_lines = new BlockingCollection<string>();

    public HostProcess(string dataDir, bool noAds = false)
    {
        ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            WorkingDirectory = m_workDir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        foreach (string arg in new[] { ms_hostDll, "game", "--data", dataDir })
        {
            start.ArgumentList.Add(arg);
        }
        if (noAds)
        {
            start.ArgumentList.Add("--no-ads");
        }
        m_process = Process.Start(start);
        m_process.OutputDataReceived += (sender, e) =>
        {
            if (e.Data == null) m_lines.CompleteAdding(); else m_lines.Add(e.Data);
        };
        m_process.BeginOutputReadLine();
    }

    /// <summary>
    /// Sends the commands (lines) and returns what the host printed since the last call, up to and
    /// including the first line that contains the marker.
    /// </summary>
    public string Run(string commands, string marker = "--- end ---", int timeoutSeconds = 30)
    {
        m_process.StandardInput.WriteLine(commands);
        StringBuilder output = new StringBuilder();
        DateTime until = DateTime.Now.AddSeconds(timeoutSeconds);
        while (m_lines.TryTake(out string line, Math.Max(0, (int)(until - DateTime.Now).TotalMilliseconds)))
        {
            output.Append(line).Append('\n');
            if (line.Contains(marker))
            {
                return output.ToString();
            }
        }
        throw new TimeoutException("no \"" + marker + "\" from the host; it printed:\n" + output);
    }

    /// <summary>
    /// The last screen the host printed in this output.
    /// </summary>
    public static string LastScreen(string output)
    {
        return output.Substring(output.LastIndexOf("--- screen ---"));
    }

    public void Dispose()
    {
        try { m_process.StandardInput.WriteLine("quit"); } catch (IOException) { }
        if (!m_process.WaitForExit(10000))
        {
            m_process.Kill(true);
        }
        m_process.Dispose();
        Directory.Delete(m_workDir, true);
    }
}
