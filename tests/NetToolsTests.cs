using System.Collections.Generic;
using ClientServerCommon;
using Probuff;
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

        byte[] cut = new byte[bytes.Length - 1];
        System.Array.Copy(bytes, cut, cut.Length);
        List<NetMessage> partial = NetTools.deserializeNetMessagesFromBytes(cut);
        Assert.Single(partial);
        Assert.Equal((short)901, partial[0].MessageId);
    }
}
