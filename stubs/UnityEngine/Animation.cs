// Stand-in for the Unity engine's legacy animation: an AnimationClip holds timed positions (read
// from .anim JSON: { "length": 1, "keys": [ { "time": 0, "position": [0, 0, 0] }, ... ] }), and
// Animation.Sample puts the object where each enabled state's clip says at the state's time,
// interpolating linearly. See README.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        internal List<(float time, Vector3 position)> m_keys = new List<(float, Vector3)>();
        public float length { get; set; }

        internal static AnimationClip read(string json)
        {
            AnimationClip clip = new AnimationClip();
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (JsonElement key in doc.RootElement.GetProperty("keys").EnumerateArray())
                {
                    JsonElement p = key.GetProperty("position");
                    clip.m_keys.Add((key.GetProperty("time").GetSingle(), new Vector3(p[0].GetSingle(), p[1].GetSingle(), p[2].GetSingle())));
                }
                clip.length = doc.RootElement.TryGetProperty("length", out JsonElement length) ? length.GetSingle() : clip.m_keys[clip.m_keys.Count - 1].time;
            }
            return clip;
        }

        internal Vector3 positionAt(float time)
        {
            if (time <= m_keys[0].time)
            {
                return m_keys[0].position;
            }
            for (int i = 1; i < m_keys.Count; i++)
            {
                if (time <= m_keys[i].time)
                {
                    var (t0, p0) = m_keys[i - 1];
                    var (t1, p1) = m_keys[i];
                    return Vector3.Lerp(p0, p1, (time - t0) / (t1 - t0));
                }
            }
            return m_keys[m_keys.Count - 1].position;
        }
    }

    public class AnimationState
    {
        internal AnimationClip m_clip;
        public bool enabled { get; set; }
        public float time { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;

        public float length
        {
            get { return m_clip.length; }
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states[newName] = new AnimationState { m_clip = clip };
        }

        public AnimationState this[string name]
        {
            get { return m_states.TryGetValue(name, out AnimationState state) ? state : null; }
        }

        public void Sample()
        {
            foreach (AnimationState state in m_states.Values)
            {
                if (state.enabled && state.weight > 0)
                {
                    // Unlike Unity, which blends enabled states by weight, each state that passes
                    // the check here overwrites the position. The last one in dictionary order
                    // wins, and weight only works as an on or off switch.
                    transform.localPosition = state.m_clip.positionAt(state.time);
                }
            }
        }
    }
}
