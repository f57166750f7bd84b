using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SpinJobsTests
{
	[Fact]
	public void StartPaysTheDueBonusAndASecondStartKeepsTheCoins()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Game.Start(prefs);
		Assert.Contains("SPIN", GameHost.Screen());
		Assert.Equal(1000, Game.Coins);
		Game.Run("wait 2");
		Assert.Equal(1000 + 4000, Game.Coins);
		Assert.Contains("wnd_bonus_by_timer", GameHost.Screen());
		Game.Start(prefs);
		Game.Run("wait 2");
		Assert.Equal(5000, Game.Coins);
		File.Delete(prefs);
	}

	[Fact]
	public void SpinTakesBetTimesLinesAndPaysTheWin()
	{
		Game.Start();
		Game.Run("wait 3");
		float before = Game.Coins;
		float wins = PlayerPrefs.GetFloat("total_wins");
		Game.Run("send SpinButton OnClick");
		Assert.True(UISlotController.isPlaying);
		Assert.Equal(before - 9, Game.Coins);
		Game.Run("wait 5");
		Assert.False(UISlotController.isPlaying);
		Assert.Equal(before - 9 + PlayerPrefs.GetFloat("total_wins") - wins, Game.Coins);
	}
}
