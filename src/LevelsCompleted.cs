/*
 * Colours the buttons on a level-select screen. Levels with a stored Level record get the green
 * sprite, filled by their score. Levels with partially completed cycles get the completion sprite,
 * filled by their share of the required score.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using System.Collections.Generic;

public class LevelsCompleted : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The partial pass runs second, so a level found by both passes ends up with the partial
		// sprite and fill.
		DisplayLevelsCompleted();
		DisplayPartiallyCompletedCycles();
	}

	void DisplayPartiallyCompletedCycles()
	{
		Sprite sprite = Resources.Load("LevelCompleted", typeof(Sprite)) as Sprite;
		List<TestCycle> completedLevels = GameData.PartiallyCompletedLevels();

		if(completedLevels != null)
		{
			foreach(TestCycle cycle in completedLevels)
			{
				
				string levelString = "Level" + cycle.levelID.ToString();
				GameObject level = GameObject.Find(levelString);
				
				if(level != null)
				{
					float score = GameData.TotalScore(cycle.levelID);
					// Converts to a percentage of the completion threshold, capped at 100; e.g. 60
					// of a required 80 gives 75, a fill of 0.75 and "75.00%".
					score *= 100/Globals.requiredScoreForCompletion;
					if(score > 100)
						score = 100;
					level.GetComponent<Image>().sprite = sprite;
					level.GetComponent<Image>().fillAmount = score/100;
					
					GameObject levelText = GameObject.Find(levelString + "Text");
					if(levelText != null)
					{
						levelText.GetComponent<Text>().text = score.ToString("F2",CultureInfo.InvariantCulture)+"%";
					}
				}
			}
		}
	}

	void DisplayLevelsCompleted()
	{
		Sprite sprite = Resources.Load("HBGreen", typeof(Sprite)) as Sprite;
		FileDB db = new FileDB();
		var completedLevels = db.Open<Level>();
		
		foreach(Level l in completedLevels)
		{
			string levelString = "Level" + l.levelID.ToString();
			GameObject level = GameObject.Find(levelString);
			if(level != null)
			{
				float score = l.score;
				// Stored scores above 95 are shown as a full bar.
				if(score > 95)
					score = 100;
				level.GetComponent<Image>().sprite = sprite;
				level.GetComponent<Image>().fillAmount = score/100;
			}
		}
	}

}
