/*
 * A car that moves up on each physics step at the current difficulty's speed and stays snapped to
 * its left or right lane unless set to Middle. It reports the distance travelled since Start as an
 * event. Lane changes arrive through the event system and are applied only by the car named in the
 * event. move slides the car between two points with iTween.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 玩家控制的Car
/// </summary>
public class PlayerCar : MonoBehaviour, EventObserver {
    /// <summary>
    /// Car的出生点
    /// </summary>
    public BornPoint BornPoint;
    /// <summary>
    /// Car 的位置
    /// </summary>
    public CarPositionType CarPositionType = CarPositionType.Left;
    /// <summary>
    /// 开始时物体的Y值
    /// </summary>
    protected float m_startY;
    protected PlayDataModule m_playDataModule;
    private void Start() {
        m_startY = transform.position.y;
        Singleton<EventSystem>.getSingleton().subscribeEvent((int)EventIds.ChangeCarPositionType, this);
        m_playDataModule =
            Singleton<DataModuleManager>.getSingleton().getDataModule<PlayDataModule>(DataModules.PlayDataModule);
    }
    public float Speed
    {
        // The speed is read on each access, so a difficulty change takes effect on the next step.
        get {   return m_playDataModule.CurrentDifficult.Speed;  }
    }

    public void move(Vector3 start, Vector3 end) {
        Vector3[] pathPoints = { start, end };
        transform.position = start;

        Hashtable hash = new Hashtable();
        hash.Add("path", pathPoints);
        hash.Add("speed", Speed);
        hash.Add("easetype", iTween.EaseType.linear);
        // iTween calls this method by name on the GameObject when the path ends, so renaming
        // onMoveCompleted breaks the callback.
        hash.Add("oncomplete", "onMoveCompleted");

        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// 当侧滑的动作执行完成的时候
    /// </summary>
    private void onMoveCompleted() {
    }

    private void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the car moves Speed units per
        // second along its local up axis.
        transform.Translate(Speed * Time.deltaTime * new Vector3(0, 1, 0));

        Vector3 pos = transform.position;
        if (CarPositionType != CarPositionType.Middle) {
            pos.x = CarPositionType == CarPositionType.Left ? BornPoint.LeftX : BornPoint.RightX;
            pos.z = GlobalZValues.PlayerCarZ;
            transform.position = pos;
        }

        // The distance is cut to an int when dispatched; for example, a start y of 2 and a current
        // y of 7.8 report 5.
        float deltaY = pos.y - m_startY;
        Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject((int)EventIds.AccumulateDistance, (int)deltaY));
    }

    public void handleEvent(EventObject eventObject) {
        int eventId = eventObject.m_eventId;
        switch (eventId) {
            case (int)EventIds.ChangeCarPositionType:
                // Event data is expected as an object array holding the target car at index 0 and
                // the new CarPositionType as an int at index 1.
                object[] results = eventObject.m_eventData as object[];
                PlayerCar playerCar = (PlayerCar) (results[0]);
                if (this == playerCar) {
                    CarPositionType = (CarPositionType) ((int) results[1]);
                }
                break;
        }
    }
    /// <summary>
    /// 碰撞后设置为破损状态
    /// </summary>
    public void setDestoried() {
        Animator animator = GetComponent<Animator>();
        animator.SetBool("Destroied", true);
    }
}
