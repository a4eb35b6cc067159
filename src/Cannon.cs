/*
 * A fight unit that looks up the nearest target through FightUnitFactory and fires a CannonBullet
 * at it every 5 seconds, passing search results and lost targets to its CannonAIContext.
 * tickBattleIdle reports whatever the factory returns, null included. tickBattleFightTarget
 * reports a missing or destroyed target before doing any timing.
 */
using UnityEngine;
using statemap;

//战舰火炮
public class Cannon : FightUnit,IModeSwitchAble{       
    CannonAIContext m_aiContext;
    
    protected float m_shootInterval = 5;
    protected float m_shootDelta = 5;

    public Cannon()
    {        
        FightTag = FightTags.All;

        m_aiContext = new CannonAIContext(this);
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

        // The counter starts at the 5 s interval, so the first fight tick fires at once;
        // subtracting keeps the overshoot for the next shot.
        m_shootDelta += delta;

        if(m_shootDelta >= m_shootInterval)
        {
            m_shootDelta -= m_shootInterval;
            doShootTarget();
        }

    }
        

    protected override void tick(float delta)
    {
        base.tick(delta);
    }
    

    protected void doShootTarget()
    {
        Bullet bullet = Singleton<BulletFactory>.getSingleton().createBullet(BulletType.CannonBullet, 0);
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
