/*
 * Returns every integer from min to max inclusive in random order by repeatedly drawing and
 * removing a random entry from a pool; min 1 and max 4 give a permutation of four values.
 */
using System;
using System.Collections.Generic;

public class DFMath
{
	static public int[] GetShuffle(int min, int max)
	{
		int count=max-min+1;
		int[] result = new int[count];

		List<int> list = new List<int>();
		
		for(int i=min;i<=max;i++)
			list.Add(i);
		
		for (int i=0;i<count;i++)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			
			result[i] = list[index];
			list.RemoveAt(index);
		}
		
		return result;
	}
}
