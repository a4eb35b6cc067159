/*
 * A flying fight unit that, in battle mode, repeats a sortie. It waits, picks the nearest target,
 * flies an arc toward it, fires three bullets once within range, then flies back to its carrier
 * slot and reloads. AircraftAIContext holds the current stage and installs the matching tick
 * method as the unit's tick handler; the tick methods and the tween completion callback feed
 * events back into it. Flight uses iTween paths rather than the base class's straight-line
 * movement.
 */
using UnityEngine;
using System.Collections;
using statemap;

//飞机
public class Aircraft : FightUnit , IModeSwitchAble
{ 
    AircraftAIContext m_aiContext;

    protected float m_flyInterval = 5;
    protected float m_flyDelta = 5;

    protected float m_shootDistance = 20;
    protected float m_shootInterval = 1;
    protected float m_shootDelta = 1;

    protected int m_maxBulletCount = 3;
    protected int m_currentBulletCount = 3;

    public Aircraft()
    {
        m_movingSpeed = 40;
        FightTag = FightTags.All;

        m_aiContext = new AircraftAIContext(this);
        m_aiContext.EnterStartState();
    }


    
    /// <summary>
    /// The arc runs from the start, through the midpoint lifted 10 units, to the target's position
    /// at launch. The points are fixed when the tween starts, and Target must be set.
    /// </summary>
    public void flyToTarget()
    {
        Vector3 start = Position;
        Vector3 end = Target.Position;
        Debug.Log(string.Format("flyToTarget --> {0} {1}", Target.Camp, Target.name));

        transform.position = start;
        Vector3[] path = new Vector3[] { start, 0.5f*(start + end) + 10* Vector3.up, end };
        
        Hashtable hash = new Hashtable();                 
        hash.Add("path", path);        
        hash.Add("speed", m_movingSpeed);
        hash.Add("orienttopath", true);
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(this.gameObject, hash);
    }
    //战斗模式 空闲
    public void tickBattleIdle(float delta)
    {
        // m_flyDelta starts at the 5 s interval, so the first battle tick can search at once. It
        // resets only when a target is found, so after a sortie the aircraft waits another 5 s of
        // idle ticks.
        m_flyDelta += delta;

        if(m_flyDelta >= m_flyInterval)
        {
            FightUnit fightUnit = Singleton<FightUnitFactory>.getSingleton().findNearestTarget<FightUnit>(this);
            if(fightUnit != null)
            {
                m_flyDelta = 0;
                m_aiContext.onFindUnit(fightUnit);
            }
        }
    }

    //战斗模式 飞向目标
    public void tickBattleFlyToTarget(float delta)
    {
        // getDistanceToTarget returns 0 when there is no target, so a null Target also counts as
        // arrived.
        if(getDistanceToTarget() <= m_shootDistance )
        {
            iTween.Stop(this.gameObject);
            m_aiContext.onArrivedTarget();
        }        
    }

    //战斗模式 发射子弹
    public void tickBattleCircleAround(float delta)
    {        
        m_shootDelta += delta;

        if (m_shootDelta >= m_shootInterval)
        {
            if (m_shootDelta >= m_shootInterval)
            {
                m_shootDelta -= m_shootInterval;
                doShootTarget();

                // On the first sortie, with 3 bullets and a 1 s interval, shots fire on the first
                // tick and about 1 s and 2 s later. The third shot drops the count to 0 and sends
                // the aircraft home.
                if(m_currentBulletCount <= 0)
                {
                    m_aiContext.onBulletUseOut();
                }
            }
        }
    }

    protected void doShootTarget()
    {
        m_currentBulletCount--;

        Bullet bullet = Singleton<BulletFactory>.getSingleton().createBullet(BulletType.AircraftBullet, 0);
        bullet.doShoot(Position, this, Target);
    }

    public void flyBack()
    {
        Vector3 start = Position;
        // Needs m_parent, which is set when a carrier adds this unit; the end point is that
        // carrier's slot at PositionIndex.
        Vector3 end = m_parent.getWorldPositionByPositoinIndex(PositionIndex);

        transform.position = start;
        Vector3[] path = new Vector3[] { start, 0.5f * (start + end) + 10 * Vector3.up, end };

        Hashtable hash = new Hashtable();
        hash.Add("path", path);
        hash.Add("speed", m_movingSpeed);
        hash.Add("orienttopath", true);
        // iTween calls onCompleteFlyBack by name on this GameObject when the path ends.
        hash.Add("oncomplete", "onCompleteFlyBack");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(this.gameObject, hash);
    }


    protected void onCompleteFlyBack()
    {
        Debug.Log("complete -------");
        // The refill happens before the event, so the next sortie starts with a full load.
        m_currentBulletCount = m_maxBulletCount;
        m_aiContext.onCompleteFlyBack();
    }

    //战斗模式 回到 中心
    public void tickBackToPosition(float delta)
    {

    }
    

    public void switchToBattleMode()
    {
        m_aiContext.onChangeToBattleMode();
    }

    public void switchToIdleMode()
    {
        
    }

    public override void onDestroied()
    {                
        base.onDestroied();        
    }

}
