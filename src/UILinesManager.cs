/*
 * Draws pay lines for the SlotModel and UISlotController given to Init, which must run before any
 * Show method. ShowWonLines cycles through won lines one at a time. Each line's end callback
 * advances the index, wrapping to the first, so the cycle runs until won_lines is replaced. A
 * spin, a line-count change or a bet change replaces it with an empty list, ending the cycle at
 * the next callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILinesManager : MonoBehaviour
{

	int current_animationLine;
	List<SpinResult.WonLineInfo> won_lines = new List<SpinResult.WonLineInfo>();
	public string winLinesSpriteName = "blank";

	SlotModel m_slot; 
	UISlotController m_slot_controller;

	private void Awake()
	{
		UISlotController.OnSpinEvent += new UISlotController.Event(ResetAnimation);
		Player.onLinesCountUpdated += new Player.EventInt(OnLinesCountChanged);
		Player.onPlayerBetChanged += new Player.EventFloatFloat(OnBetChanged);
	}

	void OnLinesCountChanged(int lines_count)
	{
		ResetAnimation();
	}

	void OnBetChanged(float _old, float _new)
	{
		ResetAnimation();
	}

	public void Init(SlotModel model, UISlotController controller)
	{
		m_slot = model;
		m_slot_controller = controller;
	}

	internal void ResetAnimation()
	{
		won_lines = new List<SpinResult.WonLineInfo>();
	}

	internal void ShowAllLines()
	{
		// Shows every won line at once, with no line result and no end callback, so nothing
		// cycles.
		won_lines = m_slot.GetSpinResult().GetWonLines();
		foreach (var wonLine in won_lines)
		{
			m_slot.lines_info[wonLine.line_id].ShowLine(m_slot_controller, null, null);
		}
	}

	internal void ShowWonLines()
	{
		current_animationLine = 0;
		won_lines = m_slot.GetSpinResult().GetWonLines();
		AnimateNextWonLine();
	}

	internal void ShowCurrentLines(int lines)
	{
		for (int i = 1; i <= lines; i++)
		{
			m_slot.lines_info[i].ShowLine(m_slot_controller, null, null);
		}
	}

	private void AnimateNextWonLine()
	{
		if (won_lines.Count > 0)
		{
			if (current_animationLine >= won_lines.Count)
			{
				current_animationLine = 0;
			}
			SoundManager.PlayFX("win_line");
			m_slot.lines_info[won_lines[current_animationLine].line_id].ShowLine(m_slot_controller, won_lines[current_animationLine], (sender) =>
			{
				OnEndLineAnimation(sender);
			});
		}
	}

	private void OnEndLineAnimation(UITweener sender)
	{
		current_animationLine++;
		AnimateNextWonLine();
	}

	private void OnDestroy()
	{
		UISlotController.OnSpinEvent -= new UISlotController.Event(ResetAnimation);
		Player.onLinesCountUpdated -= new Player.EventInt(OnLinesCountChanged);
		Player.onPlayerBetChanged -= new Player.EventFloatFloat(OnBetChanged);
	}
}
