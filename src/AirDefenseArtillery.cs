/*
 * A fight unit that, once switched to battle mode, keeps looking up the nearest target through
 * FightUnitFactory and fires an AirDefenseArtilleryBullet at it every 2 seconds until the target
 * is gone. AirDefenseArtilleryAIContext owns the mode: its states install tickBattleIdle or
 * tickBattleFightTarget as the unit's tick handler, and these handlers feed events back into the
 * context.
 */
using UnityEngine;
using statemap;

//防空火炮
public class AirDefenseArtillery : FightUnit,IModeSwitchAble{       
    AirDefenseArtilleryAIContext m_aiContext;
    
    protected float m_shootInterval = 2;
    protected float m_shootDelta = 2;

    public AirDefenseArtillery()
    {        
        FightTag = FightTags.Aircraft;

        m_aiContext = new AirDefenseArtilleryAIContext(this);
        m_aiContext.EnterStartState();
    }

    public void tickBattleIdle(float delta)
    {        
        FightUnit target = Singleton<FightUnitFactory>.getSingleton().findNearestTarget<FightUnit>(this);
            
        m_aiContext.onFindUnit(target);        
    }

    public void tickBattleFightTarget(float delta)
    {
        if(Target == null || Target.isDestroied())
        {
            m_aiContext.onTargetDestroied();
            return;
        }

        m_shootDelta += delta;

        // m_shootDelta starts equal to the interval, so the first fight tick fires at once.
        // Subtracting the interval keeps any overshoot: 2 + 0.02 fires and leaves 0.02 toward the
        // next shot.
        if(m_shootDelta >= m_shootInterval)
        {
            m_shootDelta -= m_shootInterval;
            doShootTarget();
        }

    }
      

    protected void doShootTarget()
    {
        Debug.Log("doShoot-->");

        Bullet bullet = Singleton<BulletFactory>.getSingleton().createBullet(BulletType.AirDefenseArtilleryBullet, 0);
        bullet.doShoot(Position,this,Target);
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
