using UnityEngine;
using UnityEngine.UI;

//血条
public class HeadBar : MonoBehaviour
{
    protected FightUnit m_fightUnit;

    //显示 血量 的文字
    protected Text m_hpText;

    public void setParent(FightUnit fightUnit)
    {
        m_fightUnit = fightUnit;
        m_hpText = GetComponentInChildren<Text>();
    }

    // Follows the unit, 2 units above it, and shows its health as "CurrentHp/MaxHp". HP below 0
    // shows as 0.
    void LateUpdate()
    {
        transform.position = m_fightUnit.Position + 2 * Vector3.up;
        m_hpText.text = string.Format("{0}/{1}", Mathf.Max(0, m_fightUnit.CurrentHp), m_fightUnit.MaxHp);
    }
}
