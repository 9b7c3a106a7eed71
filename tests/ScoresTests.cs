/*
 * Checks the scores screen against cycles and answers seeded in the data files, or a real test run
 * for the note table. Row joins the six cells of one figure under HighLevelScore, and Table reads
 * the note table row by row until no Clef cell is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoresTests : PlayerTest
{
    /// <summary>Two cycles of level 1, 150 points and a bonus of 10 each, 45 of their 50 answers right.</summary>
    static void SeedLevelOne()
    {
        Seed(Cycle(1, 150f, 10f, 90f, 30000f), Cycle(1, 150f, 10f, 90f, 30000f));
        Seed(Enumerable.Range(0, 50).Select(i => new AnswerDetails { id = i + 1, levelID = 1, cycleID = 1, correct = i < 45 ? 1 : 0, date = DateTime.Now.AddSeconds(i) }).ToArray());
        PlayerPrefs.SetInt("Level", 1);
    }

    static string Row(string row)
    {
        return string.Join("", Enumerable.Range(0, 6).Select(i => TextOf("HighLevelScore/" + row + "/" + i)));
    }

    static List<string> Table()
    {
        List<string> rows = new List<string>();
        for (int i = 0; GameObject.Find("Clef" + i) != null; i++)
            rows.Add(string.Join(" ", new[] { "Clef", "Stave", "NoteName", "CorrectValue", "WrongValue" }.Select(cell => TextOf(cell + i))));
        return rows;
    }

    [Fact]
    public void TheScoresScreenShowsTheLevelsFigures()
    {
        SeedLevelOne();
        Do("click Scores");
        // Integer figures come out lowest digit first: the 50 answers read "05" and the 320 total
        // "023".
        Assert.Equal("05", Row("NotesPlayed"));
        Assert.Equal("2", Row("CyclesCompleted"));
        Assert.Equal("90.00", Row("Accuracy"));
        Assert.Equal(Color.red, GameObject.Find("HighLevelScore/Accuracy/0").GetComponent<Text>().color);
        // 50 answers over the two 30 s cycles give 50 / 60 = 0.8333 notes a second; the bonus is 2
        // × 10, and the total 2 × (150 + 10) = 320.
        Assert.Equal("0.8333", Row("Speed"));
        Assert.Equal("20.00", Row("TotalBonus"));
        Assert.Equal("023", Row("TotalScore"));
        Assert.Equal("320", TextOf("PartialScoreOnNeedle"));
        Do("wait 1");
        Assert.True(GameObject.Find("Needle").transform.position.x > 0);
        // The needle stops at 320 points' distance, 1920 * 0.5 / 1091.5 units each, rounded.
        Do("wait 5");
        // 320 × 960 / 1091.5 is about 281.4, so 281; the check after another 0.1 s shows the
        // needle has stopped.
        Assert.Equal(281f, GameObject.Find("Needle").transform.position.x, 3);
        Do("wait 0.1");
        Assert.Equal(281f, GameObject.Find("Needle").transform.position.x, 3);
    }

    [Fact]
    public void TheSpeedCountsOnlyTheNotesOfTimedCycles()
    {
        TestCycle untimed = Cycle(1, 100f, 0f, 100f, 0f);
        untimed.id = 2;
        // Only the 25 answers of the timed 25 s cycle count, 25 / 25 = 1; the untimed cycle gets
        // id 2 so that its answers are told apart.
        Seed(Cycle(1, 150f, 0f, 100f, 25000f), untimed);
        Seed(Enumerable.Range(0, 50).Select(i => new AnswerDetails { id = i + 1, levelID = 1, cycleID = i < 25 ? 1 : 2, correct = 1 }).ToArray());
        PlayerPrefs.SetInt("Level", 1);
        Do("click Scores");
        Assert.Equal("1.0000", Row("Speed"));
    }

    [Fact]
    public void AboveOnePassTheNeedleShowsTheWholePasses()
    {
        Seed(Cycle(1, 2350f));
        PlayerPrefs.SetInt("Level", 1);
        Do("click Scores");
        Assert.Equal("2000+", TextOf("PartialScoreOnNeedle"));
    }

    [Fact]
    public void TheTableOfATwoClefLevelGroupsEachNoteOfEachClef()
    {
        StartTest(13);
        // At a pace a player can keep, so that the speed fits its six places.
        AnswerRight(25, 150);
        Do("click Back", "click Scores");
        List<string> table = Table();
        // No clef, stave and note triple repeats, the right and wrong counts add up to the 25
        // answers, fewer than 25 rows shows grouping, and the stable OrderBy leaves the list
        // unchanged only if every GClef row comes before every FClef row.
        Assert.Equal(table.Count, table.Select(row => string.Join(" ", row.Split(' ').Take(3))).Distinct().Count());
        Assert.Equal(25, table.Sum(row => int.Parse(row.Split(' ')[3]) + int.Parse(row.Split(' ')[4])));
        Assert.True(table.Count < 25);
        Assert.Equal(table.OrderBy(row => row.StartsWith("FClef")), table);
    }

    [Fact]
    public void TheTableOfTheAnyNoteLevelsGroupsByStave()
    {
        Seed(Cycle(5, 100f));
        // Clef stays 0 and shows as GClef; the two stave 1 answers merge into one row with one
        // right and one wrong, and rows come out in stave order 1, 3, 4 though seeded 3, 1, 4.
        Seed(new AnswerDetails { id = 1, levelID = 5, stave = 3, note = 1, correct = 1 }, new AnswerDetails { id = 2, levelID = 5, stave = 1, note = 5, wrong = 1 },
            new AnswerDetails { id = 3, levelID = 5, stave = 4, note = 2, correct = 1 }, new AnswerDetails { id = 4, levelID = 5, stave = 1, note = 5, correct = 1 });
        PlayerPrefs.SetInt("Level", 5);
        Do("click Scores");
        Assert.Equal(new List<string> { "GClef Space E 1 1", "GClef Below B 1 0", "GClef Above A 1 0" }, Table());
    }

    [Fact]
    public void TheLevelButtonsShowEachLevelsProgress()
    {
        SeedLevelOne();
        Seed(new Level { id = 1, levelID = 2, score = 50f });
        Do("click Scores");
        Assert.Equal("HBGreen", GameObject.Find("Level2").GetComponent<Image>().sprite.name);
        // Level 2's figures come from its Level row, level 1's from its seeded cycles, as it has
        // no Level row.
        Assert.Equal(0.5f, Fill("Level2"));
        Assert.Equal("LevelCompleted", GameObject.Find("Level1").GetComponent<Image>().sprite.name);
        Assert.Equal(0.32f, Fill("Level1"), 4);
        Assert.Equal("32.00%", TextOf("Level1Text"));
    }

    [Fact]
    public void ALevelButtonShowsTheScoresOfThatLevel()
    {
        SeedLevelOne();
        Do("click Scores", "click Level3");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Scores Level 3", TextOf("LevelTitle"));
        GameObject canvas = GameObject.Find("Canvas");
        Do("click Level3");
        // Choosing the level already shown keeps the same Canvas, so the scene is not loaded
        // again.
        Assert.Same(canvas, GameObject.Find("Canvas"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(3)]
    public void TheScoresScreenStartsWithAnyNumberOfCycles(int cycles)
    {
        Seed(Enumerable.Range(0, cycles).Select(i => Cycle(1, 100f * i)).ToArray());
        PlayerPrefs.SetInt("Level", 1);
        // The real check is in Dispose: no script may throw with 0, 1 or 3 cycles.
        Do("click Scores");
        Assert.Equal(4, Engine.sceneIndex);
    }

    [Fact]
    public void TheTrendlineSlopeIsTheStepOfTheScores()
    {
        // The scores come first and the x values second; the points lie on y = 2.5x − 1.5, so the
        // fitted slope is the 2.5 step.
        Assert.Equal(2.5f, new Trendline(new List<float> { 1f, 3.5f, 6f, 8.5f }, new List<int> { 1, 2, 3, 4 }).Slope, 4);
    }

    [Fact]
    public void RemoveScoreAsksWithTheLastScoreAndConfirmsOnYes()
    {
        Seed(Cycle(1, 12.34f));
        PlayerPrefs.SetInt("Level", 1);
        Do("click Scores", "click RemoveScore");
        Assert.Equal("Do you want to remove this Score? 12.34", TextOf("ModalPanel/Panel/Question"));
        Do("click Yes");
        Assert.Equal("Heck yeah! Yup!", TextOf("DisplayManager"));
        Assert.Null(GameObject.Find("ModalPanel/Panel"));
    }

    [Fact]
    public void CloseHidesTheScorePanel()
    {
        SeedLevelOne();
        Do("click Scores", "click Close");
        Assert.Null(GameObject.Find("ScorePanel"));
    }
}
