/*
 * Builds a results table for the current level. It fetches answer details grouped by a
 * level-dependent rule, clones five Text cells per group from a template under parentPanel, and
 * then fills the cells with clef, stave, note, correct and wrong values. Both loops walk the
 * groups in the same order, so a running index keeps cells and values aligned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;

public class ScoreDrillDown : MonoBehaviour
{
    public GameObject parentPanel;
    public Text item;
    void Start()
    {
        DisplayScore();
    }

    /// <summary>
    /// Builds one row of five Text cells per grouped answer, then fills them. Levels 5 and 10 group
    /// by stave, 11 to 15 by clef, and 1 to 4 and 6 to 9 by neither.
    /// </summary>
    void DisplayScore()
    {
        int count=0;
        
        var levelID = GameData.Get<int>("Level");
        List<AnswerDetails> groupedAnswerDetails = new List<AnswerDetails>();
        switch (levelID) {
            case 5:
            case 10:
                groupedAnswerDetails = GameData.GroupedLevelDataByStave(levelID);
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 6:
            case 7:
            case 8:
            case 9:
                groupedAnswerDetails = GameData.GroupedLevelData(levelID);
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                groupedAnswerDetails = GameData.GroupedLevelDataByClef(levelID);
                break;
            // Any other level leaves the list empty, so no cells are created.
            default:
                break;   
        }
            
        List<Text> items = new List<Text>();
        var details = new string[] {"Clef", "Stave", "NoteName", "CorrectValue", "WrongValue"};
        // Cells are created row by row and named with the group index, e.g. Clef0 to WrongValue0,
        // then Clef1; there are five per group because details has five entries.
        for (int i = 0; i < groupedAnswerDetails.Count; i++)
        {
            for (int j = 0; j < details.Count(); j++)
            {
                var tempItem = Instantiate<Text>(item, Vector2.zero, Quaternion.identity);
                tempItem.name = details[j] + i;
                tempItem.transform.SetParent(parentPanel.transform);
                // Scale and position are reset after SetParent, so each clone starts at unit scale
                // at the parent's origin.
                tempItem.transform.localScale = new Vector2(1,1);
                tempItem.transform.localPosition = Vector2.zero;
                items.Add(tempItem);
            }
        }

        // count grows by five per group, so group i fills items 5i to 5i+4; e.g. the second group
        // writes items 5 to 9.
        count = 0;
        if (groupedAnswerDetails.Count > 0)
        {
            foreach (var answerDetails in groupedAnswerDetails)
            {
                // Stored integers are cast to the Globals enums so their member names are shown; a
                // value that matches no member prints as its number.
                var clef = (Globals.Clef) answerDetails.clef;
                items.ElementAt(count++).text = clef.ToString();
                items.ElementAt(count++).text = ((Globals.Stave) answerDetails.stave).ToString();
                items.ElementAt(count++).text =  ((Globals.Note) answerDetails.note).ToString();
                items.ElementAt(count++).text = answerDetails.correct.ToString();
                items.ElementAt(count++).text = answerDetails.wrong.ToString();
            }
        }
    }
}
