/*
 * Keeps the state of the question being answered in PlayerPrefs, stores answers, test cycles and
 * level results as rows in a FileDB store, and derives scores, star ratings, speed, accuracy and
 * chart data from those rows. During play, Set stores per-answer values, and
 * WriteToDB<AnswerDetails> turns them into an answer row. At the end of a cycle,
 * WriteToDB<TestCycle> adds a cycle row and stamps the newest answers with its id. It then scores
 * the cycle and calls UpdateLevelData to create or update the level's row. Per-level settings such
 * as beat count, weightage and slope are read from the level's Preferences row. The class keeps no
 * fields, and every method opens a new FileDB and rereads whole tables, so the stored tables are
 * the only shared state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.ComponentModel ;
using System.Reflection;
using static Globals;
using UnityEngine.SceneManagement;

/// <summary>
/// Its data methods are static; the base class supplies the static print used by
/// DumpAllAnswerDetails.
/// </summary>
public class GameData : MonoBehaviour
{

    // Save the data in player prefs to keep track of which level we are currently playing.
    public static void Set<T>(string key, ref T value)
    {
        // Chooses the PlayerPrefs slot by T: float and int go to their typed slots, and every
        // other type is stored as its string form, so Get must be called with the same T to read
        // the value back. The value is passed by ref but is never changed. Save flushes to disk on
        // every call.
        if (typeof(T) == typeof(float))
        {
            PlayerPrefs.SetFloat(key, (float)Convert.ToDouble(value));
        }
        else if (typeof(T) == typeof(int))
        {
            PlayerPrefs.SetInt(key, Convert.ToInt32(value));
        }
        else
        {
            PlayerPrefs.SetString(key, Convert.ToString(value));
        }

        PlayerPrefs.Save();
    }
    /// <summary>
    /// Reads back a value written by Set with the same T. A missing key gives the PlayerPrefs
    /// default (0, 0f or an empty string). For other types the stored string goes through
    /// Convert.ChangeType, so a bool saved as "True" reads back as true.
    /// </summary>
    public static T Get<T>(string key)
    {
        if (typeof(T) == typeof(int))
        {
            return (T)Convert.ChangeType(PlayerPrefs.GetInt(key), typeof(T)); 
        }
        else if (typeof(T) == typeof(float))
        {
            return (T)Convert.ChangeType(PlayerPrefs.GetFloat(key), typeof(T));
        }

        return (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T));
    }
    /// <summary>
    /// The first call on a missing key stores 0, and each later call adds one, so after three calls
    /// the stored value is 2.
    /// </summary>
    public static void IncrementByOne(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            int count = PlayerPrefs.GetInt(key) + 1;
            PlayerPrefs.SetInt(key, count);
        }
        else
        {
            PlayerPrefs.SetInt(key, 0);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// When T is AnswerDetails, deletes the per-answer keys; when T is TestCycle, deletes the score
    /// and time keys. Any other T deletes nothing, and the Level and KeyPressed keys are kept in
    /// every case.
    /// </summary>
    public static void Reset<T>()
    {
        if (typeof(T) == typeof(AnswerDetails))
        {
            if (PlayerPrefs.HasKey(KeyEnum.Correct.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Correct.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.Wrong.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Wrong.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.Missed.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Missed.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.TotalShown.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.TotalShown.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.Note.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Note.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.Stave.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Stave.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.Passed.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Passed.ToString());
            }
        }

        if (typeof(T) == typeof(TestCycle))
        {
            if (PlayerPrefs.HasKey(KeyEnum.Score.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.Score.ToString());
            }
            if (PlayerPrefs.HasKey(KeyEnum.TimeTaken.ToString()))
            {
                PlayerPrefs.DeleteKey(KeyEnum.TimeTaken.ToString());
            }
        }

    }


    /// <summary>
    /// Dispatches on the row type, and each writer reads its input from PlayerPrefs. A T other than
    /// AnswerDetails, TestCycle or Level does nothing.
    /// </summary>
    public static   void WriteToDB<T>()
    {
        if (typeof(T) == typeof(AnswerDetails))
        {
            UpdateAnswerDetails();
            
        
        }
        else if (typeof(T) == typeof(TestCycle))
        {
            UpdateTestCycleData();
            
        }
        else if (typeof(T) == typeof(Level))
        {
           
            UpdateLevelData();
        }

    }

    // Update data that is to be inserted into the level table.
    //
    public static void UpdateLevelData()
    {
        FileDB database = new FileDB();


        // The Level key picks the row to create or update. The score is summed over every stored
        // cycle of that level, so the current cycle must already be written, as
        // UpdateTestCycleData does before calling here.
        int levelID = Get<int>(KeyEnum.Level.ToString());
      

        // Compute and update total  score.

        float totalScore = TotalScore(levelID);
        int accuracyCount = AccuracyCount(levelID);


        // Check if the level is already present in database or not.
        // If not present, add the level data.
        // If present, then update the score and star rating.
        Level newObj = new Level();
        // Rows are matched only by levelID. With no match a row is added; with exactly one it is
        // updated; with two or more nothing is written.
        Predicate<Level> fieldNameAndValue = obj => obj.levelID == levelID;
        List<Level> retrivedData = database.Get<Level>(fieldNameAndValue);

        List<Level> list = database.Open<Level>();
        if (retrivedData.Count == 0)
        {
            // A new id is one more than the current row count; see AutoIncrementID.
            newObj.id = AutoIncrementID<Level>();
            newObj.levelID = levelID;
            newObj.score = totalScore;
            // PlayerName must hold a Guid string, because the Guid constructor throws
            // FormatException on any other text.
            newObj.guid = new Guid(Get<string>("PlayerName"));

            // The pass rule needs a total score above 950 and at least three cycles with accuracy
            // of 95 or more. For example, a total of 960 with two such cycles leaves passed false.
            if (totalScore > 950f && accuracyCount > 2)
            {
                newObj.passed = true;
            }
           
            newObj.starRating = ComputeStars(levelID);
            newObj.date = System.DateTime.Now;
            list.Add(newObj);

            database.Write(list);
        }
        else if (retrivedData.Count == 1)
        {
            // Once a level has passed, only its stars are refreshed, so the stored score and date
            // stay as they were when it passed.
            if (retrivedData[0].passed == true)  // Already passed.
            {
                retrivedData[0].starRating = ComputeStars(levelID);
            }
            else
            {
                if (totalScore > 950f && accuracyCount > 2)
                {
                    retrivedData[0].date = System.DateTime.Now;
                    retrivedData[0].passed = true;
                    // Loads build scene 5 only when an existing row passes for the first time. A
                    // new row that passes at once does not load it.
                    SceneManager.LoadScene(5);

                }
                retrivedData[0].score = totalScore;
                retrivedData[0].starRating = ComputeStars(levelID);
            }
            // The updated object is written back over the row found by the same levelID predicate.
            database.Update(retrivedData[0], fieldNameAndValue);
        }


    }


    private static void ShowAchievements()
    {
        float duration = 5f;
        float elapsed = 0f;
        bool wait = true;
        bool allowLoad = false;

        if (wait)
        {
            elapsed += Time.deltaTime;

            if (elapsed >= duration)
            {
                allowLoad = true;
                wait = false;
                elapsed = 0;
            }

        }

        if (allowLoad)
        {
            SceneManager.LoadScene(5);
            allowLoad = false;
        }
    }


    // Update data that is to be inserted into the answer table.
    //
    public static void UpdateAnswerDetails()
    {

        FileDB database = new FileDB();

        // The whole table is loaded so the new row can be appended, and the full list is written
        // back.
        List<AnswerDetails> list = database.Open<AnswerDetails>();

        AnswerDetails newObj = new AnswerDetails();
        newObj.id = AutoIncrementID<AnswerDetails>();

        // The Passed key holds a Status value, and exactly one of correct, wrong or missed is set
        // to 1. Any other value leaves all three at their defaults.
        int status = Get<int>(KeyEnum.Passed.ToString());
        if (status == (int)Status.Correct)
        {
            newObj.correct = 1;
        }
        else if (status == (int)Status.Wrong)
        {
            newObj.wrong = 1;
        }
        else if (status == (int)Status.Missed)
        {
            newObj.missed = 1;
        }

        newObj.note = Get<int>(KeyEnum.Note.ToString());
        newObj.stave = Get<int>(KeyEnum.Stave.ToString());
        newObj.levelID = Get<int>(KeyEnum.Level.ToString());
        newObj.date = System.DateTime.Now;
        // The key pressed and the clef of the shown note are stored so the answer can be charted
        // later. The row starts uncommitted until UpdateTestCycleData stamps it with a cycle id.
        newObj.keyPressed = Get<int>(KeyEnum.KeyPressed.ToString());
        newObj.guid = new Guid(Get<string>("PlayerName"));
        newObj.clef = Get<int>(KeyEnum.TestNoteClef.ToString());

        list.Add(newObj);

        database.Write(list);


    }

    // Update test cycle information.
    public static void UpdateTestCycleData()
    {
        FileDB database = new FileDB();

        TestCycle cycleData = new TestCycle();
      
        List<TestCycle> list = database.Open<TestCycle>();
        // The id comes from the row count before this row is added.
        cycleData.id = AutoIncrementID<TestCycle>();
        cycleData.levelID = Get<int>(KeyEnum.Level.ToString());
        cycleData.timeTaken = Get<float>(KeyEnum.TimeTaken.ToString());
        cycleData.date = System.DateTime.Now;
        cycleData.guid = new Guid(Get<string>("PlayerName"));

        list.Add(cycleData);

        // The cycle row is written first with only its id, level, time and guid. The scores are
        // filled in below and saved by the Update further down.
        database.Write(list);

        // Mark it as committed in answer table.
        int beatCount = BeatCount(cycleData.levelID);
        Predicate<AnswerDetails> fieldNameAndValueAns = obj => obj.levelID == cycleData.levelID  ;
        // Takes the newest beatCount answers of the level by date as this cycle's answers. These
        // are the ones written since the cycle started, assuming each finished cycle consumed its
        // own. The later scoring calls filter by cycleID, so this stamping must happen before
        // them.
        List<AnswerDetails> adList = database.Get<AnswerDetails>(fieldNameAndValueAns).OrderByDescending(obj => obj.date).Take(beatCount).ToList();

        // Loops over the answers that adList holds, which are fewer than beatCount when the time
        // ran out.
        for (int i = 0; i < adList.Count; ++i)
        {
            adList[i].cycleID = cycleData.id;
            adList[i].committed = true;
            // Each answer is found again by its timestamp, so every row sharing that exact date
            // gets the same stamp.
            database.Update(adList[i], obj => obj.date == adList[i].date);
        }


        // Compute and update test cycle score.

        cycleData.absoluteScore = AbsoluteCycleScore(cycleData.levelID, cycleData.id);

        // The absolute score is the fraction of beats answered correctly. For example, 18 of 20
        // gives 0.9, and with a weightage of 200 the weighted score is 180.
        cycleData.weightedScore = cycleData.absoluteScore * Weightage(cycleData.levelID);

        // Below 144 points, no time is counted for that cycle.
        if (cycleData.weightedScore < 144f)
        {
            // With the example weightage of 200, a cycle needs at least 0.72 of the beats correct
            // to keep its time. A zero time leaves the cycle out of TimedCycles, BestTiming, Speed
            // and TotalBonus.
            cycleData.timeTaken = 0f;
        }

        // Bonus from speed only for counted time.
        if (cycleData.timeTaken > 0f)
        {
            // The stored time is in milliseconds, and BonusFromSpeed expects seconds, hence the
            // division by 1000.
            cycleData.bonus = BonusFromSpeed(cycleData.levelID, cycleData.timeTaken / 1000f, BeatCount(cycleData.levelID));
        }

        // The accuracy is computed after the stamping above, because CycleAccuracy counts only
        // answers carrying this cycle's id.
        cycleData.accuracy = CycleAccuracy(cycleData.levelID, cycleData.id);

        // Penalize inaccurate notes.
        if (cycleData.accuracy < 95f)  // 1 false note.
        {
            // The penalty is the accuracy shortfall in points. For example, an accuracy of 80
            // takes 20 off a weighted score of 180, leaving 160; a result at or below zero is held
            // at 0.
            cycleData.weightedScore -= (100f - cycleData.accuracy);
            if (cycleData.weightedScore <= 0f)
            {
                cycleData.weightedScore = 0f;
            }
        }


        // A cycle whose time was zeroed gets a speed of 0, because CycleSpeed returns 0 for a zero
        // time.
        cycleData.speed = CycleSpeed(cycleData.levelID, cycleData.id, cycleData.timeTaken / 1000f);


        if ((int)cycleData.weightedScore <= 0)
        {
            // The int cast means any weighted score below 1 also clears the bonus.
            cycleData.bonus = 0f;
        }

        Predicate<TestCycle> fieldNameAndValue = x => (x.id == cycleData.id);

        // Saves the scored fields over the row written earlier, matched by id.
        database.Update(cycleData, fieldNameAndValue);

        // The level row is refreshed only after the cycle's scores are saved, since TotalScore and
        // AccuracyCount read them from the table.
        UpdateLevelData();
        // Both tables are rewritten to text files after each cycle.
        Dump<TestCycle >();
        Dump<AnswerDetails>();

    }


    // Returns the total score accumulated by the student for the level.
    // Weighted score + bonus
    //
    public static float TotalScore(int levelID)
    {

        float totalWeightedScore = 0f;

        FileDB database = new FileDB();
        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID;
        List<TestCycle> retrivedData = database.Get<TestCycle>(fieldNameAndValue);
       
       
        if (retrivedData.Count > 0)
        {
            // Sums the weighted score and the bonus over every cycle of the level, timed or not.
            // For example, cycles of 180 + 20 and 150 + 10 give 360.
            totalWeightedScore = retrivedData.Sum(obj=>obj.weightedScore)+ retrivedData.Sum(obj => obj.bonus);

        }
       
        return totalWeightedScore;
    }


    public static float Bonus(int levelID)
    {

        // Fetch the bonus of the latest cycle.
        float totalBonus = 0f;
        FileDB database = new FileDB();
        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID;
        List<TestCycle> retrivedData = database.Get<TestCycle>(fieldNameAndValue);
        if (retrivedData.Count > 0)
        {
            
            // The latest cycle is picked by date, not by id; a level with no cycles gives 0.
            TestCycle last = retrivedData.OrderBy(obj=>obj.date).Last();
            totalBonus = last.bonus;
        }
        
        return totalBonus;
    }


    // Write the data into a text file
    public static void Dump<T>()
    {
        FileDB database = new FileDB();

        List<T> list = database.Open<T>();
        // Calling GetGUID creates a player profile when none exists yet.
        string playerGuid = GetGUID().ToString();

        // The file is named from the player's guid and the row type, and it is overwritten on each
        // call.
        using (StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/" + playerGuid + typeof(T).Name + ".txt", false))
        {
            foreach (var item in list)
            {
                string impRow = string.Empty;
                // Each line joins the values of the item's properties with a trailing comma.
                // Public fields are not properties and do not appear.
                foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(item))
                {
                    impRow = impRow + prop.GetValue(item) + ",";
                }
                sw.WriteLine(impRow);
            }
            sw.Close();
         
        }
       
    }



    public static void DumpAllAnswerDetails()
    {
        FileDB database = new FileDB();
        List<AnswerDetails> list = database.Open<AnswerDetails>();
        // The file is opened for appending, so repeated calls keep adding full copies of the
        // table.
        using (StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/TempAnswerDetails.txt", true))
        {
            // The header goes to the Unity console through print, not into the file.
            print("LevelID, stave, note, correct, wrong,CycleID, date");
            foreach (AnswerDetails row in list)
            {
                // The note and keyPressed are written as Note enum names; the other columns are
                // raw values.
                sw.WriteLine(row.id + "," + row.levelID + "," + (Note)row.note  + "," + row.correct + "," + row.wrong + "," + (Note)row.keyPressed  + "," + row.cycleID + "," + row.date);
            }
        }

    }




    public static float MaxScore(int levelID)
    {
        float highScore = 0f;
         
        FileDB database = new FileDB();

         List<TestCycle> retrivedData = database.Get<TestCycle>(x=>x.levelID == levelID);

        if (retrivedData.Count == 0)
        {
            return 0f;
        }

       // Aggregate keeps the cycle with the higher absolute score; on a tie it keeps the later
       // one, which has the same value.
       highScore = retrivedData.Aggregate(
           
           (x,y) => x.absoluteScore > y.absoluteScore ? x : y
           ).absoluteScore;

        return highScore;
    }


    public static float BestTiming(int levelID)
    {
        float bestTimeTakenSoFar = 0f;

        FileDB database = new FileDB();

        // Untimed cycles, whose time was zeroed, are left out.
        List<TestCycle> retrivedData = TimedCycles(database, levelID);

        if (retrivedData.Count == 0)
        {
            return 0f;
        }
        // Returns the shortest stored time in milliseconds among the timed cycles, or 0 when there
        // are none.
        bestTimeTakenSoFar = retrivedData.Min(cycle => cycle.timeTaken);
  

        return bestTimeTakenSoFar;
    }

    public static int MaxLevelCompleted()
    {
        FileDB db = new FileDB();
        List<Level> data = db.Open<Level>();

        if (data.Count == 0)
        {
            return -1;
        }
        // UpdateLevelData writes a Level row after every cycle, passed or not, so this returns the
        // highest level with any recorded row. An empty table gives -1.
        int levelID = data.OrderByDescending(x => x.levelID).First().levelID;
        return levelID;
    }


    public static int NumberOfLevelsCompleted()
    {
        int count = 0;
        FileDB db = new FileDB();
        // Counts Level rows, one per level that has finished at least one cycle, whether passed or
        // not.
        count = db.Open<Level>().Count;
        return count;
    }

    public static float AverageScore(int levelID)
    {
        // The value -1 marks a level with no cycles, unlike the 0 that MaxScore and BestTiming
        // return.
        float score =  -1;

        FileDB database = new FileDB();

        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID ;

      
        List<TestCycle> retrivedData = database.Get<TestCycle>(fieldNameAndValue);

        if (retrivedData.Count == 0)
        {
            return score;
        }
        score = retrivedData.Average(obj => obj.absoluteScore);

        return score;
    }


    // Get the score of the given cycle.
    private static float AbsoluteCycleScore(int levelID, int cycleID)
    {
        float cycleScore = 0f;

        FileDB database = new FileDB();
        // Only answers stamped with this cycle's id count, so this is called after the stamping in
        // UpdateTestCycleData.
        Predicate<AnswerDetails> fieldNameAndValue = x => x.levelID == levelID  && x.cycleID == cycleID;
        List<AnswerDetails> retrivedData = database.Get<AnswerDetails>(fieldNameAndValue);

        if (retrivedData.Count == 0)
        {
            return cycleScore;
        }
        int beatCount = BeatCount(levelID);

        int totalCorrect = retrivedData.Sum(x=>x.correct);

        // This is a fraction, not a percentage. For example, 15 correct over 20 beats gives 0.75.
        cycleScore = (float)totalCorrect / beatCount;

        return cycleScore;
    }



    private static WeightedScoreAndBonus ComputeWeightedScoreAndBonus(int levelID, int cycleID)
    {
        WeightedScoreAndBonus weightedScoreAndBonus = new WeightedScoreAndBonus();
        
        float score = AbsoluteCycleScore(levelID, cycleID);
        
        FileDB database = new FileDB();

        return weightedScoreAndBonus;
    }



    // Total number of cycles done for that particular level.
    public static int NumberOfAttempts(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID; 
        // Every stored cycle of the level counts as an attempt, whatever its score.
        List<TestCycle> list = db.Get<TestCycle>(fieldNameAndValue);

        return list.Count;
    }


    public static bool LevelCompleted(int levelID)
    {
        // Rewrites the Level text dump before checking.
        Dump<Level>();
        FileDB database = new FileDB();

        Predicate<Level> fieldNameAndValue = obj => obj.levelID == levelID;
        List<Level> retrivedData = database.Get<Level>(fieldNameAndValue);

        // True as soon as the level has a row, even when its passed flag is false.
        if (retrivedData.Count == 0)
        {
            return false;
        }
        return true;

    }


    // Gets the id of the most recently recorded level.
    public static int LastLevelCompleted()
    {
        FileDB db = new FileDB();
        List<Level> list = db.Open<Level>();

        // Returns the row id of the newest row, not its levelID; an empty table gives -1.
        Level level = list.OrderByDescending(x => x.id).FirstOrDefault();

        if (level != null)
        {
            return level.id;
        }
        return -1;
    }


    // Returns the number of cycle for a particular level.
    public static int TotalNumberOfCycles(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID ;
        List<TestCycle> list = db.Get<TestCycle>(fieldNameAndValue);

        return list.Count;
    }

        
  
    private static float TotalTimeTaken(int levelID)
    {

        FileDB database = new FileDB();
        // Cycles whose time was zeroed (weighted score below 144) are excluded, so their notes add
        // no time.
        List<TestCycle> retrivedData = TimedCycles(database, levelID);

        // The times are in milliseconds. For example, 12500 ms in total gives 12.5 seconds.
        float time = retrivedData.Sum(x=>x.timeTaken) / 1000;  // Convert to seconds.


        return time;
    }

    // The level's cycles whose time counts. The (int) cast also drops times under 1 ms.
    private static List<TestCycle> TimedCycles(FileDB database, int levelID)
    {
        return database.Get<TestCycle>(obj => obj.levelID == levelID && (int)obj.timeTaken != 0);
    }


    // Time taken in seconds.
    private static float TimeTaken(int cycleID)
    {
        FileDB db = new FileDB();
        Predicate<TestCycle> fieldNameAndValue = obj => obj.id == cycleID;
        List<TestCycle> list = db.Get<TestCycle>(fieldNameAndValue );
        if (list.Count > 0)
        {
            // Converts the stored milliseconds to seconds; an unknown id gives 0.
            return list[0].timeTaken / 1000f;
        }
        return 0f;

    }

    public static int AutoIncrementID<T>()
    {

        // Id = row count + 1, so an empty table gives 1 and a table of five rows gives 6.
        int count = Count<T>();

        return count + 1;
    }
    static int Count<T>()
    {
        FileDB db = new FileDB();
        List<T> list = db.Open<T>();
        return list.Count;
    }
    
    // Total number of notes shown for a level.
    public static int TotalNumberOfNotesPlayed(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID;
        // Counts every answer row of the level, committed or not, with no cap per cycle.
        List<AnswerDetails> list = db.Get<AnswerDetails>(fieldNameAndValue);
        return list.Count;
    }

    public static int BeatCount(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<Preferences> fieldNameAndValue = obj => obj.levelID == levelID;
        List<Preferences> list = db.Get<Preferences>(fieldNameAndValue);


        // The level must have a Preferences row; otherwise list[0] throws
        // ArgumentOutOfRangeException. The same holds for CycleCount, TimePerNote and Weightage.
        return list[0].beatCount;
    }

    public static int CycleCount(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<Preferences> fieldNameAndValue = obj => obj.levelID == levelID;
        List<Preferences> list = db.Get<Preferences>(fieldNameAndValue);


        // The configured number of cycles for the level, not the number played.
        return list[0].cycleCount;
    }

    public static float TimePerNote(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<Preferences> fieldNameAndValue = obj => obj.levelID == levelID;
        List<Preferences> list = db.Get<Preferences>(fieldNameAndValue);


        return list[0].timePerNote;
    }

    private static float Weightage(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<Preferences> fieldNameAndValue = obj => obj.levelID == levelID;
        List<Preferences> list = db.Get<Preferences>(fieldNameAndValue);


        // Weightage scales the absolute score into the weighted score in UpdateTestCycleData.
        return list[0].weightage;
    }


    private static int TotalNumberOfCorrectNotes(int levelID)
    {
        FileDB db = new FileDB();
        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID ;

        int beatCount = BeatCount(levelID);
        int totalCycle = TotalNumberOfCycles(levelID);
        int totalAnswers = totalCycle * beatCount;

        List<AnswerDetails> list = db.Get<AnswerDetails>(fieldNameAndValue);

        // Only the oldest cycles × beats answers count. For example, 3 cycles of 10 beats count
        // the first 30 answers by date.
        List<AnswerDetails> retrivedData = list.OrderBy(x => x.date).Take(totalAnswers).ToList();
        
        int count = retrivedData.Sum(x=>x.correct);

        return count;
    }


    private static int TotalNumberOfWrongNotes(int levelID)
    {
        int totalNotesPlayed = TotalNumberOfNotesPlayed(levelID);
        int totalCorrect = TotalNumberOfCorrectNotes(levelID);
        
        // Answers beyond the cap count as wrong. For example, 35 answers with 27 correct among the
        // first 30 give 8 wrong.
        return totalNotesPlayed - totalCorrect; 
    }

    private static int DefaultNumberOfNotes(int levelID)
    {

        int beatCount = BeatCount(levelID);

        int cycleCount = CycleCount(levelID);

        // The expected note count for a full level: for example, 5 cycles of 8 beats give 40.
        return (cycleCount * beatCount);
    }


    public static int ComputeStars(int levelID)
    {

        int starRating = 0;

        // 5 star speed. 

        int beatCount = BeatCount(levelID);
        // The time bands are in milliseconds and scaled by one second per beat. For example, 8
        // beats give a base of 8000 ms. Only cycles whose accuracy truncates to 100 count, and the
        // first band that has any cycle decides the stars.
        Range<float> time = new Range<float>();
        time.minimum = beatCount * 1000f;
        time.maximum = beatCount * 1000f;

        FileDB db = new FileDB();

        // Band one is under the base time: more than three such cycles give 5 stars, and one to
        // three give 4.
        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID && (int)obj.accuracy == 100 && obj.timeTaken < time.minimum ;
        List<TestCycle> retrivedData = db.Get<TestCycle>(fieldNameAndValue).OrderByDescending(obj => obj.speed ).ToList();
        if (retrivedData.Count > 0)
        {
            if (retrivedData.Count > 3)
            {
                starRating = 5;
            }
            else
            {
                starRating = 4;
            }
          

            return starRating;
        }

        //4
      time.minimum = beatCount * 1000f;
        time.maximum = beatCount * 1000f * 1.2f;

       // Band two is from 1.0 to 1.2 times the base, so with 8 beats it covers 8000 to 9599 ms.
       // More than four cycles give 4 stars; otherwise 3.
       fieldNameAndValue = obj => obj.levelID == levelID && (int)obj.accuracy == 100 && obj.timeTaken >= time.minimum && obj.timeTaken  < time.maximum ;
         retrivedData = db.Get<TestCycle>(fieldNameAndValue).OrderByDescending(obj => obj.speed).ToList();
        if (retrivedData.Count > 0)
        {
            if (retrivedData.Count > 4)
            {
                starRating = 4;
            }
            else
            {
                starRating = 3;
            }
          

            return starRating;
        }


        //3
    time.minimum = beatCount * 1000f * 1.2f;
        time.maximum = beatCount * 1000f * 1.4f;
         
        // Band three is from 1.2 to 1.4 times the base: more than four cycles give 3 stars;
        // otherwise 2.
        fieldNameAndValue = obj => obj.levelID == levelID && (int)obj.accuracy == 100  && obj.timeTaken >= time.minimum && obj.timeTaken < time.maximum  ;
   
        retrivedData = db.Get<TestCycle>(fieldNameAndValue).OrderByDescending(obj => obj.speed).ToList();
        if (retrivedData.Count > 0)
        {
            if (retrivedData.Count > 4)
            {
                starRating = 3;
            }
            else
            {
                starRating = 2;
            }


            return starRating;
        }

        //2
      time.minimum = beatCount * 1000f * 1.4f;
        time.maximum = beatCount * 1000f * 1.6f;
        
        // Band four is from 1.4 to 1.6 times the base: more than three cycles give 2 stars;
        // otherwise 1.
        fieldNameAndValue = obj => obj.levelID == levelID && (int)obj.accuracy == 100  && obj.timeTaken >= time.minimum && obj.timeTaken < time.maximum ;
        retrivedData = db.Get<TestCycle>(fieldNameAndValue ).OrderByDescending(obj => obj.speed ).ToList();
        if (retrivedData.Count > 0)
        {
            if (retrivedData.Count > 3)
            {
                starRating = 2;
            }
            else
            {
                starRating = 1;
            }


            return starRating;
        }


        //1
    time.minimum = beatCount * 1000f * 1.6f;
        time.maximum = beatCount * 1000f * 2f;
        
        // Band five is from 1.6 to 2 times the base and gives 1 star for any number of cycles.
        fieldNameAndValue = obj => obj.levelID == levelID &&  (int)obj.accuracy == 100  && obj.timeTaken >= time.minimum && obj.timeTaken < time.maximum ;
        retrivedData = db.Get<TestCycle>(fieldNameAndValue).OrderByDescending(obj => obj.speed ).ToList();
        if (retrivedData.Count > 0)
        {
        
                starRating = 1;
           
          
            return starRating;
        }


        // With no fully accurate cycle under twice the base time, the rating is 0.
        return starRating;


    }



    //--------------- Graph functions

    public static List<AnswerDetails> GroupedLevelData(int levelID)
    {
        
        FileDB db = new FileDB();

        int beatCount = BeatCount(levelID);
        
        int totalCycle = TotalNumberOfCycles(levelID);
        
        int totalAnswers = totalCycle * beatCount;
        
        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID ;

         List<AnswerDetails> list = db.Get<AnswerDetails>(fieldNameAndValue);

        // The answers are capped to cycles × beats, taken oldest first, as in
        // TotalNumberOfCorrectNotes.
        List<AnswerDetails> retrivedData = list.OrderBy(x => x.date).Take(totalAnswers).ToList();

        // Produces one row per note, summing correct, wrong and missed counts. The id, stave, date
        // and clef come from the oldest answer for that note. GroupBy keeps the order in which
        // each note first appears.
        var grouped = retrivedData
                    .GroupBy(obj => obj.note)
                    .Select(noteObj =>
                    new AnswerDetails
                    {
                        id = noteObj.First().id,
                        stave = noteObj.First().stave,
                        levelID = noteObj.First().levelID,
                        correct = noteObj.Sum(x => x.correct),
                        wrong = noteObj.Sum(x => x.wrong),
                        missed = noteObj.Sum(x => x.missed),
                        date = noteObj.First().date ,
                        note = noteObj.First().note,
                        clef = noteObj.First().clef

                    }).ToList();

        return grouped;

    }





    public static List<AnswerDetails> GroupedLevelDataByStave(int levelID)
    {
        FileDB db = new FileDB();

        int beatCount = BeatCount(levelID);

        int totalCycle = TotalNumberOfCycles(levelID);

        int totalAnswers = totalCycle * beatCount;

        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID ;

        List<AnswerDetails> list = db.Get<AnswerDetails>(fieldNameAndValue);

        List<AnswerDetails> retrivedData = list.OrderBy(x => x.date).Take(totalAnswers).ToList();




        // Answers on staves 1 to 4 are grouped separately, so the same note on two staves gives
        // two rows. Answers on any other stave are dropped.
        List<AnswerDetails> stave1 = retrivedData.FindAll(obj => obj.stave == 1);

        List<AnswerDetails> stave2 = retrivedData.FindAll(obj => obj.stave == 2);

        List<AnswerDetails> stave3 = retrivedData.FindAll(obj => obj.stave == 3);

        List<AnswerDetails> stave4 = retrivedData.FindAll(obj => obj.stave == 4);



        var grouped1 = stave1
                   .GroupBy(obj => obj.note)
                   .Select(noteObj =>
                   new AnswerDetails
                   {
                       id = noteObj.First().id,
                       stave = noteObj.First().stave,
                       levelID = noteObj.First().levelID,
                       correct = noteObj.Sum(x => x.correct),
                       wrong = noteObj.Sum(x => x.wrong),
                       missed = noteObj.Sum(x => x.missed),
                       date = noteObj.First().date,
                       note = noteObj.First().note,
                       clef = noteObj.First().clef
                   }).ToList();


        var grouped2 = stave2
                   .GroupBy(obj => obj.note)
                   .Select(noteObj =>
                   new AnswerDetails
                   {
                       id = noteObj.First().id,
                       stave = noteObj.First().stave,
                       levelID = noteObj.First().levelID,
                       correct = noteObj.Sum(x => x.correct),
                       wrong = noteObj.Sum(x => x.wrong),
                       missed = noteObj.Sum(x => x.missed),
                       date = noteObj.First().date,
                       note = noteObj.First().note,
                       clef = noteObj.First().clef
                   }).ToList();



        var grouped3 = stave3
                  .GroupBy(obj => obj.note)
                  .Select(noteObj =>
                  new AnswerDetails
                  {
                      id = noteObj.First().id,
                      stave = noteObj.First().stave,
                      levelID = noteObj.First().levelID,
                      correct = noteObj.Sum(x => x.correct),
                      wrong = noteObj.Sum(x => x.wrong),
                      missed = noteObj.Sum(x => x.missed),
                      date = noteObj.First().date,
                      note = noteObj.First().note,
                      clef = noteObj.First().clef
                  }).ToList();



        var grouped4 = stave4
                  .GroupBy(obj => obj.note)
                  .Select(noteObj =>
                  new AnswerDetails
                  {
                      id = noteObj.First().id,
                      stave = noteObj.First().stave,
                      levelID = noteObj.First().levelID,
                      correct = noteObj.Sum(x => x.correct),
                      wrong = noteObj.Sum(x => x.wrong),
                      missed = noteObj.Sum(x => x.missed),
                      date = noteObj.First().date,
                      note = noteObj.First().note,
                      clef = noteObj.First().clef
                  }).ToList();


        // The stave groups are joined in the order 1, 2, 4, 3.
        List<AnswerDetails> updatedList = grouped1.Concat(grouped2).ToList();
        updatedList = updatedList.Concat(grouped4).ToList();
        updatedList = updatedList.Concat(grouped3).ToList();


        return updatedList;

    }






    public static List<AnswerDetails> GroupedLevelDataByClef(int levelID)
    {
        FileDB db = new FileDB();

        int beatCount = BeatCount(levelID);

        int totalCycle = TotalNumberOfCycles(levelID);

        int totalAnswers = totalCycle * beatCount;

        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID ;

        List<AnswerDetails> list = db.Get<AnswerDetails>(fieldNameAndValue);

        List<AnswerDetails> retrivedData = list.OrderBy(x => x.date).Take(totalAnswers).ToList();


        // Only G clef and F clef answers are kept; each clef is grouped by note separately.
        List<AnswerDetails> treble = retrivedData.FindAll(obj => obj.clef == (int)Clef.GClef);

        List<AnswerDetails> bass = retrivedData.FindAll(obj => obj.clef == (int)Clef.FClef);

        
         
        var grouped1 = treble
                   .GroupBy(obj => obj.note)
                   .Select(noteObj =>
                   new AnswerDetails
                   {
                       id = noteObj.First().id,
                       stave = noteObj.First().stave,
                       levelID = noteObj.First().levelID,
                       correct = noteObj.Sum(x => x.correct),
                       wrong = noteObj.Sum(x => x.wrong),
                       missed = noteObj.Sum(x => x.missed),
                       date = noteObj.First().date,
                       note = noteObj.First().note,
                       clef = noteObj.First().clef
                   }).ToList();

    
        var grouped2 = bass
                   .GroupBy(obj => obj.note)
                   .Select(noteObj =>
                   new AnswerDetails
                   {
                       id = noteObj.First().id,
                       stave = noteObj.First().stave,
                       levelID = noteObj.First().levelID,
                       correct = noteObj.Sum(x => x.correct),
                       wrong = noteObj.Sum(x => x.wrong),
                       missed = noteObj.Sum(x => x.missed),
                       date = noteObj.First().date,
                       note = noteObj.First().note,
                       clef = noteObj.First().clef
                   }).ToList();



        // The treble notes come before the bass notes.
        List<AnswerDetails> updatedList = grouped1.Concat(grouped2).ToList();

        // For level 15 the rows are reordered by stave. OrderBy is stable, so within a stave the
        // treble rows still come before the bass rows.
        if (levelID == 15)
        {
            updatedList = updatedList.OrderBy(x => x.stave).ToList();
        }


        return updatedList;

    }




    // Based on the students´recent average speed over his/her last 7 attempts ( weighted  in such a way that the more recent attempts count more) 
    // we decide how longer they can take for this particular attempt to get 100% accuracy, and award them up to an extra 20% on top of their regular total timing score.
    // We extrapolate from the student´s previous timings a `different target speed´ for the current attempt. 
    // The longer the student takes, the lesser percentage extra point back from their regular timing score (and can also go below 100% , meaning the mark for timing will actually be less than calculated from the pure regular score).
    // Based on the regular score for popular (or simple) levels, a 100% accuracy (for no perfectly volunteered ‘slower’ attempts) without any extra-time bonus =144 points.
    // Top scores here (timing + extratime) = from 160 for simpler levels to 180 points for the most difficult levels
    public static float BonusFromSpeed(int levelID, float timeTaken, int beatCount)
    {
        FileDB db = new FileDB();

        Predicate<Preferences> fieldNameAndValue = x => x.levelID == levelID;
        List<Preferences> retrivedData = db.Get<Preferences>(fieldNameAndValue);

        float slope = retrivedData[0].slope;
        // The bonus is linear in notes per second (beatCount / timeTaken, with time in seconds).
        // It equals topScoreForBestTiming when that rate matches bestTimePerNote and moves by
        // slope points per note per second away from it. For example, 10 beats in 5 s is a rate of
        // 2.
        float speedBonus = (-slope * ((float)beatCount / timeTaken - retrivedData[0].bestTimePerNote)) + retrivedData[0].topScoreForBestTiming;

        return speedBonus;
    }




    // Speed of playing in notes per second.
    public static float Speed(int levelID)
    {
        float speed = 0f;

        // Both the time and the note count cover only the timed cycles.
        float totalTimeTaken = TotalTimeTaken(levelID);
        // Only the notes of the timed cycles count, as only their time does.
        FileDB database = new FileDB();
        List<int> timedCycles = TimedCycles(database, levelID).Select(obj => obj.id).ToList();
         // Answers are matched to timed cycles by their stamped cycleID, so uncommitted answers
         // are not counted.
         int totalNotes = database.Get<AnswerDetails>(obj => obj.levelID == levelID && timedCycles.Contains(obj.cycleID)).Count;
        
        if (totalNotes > 0 && totalTimeTaken > 0f)
        {
            // The speed is kept only when the absolute value of the level's average accuracy
            // exceeds 88 by more than 0.0001. For example, 40 notes in 50 s give 0.8 notes per
            // second.
            speed = (Mathf.Abs(AverageAccuracy(levelID)) - 88d) > 0.0001f ? totalNotes / totalTimeTaken : 0f;
        }
        else
        {
            speed = 0f;
        }

        return speed;
    }
    
    // Compute average accuracy for all the cycles.
    public static float AverageAccuracy(int levelID)
    {
        float acc = 0f;
        
        // The correct count is capped to cycles × beats, while the divisor counts every stored
        // answer of the level.
        int totalCorrectNotes = TotalNumberOfCorrectNotes(levelID);
        
        int totalWrongNotes = TotalNumberOfWrongNotes(levelID);
        
        int totalNotesPlayed = TotalNumberOfNotesPlayed(levelID);
        if (totalNotesPlayed > 0)
        {
            // For example, 27 correct of 30 answers gives 90.
            acc = (totalCorrectNotes *100f ) / totalNotesPlayed;
        }
        else
        {
            acc = 0f;
        }

        return acc;
    }

    // Number of cycles with an accuracy of at least 95%.
    public static int AccuracyCount(int levelID)
    {
        int count = 0;

        FileDB database = new FileDB();
        // The threshold of 94.9999 lets a stored accuracy of exactly 95 count.
        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID && obj.accuracy > 94.9999f ;
        List<TestCycle> list = database.Get<TestCycle>(fieldNameAndValue);

        if (list.Count > 0)
        {
            count = list.Count;
        }

            return count;

    }

    // Speed of playing in notes per second for a cycle.
    public static float CycleSpeed(int levelID, int cycleID, float timeTaken)
    {
        float speed = 0f;
      

        // The note count is the level's beat count, not the number of answers stored for the
        // cycle.
        int totalNotes = BeatCount(levelID);

        if (totalNotes > 0 && timeTaken > 0f)
        {
            // For example, 10 beats in 8 s gives 1.25 notes per second, kept only when the cycle's
            // accuracy passes the same 88 gate as Speed.
            speed = (Mathf.Abs(CycleAccuracy(levelID , cycleID)) - 88d)  > 0.0001f ? totalNotes / timeTaken : 0f;
        }
        else
        {
            speed = 0f;
        }

        return speed;
    }

    // Compute accuracy for a single cycle.
    public static float CycleAccuracy(int levelID, int cycleID)
    {
        float acc = 0f;

        int correctNotes = NumberOfCorrectNotes(levelID,cycleID);

        int wrongNotes = NumberOfWrongNotes(levelID, cycleID);

        int beatCount = BeatCount(levelID);

        if (beatCount > 0)
        {
            // Since wrong = beats − correct, this works out to (2 × correct − beats) × 100 /
            // beats. For example, 9 correct of 10 gives 80, and fewer than half correct gives a
            // negative value.
            acc = ((correctNotes - wrongNotes) * 100f) / beatCount; 
        }
        else
        {
            acc = 0f;
        }

        return acc;
    }



    //--------------Fetch from DB


    private static  int NumberOfCorrectNotes(int levelID, int cycleID)
    {
        FileDB database = new FileDB();

        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID && obj.cycleID == cycleID;


        int beatCount = BeatCount(levelID);

        List<AnswerDetails> list = database.Get<AnswerDetails>(fieldNameAndValue);



        // At most beatCount answers of the cycle count, oldest first.
        List<AnswerDetails> retrivedData = list.OrderBy(x => x.date).Take(beatCount).ToList();

        int countCorrect = retrivedData.Sum(x => x.correct);

        return countCorrect;
    }


    private static  int NumberOfWrongNotes(int levelID, int cycleID)
    {
        int count = 0;

        int totalBeatCount = BeatCount(levelID);

        // Missed notes are counted as wrong, because wrong is whatever is not correct.
        count = totalBeatCount - NumberOfCorrectNotes(levelID,cycleID);

        return count;
    }


    public static  List<TestCycle> PartiallyCompletedLevels()
    {
        FileDB db = new FileDB();
        List<TestCycle> list = db.Open<TestCycle>();

        // Each level's last cycle in table order is copied; guid and any field not listed keep
        // their default values.
        var grouped = list
                   .GroupBy(obj => obj.levelID)
                   .Select(cycleObj => new TestCycle
                   {
                       
                       id = cycleObj.Last().id,
                       levelID = cycleObj.Last().levelID,
                       speed = cycleObj.Last().speed,
                       weightedScore = cycleObj.Last().weightedScore,
                       timeTaken = cycleObj.Last().timeTaken,
                       absoluteScore = cycleObj.Last().absoluteScore,
                       accuracy = cycleObj.Last().accuracy,
                       date = cycleObj.Last().date,
                       bonus = cycleObj.Last().bonus

                   }
                 )
                 .ToList();




        if (grouped.Count > 0)
        {
            return grouped;
        }
        // With no cycles at all, this returns null rather than an empty list.
        return null;
    }

    // Return the sum of bonuses of the timed cycles.
    public static float TotalBonus(int levelID)
    {
        FileDB database = new FileDB();
        List<TestCycle> retrivedData = TimedCycles(database, levelID);



        // Untimed cycles are left out here, although TotalScore includes their bonus.
        float totalBonus = retrivedData.Sum(x => x.bonus);

        return totalBonus;

    }

    public static float LastCycleScore(int levelID)
    {
        FileDB database = new FileDB();

        Predicate<TestCycle> fieldNameAndValue = obj => obj.levelID == levelID;
        List<TestCycle> retrivedData = database.Get<TestCycle>(fieldNameAndValue);

       // The latest cycle is picked by date. A level with no cycles makes Last throw
       // InvalidOperationException.
       TestCycle last = retrivedData.OrderBy(obj=>obj.date).Last();

        return last.weightedScore;
    }




    private float CorrectNotesForCycle(int levelID , int cycleID)
    {
        float score = 0f;
        FileDB database = new FileDB();

        Predicate<AnswerDetails> fieldNameAndValue = obj => obj.levelID == levelID && obj.cycleID == cycleID;
        List<AnswerDetails> retrivedData = database.Get<AnswerDetails>(fieldNameAndValue);

        return score;
    }

    public static Guid GetGUID()
    {
        FileDB db = new FileDB();
        List<PlayerProfile> list = db.Open<PlayerProfile>();
        // Creates a profile on first use, so this always returns the guid of the first stored
        // profile.
        if (list.Count == 0)
        {
            db.CreateUser();
            list = db.Open<PlayerProfile>();
        }
      

        return list[0].guid;
    }

    public static bool UserPresent()
    {
        FileDB db = new FileDB();
        List<PlayerProfile> list = db.Open<PlayerProfile>();
        if (list.Count > 0)
        {
            return true;
        }
      

        return false;
    }

    public static void RemoveUncommittedData()
    {
        FileDB database = new FileDB();

        // Answers are committed only when UpdateTestCycleData stamps them, so this drops answers
        // from a cycle that was never finished.
        Predicate<AnswerDetails> fieldNameAndValue = obj => !obj.committed;

        List<AnswerDetails > list = database.Open<AnswerDetails>();
        // An empty table is left as it is, and no write happens.
        if (list.Count > 0)
        {
                list.RemoveAll(fieldNameAndValue);
                database.Write<AnswerDetails>(list);
        }

    }
}
