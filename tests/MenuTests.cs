/*
 * Checks the main menu that PlayerTest's constructor opens: the data a first start writes,
 * recovery from an unreadable table file, the scene each button loads and the training flag it
 * leaves, and quitting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : PlayerTest
{
    [Fact]
    public void FirstStartMakesTheProfileTheDataFilesAndTheLevelsPreferences()
    {
        FileDB db = new FileDB();
        PlayerProfile profile = Assert.Single(db.Open<PlayerProfile>());
        Assert.Equal(profile.guid.ToString(), PlayerPrefs.GetString("PlayerName"));
        Assert.Equal(Enumerable.Range(1, 15), db.Open<Preferences>().Select(p => p.levelID));
        Assert.All(db.Open<Preferences>(), p => Assert.Equal(25, p.beatCount));
        Assert.True(System.IO.File.Exists(db.GetDataPath() + "/TestCycle"));
    }

    [Fact]
    public void DataThatCannotBeReadIsErasedOnceAndNewDataIsKept()
    {
        // Garbage in TblInfo makes the next FileDB meet unreadable data; the Seed and the read
        // after it each make a FileDB again, so the single Level row shows those later ones keep
        // what was written.
        System.IO.File.WriteAllText(new FileDB().GetDataPath() + "/TblInfo", "garbage");
        new FileDB();
        Seed(new Level { id = 1, levelID = 1 });
        Assert.Single(new FileDB().Open<Level>());
    }

    [Fact]
    public void TheMenuButtonsOpenTheirScenesAndSetTheTrainingMode()
    {
        Do("click Training");
        Assert.Equal(1, Engine.sceneIndex);
        Assert.True(NotesButton.trainingMode);
        Do("click Back", "click Test");
        Assert.Equal(2, Engine.sceneIndex);
        Assert.False(NotesButton.trainingMode);
        // A detour through a test level and Training still ends in Scores with training mode off.
        Do("click Level1", "click Back", "click Training", "click Back", "click Scores");
        Assert.Equal(4, Engine.sceneIndex);
        Assert.False(NotesButton.trainingMode);
        Do("click Back", "click Achievements");
        Assert.Equal(5, Engine.sceneIndex);
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        Do("click Quit");
        Assert.True(Engine.quitRequested);
    }
}
