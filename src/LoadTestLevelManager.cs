/*
 * Sets up the test level selection screen: it shows the app version when a label is assigned and
 * tints each passed level's toggle green. DisableLevels locks every level toggle, then unlocks
 * either the first level alone or every level up to one past the highest completed, and finally
 * prints the selected level's scores. LoadTestLevel resets the stored cycle count to 0 and saves
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadTestLevelManager : MonoBehaviour {

	private Text levelText;
	private Text bestScore;
	private Text averageScore;
	public Text versionNumber;

	// Use this for initialization
	void Start () {
		if(versionNumber != null)
		{
			versionNumber.text = "LMN Verson:"+Application.version;
		}
		
		MarkCompletedLevels();
	}
	
	public void InitializeTestLevelScreen()
	{
	}

	void MarkCompletedLevels()
	{
		FileDB db = new FileDB();
		// Only passed Level records are fetched; each one's toggle gets a half-transparent green
		// normal colour.
		var levels = db.Get<Level>(delegate(Level obj){return obj.passed;});
		
		if(levels.Count > 0)
		{
			foreach(var l in levels)
			{
				var lvlString = "Level"+l.levelID.ToString();
				GameObject lvl = GameObject.Find(lvlString);
				
				if(lvl != null && l.passed)
				{
					Toggle levelToggle = lvl.GetComponent<Toggle>();
					// ColorBlock is a struct, so it is copied, changed and assigned back before
					// the toggle shows the new colour.
					ColorBlock cb = levelToggle.colors;
					cb.normalColor = new Color(0.2f, 1f, 0.1f, 0.5f);
					levelToggle.colors = cb;
					
				}
			}
		}
	}
	
	void LoadTestLevel(bool value)
	{
		int cycleCompleted = 0;
		GameData.Set<int>("CycleCompleted", ref cycleCompleted);
		PlayerPrefs.Save();
	}

	void DisableLevels()
	{
		for(int s = 1; s < Globals.numberOfLevels + 1; s++)
		{
			string levelName = "Level" + s.ToString();
			GameObject level = GameObject.Find(levelName);
			level.GetComponent<Toggle>().interactable = false;
		}

		int levelCompleted = GameData.MaxLevelCompleted();

		if(levelCompleted == -1) //No level has been passed yet
		{
			//Enable the first level
			GameObject level = GameObject.Find("Level1");
			if(level != null)
			{
				level.GetComponent<Toggle>().interactable = true;
			}

			//Disable other levels
			for(int s = 2; s < Globals.numberOfLevels + 1; s++)
			{
				string levelName = "Level" + s.ToString();
				level = GameObject.Find(levelName);
				if(level != null)
				{
					level.GetComponent<Toggle>().interactable = false;
				}
			}
		}
		else
		{
			//Make them interactable so you could play them again -- also this fixes focus problem
			for(int s = 1; s < levelCompleted + 2; s++)
			{
				string levelName = "Level" + s.ToString();
				GameObject level = GameObject.Find(levelName);
				if(level != null)
				{
					level.GetComponent<Toggle>().interactable = true;

					
					// With levelCompleted at 3, levels 1 to 4 become playable, and levels 1 to 3
					// are tinted if GameData reports them completed.
					if(s < levelCompleted+1)
					{
						bool passed = GameData.LevelCompleted(s);
						if(passed)
						{	
							Toggle thisLevel = level.GetComponent<Toggle>();
							ColorBlock cb = thisLevel.colors;
							cb.normalColor = new Color(0.2f, 1f, 0.1f, 0.5f);
							thisLevel.colors = cb;
						}
					}
				}
			}
		}

		PrintScore(GameData.Get<int>("Level"));
	}


	void PrintScore(int level)
	{		
		averageScore = GameObject.Find("AverageScore").GetComponent<Text>();
		bestScore = GameObject.Find("BestScore").GetComponent<Text>();
		levelText = GameObject.Find("Level").GetComponent<Text>();
		
		//Print
		int max = (int)Math.Round(GameData.MaxScore(level));
		float avg = GameData.AverageScore(level);
		// GameData returns -1 when no score exists, and the level label is set only when a best
		// score exists.
		if(avg == -1)
			averageScore.text = "---";
		else
			averageScore.text = avg.ToString();
		
		if(max == -1)
		{
			bestScore.text = "---";
		}
		else
		{
			bestScore.text = max.ToString();
			levelText.text = level.ToString();
		}
	}
}
