/*
 * Replaces the default arc with a straight two-point line from shooter to target.
 */
using UnityEngine;

public class AirDefenseArtilleryBullet : Bullet {

	protected override Vector3[] generatePath(Vector3 fromPosition, Vector3 toPosition) {
        return new Vector3[]{fromPosition, toPosition};
    }
}
