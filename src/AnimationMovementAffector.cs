/*
 * Drives the controller along a path read from an animation clip. onWorkStart puts the clip on a
 * hidden helper object and records the starting point. execute advances the clip by hand, samples
 * it, and places the controller at the recorded origin plus the helper's offset; onWorkEnd
 * destroys the helper. setRefAnimationClip must run before activation because onWorkStart reads
 * the clip. When the clip reaches its end, execute switches the controller back to its default
 * affector, which in turn calls onWorkEnd here.
 */
using UnityEngine;

public class AnimationMovementAffector : MovementAffector
{
    protected GameObject m_moveHelper;
    protected Animation m_animation;
    protected AnimationState m_animationState;
    protected AnimationClip m_refAnimationClip;
    protected bool m_inverseX;
    /// <summary>
    /// Controller position when the clip started; every sampled helper offset is added to it.
    /// </summary>
    protected Vector3 m_originPosition = Vector3.zero;
    /// <summary>
    /// Helper position from the previous sample, used to turn displacement into speed.
    /// </summary>
    protected Vector3 moveHelperPositionLast = Vector3.zero;

    public AnimationMovementAffector(MovementControllor parentMovementController)
     :base(parentMovementController)
    {
    }

    public override void onWorkStart()
    {
        m_originPosition = m_parentMovementController.getPosition();
        m_moveHelper = new GameObject("MoveHelper");
        m_animation = m_moveHelper.AddComponent<Animation>();
        m_animation.AddClip(m_refAnimationClip, "move");
        m_animationState = m_animation["move"];
        // The state is enabled only around each Sample call and left disabled otherwise, so the
        // Animation component never advances time on its own; execute sets time explicitly.
        m_animationState.enabled = false;
        m_animationState.time = 0;
        m_animationState.weight = 1;
        m_animationState.speed = 1;
        m_animationState.enabled = true;
        m_animation.Sample();
        moveHelperPositionLast = m_moveHelper.transform.position;
        m_animationState.enabled = false;
    }

    public override void execute(float delta)
    {
        bool isComplete = false;
        // The clip is never sampled at or past its length, because the step is shortened to stop
        // just before the end. Example: length 1, time 0.95 and delta 0.1 give delta 0.04999, time
        // 0.99999 and completion.
        if (m_animationState.time + delta >= m_animationState.length - 0.00001f) {
            delta = m_animationState.length - m_animationState.time - 0.00001f;
            m_animationState.time = m_animationState.length - 0.00001f;
            isComplete = true;
        }
        else {
            m_animationState.time += delta;
        }

        // reset moveHelper position
        Vector3 moveHelperPosition = m_moveHelper.transform.position;
        moveHelperPosition.z = 0;

        // sample animation
        m_animationState.weight = 1;
        m_animationState.speed = 1;
        m_animationState.enabled = true;
        m_animation.Sample();
        m_animationState.enabled = false;
        moveHelperPosition = m_moveHelper.transform.position;
        if (m_inverseX) {
            // Mirroring the offset makes the same clip move the body the other way on x.
            moveHelperPosition.x *= -1;
        }
        Vector3 currentPosition = m_originPosition + moveHelperPosition;
        m_parentMovementController.setPosition(currentPosition);
        
        currentPosition = m_parentMovementController.getPosition();

        // Speed comes from the helper's own displacement over the possibly shortened step, not
        // from the clamped controller position, so it follows the clip's motion even where bounds
        // stopped the body.
        Vector3 speed = (moveHelperPosition - moveHelperPositionLast) / delta;
        m_parentMovementController.setPosition(currentPosition);
        m_parentMovementController.setSpeed(speed);
        moveHelperPositionLast = moveHelperPosition;
        if(isComplete)
        {
            // The switch calls onWorkEnd here, which destroys the helper and nulls the animation
            // fields, so it comes after every use of them.
            m_parentMovementController.activeDefaultMoveAffector();
        }
    }

    public override void onWorkEnd()
    {
        if(m_moveHelper != null)
        {
            GameObject.Destroy(m_moveHelper);
        }
        m_moveHelper = null;
        m_animation = null;
        m_animationState = null;
        // Leaves the controller's interrupt flag at true whenever this affector is swapped out.
        m_parentMovementController.setCantBeInterrupt(true);
    }

    public void setRefAnimationClip(AnimationClip animationClip, bool inverseX = false)
    {
        m_refAnimationClip = animationClip;
        m_inverseX = inverseX;
    }
}
