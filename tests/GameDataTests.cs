/*
 * Checks star counting and level passing against cycles seeded straight into the data files,
 * calling GameData with no screen involved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests : PlayerTest
{
    /// <summary>
    /// Each row seeds that many 180-point cycles of level 1 at the given seconds and accuracy: at
    /// 100%, one cycle earns 4 stars at 20 s down to 0 at 55 s, four cycles earn 5, and at 99% none
    /// count.
    /// </summary>
    [Theory]
    [InlineData(4, 20f, 100f, 5)]
    [InlineData(1, 20f, 100f, 4)]
    [InlineData(1, 27f, 100f, 3)]
    [InlineData(1, 32f, 100f, 2)]
    [InlineData(1, 45f, 100f, 1)]
    [InlineData(1, 55f, 100f, 0)]
    [InlineData(4, 20f, 99f, 0)]
    public void StarsGoByTheTimeOfThePerfectCycles(int cycles, float seconds, float accuracy, int stars)
    {
        Seed(Enumerable.Range(0, cycles).Select(i => Cycle(1, 180f, 0f, accuracy, seconds * 1000f)).ToArray());
        Assert.Equal(stars, GameData.ComputeStars(1));
    }

    [Fact]
    public void ALevelPassesOnlyWithThreeCyclesOfAtLeast95Accuracy()
    {
        PlayerPrefs.SetInt("Level", 1);
        Seed(Cycle(1, 600f), Cycle(1, 600f), Cycle(1, 0f, 0f, 94.9f));
        GameData.UpdateLevelData();
        Assert.False(Assert.Single(new FileDB().Open<Level>()).passed);

        Seed(Cycle(1, 600f), Cycle(1, 600f), Cycle(1, 0f, 0f, 95f));
        GameData.UpdateLevelData();
        Assert.True(Assert.Single(new FileDB().Open<Level>()).passed);
    }
}
