/*
 * Attaches a MovementControllor to a scene object. Start configures the bounds, start position and
 * bouncing. FixedUpdate advances the controller each physics step and copies its position to the
 * transform. OnGUI adds a jump test button, and OnDrawGizmos outlines the current bounds.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
    private MovementControllor m_movementController = new MovementControllor();

    // Use this for initialization
    void Start() 
    {
        Bounds worldBounds = new Bounds();
        // Bounds are set before the position because setPosition clamps, and z is pinned to 0. The
        // controller rebuilds the x and y limits on its first update.
        worldBounds.SetMinMax(new Vector3(-100000, 0, 0), new Vector3(100000, 10000, 0));
        m_movementController.setWorldBounds(worldBounds);

        m_movementController.setPosition(transform.position);

        m_movementController.setCheckBoundsReflect(true, false);

        // collect floor
        BoxCollider2D[] allTransforms = GameObject.FindObjectsOfType<BoxCollider2D>();
        for (int i = 0; i < allTransforms.Length; ++i)
        {
            BoxCollider2D tempTransform = allTransforms[i];
            // The controller's first update clears these rectangles when it rebuilds its list from
            // the colliders.
            m_movementController.addBounds(new Rect(tempTransform.bounds.min.x, tempTransform.bounds.max.y, tempTransform.bounds.size.x, tempTransform.bounds.size.y));
        }
    }

    void FixedUpdate()
    {
        m_movementController.update(Time.fixedDeltaTime);
        transform.position = m_movementController.getPosition();
    }

    // Update is called once per frame
    void Update() 
    {

    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("Jump Test"))
        {
            // Launches the body up and to the right; gravity in the default affector brings it
            // back down, and bounce checking is switched on for the landing.
            m_movementController.setSpeed(new Vector3(3, 4));
            m_movementController.setCheckBoundsReflect(true, false);
        }
        GUILayout.EndHorizontal();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Bounds cameraBounds = m_movementController.getWorldBounds();
        // Draws the bottom and left edges from min, then the top and right edges from max.
        Vector3 vMin = cameraBounds.min;
        Vector3 vMax = cameraBounds.min;
        vMax.x = cameraBounds.max.x;
        Gizmos.DrawLine(vMin, vMax);
        vMax = cameraBounds.min;
        vMax.y = cameraBounds.max.y;
        Gizmos.DrawLine(vMin, vMax);
        vMin = cameraBounds.max;
        vMax = cameraBounds.max;
        vMax.x = cameraBounds.min.x;
        Gizmos.DrawLine(vMin, vMax);
        vMax = cameraBounds.max;
        vMax.y = cameraBounds.min.y;
        Gizmos.DrawLine(vMin, vMax);
    }
}
