/*
 * Maps a run depth to a payout ratio from JSON; depths past the array give 0.
 */
using UnityEngine;

public class RationInfo
{
	public int id;
	public int[] ration = new int[0];

	public RationInfo(OnePF.JSON json)
	{
		id = json.ToInt("id");
		ration = json.ToArray<int>("ration");
	}

	public float GetRation(int deep)
	{
		float cur_ration = 0;
		if(deep < ration.Length)
		{
			cur_ration = ration[deep];
		}

		return cur_ration;
	}
}
