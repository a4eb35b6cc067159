/*
 * Moves one body in 2D and owns its position, speed and a world-bounds box. Each update rebuilds
 * that box from the scene's BoxCollider2D objects around the body and runs the active movement
 * affector. It then bounces or stops speed at the box edges and clamps the position. Affectors are
 * registered by name and swapped through activeMovementAffector, which ends the current one before
 * starting the next. Affectors read and write position and speed only through the accessors here,
 * and setPosition clamps to the current box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MovementControllor : RegisterAble<string, MovementAffector>
{
    /// <summary>
    /// Direction of change on one axis during the last update.
    /// </summary>
    public enum MovementState : int
    {
        NoChange = 0,
        Increase = 1,
        Decrease = 2,
    }

    protected MovementState m_horizonalMovementState;
    protected MovementState m_veriticalMovementState;
    protected bool m_pause = false;
    protected bool m_running = false;
    protected Vector3 m_position = Vector3.zero;
    protected Vector3 m_speed = Vector3.zero;
    protected float m_runSpeed = 4;
    protected Vector3 m_runDirection = Vector3.zero;
    /// <summary>
    /// Box the body must stay inside; update rebuilds its x and y limits each time, while z is
    /// carried over.
    /// </summary>
    protected Bounds m_worldBounds;
    protected List<Rect> m_allBounds = new List<Rect>();
    protected MovementAffector m_currentMovementAffector;
    /// <summary>
    /// Written by setCantBeInterrupt and returned by isCanBeInterrupt as the same value, with no
    /// negation.
    /// </summary>
    protected bool m_cantBeInterrupt = true;
    /// <summary>
    /// While this is above zero, update returns before any movement, holding the body still.
    /// </summary>
    protected float m_stayInAirTime = 0;
    /// <summary>
    /// When true, hitting a bounds edge bounces or stops speed, and isOnFloor(false) always reports
    /// false.
    /// </summary>
    protected bool m_checkBoundsReflect = false;
    protected bool m_checkBoundsReflectIgnoreY = false;

    public MovementControllor()
    {
        enabled = true;
        register("DefaultMovementAffector", new DefaultMovementAffector(this));
        register("AnimationMovementAffector", new AnimationMovementAffector(this));
        // Activation runs before setWorldBounds can be called, so the bounds are still the default
        // zero box; the default affector's onWorkStart does not use them.
        activeMovementAffector("DefaultMovementAffector");
    }

    public MovementState getHorizonalMovementState()
    {
        return m_horizonalMovementState;
    }

    public MovementState getVerticalMovementState()
    {
        return m_veriticalMovementState;
    }

    public bool enabled
    {
        get;
        set;
    }

    public void addBounds(Rect bounds)
    {
        m_allBounds.Add(bounds);
    }

    private MovementAffector getMovementAffectorByName(string movementAffectorName)
    {
        return getByKey(movementAffectorName);
    }

    public void activeMovementAffector(string movementAffectorName)
    {
        MovementAffector movementAffector = getMovementAffectorByName(movementAffectorName);
        if (m_currentMovementAffector != null) {
            // Activating the affector that is already current still ends it and restarts it.
            m_currentMovementAffector.onWorkEnd();
        }
        m_currentMovementAffector = movementAffector;
        m_currentMovementAffector.onWorkStart();
    }

    public void setCantBeInterrupt(bool canBeInterrupt)
    {
        m_cantBeInterrupt = canBeInterrupt;
    }

    public bool isCanBeInterrupt()
    {
        return m_cantBeInterrupt;
    }

    public void pause()
    {
        m_pause = true;
    }

    public void resume()
    {
        m_pause = false;
    }

    public void update(float deltaTime)
    {

        if (!enabled) {
            return;
        }
        // Reset first so that paused or held frames report NoChange on both axes.
        m_horizonalMovementState = m_veriticalMovementState = MovementState.NoChange;
        Vector3 preMovingPosition = getPosition();
        // Counts down only while not negative, so after a hold it settles a little below zero
        // instead of decreasing forever.
        if (m_stayInAirTime >= 0) {
            m_stayInAirTime -= deltaTime;
        }

        if(m_pause ||
            m_stayInAirTime > 0)
        {
            return;
        }

        // Bounds are rebuilt before the affector runs, so its setPosition clamps against the box
        // around where the body stood at the start of this update.
        updateWorldBounds();
        // apply current movementAffector
        if (m_currentMovementAffector != null) {
            m_currentMovementAffector.execute(deltaTime);
        }

        // 场景边界检查
        float reflectXSpeedRate = GameConfig.XSpeedReflectRate;
        float reflectXSpeedMin = GameConfig.XSpeedReflectMin;
        float reflectYSpeedRate = GameConfig.YSpeedReflectRate;
        float reflectYSpeedMin = GameConfig.YSpeedReflectMin;

        if (m_checkBoundsReflect)
        {
            // Only speed heading out through an edge is reflected. Example with rate 0.5 and
            // minimum 1: x speed -4 at the left edge becomes 2, while -1.5 gives -0.75, which is
            // under the minimum, so it becomes 0.
            if ((m_position.x <= m_worldBounds.min.x && m_speed.x < 0) ||
                (m_position.x >= m_worldBounds.max.x && m_speed.x > 0))
            {

                float xSpeed = m_speed.x * reflectXSpeedRate;
                if (xSpeed >= reflectXSpeedMin || xSpeed <= -reflectXSpeedMin)
                {
                    m_speed.x = -xSpeed;
                    // Reactivating the default affector ends a running animation affector, so a
                    // bounce cuts a clip short.
                    activeDefaultMoveAffector();
                }
                else
                {
                    m_speed.x = 0;
                }
            }

            if (!m_checkBoundsReflectIgnoreY)
            {
                // Only the floor reflects, while the top edge just clamps. Example with rate 0.5
                // and minimum 1: y speed -6 becomes 3.
                if (m_position.y <= m_worldBounds.min.y && m_speed.y < 0)
                {
                    float ySpeed = m_speed.y * reflectYSpeedRate;
                    if (ySpeed <= -reflectYSpeedMin)
                    {
                        m_speed.y = -ySpeed;
                        activeDefaultMoveAffector();
                    }
                    else
                    {
                        m_speed.y = 0;
                    }
                }
            }
        }

        // Clamps again after the reflect step so the stored position stays inside this update's
        // box.
        m_position.x = Mathf.Clamp(m_position.x, m_worldBounds.min.x, m_worldBounds.max.x);
        m_position.y = Mathf.Clamp(m_position.y, m_worldBounds.min.y, m_worldBounds.max.y);

        Vector3 currentMovingPosition = getPosition();
        if (currentMovingPosition.y > preMovingPosition.y)
        {
            m_veriticalMovementState = MovementState.Increase;
        }
        if (currentMovingPosition.y < preMovingPosition.y)
        {
            m_veriticalMovementState = MovementState.Decrease;
        }

        if (currentMovingPosition.x > preMovingPosition.x)
        {
            m_horizonalMovementState = MovementState.Increase;
        }
        if (currentMovingPosition.x < preMovingPosition.x)
        {
            m_horizonalMovementState = MovementState.Decrease;
        }
    }

    static protected int BoundsSortFunction(Rect rect1, Rect rect2) {
        return rect1.center.x.CompareTo(rect2.center.x);
    }

    protected void updateWorldBounds() {
        // Rectangles added with addBounds before an update are discarded here and replaced by the
        // current colliders.
        m_allBounds.Clear();
        
        BoxCollider2D[] allTransforms = GameObject.FindObjectsOfType<BoxCollider2D>();
        for (int i = 0; i < allTransforms.Length; ++i )
        {
            BoxCollider2D tempTransform = allTransforms[i];
            addBounds(new Rect(tempTransform.bounds.min.x, tempTransform.bounds.min.y, tempTransform.bounds.size.x, tempTransform.bounds.size.y));
        }

        m_allBounds.Sort(BoundsSortFunction);
        // Sorting and then reversing makes the walk go from right to left by center x.
        m_allBounds.Reverse();
        // collect wall and jump platform

        Vector3 boundsMin = m_worldBounds.min;
        Vector3 boundsMax = m_worldBounds.max;
        boundsMin.y = 0;
        boundsMax.y = m_position.y + 10;
        boundsMin.x = m_position.x - 10;
        boundsMax.x = m_position.x + 10;
        foreach (Rect bounds in m_allBounds)
        {
            // A rectangle starting right of the body that spans the body's height becomes the
            // right wall; rectangles met later, with smaller center x, overwrite it.
            if (m_position.x < bounds.min.x + 0.01f)
            {
                if (m_position.y > bounds.min.y &&
                    m_position.y < bounds.max.y)
                {
                    boundsMax.x = bounds.min.x;
                }
            }
            else
            {
                if (m_position.x > bounds.min.x &&
                    m_position.x < bounds.max.x)
                {
                    // When the body is inside the rectangle horizontally and below its top, the
                    // rectangle's bottom becomes the ceiling; otherwise the body stands on it and
                    // its top becomes the floor.
                    if (m_position.y < bounds.max.y - 0.01f)
                    {
                        boundsMax.y = bounds.min.y;
                        boundsMin.y = 0;
                    }
                    else
                    {
                        boundsMin.y = bounds.max.y;
                    }
                    break;
                }
                if (m_position.x > bounds.max.x)
                {
                    // The walk stops at the first rectangle lying wholly left of the body.
                    break;
                }
            }
        }
        // Example: for a body at (5, 1), a rectangle spanning x 8..10 and y 0..3 sets the right
        // limit to 8. A rectangle spanning x 3..7 and y 0..0.5 then sets the floor to 0.5, giving
        // x -5..8 and y 0.5..11.
        m_worldBounds.SetMinMax(boundsMin, boundsMax);
    }

    public void activeDefaultMoveAffector()
    {
        m_checkBoundsReflectIgnoreY = false;
        // Clears the ignore-y flag so that floor bounce resumes with the default affector.
        activeMovementAffector("DefaultMovementAffector");
    }

    public void moveRefCertainAnimation(string animationPath, bool inverseX = false, bool cantBeInterrupt = true)
    {
        AnimationMovementAffector animationMovementAffector = getMovementAffectorByName("AnimationMovementAffector") as AnimationMovementAffector;
        AnimationClip animationClip = Resources.Load<AnimationClip>(animationPath);
        // On a bad path the error is logged and the current affector keeps running.
        if(animationClip == null)
        {
            Debug.LogError("MovementController::moveRefCertainAnimation, invalid animation path:" + animationPath);
            return;
        }
        // The clip must be set before activation because onWorkStart reads it.
        animationMovementAffector.setRefAnimationClip(animationClip, inverseX);
        activeMovementAffector("AnimationMovementAffector");
        // Set after activation because ending an animation affector that is already running sets
        // the flag to true.
        m_cantBeInterrupt = cantBeInterrupt;
        // Clears any hold so the clip plays from the next update.
        m_stayInAirTime = 0;
    }

    public Vector3 getPosition()
    {
        return m_position;
    }

    public void setPosition(Vector3 position)
    {
        // Before setWorldBounds the box is a default zero-size one at the origin, so any position
        // clamps there.
        position.x = Mathf.Clamp(position.x, m_worldBounds.min.x, m_worldBounds.max.x);
        position.y = Mathf.Clamp(position.y, m_worldBounds.min.y, m_worldBounds.max.y);
        position.z = Mathf.Clamp(position.z, m_worldBounds.min.z, m_worldBounds.max.z);
        m_position = position;
    }

    public Vector3 getSpeed()
    {
        return m_speed;
    }

    public void setSpeed(Vector3 speed)
    {
        m_speed = speed;
    }

    public void setRunSpeed(float runSpeed)
    {
        m_runSpeed = runSpeed;
    }

    public float getRunSpeed()
    {
        return m_runSpeed;
    }

    public void setWorldBounds(Bounds bounds)
    {
        m_worldBounds = bounds;
    }

    public Bounds getWorldBounds()
    {
        return m_worldBounds;
    }

    public bool isOnFloor(bool ignoreReflect = false)
    {
        // With ignoreReflect false, this is true only while bounce checking is off.
        return m_position.y <= m_worldBounds.min.y && (ignoreReflect? true : !m_checkBoundsReflect);
    }

    /// <summary>
    /// Negative once the body is below the floor; heightAboveFloor returns the same value.
    /// </summary>
    public float getHeightToFloor()
    {
        return m_position.y - m_worldBounds.min.y;
    }

    public bool isAboveLandHeight()
    {
        return m_position.y >= m_worldBounds.min.y + GameConfig.LandHeight;
    }

    public float heightAboveFloor()
    {
        return m_position.y - m_worldBounds.min.y;
    }

    public float getFloorHeight()
    {
        return m_worldBounds.min.y;
    }

    public void runAlongDirection(Vector3 direction)
    {
        m_stayInAirTime = 0;
        m_running = true;
        // The default affector uses only the x of this normalized direction; a zero vector
        // normalizes to zero.
        m_runDirection = direction.normalized;
    }

    public Vector3 getRunDirection()
    {
        return m_runDirection;
    }

    public void stopRun()
    {
        m_running = false;
    }

    public bool isRunning()
    {
        return m_running;
    }

    public bool isStatic()
    {
        // float.Epsilon is the smallest positive float, so in practice only zero speed on every
        // axis counts as still.
        return Mathf.Abs(m_speed.x) <= float.Epsilon && Mathf.Abs(m_speed.y) <= float.Epsilon && Mathf.Abs(m_speed.z) <= float.Epsilon;
    }

    public bool isUnderFloor()
    {
        return m_position.y < m_worldBounds.min.y;
    }

    /// <summary>
    /// Holds the body in place for this many seconds of update time; runAlongDirection and
    /// moveRefCertainAnimation cancel the hold.
    /// </summary>
    public void stayInAir(float statyTime)
    {
        m_stayInAirTime = statyTime;
    }

    public void setCheckBoundsReflect(bool check, bool ignoreY = false)
    {
        m_checkBoundsReflect = check;
        m_checkBoundsReflectIgnoreY = ignoreY;
    }
}
