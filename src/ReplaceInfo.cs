/*
 * Records which reel positions one mark id takes over, so that MakeReplace can write that id into
 * those reels' marks and later restore the saved values. The originals are read from the reels
 * when the object is constructed, so it must be built before any replacement is applied. A reel
 * listed twice, or a position listed twice for one reel, makes Dictionary.Add throw.
 */
using UnityEngine;
using System.Collections.Generic;


public class ReplaceInfo
{
	public class BarabanReplaceInfo
	{
		public Dictionary<int, int> original = new Dictionary<int, int>();
		public Dictionary<int, int> replacement = new Dictionary<int, int>();
	}

	public int mark_id;
	public EExtraMarkType markType;
	public Dictionary<int, BarabanReplaceInfo> replaces = new Dictionary<int, BarabanReplaceInfo>();

	public ReplaceInfo(OnePF.JSON json, Dictionary<int, BarabanInfo> barabans, Dictionary<int, MarkInfo> marks_info)
	{
		mark_id = json.ToInt("id");
		markType = marks_info[mark_id].markType;
		OnePF.JSON[] data = json.ToArray<OnePF.JSON>("barabans");

		for(int item = 0; item < data.Length; ++item)
		{
			var json_bar = data[item];
			int baraban_id = json_bar.ToInt("baraban_id");
			int[] mark_ids = json_bar.ToArray<int>("marks");
			BarabanReplaceInfo info = new BarabanReplaceInfo();

			for(int idx = 0; idx < mark_ids.Length; ++idx)
			{
				// original keeps the mark currently at that position, and replacement maps the
				// same position to this mark's id.
				info.original.Add(mark_ids[idx], barabans[baraban_id].marks[mark_ids[idx]]);
				info.replacement.Add(mark_ids[idx], mark_id);
			}

			replaces.Add(baraban_id, info);
		}
	}

	public void MakeReplace(Dictionary<int, BarabanInfo> barabans, bool backToOriginal)
	{
		foreach(var item in replaces)
		{
			if(!backToOriginal)
			{
				foreach(var item2 in item.Value.replacement)
				{
					barabans[item.Key].marks[item2.Key] = item2.Value;
				}
			}
			else
			{
				foreach(var item2 in item.Value.original)
				{
					barabans[item.Key].marks[item2.Key] = item2.Value;
				}
			}
		}
	}
}
