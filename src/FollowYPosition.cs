/*
 * Keeps this object at the vertical offset from Target it had at Start, leaving x and z unchanged.
 */
using UnityEngine;

public class FollowYPosition : MonoBehaviour {
    public Transform Target;
    
    protected float m_offsetY;
	// Use this for initialization
	void Start () {
        m_offsetY = transform.position.y - Target.position.y;
	}
	
	void FixedUpdate () {
        var pos = transform.position;
        pos.y = Target.transform.position.y + m_offsetY;
        transform.position = pos;
	}
}
