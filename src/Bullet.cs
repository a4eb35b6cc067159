/*
 * Flies a bullet with iTween along a path toward where the target stood when fired, then takes 10
 * HP from the target and returns itself to BulletFactory. Subclasses only reshape the path.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour {

    public FightUnit Source;
    public FightUnit Target;
    public BulletType Type;

    public void doShoot(Vector3 fromPosition, FightUnit source, FightUnit target) {

        transform.position = fromPosition;

        Source = source;
        Target = target;
        Debug.Log(string.Format("Shoot --> {0} {1} at {2} {3}", source.Camp, source.name, target.Camp, target.name));

        Vector3 toPosition = target.Position;
        Vector3[] path = generatePath(fromPosition, toPosition);

        Hashtable args = new Hashtable();

        args.Add("path", path);
        args.Add("speed", 100.0);
        args.Add("orienttopath", true);
        // iTween calls this method by name on completion, so it must keep that spelling.
        args.Add("oncomplete", "onArrievedToTarget");

        args.Add("easetype", GameConfig.CannonEaseType);
        
        iTween.MoveTo(gameObject, args);
    }

    // default bullets: arc to target
    protected virtual Vector3[] generatePath(Vector3 fromPosition, Vector3 toPosition) {
        float dist = Vector3.Distance(fromPosition, toPosition);
        // Midpoint raised by a third of the distance: from (0,0,0) to (30,0,0) the middle point is
        // (15,10,0).
        Vector3[] retPoints = new Vector3[] { fromPosition, 0.5f*(fromPosition + toPosition) +  ((dist/3) * Vector3.up), toPosition };
        return retPoints;
    }


    protected void onArrievedToTarget() {
        if (Target) {
            Target.CurrentHp -= 10;
        }

        Singleton<BulletFactory>.getSingleton().removeBullet(this);
    }

}
