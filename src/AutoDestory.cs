using UnityEngine;

public class AutoDestory : MonoBehaviour {
    public float LifeTime;
	// Use this for initialization
	void Start () {
        // LifeTime is in seconds, counted from Start rather than from creation.
        Destroy(gameObject, LifeTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
