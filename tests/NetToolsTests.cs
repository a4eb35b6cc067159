/*
 * Tests two parts of the message layer: batch serialization of NetMessage lists, and whether
 * HttpClient keeps receiving after a listener throws. The static constructor runs once, before any
 * test in the class, and registers a serializer and deserializer for each id the tests send or
 * receive. The first test round-trips a two-message batch and then decodes a truncated copy. The
 * second test drives SceneRunner frames against a local GameServer until the listener has seen
 * each reply.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ClientServerCommon;
using Probuff;
using UnityEngine;
using Xunit;

public class NetToolsTests
{
    static NetToolsTests()
    {
        // Ids of their own, so no other test's registration collides with these.
        ProbuffRegister.registerProbuffSerializer<PlayerScore>(901);
        ProbuffRegister.registerProbuffDeserializer<PlayerScore>(901);
        ProbuffRegister.registerProbuffSerializer<GCShowInterAD>(902);
        ProbuffRegister.registerProbuffDeserializer<GCShowInterAD>(902);
        // The game's side of the interstitial ids, as GameApp registers them.
        ProbuffRegister.registerProbuffSerializer<CGShowInterAD>(MessageIDs.CGShowInterAD);
        ProbuffRegister.registerProbuffDeserializer<GCShowInterAD>(MessageIDs.GCShowInterAD);
    }

    /// <summary>
    /// Counts each event before throwing, so the test can tell that the second reply still arrived
    /// after the first exception.
    /// </summary>
    class ThrowingListener : EventObserver
    {
        public int Count;
        public void handleEvent(EventObject eventObject) { Count++; throw new InvalidOperationException("listener"); }
    }

    [Fact]
    public void BatchReadsBackInOrderAndACutFrameIsDropped()
    {
        PlayerScore score = new PlayerScore { userName = "Ann", userUUID = "u-1", userScore = 42 };
        byte[] bytes = NetTools.serializeNetMessagesToBytes(new List<NetMessage>
        {
            new NetMessage(901, score),
            new NetMessage(902, new GCShowInterAD { isShow = true }),
        });

        List<NetMessage> all = NetTools.deserializeNetMessagesFromBytes(bytes);
        Assert.Equal(new short[] { 901, 902 }, all.ConvertAll(m => m.MessageId));
        PlayerScore first = (PlayerScore)all[0].ProbuffObject;
        Assert.Equal(("Ann", "u-1", 42), (first.userName, first.userUUID, first.userScore));
        Assert.True(((GCShowInterAD)all[1].ProbuffObject).isShow);

        // Dropping the last byte damages only the second frame, and the assertions expect the
        // first message to still decode. The damaged frame is expected to be left out rather than
        // to raise an exception.
        byte[] cut = new byte[bytes.Length - 1];
        System.Array.Copy(bytes, cut, cut.Length);
        List<NetMessage> partial = NetTools.deserializeNetMessagesFromBytes(cut);
        Assert.Single(partial);
        Assert.Equal((short)901, partial[0].MessageId);
    }

    [Fact]
    public void HttpClientSendsTheNextBatchAfterAListenerThrows()
    {
        SceneRunner.clear();
        using GameServer server = new GameServer();
        GameConfig.WebServerUrl = server.Url;
        HttpClient client = new GameObject("HttpClient").AddComponent<HttpClient>();
        ThrowingListener listener = new ThrowingListener();
        Singleton<EventSystem>.getSingleton().subscribeEvent(MessageIDs.GCShowInterAD, listener);
        for (int sent = 1; sent <= 2; sent++)
        {
            client.sendMessage(MessageIDs.CGShowInterAD, new CGShowInterAD());
            // Polls until the listener count reaches the number of batches sent. The 5000-frame
            // bound with a 1 ms sleep keeps a lost reply from hanging the run, so the final
            // assertion fails instead.
            for (int i = 0; i < 5000 && listener.Count < sent; i++)
            {
                SceneRunner.runFrame();
                Thread.Sleep(1);
            }
        }
        // Unsubscribing before asserting keeps the throwing listener off the shared EventSystem
        // singleton for later tests.
        Singleton<EventSystem>.getSingleton().unregisterByEventObserver(listener);
        Assert.Equal(2, listener.Count);
    }
}
