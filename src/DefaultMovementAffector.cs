/*
 * Computes one update of free motion. It reads speed from the controller, adds gravity, slows
 * horizontal speed toward zero and lets running override it. It then moves by the average of old
 * and new speed and writes both back. The static rates are shared and are overwritten from
 * GameConfig each time a constructor runs.
 */
using UnityEngine;

public class DefaultMovementAffector : MovementAffector
{
    public static float ms_acceleration_ground = 30;
    public static float ms_acceleration_air = 5;
    public static float ms_acceleration_g = -10;

    public DefaultMovementAffector(MovementControllor parentMovementController)
     : base(parentMovementController)
    {
        ms_acceleration_ground = GameConfig.Acceleration_ground;
        ms_acceleration_air = GameConfig.Acceleration_air;
        ms_acceleration_g = GameConfig.Acceleration_g;
    }


    public override void onWorkStart()
    {
    }

    public override void execute(float deltaTime)
    {
        Vector3 position = m_parentMovementController.getPosition();
        Vector3 speed = m_parentMovementController.getSpeed();
        Vector3 flySpeed = Vector3.zero;
        Vector3 preSpeed = speed;

        // apply gravity
        speed.y += ms_acceleration_g * deltaTime;

        // With bounce checking on, isOnFloor(false) is false, so downward speed is kept and the
        // controller's reflect step handles the floor.
        if (m_parentMovementController.isOnFloor(false) && speed.y < 0)
        {
            speed.y = 0;
        }

        float ms_acceleration = m_parentMovementController.isOnFloor(true) ? ms_acceleration_ground : ms_acceleration_air; 

        if (speed.x > 0) {
            // Friction stops at zero rather than reversing; for example, x speed 2 with rate 30
            // and step 0.02 gives 1.4.
            speed.x = Mathf.Max(0, speed.x - ms_acceleration * deltaTime);
        }
        if (speed.x < 0) {
            speed.x = Mathf.Min(0, speed.x + ms_acceleration * deltaTime);
        }

        // Moves by the mean of old and new speed: y speed 4, gravity -10 and step 0.1 give a new
        // speed of 3 and a move of 0.35.
        flySpeed = (speed + preSpeed) * 0.5f;
        if (m_parentMovementController.isRunning())
        {
            // While running, x speed is replaced outright, so friction has no lasting effect on
            // it.
            speed.x = m_parentMovementController.getRunDirection().x * m_parentMovementController.getRunSpeed();
            flySpeed.x = speed.x;
        }

        position += flySpeed * deltaTime;
        m_parentMovementController.setPosition(position);
        m_parentMovementController.setSpeed(speed);
    }

    public override void onWorkEnd()
    {
    }
}
