/*
 * Keeps the default arced path by handing both points straight to the base class.
 */
using UnityEngine;

public class CannonBullet : Bullet {

	protected override Vector3[] generatePath(Vector3 fromPosition, Vector3 toPosition) {
        return base.generatePath(fromPosition, toPosition);
    }
}
