/*
 * Checks NewScoreKeeper's slice, combo and star arithmetic against hand-traced numbers, and the
 * flags Config derives from its static build type. The keeper reports new scores through its last
 * constructor argument, giving two updates for two slices. History is switched on with
 * EnableHistory before the rewinds are tested.
 */
using System.Collections.Generic;
using iSlash;
using Xunit;

public class ScoreAndConfigTests : TestScene
{
	[Fact]
	public void LevelScoring()
	{
		List<NewScoreKeeper.NewScore> updates = new List<NewScoreKeeper.NewScore>();
		NewScoreKeeper keeper = new NewScoreKeeper(false, 5, 0.2f, 1, null, null, updates.Add);
		Assert.Equal(new[] { 15500, 26257, 34100 }, keeper.starScores);
		keeper.EnableHistory();

		// 0.4 of the shape is 0.5 of the cuttable area: 15000, class 3 bonus 1333, 0.5 of the base 7750.
		keeper.AddSliceScore(0.6f, 0.4f, 0);
		NewScoreKeeper.NewScore first = keeper.score;
		Assert.Equal(24083, first.sliceScore);
		Assert.Equal(0, first.comboScore);
		Assert.Equal(1, keeper.numStars);

		// A combo of 2 on a 0.32 cut (0.4 of the area: 9600, class 2 bonus 666, 0.4 of the base 6200, each
		// a unit less in float), ending at half the target: the full 5000.
		keeper.AddSliceScore(0.1f, 0.32f, 2);
		NewScoreKeeper.NewScore second = keeper.score;
		Assert.Equal(24083 + 10265 + 6199, second.sliceScore);
		Assert.Equal(2053 + 1280, second.comboScore);
		Assert.Equal(5000, second.lastSliceScore);
		Assert.Equal(3, keeper.numStars);
		Assert.Equal(2, updates.Count);

		// Rewinding undoes the second slice and restores the first total, and after Reset a
		// further rewind fails.
		Assert.True(keeper.RewindOneStepInHistory());
		Assert.Equal(first.totalScore, keeper.score.totalScore);
		keeper.Reset();
		Assert.Equal(0, keeper.score.totalScore);
		Assert.False(keeper.RewindOneStepInHistory());
	}

	[Fact]
	public void LastSliceLiftsTheScoreAboveTheFirstStar()
	{
		NewScoreKeeper keeper = new NewScoreKeeper(false, 7, 0.2f, 1, 20000, null, null);
		keeper.AddSliceScore(0.19f, 0.001f, 0);
		// The tiny cut adds only 10 points, yet the total lands at 20010, just over the 20000
		// passed to the constructor, and earns one star.
		Assert.Equal(20010, keeper.score.totalScore);
		Assert.Equal(1, keeper.numStars);
	}

	[Theory]
	[InlineData(Config.BuildType.InternalTest, false, true, true, true)]
	[InlineData(Config.BuildType.ExternalTest, false, false, false, true)]
	[InlineData(Config.BuildType.FinalRelease, true, false, false, false)]
	public void BuildTypeSwitches(Config.BuildType type, bool analytics, bool allLevels, bool documents, bool testBuild)
	{
		Config.BUILD_TYPE = type;
		try
		{
			Assert.Equal(analytics, Config.SEND_ANALYTICS_DATA);
			Assert.Equal(allLevels, Config.ALL_LEVELS_IS_UNLOCKED);
			Assert.Equal(documents, Config.LOAD_DATA_FROM_DOCUMENTS);
			Assert.Equal(testBuild, Config.TestBuild);
		}
		finally
		{
			// BUILD_TYPE is static, so it is put back to FinalRelease even when an assertion
			// throws.
			Config.BUILD_TYPE = Config.BuildType.FinalRelease;
		}
	}
}
