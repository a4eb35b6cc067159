/*
 * Picks a key at random, with probability proportional to its weight.
 */
using System.Collections.Generic;
using UnityEngine;

public class FMath
{
    public FMath()
    {
    }

	public static T GetRandomByWeightedFrequencyList<T>(Dictionary<T, float> F)
	{
		T result= default(T);

		float total=0;
		foreach (var pair in F)
		{
			total += pair.Value;
		}

		double r = GetRandomRange (0, total);
		// Walks the weights, subtracting each one: with A at 1 and B at 3 the total is 4, and r =
		// 2.5 passes A, drops to 1.5 and picks B. An empty map returns default(T).
		foreach (var pair in F) 
		{
			if (r <= pair.Value)
			{
				result = pair.Key;
				break;
			}
			r -= pair.Value;
		}
		return result;
	}

	public static float GetRandomRange(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}

}
