/*
 * A fight unit that, while switched on, asks FightUnitFactory on every tick for the carrier
 * nearest to its own carrier and reports any result back to that carrier.
 */
using UnityEngine;

//雷达
public class Radar : FightUnit {
    protected bool m_on = true;

	public Radar()
    {

    }

    public void turnOn()
    {
        m_on = true;
    }

    public void turnOff()
    {
        m_on = false;
    }

	protected override void tick(float delta)
    {
        base.tick(delta);

        if(m_on)
        {
            //开启雷达时才搜索攻击目标
            AircraftCarrier fightUnit = Singleton<FightUnitFactory>.getSingleton().findNearestAircraftCarrierTarget(m_parent);
            if(fightUnit != null)
            {
                m_parent.onRadarFoundTarget(fightUnit);
            }
        }
    }

    public override void onDestroied()
    {                
        base.onDestroied();        
    }
}
