/*
 * Shop popup for extra scatter, wild and bonus marks. It shows the player's stock of each and
 * refreshes on the player's change event. It sends purchases by product name and can write
 * formatted store prices into the price labels.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Window_ExtraShop : WindowBase
{

	[SerializeField]
	private UILabel[] m_Prices;
	
	private Dictionary <string, UILabel> m_ProductLabel = new Dictionary<string, UILabel> ();

	public UILabel labelScatterCount;
	public UILabel labelWildCount;
	public UILabel labelBonusCount;

	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_shop;
	}

	internal override bool CanShowBanner()
	{
		return true;
	}
	
	/// <summary>
	/// Maps a product id to a price label slot: scatter 2, wild 1, bonus 0. Scatter is checked
	/// first, so an id containing both words goes to 2; ids with bonus_x, and any other id, give
	/// -1.
	/// </summary>
	private int GetIndexByProduct (string product)
	{
		if (product.Contains("scatter")) 
		{
			return 2;
		}

		if (product.Contains("wild")) 
		{
			return 1;
		}

		if (product.Contains("bonus") && !product.Contains("bonus_x"))
		{
			return 0;
		}

		return -1;
	}


	private IEnumerator InitPrices ()
	{
		yield return 0;
	}

	private void OnUpdatePrices (object sender, EventArgs e)
	{
		// Each formatted price whose id maps to a slot overwrites that label, and unmatched ids
		// are skipped; m_Prices needs at least three entries.
		foreach (var it in OpenIABSlots.formatted_prices)
		{
			int ind = GetIndexByProduct (it.Key);
			if (ind != -1)
			{
				m_Prices[ind].text = it.Value;
			}
		}
	}

	void Start ()
	{
		Player.onExtraMarksCountChanged += UpdateLabels;
		// Called once directly to fill the labels; the arguments are ignored because all three
		// counts are read again.
		UpdateLabels(EExtraMarkType.mark, 0);
	}

	void UpdateLabels (EExtraMarkType markType, int count) 
	{
		labelScatterCount.text = World.player.get_extra_scatter_count ().ToString();
		labelWildCount.text = World.player.get_extra_wild_count ().ToString();
		labelBonusCount.text = World.player.get_extra_bonus_count ().ToString();
	}

	void buy_wild()
	{
		OpenIABSlots.purchaseProduct("wild");
	}
	
	void buy_bonus()
	{
		OpenIABSlots.purchaseProduct("bonus");
	}

	void buy_scatter()
	{
		OpenIABSlots.purchaseProduct("scatter");
	}

	void OnDestroy()
	{
		// Dropping the static subscription stops the player event from calling a destroyed window.
		Player.onExtraMarksCountChanged -= UpdateLabels;
	}
}
