/*
 * Base MonoBehaviour for every battlefield unit: it holds camp, tag, slot, target and hit points,
 * and runs a tick on every physics step. Each FixedUpdate calls tick with the fixed time step,
 * which moves the unit along Direction while moving is on and then calls whatever tick handler the
 * unit's AI state has installed. Hit points trigger onDestroied once, when they first drop to zero
 * or below.
 */
using UnityEngine;

//汽车人 战斗单元
public abstract class FightUnit : MonoBehaviour  {
       
    public string State;

    //阵营
    public FightUnitCamp Camp;

    //该单位的标识
    //可以被什么类型的单位锁定
    //类型定义和 该对象的行为相关
    //例如： 
    //空中单位可以被攻击的标识为: FightTags.Aircraft
    public int FightTag;

    //战斗人员的 类型
    public  FightUnitType Type;
            
    //所在的父级
    protected AircraftCarrier m_parent;

    //血条
    private HeadBar m_headBar;
        
    //战斗位置
    public int PositionIndex;

    //攻击目标
    public FightUnit Target;    

    public int MaxHp = 100;
    protected int _CurrentHp = 100;
    public int CurrentHp
    {
        get
        {
            return _CurrentHp;
        }

        set
        {
            // onDestroied runs only on the alive-to-dead step and before the new value is stored.
            // Going from 30 to -5 calls it while CurrentHp still reads 30; going from -5 to -10
            // does not call it again.
            if(_CurrentHp > 0)
            {
                if(value <= 0)
                {
                    //原来还活着，现在死了
                    onDestroied();
                }
            }
            _CurrentHp = value;
        }
    }

    protected float m_movingSpeed = 1;
        
    



    protected FightUnit()
    {
    }

    private void Start()
    {
        GameObject headBarLoaded = GameObject.Instantiate(Resources.Load("UI/HeadBar")) as GameObject;

        m_headBar = headBarLoaded.AddComponent<HeadBar>();

        m_headBar.setParent(this);
    }

    //原来记载的 父级
    public void setParentAircraftCarrier(AircraftCarrier parent)
    {
        m_parent = parent;
    }

    //世界坐标系
    public Vector3 Position
    {
        get
        {
            return this.transform.position;
        }

        set
        {
            this.transform.position = value;
        }
    }

    //朝向 可以设置
    public Vector3 Direction
    {
        get
        {
            return _Direction;
        }

        set
        {
            // The rotation uses the raw vector, while the stored copy is normalized so movement
            // speed does not depend on its length.
            this.transform.rotation = Quaternion.LookRotation(value);
            _Direction = value;
            _Direction.Normalize();
        }
    }
    protected Vector3 _Direction;
    protected bool m_moving;
    public void setMove(bool isMove)
    {
        m_moving = isMove;
    }

    //对于搜索目标， 判断该统是否已经被摧毁
    public bool isDestroied()
    {
        return CurrentHp <= 0;
    }

    public delegate void TickHandler(float delta);
    TickHandler m_tickHandler = null;

    void FixedUpdate()
    {
        tick(Time.fixedDeltaTime);
    }

    protected virtual void tick(float delta)
    {
        if (m_moving)
        {
            // For example, speed 1 with a 0.02 s step moves 0.02 units along Direction per call.
            Position = Position + delta * m_movingSpeed * Direction;
        }

        if(m_tickHandler != null)
        {
            m_tickHandler(delta);
        }
    }

    public void setTickHandler(TickHandler tickHandler)
    {
        m_tickHandler = tickHandler;
    }

    protected float getDistanceToTarget()
    {
        if(Target != null)
        {
            return Vector3.Distance(Target.Position, Position);
        }

        return 0f;
    }



    //最佳 攻击距离
    //超出该距离要靠近
    //靠近该距离要远离
    protected float getBestBattleDistance()
    {
        return 30;
    }

    //被摧毁
    public virtual void onDestroied()
    {        
    }
   
    
}
