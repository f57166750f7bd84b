using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	// Spins the wheel of the wheel-of-fortune window when it opens, grants the prize of the sector
	// it stops on and shows it in wnd_win_wheel_fortune; the wheel window closes unless "again"
	// was chosen there.
	public class GUIWheelOfFortuneHandler : MonoBehaviour
	{
		public Transform wheel;
		public float spinTime = 4.0f;

		// Counter-clockwise from the pointer: the result window's texture or anim, and the amount.
		static readonly string[] PRIZES = { "wheel_gold", "wild", "wheel_crystal", "bonus", "wheel_gold", "scatter", "wheel_gift", "wheel_crystal" };
		static readonly int[] AMOUNTS = { 1000, 1, 5, 1, 2000, 1, 5000, 10 };

		static GUIWheelOfFortuneHandler instance;

		int sector;
		float angle;
		float from;
		float to;
		float time;
		bool spinning;

		void Start()
		{
			instance = this;
			Spin();
		}

		public static void Replay()
		{
			instance.Spin();
		}

		void Spin()
		{
			sector = Random.Range(0, PRIZES.Length);
			from = angle % 360.0f;
			to = 360.0f * 5 + sector * 360.0f / PRIZES.Length;
			time = 0;
			spinning = true;
		}

		void Update()
		{
			if (!spinning)
			{
				return;
			}
			time += Time.deltaTime;
			float t = Mathf.Clamp01(time / spinTime);
			angle = Mathf.Lerp(from, to, 1 - (1 - t) * (1 - t));
			wheel.localEulerAngles = new Vector3(0, 0, angle);
			if (t < 1)
			{
				return;
			}
			spinning = false;
			WindowManager.show_modal_window(EGameWindow.wnd_win_wheel_fortune, GrantPrize(), OnResultClose);
		}

		Dictionary<string, string> GrantPrize()
		{
			string prize = PRIZES[sector];
			int amount = AMOUNTS[sector];
			Dictionary<string, string> data = new Dictionary<string, string>();
			switch (prize)
			{
			case "wheel_crystal":
				World.player.update_crystals_count(amount);
				data["texture"] = prize;
				data["text"] = "+" + amount + " crystals";
				break;
			case "wild":
			case "bonus":
			case "scatter":
				World.player.update_extra_count(prize == "wild" ? EExtraMarkType.wild : prize == "bonus" ? EExtraMarkType.bonus : EExtraMarkType.cherry, amount);
				data["anim"] = prize;
				data["text"] = "+" + amount + " extra " + prize;
				break;
			default:
				World.player.update_monets(amount);
				data["texture"] = prize;
				data["text"] = "+" + amount + " coins";
				break;
			}
			return data;
		}

		void OnResultClose(WindowData result)
		{
			if (!Equals(result.returnParametrs, false))
			{
				GetComponentInParent<WindowBase>().hide();
			}
		}
	}
}
