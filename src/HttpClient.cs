/*
 * Queues outgoing messages and sends them in batches over HTTP, with one request in flight at a
 * time. sendMessage only appends to the queue. Update starts the send coroutine when nothing is in
 * flight. The coroutine packs every queued message into one POST body, waits for the reply, and
 * dispatches each reply message through the EventSystem singleton as an EventObject keyed by its
 * message id. m_sending is the guard shared by Update and the coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.IO;
using Probuff;
public class HttpClient : MonoBehaviour
{
    protected bool m_sending = false;

    protected List<ClientServerCommon.NetMessage> m_allNetMessage = new List<ClientServerCommon.NetMessage>();

    /// <summary>
    /// 一些消息可能包含数据,将消息和数据作为参数传进来
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="probuffObject"></param>
    public void sendMessage(short messageId, object probuffObject)
    {
        m_allNetMessage.Add(new ClientServerCommon.NetMessage(messageId, probuffObject));
    }

    protected virtual void Update()
    {
        if (m_sending == false && m_allNetMessage.Count > 0)
        {
            // The coroutine runs up to its first yield inside this call, so m_sending is already
            // true before Update returns and no second batch can start in the same frame.
            StartCoroutine("sendMessageCoroutine");
        }
    }
    /// <summary>
    /// 可以实现类名称加方法 是一个可执行的方法
    /// </summary>
    protected IEnumerator sendMessageCoroutine()
    {
        m_sending = true;
        MemoryStream allMessageBytesStream = new MemoryStream();//将内存中的数组 写入到流中保存
        foreach (ClientServerCommon.NetMessage netMessage in m_allNetMessage)
        {
            ClientServerCommon.NetTools.writeBytesToMemoryStream(allMessageBytesStream, netMessage.getBytes());
        }
        // Messages queued while the request is in flight land in the emptied list and go out with
        // the next batch.
        m_allNetMessage.Clear();//列表中的局部变量就没有用了 给清除掉

        WWW www = new WWW(GameConfig.WebServerUrl, allMessageBytesStream.ToArray());
        yield return www;

        try {
            if (!string.IsNullOrEmpty(www.error)) {
                Debug.LogError(www.error);
            } else {
                List<ClientServerCommon.NetMessage> allNetMessages = ClientServerCommon.NetTools.deserializeNetMessagesFromBytes(www.bytes);
                foreach (ClientServerCommon.NetMessage netMessage in allNetMessages)
                {
                    Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject(netMessage.MessageId, netMessage.ProbuffObject));
                }
            }
        } finally {
            // Also when a listener throws, so the next batch can still go out.
            m_sending = false;
        }
    }
}
