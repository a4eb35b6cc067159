/*
 * Moves a traffic car in a straight line with iTween and measures its flat distance to the player.
 */
using System.Collections;
using UnityEngine;

public class Car : MonoBehaviour {

    public float Speed = 1;
    public CarPositionType CarPositionType = CarPositionType.Left;
	// Use this for initialization
	void Start () {
	}

    public void move(Vector3 start, Vector3 end)
    {
        // Both endpoints are forced onto the car depth, so the car draws at CarZ whatever z the
        // caller passes.
        start.z = GlobalZValues.CarZ;
        end.z = GlobalZValues.CarZ;
        Vector3[] path = new Vector3[]{
                start,
                end};
        transform.position = start;
        Hashtable ht = new Hashtable();
        ht.Add("path", path);
        ht.Add("speed", Speed);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("oncomplete", "onMoveCompleted");
        iTween.MoveTo(gameObject, ht);
    }

    void onMoveCompleted()
    {
        
    }
	// Update is called once per frame
	void Update () {
		
	}

    public float distanceTo(PlayerCar car)
    {
        Vector3 carPos = transform.position;
        // Zeroing z keeps the depth layers from counting toward the distance.
        carPos.z = 0;

        Vector3 playerPos = car.transform.position;
        playerPos.z = 0;
        return Vector3.Distance(carPos, playerPos);
    }
}
