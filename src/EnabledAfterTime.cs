/*
 * Runs a countdown before enabling a set of components. startWork disables them and starts the
 * timer, and Update shows the remaining whole seconds in the given Text. At zero it enables the
 * components and deactivates the listed objects.
 */
using UnityEngine;
using UnityEngine.UI;
public class EnabledAfterTime : MonoBehaviour {
    public MonoBehaviour[] allComponents;
    public GameObject[] disabledAfterTime;
    private Text m_textLeftTime;
    private float m_leftTime;
    private bool m_needTick = false;
	// Use this for initialization
	void Start () {
        foreach (var component in allComponents)
        {
            component.enabled = false;
        }
	}

    public void startWork(Text textCtrl,float leftTime = 3.0f)
    {
        m_textLeftTime = textCtrl;
        m_needTick = true;
        m_leftTime = leftTime;

        foreach (var component in allComponents)
        {
            component.enabled = false;
        }
    }

	
	// Update is called once per frame
	void Update () {
        if (!m_needTick)
        {
            return;
        }
        m_leftTime -= Time.deltaTime;

        m_textLeftTime.enabled = true;
        // Rounding up shows 2.4 seconds left as 3 and 0.2 as 1.
        m_textLeftTime.text = string.Format("{0}",Mathf.CeilToInt(m_leftTime));
        
        if (m_leftTime <= 0.0f)
        {
            // Clearing the flag makes the completion steps run once per startWork call.
            m_needTick = false;
            m_textLeftTime.enabled = false;

            foreach (var component in allComponents)
            {
                component.enabled = true;
            }

            foreach (var go in disabledAfterTime)
            {
                go.SetActive(false);
            }
        }
	}
}
