/*
 * Checks the achievements screen after a seeded level: the badge, background and star fills of a
 * two-clef level, the fireworks, the earned-badge check that writes a level file under the data
 * path, and the congratulations dialog, whose immediate-mode calls are read back from GUI.drawn
 * and whose buttons restart at scene 0 or quit.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AchievementsTests : PlayerTest
{
    [Fact]
    public void APassedTwoClefLevelGetsItsBadgeStarsAndFireworks()
    {
        Seed(new Level { id = 1, levelID = 12, passed = true, starRating = 3, date = DateTime.Now });
        Do("click Achievements");
        Assert.Equal(1f, Fill("GFClef/Level12/Badge"));
        Assert.Equal(0f, Fill("GFClef/Level12/BG"));
        // A star rating of 3 fills the first three of the four stars and leaves the fourth empty.
        Assert.Equal(new[] { 1f, 1f, 1f, 0f }, new[] { Fill("GFClef/Level12/Stars/Star1"), Fill("GFClef/Level12/Stars/Star2"), Fill("GFClef/Level12/Stars/Star3"), Fill("GFClef/Level12/Stars/Star4") });
        // A level with no row, here level 2 of the G clef, keeps an empty badge.
        Assert.Equal(0f, Fill("GClef/Level2/Badge"));
        Assert.True(GameObject.Find("ParticleSystem").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void TheEarnedBadgeCheckReadsTheLevels()
    {
        Seed(new Level { id = 1, levelID = 1, passed = true });
        Do("click Achievements", "click EarnedLevelBadge");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, GameData.GetGUID() + "Level.txt")));
    }

    [Fact]
    public void TheCongratulationsDialogRestartsOrExits()
    {
        PlayerPrefs.SetInt("Level", 4);
        Do("click Achievements", "click DialogWindow", "wait 0.1");
        // The window title carries the stored Level preference, 4 here.
        Assert.Equal(new[] { "window \"Congratulations... You completed Level 4\"", "label \"Again?\"", "button \"Restart\"", "button \"Exit\"" }, GUI.drawn);
        Do("gui Restart");
        Assert.Equal(0, Engine.sceneIndex);
        Do("click Achievements", "click DialogWindow", "gui Exit");
        Assert.True(Engine.quitRequested);
    }
}
