/*
 * Runs a timed note-reading test. TestStarted resets counters in GameData, starts the
 * once-per-second TimeKeeper countdown and shows the first random note. Each answer passes through
 * VerifyNote and SaveAnswerDetails, which record it, write it to the database and show the next
 * note. The test ends in CyclesCompleted, reached when the beats run out or the countdown hits
 * zero; it saves the cycle, shows time, weighted score and bonus, and hides the answer panel. Most
 * state is static, so every TestManager in the scene shares it.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestManager : MonoBehaviour
{
    private static NoteAttribute testNoteAttribute;
    public static bool inputEnabled = true;
    public Text infoText;
    public Text timeToCompleteText;

    private static int keyPress;
    private static DateTime noteStartTime;
    /// <summary>
    /// Seconds left in the test, set by TestStarted and lowered once a second by TimeKeeper.
    /// </summary>
    private static float currCountdownValue;
    private static int notesRemaining;
    private static GameObject buttonPanel;

    public static GameObject FClefSignature;
    public static GameObject GClefSignature;
    // Use this for initialization
    void Start()
    {
        // Every TestManager of the scene runs this. Find misses a signature that an earlier one hid,
        // so the one already found is kept.
        FClefSignature = GameObject.Find("FClefSignature") ?? FClefSignature;
        GClefSignature = GameObject.Find("GClefSignature") ?? GClefSignature;
        var clef = (Globals.Clef) PlayerPrefs.GetInt("Clef");
        if(clef != Globals.Clef.All)
            DisplayClefSignature(clef);
    }

    /// <summary>
    /// Shows the remaining seconds, waits one second and counts down; when the value lands exactly
    /// on 0 the test ends. E.g. 20 seconds show 20, 19 and so on down to 1 before CyclesCompleted
    /// runs.
    /// </summary>
    public IEnumerator TimeKeeper()
    {
        while (currCountdownValue >= 0)
        {
            DisplayTime();
            yield return new WaitForSeconds(1);
            currCountdownValue--;
            if (currCountdownValue == 0)
            {
                CyclesCompleted();
            }
        }
    }

    public void TestStarted(GameObject startButton, GameObject notesButtonPanel)
    {
        buttonPanel = notesButtonPanel;
        var levelID = PlayerPrefs.GetInt("Level");
        var beatCount = GameData.BeatCount(levelID);
        var cycleCount = GameData.CycleCount(levelID);
        
        ClearDisplayValues();
        keyPress = 0;

        // The first note is shown straight away, so the counter starts one below the beat count,
        // e.g. 9 for 10 beats.
        notesRemaining = beatCount-1;
        // This equals beatCount times the time per note, e.g. 9 × 2 + 2 = 20 seconds for 10 beats
        // at 2 seconds each.
        currCountdownValue = notesRemaining * GameData.TimePerNote(levelID) + GameData.TimePerNote(levelID);

        GameData.Set<int>("BeatCount", ref beatCount);
        GameData.Set<int>("CycleCount", ref cycleCount);

        // The product is an int and the division is float, e.g. 10 beats and 2 cycles give 0.05
        // per answer; a zero product gives infinity, not an exception.
        float scoreIncrementValue = 1.0f / (beatCount * cycleCount);
        GameData.Set<float>("ScoreIncrementValue", ref scoreIncrementValue);
        int beats = 0;
        int cycles = 0;
        GameData.Set<int>("Beats", ref beats);
        GameData.Set<int>("Cycles", ref cycles);

        noteStartTime = System.DateTime.Now;

        StartCoroutine("TimeKeeper");
        // Must follow the GameData.Set calls above, since DisplayRandomNote compares Beats with
        // BeatCount; with zero beats to play it ends the test at once.
        testNoteAttribute = DisplayRandomNote();
        DisplayBeats();
        DisplayTime();
    }

    public bool VerifyNote(Globals.Note note)
    {
        // keyPress counts this test's answers, from zero at TestStarted. CyclesCompleted saves and
        // scores only when it is above zero.
        keyPress++;
        int testNote = (int)testNoteAttribute.note;
        GameData.Set<int>("Note", ref testNote);
        int testStave = (int)testNoteAttribute.stave;
        GameData.Set<int>("Stave", ref testStave);
        int testClef = (int)testNoteAttribute.clef;
        GameData.Set<int>("TestNoteClef", ref testClef);
        int keyPressed = (int)note;
        GameData.Set<int>("KeyPressed", ref keyPressed);
        // The counter is shown before SaveAnswerDetails lowers notesRemaining, so it reads the
        // value from before this answer.
        DisplayBeats();
        if (note.Equals(testNoteAttribute.note))
        {
            SaveAnswerDetails(1);
            return true;
        }

        SaveAnswerDetails(0);
        return false;
    }

    private void SaveAnswerDetails(int hit)
    {
        int hitValue = 0;
        int passValue = 0;
        // hit 0 is a wrong answer and 1 a correct one; each sets Passed and zeroes the other two
        // outcome fields before incrementing its own counter.
        switch (hit)
        {
            case 0: // Wrong
                {
                    passValue = 0;
                    GameData.Set<int>("Passed", ref passValue);
                    GameData.Set<int>("Correct", ref hitValue);
                    GameData.Set<int>("Missed", ref hitValue);
                    GameData.IncrementByOne("Wrong");
                    break;
                }
            case 1: // Correct
                {
                    passValue = 1;
                    GameData.Set<int>("Passed", ref passValue);
                    GameData.Set<int>("Wrong", ref hitValue);
                    GameData.Set<int>("Missed", ref hitValue);

                    GameData.IncrementByOne("Correct");
                    break;
                }
            case 2: // Missed            
                // A miss is recorded only while a real note is shown, storing that note and its
                // stave.
                if (testNoteAttribute.note != Globals.Note.None)
                {
                    int missedNote = (int)testNoteAttribute.note;
                    GameData.Set<int>("Note", ref missedNote);
                    int missedStave = (int)testNoteAttribute.stave;
                    GameData.Set<int>("Stave", ref missedStave);
                    passValue = 2;
                    GameData.Set<int>("Passed", ref passValue);
                    GameData.Set<int>("Wrong", ref hitValue);
                    GameData.Set<int>("Missed", ref passValue);
                    GameData.IncrementByOne("Missed");
                }
               
                break;
            default:
                break;
        }

        // Each recorded answer counts a beat, lowers notesRemaining, writes the answer to the
        // database and shows the next note, which ends the test once Beats reaches BeatCount.
        if (testNoteAttribute.note != Globals.Note.None)
        {
            GameData.IncrementByOne("Beats");
            notesRemaining -= 1;
            GameData.WriteToDB<AnswerDetails>();
            testNoteAttribute = DisplayRandomNote();
        }
    }

    public NoteAttribute DisplayRandomNote()
    {
        var notesDisplayManager = GetComponent<NotesDisplayManager>();

        var beats = GameData.Get<int>("Beats");
        var beatCount = GameData.Get<int>("BeatCount");

        // E.g. with BeatCount 10, the tenth answer raises Beats to 10 and the test ends instead of
        // showing an eleventh note.
        if (beats >= beatCount)
        {
            CyclesCompleted();
        }
        else
        {
            testNoteAttribute = notesDisplayManager.DisplayRandomNotesForTesting();
            DisplayClefSignature(testNoteAttribute.clef);
            return testNoteAttribute;
        }

        return NotesFactory.NullAttribute();
    }

    private float ComputeScore(int levelID, float timeTaken, float absoluteScore)
    {
        var preferencesDB = new FileDB();
        var preferences = preferencesDB.Get<Preferences>(x => x.levelID == levelID);
        // Score is absolute score × level weightage × (timePerNote × BeatCount ÷ seconds taken);
        // e.g. timePerNote 2 and 10 notes done in 10000 ms give a factor of 2. It needs a
        // Preferences entry for the level.
        var weightedScore = absoluteScore * preferences[0].weightage * (preferences[0].timePerNote * GameData.Get<int>("BeatCount") / (timeTaken / 1000.0f));
        return weightedScore;
    }

    private void CyclesCompleted()
    {
        // Zeroing the countdown and stopping coroutines first keeps TimeKeeper from calling this
        // again when the test ended by running out of beats.
        currCountdownValue = 0;
        StopAllCoroutines();

        // With no answers given, nothing is timed, saved or scored; the panel is still hidden.
        if (keyPress > 0)
        {
			var timeSpan= System.DateTime.Now - noteStartTime;
			var timeTakenMilliseconds =(float)timeSpan.TotalMilliseconds;
            timeToCompleteText = GameObject.Find("TimeToCompleteText").GetComponent<Text>();
            // Elapsed time in seconds with two decimals and a dot, e.g. 12340 ms shows 12.34.
            timeToCompleteText.text = (timeTakenMilliseconds / 1000.0f).ToString("F2", System.Globalization.CultureInfo.InvariantCulture);

            GameData.Set<float>("TimeTaken", ref timeTakenMilliseconds);
            var levelID = GameData.Get<int>("Level");

			GameData.WriteToDB<TestCycle>();

			DisplayWeightedScore(levelID);
			DisplayBonus(levelID);
		} 
        buttonPanel.SetActive(false);
    }

    void DisplayClefSignature(Globals.Clef clef)
    {
        // GClef shows only the G signature and FClef only the F one; All shows G and leaves F as
        // it is, and any other clef changes nothing.
        if (clef.Equals(Globals.Clef.GClef))
        {
            GClefSignature.SetActive(true);
            FClefSignature.SetActive(false);
        }
        else if (clef.Equals(Globals.Clef.FClef))
        {
            GClefSignature.SetActive(false);
            FClefSignature.SetActive(true);
        }else if (clef.Equals(Globals.Clef.All))
        { 
            GClefSignature.SetActive(true);
        }
    }

    private void DisplayWeightedScore(int levelID)
    {
        var weightedScoreElement = GameObject.Find("WeightedScore");
        var score = GameData.TotalScore(levelID);
        weightedScoreElement.GetComponent<Text>().text = score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        GameData.Set<float>("WeightedScore", ref score);
    }

    private void DisplayBonus(int levelID)
    {
        var bonusObj = GameObject.Find("Bonus");
        var score = GameData.Bonus(levelID);        
        bonusObj.GetComponent<Text>().text = score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
    }

    private void DisplayBeats()
    {       
        var counter = GameObject.Find("NotesRemaining");
        counter.GetComponent<Text>().text = notesRemaining.ToString();
    }

    /// <summary>
    /// Blanks the bonus, weighted score and time text left from an earlier run.
    /// </summary>
    private void ClearDisplayValues()
    {
        var bonusObj = GameObject.Find("Bonus");
        bonusObj.GetComponent<Text>().text = string.Empty;
        var weightedScoreObj = GameObject.Find("WeightedScore");
        weightedScoreObj.GetComponent<Text>().text = string.Empty;
		timeToCompleteText = GameObject.Find("TimeToCompleteText").GetComponent<Text>();
		timeToCompleteText.text = string.Empty;
    }

    private void DisplayCycles()
    {
        var cycles = GameObject.Find("Cycles");
        // Cycles is counted from zero, so Cycles 0 with CycleCount 3 shows 1/3.
        cycles.GetComponent<Text>().text = (GameData.Get<int>("Cycles") + 1) + "/" + GameData.Get<int>("CycleCount");
    }

    private void ResetScores()
    {
        var beat = GameObject.Find("Beats");
        beat.GetComponent<Text>().text = string.Empty;
        var cycles = GameObject.Find("Cycles");
        cycles.GetComponent<Text>().text = string.Empty;
    }

    void DisplayTime()
    {
        GameObject timer = GameObject.Find("Timer");
        timer.GetComponent<Text>().text = currCountdownValue.ToString();
    }
}
