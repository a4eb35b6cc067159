// Stand-in for the Unity engine's WWW: a real HTTP POST request, done in the background; a coroutine that yields it resumes once it is done. WWW.pending (host, not Unity API)
// counts the requests not done yet. See README.
using System;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly System.Net.Http.HttpClient ms_client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task m_task;
        static int ms_pending;

        /// <summary>host: how many requests are not done yet.</summary>
        public static int pending
        {
            get { return ms_pending; }
        }

        string m_url;
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];

        public WWW(string url, byte[] postData)
        {
            m_url = url;
            System.Threading.Interlocked.Increment(ref ms_pending);
            m_task = send(postData);
        }

        async Task send(byte[] postData)
        {
            try
            {
                System.Net.Http.HttpResponseMessage response = await ms_client.PostAsync(m_url, new System.Net.Http.ByteArrayContent(postData));
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            System.Threading.Interlocked.Decrement(ref ms_pending);
        }

        public override bool keepWaiting
        {
            get { return !m_task.IsCompleted; }
        }
    }
}
