/*
 * Creates fight units from prefabs under Resources/FightUnit, keeps each unit it creates, and
 * answers nearest-enemy queries over that list. createFightUnit picks a creator by FightUnitType
 * from a table filled in the constructor, stamps the type on the new unit and records it. The find
 * methods filter the recorded units by destruction state, camp and type, then return the closest
 * one by straight-line distance, or null when none qualify.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightUnitFactory : MonoBehaviour
{
	public delegate FightUnit CreateFightUnitFunction(int templateId);

	/// <summary>
	/// Filled once in the constructor; a FightUnitType with no entry makes createFightUnit throw
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<FightUnitType, CreateFightUnitFunction> m_allFightUnitCreateFunctions = new Dictionary<FightUnitType, CreateFightUnitFunction>();

	protected List<FightUnit> m_allFightUnits = new List<FightUnit>();

	public FightUnitFactory()
	{
		m_allFightUnitCreateFunctions.Add(FightUnitType.Aircraft, createAircraft);
		m_allFightUnitCreateFunctions.Add(FightUnitType.AircraftCarrier, createAircraftCarrier);
		m_allFightUnitCreateFunctions.Add(FightUnitType.Radar, createRadar);
		m_allFightUnitCreateFunctions.Add(FightUnitType.Cannon, createCannon);
		m_allFightUnitCreateFunctions.Add(FightUnitType.AirDefenseArtillery, createAirDefenseArtillery);
	}

	protected Aircraft createAircraft(int templateId)
	{
		GameObject unitObject = Object.Instantiate(Resources.Load<GameObject>("FightUnit/Aircraft"));
		return unitObject.GetComponent<Aircraft>();
	}

	protected AircraftCarrier createAircraftCarrier(int templateId)
	{
		GameObject unitObject = Object.Instantiate(Resources.Load<GameObject>("FightUnit/AircraftCarrier"));
		return unitObject.GetComponent<AircraftCarrier>();
	}

	protected AirDefenseArtillery createAirDefenseArtillery(int templateId)
	{
		GameObject unitObject = Object.Instantiate(Resources.Load<GameObject>("FightUnit/AirDefenseArtillery"));
		return unitObject.GetComponent<AirDefenseArtillery>();
	}

	protected Cannon createCannon(int templateId)
	{
		GameObject unitObject = Object.Instantiate(Resources.Load<GameObject>("FightUnit/Cannon"));
		return unitObject.GetComponent<Cannon>();
	}

	protected Radar createRadar(int templateId)
	{
		GameObject unitObject = Object.Instantiate(Resources.Load<GameObject>("FightUnit/Radar"));
		return unitObject.GetComponent<Radar>();
	}

	public FightUnit createFightUnit(FightUnitType fightUnitType, int templateId)
	{
		FightUnit fightUnit = m_allFightUnitCreateFunctions[fightUnitType](templateId);
		// The type is stamped here rather than taken from the prefab; findNearestTarget's FightTag
		// bit test reads it.
		fightUnit.Type = fightUnitType;
		m_allFightUnits.Add(fightUnit);
		return fightUnit;
	}

	public T findNearestTarget<T>(FightUnit self) where T : FightUnit
	{
		FightUnit result = null;
		// FightTag is a bit mask indexed by the FightUnitType value: a unit whose type value is 3
		// qualifies only when bit 1 << 3 (8) is set in self.FightTag.
		List<FightUnit> candidates = m_allFightUnits.FindAll(p => !p.isDestroied() && p.Camp != self.Camp && p is T && (1 << (int)p.Type & self.FightTag) != 0);
		if (candidates != null)
		{
			// The strict < keeps the first of several equally distant candidates in list order;
			// with no candidates, result stays null and the cast returns null.
			float nearestDistance = float.MaxValue;
			foreach (FightUnit item in candidates)
			{
				float distance = Vector3.Distance(item.Position, self.Position);
				if (distance < nearestDistance)
				{
					result = item;
					nearestDistance = distance;
				}
			}
		}
		return (T)result;
	}

	/// <summary>
	/// Same search as findNearestTarget&lt;AircraftCarrier&gt;, but without the FightTag check, so
	/// any living enemy carrier counts.
	/// </summary>
	public AircraftCarrier findNearestAircraftCarrierTarget(AircraftCarrier self)
	{
		FightUnit result = null;
		List<FightUnit> candidates = m_allFightUnits.FindAll(p => !p.isDestroied() && p.Camp != self.Camp && p is AircraftCarrier);
		if (candidates != null)
		{
			float nearestDistance = float.MaxValue;
			foreach (FightUnit item in candidates)
			{
				float distance = Vector3.Distance(item.Position, self.Position);
				if (distance < nearestDistance)
				{
					result = item;
					nearestDistance = distance;
				}
			}
		}
		return (AircraftCarrier)result;
	}
}
