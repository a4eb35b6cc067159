/*
 * Plays flipbook sprite animations. Start maps four animation names to sprite arrays set in the
 * inspector. FixedUpdate moves to the next frame every fifth fixed step and wraps around. Update
 * copies the frame to the renderer only when it changed. playAnimation switches the sprite set and
 * restarts at the first frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprite frames of one animation, together with a speed value stored alongside them.
/// </summary>
public class AnimationInfo
{
    public Sprite[] AllSprites;
    public float Speed = 1.0f;

    public AnimationInfo(Sprite[] allSprites, float speed)
    {
        AllSprites = allSprites;
        Speed = speed;
    }
}

public class PlayerAvatar : MonoBehaviour
{
    public Sprite[] IdleSprite;
    public Sprite[] RunSprite;
    public Sprite[] FireSprite;
    public Sprite[] BloodSprite;
    public SpriteRenderer BodySpriteRender;
    protected Dictionary<string, AnimationInfo> m_allAnimationInfo = new Dictionary<string, AnimationInfo>();
    protected AnimationInfo m_currentAnimationInfo;
    protected int m_currentAnimationSpriteIndex = 0;
    /// <summary>
    /// Fixed steps since the last frame change; playAnimation does not reset it, so a new
    /// animation's first frame may show for fewer than five steps.
    /// </summary>
    protected int m_deltaFrames = 0;
    /// <summary>
    /// Set when the frame changes, so Update writes the renderer at most once per frame.
    /// </summary>
    protected bool m_bodySpriteDirty = false;

    public void playAnimation(string animationName)
    {
        // Only the four names added in Start exist; any other name throws.
        m_currentAnimationInfo = m_allAnimationInfo[animationName];
        m_currentAnimationSpriteIndex = 0;
        m_bodySpriteDirty = true;
    }

    // Use this for initialization
    void Start()
    {
        m_allAnimationInfo.Add("idle", new AnimationInfo(IdleSprite, 1.0f));
        m_allAnimationInfo.Add("run", new AnimationInfo(RunSprite, 1.0f));
        m_allAnimationInfo.Add("fire", new AnimationInfo(FireSprite, 1.0f));
        m_allAnimationInfo.Add("blood", new AnimationInfo(BloodSprite, 1.0f));
        // The dirty flag is not set here, so the renderer keeps its existing sprite until the
        // first frame step.
        m_currentAnimationInfo = m_allAnimationInfo["idle"];
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bodySpriteDirty) {
            m_bodySpriteDirty = false;
            BodySpriteRender.sprite = m_currentAnimationInfo.AllSprites[m_currentAnimationSpriteIndex];
        }
    }

    void FixedUpdate()
    {
        ++m_deltaFrames;
        // Example: with a 0.02 s fixed step, the frame changes every 0.1 s.
        if(m_deltaFrames >= 5)
        {
            m_deltaFrames -= 5;
            ++m_currentAnimationSpriteIndex;
            // Wraps back to frame 0; with four sprites the order is 0, 1, 2, 3, 0.
            if (m_currentAnimationSpriteIndex >= m_currentAnimationInfo.AllSprites.Length)
            {
                m_currentAnimationSpriteIndex = 0;
            }
            m_bodySpriteDirty = true;
        }
    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("play idle"))
        {
            playAnimation("idle");
        }
        if (GUILayout.Button("play run"))
        {
            playAnimation("run");
        }
        if (GUILayout.Button("play fire"))
        {
            playAnimation("fire");
        }
        if (GUILayout.Button("play blood"))
        {
            playAnimation("blood");
        }
        GUILayout.EndHorizontal();
    }
}
