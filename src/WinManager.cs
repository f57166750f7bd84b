/*
 * Shows the coin amount of each win reported by the slot controller's static win event.
 */
using UnityEngine;

public class WinManager : MonoBehaviour 
{
	public UILabel	label_win_coins;

	void Awake () 
	{
		UISlotController.OnWinEvent += OnWinEvent;
	}

	void OnWinEvent (UISlotController.WinInfo winInfo)
	{
		if(label_win_coins != null)
		{
			// The 0.## format keeps up to two decimals and drops trailing zeros, so 12.5 shows as
			// 12.5 and 40 as 40.
			label_win_coins.text = string.Format("{0:0.##}", winInfo.coins);
		}
	}

	void OnDestroy()
	{
		UISlotController.OnWinEvent -= OnWinEvent;
	}
}
