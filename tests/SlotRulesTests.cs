/*
 * Checks the slot rules against the game's own resources: how a pay line is read, how a spin is
 * paid, depth ratios, reel strips, mark replacements, config reading and per-level bet limits.
 * Most tests build a fresh SlotModel through Model() and look marks up by sprite name, so the
 * expected values follow the shipped config rather than fixed ids. Reels() turns screen-like rows
 * of names into per-reel columns, the shape that CheckWonDeep and AddToResult take. The "engine"
 * collection makes xUnit run these tests one at a time with the other engine suites, which share
 * static state such as UISlotController.instance and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SlotRulesTests
{
	static SlotModel Model()
	{
		// Set before the model is built, so the new SlotModel reads from the game's resources
		// folder.
		Simulation.ResourcesPath = Game.Resources;
		return new SlotModel();
	}

	static MarkInfo Mark(SlotModel m, string name)
	{
		// First throws if no mark has that sprite name, so a mistyped name fails the test at once.
		return m.marks_info.Values.First(x => x.spriteName == name);
	}

	// The reels' marks as the screen shows them: three rows of five names.
	static MarkInfo[][] Reels(SlotModel m, params string[] rows)
	{
		// Transposes the rows: reel i takes the i-th name of every row, top to bottom. For
		// example, rows "a b c d e" and "f g h i j" give reels[1] = [b, g]. Every row must hold at
		// least five space-separated names.
		return Enumerable.Range(0, 5).Select(i => rows.Select(r => Mark(m, r.Split(' ')[i])).ToArray()).ToArray();
	}

	// A replacement of the bonus at position 2 of reel 1.
	static ReplaceInfo BonusAtTwo(SlotModel m)
	{
		// The JSON holds the bonus mark's id and one reel entry, baraban_id 1 with position 2, and
		// it is resolved against the model's own reels and marks.
		return new ReplaceInfo(new OnePF.JSON("{\"id\":" + Mark(m, "bonus").id + ",\"barabans\":[{\"baraban_id\":1,\"marks\":[2]}]}"), m.barabans_info, m.marks_info);
	}

	// Positions of reel 1's strip that hold the wild.
	static int[] Wilds(SlotModel m)
	{
		// Scans all 20 positions; the config test checks that every strip has exactly 20 marks.
		return Enumerable.Range(0, 20).Where(i => m.barabans_info[1].marks[i] == 9).ToArray();
	}

	[Theory]
	[InlineData("seven seven seven lemon plum", 2, "seven", 1, false)]
	[InlineData("wild wild seven seven lemon", 3, "seven", 1, false)]
	[InlineData("seven wild seven wild seven", 4, "seven", 1, false)]
	[InlineData("wild wild wild wild wild", 4, "wild", 1, false)]
	[InlineData("lemon cherry plum cherry bell", 1, "cherry", 1, false)]
	[InlineData("cherry wild lemon plum lemon", 1, "cherry", 1, false)]
	[InlineData("bar1 bar2 bar3 lemon lemon", 2, "bar1", 6, true)]
	[InlineData("bar2 bar2 lemon bar3 lemon", 1, "bar2", 4, false)]
	[InlineData("lemon seven seven seven seven", 0, "lemon", 1, false)]
	public void CheckWonDeepCountsTheMiddleLineWithWildsScattersAndBars(string marks, int deep, string lead, int multiple, bool anibar)
	{
		SlotModel m = Model();
		MarkInfo[][] reels = Reels(m, "plum plum plum plum plum", marks, "plum plum plum plum plum");
		// CheckWonDeep takes the screen as a table keyed by reel index 0 to 4.
		Dictionary<int, MarkInfo[]> table = Enumerable.Range(0, 5).ToDictionary(i => i, i => reels[i]);
		MarkInfo mark = null;
		// times starts at 1, and the non-bar cases expect it to stay 1.
		int times = 1;
		bool bars = false;
		Assert.Equal(deep, m.lines_info[1].CheckWonDeep(table, ref mark, ref times, ref bars));
		Assert.Equal(lead, mark.spriteName);
		Assert.Equal(multiple, times);
		Assert.Equal(anibar, bars);
	}

	[Fact]
	public void CalculateWonResultPaysOnlyTheActiveLinesAndTheBarMixByTheModelsAnibar()
	{
		SlotModel m = Model();
		SpinResult all = new SpinResult(m, 2, 3);
		MarkInfo[][] sevens = Reels(m, "seven seven seven seven seven", "seven seven seven seven seven", "seven seven seven seven seven");
		for (int i = 0; i < 5; i++)
		{
			// Each column is reversed, so AddToResult gets its marks in the opposite order to the
			// screen rows.
			all.AddToResult(i, sevens[i].Reverse().ToList());
		}
		// Three lines, each with five sevens, paying the depth-4 ratio of 500 (see the config
		// test) at bet 2.
		Assert.Equal(3 * 2 * 500, all.CalculateWonResult());
		Assert.Equal(new[] { 1, 2, 3 }, all.GetWonLines().Select(l => l.line_id));

		// Overrides the configured anibar of 5. The bar mix then pays bet 2 × anibar 7 × bar
		// multiplier 6 = 84, on a single line out of nine.
		m.anibar = 7;
		SpinResult bars = new SpinResult(m, 2, 9);
		MarkInfo[][] mix = Reels(m, "lemon orange lemon orange lemon", "bar1 bar2 bar3 plum bell", "orange lemon orange lemon orange");
		for (int i = 0; i < 5; i++)
		{
			bars.AddToResult(i, mix[i].Reverse().ToList());
		}
		Assert.Equal(2 * 7 * 6, bars.CalculateWonResult());
		Assert.True(Assert.Single(bars.GetWonLines()).anibar);
	}

	[Fact]
	public void RationInfoGivesTheRatioOfADepthAndNoneBeyondIt()
	{
		RationInfo ration = new RationInfo(new OnePF.JSON("{\"id\": 1, \"ration\": [0, 2, 5]}"));
		// Index 3 lies past the three configured depths and yields 0 rather than an exception.
		Assert.Equal(new[] { 0f, 2f, 5f, 0f }, Enumerable.Range(0, 4).Select(ration.GetRation));
	}

	[Fact]
	public void GetRandomRangeTakesFollowingMarksAndWrapsPastTheStripsEnd()
	{
		BarabanInfo info = new BarabanInfo { marks = new[] { 10, 11, 12, 13 } };
		// 6 is longer than the 4-mark strip, so the range must wrap; only the order of the marks
		// is checked, not the start or the length.
		int[] range = info.GetRandomRange(6);
		for (int k = 1; k < range.Length; k++)
		{
			Assert.Equal(range[k - 1] == 13 ? 10 : range[k - 1] + 1, range[k]);
		}
	}

	[Fact]
	public void ReplacementsPutTheirMarkInAndTheOriginalsBack()
	{
		SlotModel m = Model();
		int[] reel0 = m.barabans_info[0].marks.ToArray();
		Assert.Equal(new[] { 12 }, Wilds(m));
		m.changeExtraHigh(EExtraMarkType.wild);
		// The high set adds wilds at 0, 7 and 14. Medium gives {0, 10, 12}, which drops high's 7
		// and 14, so each set replaces the previous one rather than adding to it.
		Assert.Equal(new[] { 0, 7, 12, 14 }, Wilds(m));
		m.changeExtraMedium(EExtraMarkType.wild);
		Assert.Equal(new[] { 0, 10, 12 }, Wilds(m));
		m.changeExtraLow(EExtraMarkType.wild);
		Assert.Equal(new[] { 0, 12 }, Wilds(m));
		m.changeExtraOriginal();
		Assert.Equal(new[] { 12 }, Wilds(m));
		// Restoring the original must also undo the changes on reels other than reel 1.
		Assert.Equal(reel0, m.barabans_info[0].marks);
		int[] reel1 = m.barabans_info[1].marks.ToArray();
		m.replace_info_high.Add(EExtraMarkType.bonus, BonusAtTwo(m));
		m.changeExtraHigh(EExtraMarkType.bonus);
		// A custom set, added to the high replacements, puts its own mark in at the given reel and
		// position.
		Assert.Equal(Mark(m, "bonus").id, m.barabans_info[1].marks[2]);
		m.changeExtraOriginal();
		Assert.Equal(reel1, m.barabans_info[1].marks);
	}

	[Fact]
	public void NewPlayersGetTheReplacementsByPlayTimesAndDays()
	{
		// Reads the private m_slot through reflection to reach the model the running game uses.
		FieldInfo slot = typeof(UISlotController).GetField("m_slot", BindingFlags.NonPublic | BindingFlags.Instance);
		string prefs = Path.GetTempFileName();
		// Only the temporary path is kept; deleting the file lets the first start begin with no
		// saved prefs.
		File.Delete(prefs);
		List<int[]> wilds = new List<int[]>();
		// Starts the game four times with the same prefs file. The expected sets are high on the
		// first start, medium on the second, low three days after first_enter and none after
		// eight.
		foreach (int daysAgo in new[] { 0, 0, 3, 8 })
		{
			if (daysAgo > 0)
				PlayerPrefs.SetString("first_enter", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
			Game.Start(prefs);
			wilds.Add(Wilds((SlotModel)slot.GetValue(UISlotController.instance)));
		}
		Assert.Equal(new[] { new[] { 0, 7, 12, 14 }, new[] { 0, 10, 12 }, new[] { 0, 12 }, new[] { 12 } }, wilds);
		// The low set's own mark goes in, whatever the high set holds first.
		SlotModel m = (SlotModel)slot.GetValue(UISlotController.instance);
		m.replace_info_high = new Dictionary<EExtraMarkType, ReplaceInfo> { { EExtraMarkType.bonus, BonusAtTwo(m) } };
		PlayerPrefs.SetString("first_enter", DateTime.Now.AddDays(-3).ToBinary().ToString());
		// Calls the private CheckChangeExpire directly, so the three-day rule is applied to the
		// model that was swapped in.
		typeof(UISlotController).GetMethod("CheckChangeExpire", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(UISlotController.instance, null);
		Assert.Equal(new[] { 0, 12 }, Wilds(m));
		File.Delete(prefs);
	}

	[Fact]
	public void SlotConfigReadsReelsMarksRatiosLinesReplacementsAndLimits()
	{
		SlotModel m = Model();
		// All five reels show three marks, turn down and carry 20 marks each.
		Assert.All(m.barabans_info.Values, b => Assert.Equal((3, ERotateDirection.Down, 20), (b.marks_on_screen, b.rotate_direction, b.marks.Length)));
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, m.barabans_info.Keys);
		Assert.Equal((EExtraMarkType.bar, 3), (Mark(m, "bar3").markType, Mark(m, "bar3").multiple));
		Assert.Equal((EExtraMarkType.mark, 500f), (Mark(m, "seven").markType, Mark(m, "seven").rationInfo.GetRation(4)));
		Assert.Equal("a_bonus_", Mark(m, "bonus").animationInfo.prefix);
		Assert.Equal(new[] { 2, 1, 0, 1, 2 }, m.lines_info[5].pivots);
		Assert.Equal(EExtraMarkType.wild, m.replace_info_low.Keys.Single());
		Assert.Equal((5, 5, 17, 50), (m.anibar, m.feedback, m.bigwin, m.megawin));
		// A missing resource gives an empty model instead of throwing.
		Assert.Empty(new SlotModel("missing").marks_info);
	}

	[Fact]
	public void GameConfDataReadsTheConfigsStringsInTheFilesOrder()
	{
		Simulation.ResourcesPath = Game.Resources;
		GameConfData conf = GameConfData.Instance;
		Assert.Equal(("Slots", "com.example.slots", 1, "1.0"), (conf.m_AppName, conf.m_BundleAndroid, conf.m_VersionCode, conf.m_BundleVersion));
		Assert.Equal(("vungle-app-id", "analytics-id", "admob-inter-id", "0"), (conf.m_VungleAppId, conf.m_GoogleAnalytics, conf.m_AndroidAdMobInter, conf.m_ExtraLabelShift));
	}

	[Fact]
	public void GameDataKeepsBetsAndLinesWithinEachLevelsLimits()
	{
		int lines = Model().lines_info.Count;
		// For levels 0 to 7: the line limit never exceeds the configured lines, a step from the
		// top bet wraps to 1, and two steps from 1 stay within the top.
		for (int level = 0; level < 8; level++)
		{
			float top = GameData.max_bet(level);
			Assert.True(GameData.max_lines(level) <= lines);
			Assert.Equal(1, GameData.next_bet(top, level));
			Assert.True(GameData.next_bet(GameData.next_bet(1, level), level) <= top);
		}
		Assert.Equal(100, GameData.max_bet(7));
	}
}
