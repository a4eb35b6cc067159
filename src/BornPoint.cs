/*
 * Spawns traffic cars ahead of the player based on distance travelled, removes cars left behind,
 * and ends the game when a car in the player's lane comes too close. FixedUpdate adds the player's
 * upward movement to m_deltaTime. Each time the total reaches a random threshold, it spawns a car
 * in a lane chosen by randomPositionType. The current difficulty in the play data module sets how
 * often that lane switches.
 */
using System.Collections.Generic;
using UnityEngine;

public class BornPoint : MonoBehaviour {
    public PlayerCar PlayerCar;

    public float RandomTimeMin = 1.5f;
    public float RandomTimeMax = 2.0f;
    private float m_randomTime;
    private float m_deltaTime;

    public GameObject[] CarTemplates;
    public Transform TransformLeftStart;
    public Transform TransformRightStart;

    public float BlackWeitht = 30.0f;
    public float CarSpeed = 4.0f;

    protected PlayDataModule m_playDataModule;

    protected List<Car> m_allCars = new List<Car>();
   

    public float LeftX
    {
        get { return TransformLeftStart.position.x; }
    }

    public float RightX
    {
        get { return TransformRightStart.position.x; }
    }

	// Use this for initialization
    protected float m_previoursY;
	void Start () {
        m_previoursY = PlayerCar.transform.position.y;
        m_playDataModule = Singleton<DataModuleManager>.getSingleton().getDataModule<PlayDataModule>(DataModules.PlayDataModule);
        generateRandomTime();
        m_deltaTime = m_randomTime;
	}

    CarPositionType m_positionType = CarPositionType.Left;
    CarPositionType randomPositionType()
    {
        int rate = m_playDataModule.CurrentDifficult.DirChangeRate;
        CarPositionType currentPositionType = m_positionType;
        
        // Integer Random.Range excludes 100, so the roll is 0 to 99, and a rate of 30 switches the
        // lane on 31 of 100 rolls.
        if (Random.Range(0, 100) <= rate)
        {
            currentPositionType = (currentPositionType == CarPositionType.Left) ? CarPositionType.Right : CarPositionType.Left;
        }
        m_positionType = currentPositionType;
        return currentPositionType;
    }

	void FixedUpdate () {
        var carPos = PlayerCar.transform.position;
        // Despite its name, m_deltaTime accumulates vertical distance, not time, so spawning
        // pauses while the player's car is still.
        var deltaDis = carPos.y  - m_previoursY;
        m_previoursY = PlayerCar.transform.position.y;
        m_deltaTime += deltaDis;
        if(m_deltaTime >= m_randomTime)
        {
            generateCar();
            // Subtracting instead of resetting carries leftover distance into the next interval.
            m_deltaTime -= m_randomTime;
            generateRandomTime();
        }

        var deleteCars = m_allCars.FindAll(p => 
        {
            var cpos = p.transform.position;
            // Cars more than 5 units below the player are destroyed and dropped from the list.
            return cpos.y < PlayerCar.transform.position.y - 5;
        });

        foreach (var car in deleteCars)
        {
            Destroy(car.gameObject);
            m_allCars.Remove(car);
        }

        // A crash needs the same lane and a distance under 0.9 units, with depth ignored.
        var crashCar = m_allCars.Find(p => { return p.CarPositionType == PlayerCar.CarPositionType && p.distanceTo(PlayerCar) < 0.90f; });
        if (crashCar != null && !GameConfig.NeverGameOver)
        {
            Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject((int)GameEvents.GameOver, null));
            PlayerCar.setDestoried();
            Handheld.Vibrate();
        }
	}

    void generateCar()
    {
        var carIndex = Random.Range(0, CarTemplates.Length);

        var car = Instantiate(CarTemplates[carIndex]) as GameObject;
        car.transform.SetParent(transform);
        var carCmp = car.GetComponent<Car>();

        var desicion = Random.Range(0f, 100f);
        carCmp.Speed = CarSpeed;
        var positionType = randomPositionType();
        carCmp.CarPositionType = positionType;
        if (positionType == CarPositionType.Left)
        {
            var pos = TransformLeftStart.position;

            var currPos = PlayerCar.transform.position;
            // New cars start 10 units above the player and are sent 10000 units further up, so
            // they travel in the player's direction at Speed.
            pos.y = currPos.y + 10;
            carCmp.move(pos, pos + new Vector3(0, 10000.0f, 0));
        }
        else
        {
            var pos = TransformRightStart.position;
            pos.y = PlayerCar.transform.position.y + 10;
            carCmp.move(pos, pos + new Vector3(0, 10000.0f, 0));
        }
        m_allCars.Add(carCmp);
    }

    void generateRandomTime()
    {
        m_randomTime = Random.RandomRange(RandomTimeMin, RandomTimeMax);
    }


}
