/*
 * Keeps a label in step with the player's stored bet line count and cycles that count on a button
 * press. Awake publishes the component through the static Instance field.
 */
using UnityEngine;

public class LinesCountManager: MonoBehaviour
{
	public UILabel labelLinesCount;

	public static LinesCountManager Instance;

	void Awake () 
	{
		Instance = this;
	}

	void Start()
	{
		SetLinesCountContent();
	}

	void OnLevelUp(int level)
	{
		SetLinesCountContent();
	}

	void SetLinesCountContent()
	{
		int curr_lines = World.player.get_last_bet_lines();

		if(labelLinesCount != null)
		{
			labelLinesCount.text = curr_lines.ToString();
		}
	}

    /// <summary>
    /// Cycles from 1 up to max_lines(1). For example, if the maximum is 20, a count of 20 becomes
    /// 21, goes past it and wraps to 1.
    /// </summary>
    void on_button_lines()
    {
        int curr_lines = World.player.get_last_bet_lines();
        curr_lines = curr_lines + 1;
        if (curr_lines > GameData.max_lines(1))
        {
            curr_lines = 1;
        }

        World.player.set_last_bet_lines(curr_lines);

        SetLinesCountContent();
    }

	void on_button_on(GameObject sender)
	{
		// Pressing nudges the sender 2 units down and on_button_ov moves it 2 up, so the two calls
		// must pair or the button drifts.
		sender.transform.localPosition += 2.0f * Vector3.down;
	}

	void on_button_ov(GameObject sender)
	{
		sender.transform.localPosition += 2.0f * Vector3.up;
	}
}
