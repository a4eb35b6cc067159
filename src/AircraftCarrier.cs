/*
 * A unit that holds other fight units in numbered slots. It forwards mode changes and radar
 * toggles to them and reports sightings of other carriers to its AircraftCarrierAIContext. Start
 * finds the slot objects named Cube1, Cube2 and so on and hides their meshes; AddFightUnit
 * registers a unit by slot index, and Update parents each registered unit under its slot. The
 * carrier counts as sunk when no registered unit has HP above zero, and sink tweens it downward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//航空母舰
public class AircraftCarrier : FightUnit {

    //战斗人员位置节点列表
    protected List<GameObject> m_gameObjectRootPositoins = new List<GameObject>();
    /// <summary>
    /// Keyed by slot index, with at most one unit per slot.
    /// </summary>
    protected Dictionary<int, FightUnit> m_allFightUnits = new Dictionary<int, FightUnit>();
    protected bool m_fightUnitDirty = false;

    AircraftCarrierAIContext m_aiContext;

    public AircraftCarrier()
    {
        FightTag = FightTags.None;

        m_aiContext = new AircraftCarrierAIContext(this);
        m_aiContext.EnterStartState();
    }
    // Use this for initialization
    void Start()
    {                  
        Dictionary<string, GameObject> rootsDict = ViewTools.collectAllGameObjects(this.gameObject);

        // Slots are read in order Cube1, Cube2, … and the scan stops at the first missing number,
        // so a gap hides every later slot. List index 0 holds Cube1, so slot index n maps to
        // Cube(n+1).
        int index = 1;
        while(true)
        {
            string cubeName = string.Format("Cube{0}",index);
            if(rootsDict.ContainsKey(cubeName))
            {
                m_gameObjectRootPositoins.Add(rootsDict[cubeName]);
            }
            else
            {
                break;
            }
            index ++ ;
        }

        foreach(var p in m_gameObjectRootPositoins)
        {
            p.GetComponent<MeshRenderer>().enabled = false;
        }

    }

    //增加战斗人员
    public void AddFightUnit(FightUnit fightUnit, int positionIndex)
    {
        // The unit's fields are assigned before the duplicate check, so a unit rejected by the
        // exception is still left pointing at this carrier.
        fightUnit.setParentAircraftCarrier(this);
        fightUnit.Camp = this.Camp;
        fightUnit.PositionIndex = positionIndex;
        // Local position and scale reset here are kept when Update reparents with
        // worldPositionStays false, so the unit sits exactly on its slot.
        fightUnit.transform.localPosition = Vector3.zero;
        fightUnit.transform.localScale = Vector3.one;
        if(! m_allFightUnits.ContainsKey(positionIndex))
        {
            m_allFightUnits.Add(positionIndex, fightUnit);
        }
        else
        {
            throw new System.Exception("position already have fight unit");
        }

        m_fightUnitDirty = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_fightUnitDirty)
        {
            foreach (var p in m_allFightUnits.Values)
            {
                // PositionIndex must be below the number of Cube slots found in Start, or the list
                // indexer throws.
                p.transform.SetParent(m_gameObjectRootPositoins[p.PositionIndex].transform, false);
            }
        }
    }

    //切换到 战斗模式
    public void changeToBattleMode()
    {
        m_aiContext.onChangeToBattleMode();
    }

    //激活所有 全部 战斗人员
    public void changeAllFightUnitToBattleMode()
    {
        // Units that do not implement IModeSwitchAble, such as Radar, are skipped.
        foreach(var p in m_allFightUnits.Values)
        {
            IModeSwitchAble iObj = p as IModeSwitchAble;
            if(iObj != null)
            {
                iObj.switchToBattleMode();
            }
        }

        
    }

    protected void changeAllFightUnitToIdleMode()
    {
        foreach (var p in m_allFightUnits.Values)
        {
            IModeSwitchAble iObj = p as IModeSwitchAble;
            if (iObj != null)
            {
                iObj.switchToIdleMode();
            }
        }
    }

    public void onRadarFoundTarget(FightUnit targetFound)
    {
        // Only carriers found by the radar reach the AI context; any other unit is ignored.
        if(targetFound as AircraftCarrier != null)
        {
            m_aiContext.onRadarFindTarget(targetFound);
        }
    }

    //激活全部 雷达
    public void turnOnRadar()
    {
        foreach(var p in m_allFightUnits.Values)
        {
            Radar radar = p as Radar;
            if(radar != null)
            {
                radar.turnOn();
            }
        }
    }

    //关闭全部雷达
    public void turnOffRadar()
    {
        foreach (var p in m_allFightUnits.Values)
        {
            Radar radar = p as Radar;
            if (radar != null)
            {
                radar.turnOff();
            }
        }
    }

    //判断航母 是否已经沉没
    public bool isDestoried()
    {
        // With no registered units the loop never runs and the carrier counts as sunk.
        foreach (var p in m_allFightUnits.Values)
        {            
            if(p.CurrentHp > 0)
            {
                return false;
            }            
        }

        return true;
    }
    
    //战斗
    //前后移动
    //1. 往前挺近 ， 更改方向      
    //2. 往后挺近 ， 更改方向
    //3. 不动， 攻击
    public void tickBattle(float delta)
    {        
        // The carrier moves along Direction while farther than the best distance of 30 and stops
        // once within it. With no Target the distance reads 0, so it stays put.
        setMove(getDistanceToTarget() > getBestBattleDistance());
        
        if(isDestoried())
        {
            m_aiContext.onDestroied();
        }
    }

    //返回 相对 本对象的 人员位置数据
    public Vector3 getWorldPositionByPositoinIndex(int positionIndex)
    {
        return m_gameObjectRootPositoins[positionIndex].transform.position;
    }

    //被摧毁
    public override void onDestroied()
    {                
        base.onDestroied();        
    }

    public void sink()
    {
        // Sinks 5 units straight down at speed 1, taking about 5 s, then iTween calls
        // onSinkComplete by name.
        Vector3[] path = new Vector3[] { Position, Position - 5* Vector3.up  };

        Hashtable hash = new Hashtable();
        hash.Add("path", path);
        hash.Add("speed", 1f);
        hash.Add("orienttopath", true);
        hash.Add("oncomplete", "onSinkComplete");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(this.gameObject, hash);
    }

    public void onSinkComplete()
    {
        Debug.Log("Sink -->");
    }
}
