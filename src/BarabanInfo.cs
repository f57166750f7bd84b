/*
 * Holds one reel's layout read from JSON, and can pick a run of consecutive marks that starts at a
 * random index and wraps past the end.
 */
using UnityEngine;

public class BarabanInfo
{
	public int id;
	public int[] marks = new int[0];
	public int marks_on_screen;
	public ERotateDirection rotate_direction;
	public Vector2 pos = Vector2.zero;

	public  BarabanInfo()
	{}

	public void Parse(OnePF.JSON json)
	{
		id = json.ToInt("id");
		marks_on_screen = json.ToInt("marks_on_screen");
		rotate_direction = (ERotateDirection)System.Enum.Parse(typeof(ERotateDirection), json.ToString("rotation_direction"), true);
		marks = json.ToArray<int>("marks");
		pos.x = json.ToFloat("x");
		pos.y = json.ToFloat("y");
	}

	/// <summary>
	/// Example: with 5 marks, count 3 and start 4, the result is indices 4, 0 and 1. A count above
	/// the length repeats marks.
	/// </summary>
	public int[] GetRandomRange(int count)
	{
		int startPos = Random.Range(0, marks.Length);
		int[] rnd_marks = new int[count];

		int i = 0;
		while(i < count)
		{
			rnd_marks[i] = marks[startPos++];
			i++;
			if(startPos >= marks.Length)
				startPos = 0;
		}

		return rnd_marks;
	}
}
