/*
 * Turns touches on this object's 2D box collider into SetStatus events that carry the player car
 * and this controller's lane, one event per touching finger each frame.
 */
using UnityEngine;

public class DirectionController : MonoBehaviour {
    public PlayerCar PlayerCar;
    public CarPositionType CarPositionType;

    protected BoxCollider2D m_collider;
	// Use this for initialization
	void Start () {
        m_collider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
        var touches = Input.touches;

        foreach (var touch in touches)
        {
            var pos = touch.position;
            var ray = Camera.main.ScreenPointToRay(new Vector3(pos.x, pos.y, 0));
            // The ray from Camera.main is tested against the collider's bounds, not with a physics
            // raycast.
            if (m_collider.bounds.IntersectRay(ray))
            {
                Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject((int)GameEvents.SetStatus, new object[]{
                    PlayerCar,
                    CarPositionType
                }));
             }
        }
	}
}
