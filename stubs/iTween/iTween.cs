// Stand-in for iTween, a Unity tween plug-in: MoveTo moves an object along its path at its speed
// each frame (turned to the path when "orienttopath" is set), then calls "oncomplete" by name on
// the object; Stop ends it. A new MoveTo replaces a running one. See README.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    Vector3[] m_path;
    int m_next = 1;
    float m_speed;
    bool m_orientToPath;
    string m_onComplete;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Stop(target);
        iTween tween = target.AddComponent<iTween>();
        tween.m_path = (Vector3[])args["path"];
        tween.m_speed = System.Convert.ToSingle(args["speed"]);
        tween.m_orientToPath = args.ContainsKey("orienttopath") && (bool)args["orienttopath"];
        tween.m_onComplete = args["oncomplete"] as string;
        target.transform.position = tween.m_path[0];
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    void Update()
    {
        float step = m_speed * Time.deltaTime;
        while (step > 0 && m_next < m_path.Length)
        {
            Vector3 position = transform.position;
            Vector3 toNext = m_path[m_next] - position;
            if (m_orientToPath && toNext.sqrMagnitude > 1e-10f)
            {
                transform.rotation = Quaternion.LookRotation(toNext);
            }
            float distance = toNext.magnitude;
            transform.position = Vector3.MoveTowards(position, m_path[m_next], step);
            step -= distance;
            if (step >= 0)
            {
                m_next++;
            }
        }
        if (m_next >= m_path.Length)
        {
            enabled = false;
            Destroy(this);
            if (m_onComplete != null)
            {
                gameObject.SendMessage(m_onComplete);
            }
        }
    }
}
