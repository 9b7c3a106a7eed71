/*
 * Checks the level list and the test screen through the player: how passed levels and the version
 * show, what choosing a level stores and shows, the answers and cycles written as a test runs, and
 * what happens when a cycle ends by passing the level or by running out of time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestScreenTests : PlayerTest
{
    [Fact]
    public void TheLevelScreenShowsTheVersionAndMarksPassedLevelsGreen()
    {
        Seed(new Level { id = 1, levelID = 2, passed = true }, new Level { id = 2, levelID = 3 });
        Do("click Test");
        Assert.Equal("LMN Verson:" + Application.version, TextOf("VersionNumber"));
        // A passed level is tinted a half-transparent green; a level with a row but not passed
        // stays white.
        Assert.Equal(new Color(0.2f, 1f, 0.1f, 0.5f), GameObject.Find("Level2").GetComponent<Toggle>().colors.normalColor);
        Assert.Equal(Color.white, GameObject.Find("Level3").GetComponent<Toggle>().colors.normalColor);
    }

    [Fact]
    public void ChoosingALevelStoresItAndItsClefAndOpensTheTest()
    {
        Do("click Test", "click Level7");
        Assert.Equal(3, Engine.sceneIndex);
        Assert.Equal(7, PlayerPrefs.GetInt("Level"));
        // Level 7 is stored with the F clef, which also picks the signature shown.
        Assert.Equal((int)Globals.Clef.FClef, PlayerPrefs.GetInt("Clef"));
        Assert.Equal("Test Level 7", TextOf("LevelTitle"));
        Assert.NotNull(GameObject.Find("FClefSignature"));
        Assert.Null(GameObject.Find("GClefSignature"));
    }

    [Fact]
    public void TheTestScreenIsSetUpAndDropsUncommittedAnswers()
    {
        Seed(new AnswerDetails { id = 1, levelID = 1, committed = true }, new AnswerDetails { id = 2, levelID = 1 });
        Do("click Test", "click Level1", "wait 0.1");
        // Only the committed answer survives opening the test; the timer starts at 75 and the note
        // buttons stay hidden until Start.
        Assert.Equal(new[] { 1 }, new FileDB().Open<AnswerDetails>().Select(a => a.id));
        Assert.Equal("25", TextOf("NotesRemaining"));
        Assert.Equal("75", TextOf("Timer"));
        Assert.Null(GameObject.Find("NotesButtonPanel"));
        Assert.NotNull(GameObject.Find("GClefSignature"));
        Assert.Null(GameObject.Find("FClefSignature"));
        Assert.Equal(0f, Fill("Healthbar"));
    }

    [Fact]
    public void AnswersAreRecordedAndAWrongOnePlaysTheWrongSound()
    {
        StartTest(1);
        Assert.NotNull(GameObject.Find("NotesButtonPanel"));
        Globals.Note shown = NoteShown();
        // Level 1 shows a G clef space note, so one of F, A, C and E.
        Assert.Contains(shown, new[] { Globals.Note.F, Globals.Note.A, Globals.Note.C, Globals.Note.E });
        Do("click " + shown);
        Assert.False(GameObject.Find("WrongAudio").GetComponent<AudioSource>().isPlaying);
        Globals.Note wrongShown = NoteShown();
        // Clicking G, or A when G is shown, is sure to be wrong.
        Do("click " + (wrongShown == Globals.Note.G ? "A" : "G"));
        Assert.True(GameObject.Find("WrongAudio").GetComponent<AudioSource>().isPlaying);
        Do("wait 2");
        // The two answers take two of the 25 notes, and the 2 s wait takes the timer from 75 to
        // 73.
        Assert.Equal("23", TextOf("NotesRemaining"));
        Assert.Equal("73", TextOf("Timer"));

        AnswerDetails[] answers = new FileDB().Open<AnswerDetails>().ToArray();
        Assert.Equal(2, answers.Length);
        // The first answer is stored as right, on its note, in the space stave, with the G clef
        // and level 1; the second as wrong on its own note.
        Assert.Equal(new[] { 1, 0, (int)shown, (int)Globals.Stave.Space, (int)Globals.Clef.GClef, 1 },
            new[] { answers[0].correct, answers[0].wrong, answers[0].note, answers[0].stave, answers[0].clef, answers[0].levelID });
        Assert.Equal(new[] { 0, 1, (int)wrongShown }, new[] { answers[1].correct, answers[1].wrong, answers[1].note });
    }

    [Fact]
    public void AFinishedCycleIsSavedScoredAndShown()
    {
        StartTest(1);
        AnswerRight(25);
        FileDB db = new FileDB();
        TestCycle cycle = Assert.Single(db.Open<TestCycle>());
        // 25 quick right answers give an absolute score of 1, 100% accuracy and 180 weighted
        // points; one cycle alone leaves the level unpassed.
        Assert.Equal(new[] { 1f, 100f, 180f }, new[] { cycle.absoluteScore, cycle.accuracy, cycle.weightedScore });
        Assert.All(db.Open<AnswerDetails>(), a => Assert.True(a.committed && a.cycleID == cycle.id));
        Level level = Assert.Single(db.Open<Level>());
        Assert.False(level.passed);
        Assert.Equal(GameData.TotalScore(1), level.score);
        // The weighted score shown adds the bonus to the 180 points, in two invariant decimals.
        Assert.Equal((180f + cycle.bonus).ToString("F2", System.Globalization.CultureInfo.InvariantCulture), TextOf("WeightedScore"));
        Assert.Equal(cycle.bonus.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), TextOf("Bonus"));
        Assert.NotEqual("", TextOf("TimeToCompleteText"));
        Assert.Null(GameObject.Find("NotesButtonPanel"));
    }

    [Fact]
    public void ACycleThatPassesTheLevelOpensTheAchievements()
    {
        Seed(new Level { id = 1, levelID = 1 });
        // With the two seeded 400-point cycles, this third cycle passes the level, opens the
        // achievements at scene 5 and earns 4 stars.
        Seed(Cycle(1, 400f), Cycle(1, 400f));
        StartTest(1);
        AnswerRight(25);
        Assert.Equal(5, Engine.sceneIndex);
        Level level = Assert.Single(new FileDB().Open<Level>());
        Assert.True(level.passed);
        Assert.Equal(4, level.starRating);
        Assert.Equal(1f, Fill("GClef/Level1/Badge"));
        Assert.Equal(1f, Fill("GClef/Level1/Stars/Star4"));
    }

    [Fact]
    public void WhenTheTimerRunsOutTheCycleIsSavedWithTheAnswersGiven()
    {
        StartTest(1);
        AnswerRight(3);
        Do("wait 76");
        FileDB db = new FileDB();
        TestCycle cycle = Assert.Single(db.Open<TestCycle>());
        // 3 of the 25 notes right gives 3 / 25 = 0.12.
        Assert.Equal(0.12f, cycle.absoluteScore, 4);
        // Accuracy counts the 22 notes not answered as wrong; the penalty floors the score at 0,
        // and below 144 points no time or bonus is counted.
        Assert.Equal(new[] { -76f, 0f, 0f, 0f }, new[] { cycle.accuracy, cycle.weightedScore, cycle.timeTaken, cycle.bonus });
        Assert.Single(db.Open<Level>());
        Assert.Equal("0.00", TextOf("WeightedScore"));
        Assert.Null(GameObject.Find("NotesButtonPanel"));

        // A next test with no answer saves no cycle.
        Do("click TestStartButton", "wait 76");
        Assert.Single(new FileDB().Open<TestCycle>());
    }
}
