using UnityEngine;

//血条
public class HeadBar : MonoBehaviour
{
    protected FightUnit m_fightUnit;

    public void setParent(FightUnit fightUnit)
    {
        m_fightUnit = fightUnit;
    }
}
