/*
 * Adds suspense when a spin lands two or more marks of type mark_for_action. At spin start it
 * reads each reel's result, counts the matching marks and records which reels hold them, then
 * extends the rotation of reels from a chosen index onward. As reels stop, the reel just before
 * that index starts a looping sound, and reels holding marks animate them. When the spin ends with
 * three or more marks, the marks on every reel animate.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExtraAnimation : MonoBehaviour 
{
	public UISlotController slotController;

	public EExtraMarkType mark_for_action = EExtraMarkType.bonus;
	private bool canAnimate = false;
	private int marksCount = 0;
	private int minBarabanId = 0;

	private	List<int> marksOnBarabans = new List<int>();

	void Start () 
	{
		UIBaraban.OnBarababanStop += OnBarababanStop;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
	}

	void OnSpinEvent()
	{
		canAnimate = false;
		marksCount = 0;
		marksOnBarabans = new List<int>();

		for (int i = 0; i < slotController.barabans.Length; i++)
		{
			UIBaraban baraban = slotController.barabans[i];
			List<MarkInfo> marks = baraban.GetMarksResult();
			// A reel with two matching marks is added twice, so the list length equals the mark
			// count, not the reel count.
			marks.ForEach((MarkInfo mark) =>
				{
					if (mark.markType == mark_for_action)
					{
						marksCount++;
						marksOnBarabans.Add (i);
					}
				});	

		}

		canAnimate = marksCount >= 2;

		if (canAnimate)
		{
			marksOnBarabans.Sort();

			// With six reels and marks on reels 0 and 2, the last entry is 2, plus 1 for exactly
			// two marks, so reels 3 to 5 spin longer and the sound starts when reel 2 stops. With
			// marks on 0, 1 and 4, the third entry, 4, is used without the extra 1.
			minBarabanId = marksOnBarabans[marksOnBarabans.Count - 1];

			if (marksOnBarabans.Count >= 3)
			{
				minBarabanId = marksOnBarabans[2];
			}

			// If the chosen reel is the last one, no reel is left to prolong, so the effect is
			// cancelled for this spin.
			if (minBarabanId == slotController.barabans.Length - 1)
			{
				canAnimate = false;
				return;
			}


			minBarabanId += (marksCount == 2 ? 1 : 0);

			for (int i = 0; i < slotController.barabans.Length; i++)
			{
				if (i >= minBarabanId)
				{
					slotController.barabans[i].PrologRotation(2.2f);
				}
			}
		}
	}

	void OnBarababanStop(UIBaraban baraban)
	{
		if (canAnimate && baraban.id == (minBarabanId - 1))
		{
			SoundManager.PlayFX("bonus_rotation", true, 1f, 0.6f);
		}
		
		if (canAnimate && marksOnBarabans.Contains(baraban.id))
		{
			foreach (UIBarabanSprite sprite in baraban.GetSpritesResult())
			{
				if (sprite.markInfo.markType == mark_for_action)
					sprite.AnimateExtra();
			}
		}
	}

	void OnStopEvent()
	{
		// Applies only to three or more marks and runs once all reels have stopped, animating
		// matching marks on every reel.
		if (marksCount > 2)
		{
			for (int i = 0; i < slotController.barabans.Length; i++)
			{
				foreach (UIBarabanSprite sprite in slotController.barabans[i].GetSpritesResult())
				{
					if (sprite.markInfo.markType == mark_for_action)
						sprite.AnimateExtra();
				}
			}
		}


	}

	void OnDestroy()
	{
		UIBaraban.OnBarababanStop -= OnBarababanStop;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
	}

	
}
