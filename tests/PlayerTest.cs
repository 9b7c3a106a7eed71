/*
 * Base of all the player tests: Do feeds the Player command strings such as "click Name", "select
 * Name 1", "gui Name" or "wait 1", the static helpers read the shown scene through GameObject.Find
 * or write rows through FileDB, and StartTest and AnswerRight drive a test from the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player in a data folder of its own, and fails if a script threw.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    protected readonly Player player;
    readonly string folder = Path.Combine(Path.GetTempPath(), "notes-test-" + Guid.NewGuid());

    protected PlayerTest()
    {
        // The variable is process-wide, as are the static Engine, PlayerPrefs and GameObject.Find
        // lookups, which is why the assembly turns off parallel tests; it is set before the Player
        // is made.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        player = new Player();
    }

    public void Dispose()
    {
        // The folder is deleted before the check, so a failing assertion still leaves no data
        // behind.
        Directory.Delete(folder, true);
        Assert.Empty(Engine.Exceptions);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            player.Command(command);
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static float Fill(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().fillAmount;
    }

    protected static void Seed<T>(params T[] rows)
    {
        new FileDB().Write(new List<T>(rows));
    }

    /// <summary>
    /// Every cycle made here has id 1, and by default 100% accuracy over 20 seconds; a test that
    /// needs distinct ids sets id afterwards.
    /// </summary>
    protected static TestCycle Cycle(int levelID, float weightedScore, float bonus = 0f, float accuracy = 100f, float timeTaken = 20000f)
    {
        return new TestCycle { id = 1, levelID = levelID, weightedScore = weightedScore, bonus = bonus, accuracy = accuracy, timeTaken = timeTaken };
    }

    /// <summary>Reads the test note off the staff: its height, and the clef signature shown.</summary>
    protected static Globals.Note NoteShown()
    {
        Globals.Clef clef = GameObject.Find("FClefSignature") != null ? Globals.Clef.FClef : Globals.Clef.GClef;
        Vector3 at = GameObject.Find("SpaceSprite").transform.localPosition;
        NotesFactory factory = new NotesFactory((Globals.Clef)PlayerPrefs.GetInt("Clef"));
        // Tries each note from G up to, not including, None; the first whose semibreve positions
        // in the stored clef match the signature shown and the SpaceSprite's position wins.
        for (Globals.Note note = Globals.Note.G; note < Globals.Note.None; note++)
        {
            if (factory.GetNotesFor(Globals.Stave.All, Globals.MusicalNotationName.Semibreve, note).Exists(a => a.clef == clef && a.position.Equals(at)))
                return note;
        }
        throw new InvalidOperationException("no note at " + at);
    }

    /// <summary>From the menu, opens the test of that level and presses Start.</summary>
    protected void StartTest(int level)
    {
        Do("click Test", "click Level" + level, "click TestStartButton");
    }

    protected void AnswerRight(int count, int millisecondsEach = 0)
    {
        for (int i = 0; i < count; i++)
        {
            // The pause before each click stretches the cycle's time; each click reads the note
            // shown at that moment.
            System.Threading.Thread.Sleep(millisecondsEach);
            Do("click " + NoteShown());
        }
    }
}
