// Stand-in for the game's web server (the address in GameConfig.WebServerUrl): an HTTP listener on
// 127.0.0.1 that reads the posted message frames with the game's own ClientServerCommon code and
// answers them in one batch: CGShowInterAD with GCShowInterAD from a setting, CGScoreList by keeping
// the sender's best score and sending back GCScoreList. Scores live in memory only. See README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ClientServerCommon;
using Probuff;

public class GameServer : IDisposable
{
    /// <summary>How many entries allScores holds.</summary>
    public const int TopCount = 50;

    static bool ms_registered;

    HttpListener m_listener = new HttpListener();
    /// <summary>Best first; a later equal score goes after the earlier ones. Requests are served one
    /// at a time, so no lock is needed.</summary>
    List<PlayerScore> m_scores = new List<PlayerScore>();

    /// <summary>What GCShowInterAD answers.</summary>
    public bool ShowInterAd { get; set; } = true;

    public string Url { get; private set; }

    /// <summary>
    /// Listens on a free port.
    /// </summary>
    public GameServer()
    {
        // The game registers the other direction of these ids (serializers for CG, deserializers for
        // GC), so both fit in one process.
        if (!ms_registered)
        {
            ProbuffRegister.registerProbuffDeserializer<CGScoreList>(MessageIDs.CGScoreList);
            ProbuffRegister.registerProbuffDeserializer<CGShowInterAD>(MessageIDs.CGShowInterAD);
            ProbuffRegister.registerProbuffSerializer<GCScoreList>(MessageIDs.GCScoreList);
            ProbuffRegister.registerProbuffSerializer<GCShowInterAD>(MessageIDs.GCShowInterAD);
            ms_registered = true;
        }
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        m_listener.Prefixes.Add(Url);
        m_listener.Start();
        Task.Run(serve);
    }

    async Task serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await m_listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                byte[] reply = NetTools.serializeNetMessagesToBytes(answer(NetTools.deserializeNetMessagesFromBytes(body.ToArray())));
                context.Response.ContentType = "application/octet-stream";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                // Closing the server while it answers is no fault.
                if (m_listener.IsListening)
                {
                    Console.WriteLine("GameServer: " + e.Message);
                    context.Response.Abort();
                }
            }
        }
    }

    /// <summary>
    /// One answer per message understood, in the order they came.
    /// </summary>
    List<NetMessage> answer(List<NetMessage> requests)
    {
        List<NetMessage> answers = new List<NetMessage>();
        foreach (NetMessage request in requests)
        {
            switch (request.ProbuffObject)
            {
                case CGShowInterAD _:
                    Console.WriteLine("GameServer: CGShowInterAD -> isShow " + ShowInterAd);
                    answers.Add(new NetMessage(MessageIDs.GCShowInterAD, new GCShowInterAD { isShow = ShowInterAd }));
                    break;
                case CGScoreList cg:
                    GCScoreList gc = scoreList(cg);
                    Console.WriteLine("GameServer: CGScoreList " + cg.userName + " " + cg.userScore + " -> " + gc.allScores.Count + " scores");
                    answers.Add(new NetMessage(MessageIDs.GCScoreList, gc));
                    break;
            }
        }
        return answers;
    }

    /// <summary>
    /// Keeps the sender's best score (and latest name), then lists the top scores.
    /// </summary>
    GCScoreList scoreList(CGScoreList cg)
    {
        GCScoreList gc = new GCScoreList();
        PlayerScore mine = m_scores.Find(s => s.userUUID == cg.userUUID);
        if (mine == null || cg.userScore > mine.userScore)
        {
            m_scores.Remove(mine);
            mine = new PlayerScore { userUUID = cg.userUUID, userScore = cg.userScore };
            int at = m_scores.FindIndex(s => s.userScore < mine.userScore);
            m_scores.Insert(at < 0 ? m_scores.Count : at, mine);
        }
        mine.userName = cg.userName;
        gc.allScores.AddRange(m_scores.GetRange(0, Math.Min(TopCount, m_scores.Count)));
        return gc;
    }

    public void Dispose()
    {
        m_listener.Close();
    }
}
