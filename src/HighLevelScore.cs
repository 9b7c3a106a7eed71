/*
 * Fills a level's results screen for the level stored under "Level" in GameData and slides a
 * needle along a score bar. Start reads each total from GameData and writes it into arrays of Text
 * slots, one character per slot. Start also sets the needle's label and target distance, and
 * Update steps the needle toward that target every frame. Scores above the completion threshold
 * are labelled as whole multiples of the threshold with a plus sign, and the needle then travels
 * only for the remainder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

public class HighLevelScore : MonoBehaviour {

	/// <summary>
	/// Integer totals fill these slots lowest digit first; decimal values fill them left to right,
	/// with the point taking a slot of its own.
	/// </summary>
	public UnityEngine.UI.Text[] notesPlayedNumberArray = new UnityEngine.UI.Text[6];
	public UnityEngine.UI.Text[] cyclesArray = new UnityEngine.UI.Text[6];
	public UnityEngine.UI.Text[] accuracyArray = new UnityEngine.UI.Text[6];
	public UnityEngine.UI.Text[] speedArray = new UnityEngine.UI.Text[6];
	public UnityEngine.UI.Text[] bonusArray = new UnityEngine.UI.Text[6];
	public UnityEngine.UI.Text[] totalScoreArray = new UnityEngine.UI.Text[6];
	public GameObject needle;
	private float scoreToDegreeRatio;
	public Text scoreOnNeedle; 
	private int needleScore;
	private float incDegrees;
	private float scoreInDegrees;
	/// <summary>
	/// Screen distance per score point, set in Start and used both for the needle's target and for
	/// its per-frame step.
	/// </summary>
	private float minimumMovement;
	private float distanceToMove;

	void Start () {
		// Reference width for scaling; e.g. a 1920-pixel screen with anchorMax.x of 0.5 gives 1920
		// × 0.5 / 1091.5 ≈ 0.88 per point.
		float screenWidth = 1091.5f;
		Image panel = GameObject.Find("TotalScorePanel").GetComponent<Image>();
		float panelAnchorMax = panel.rectTransform.anchorMax.x;
		minimumMovement = Screen.width * panelAnchorMax / screenWidth;

		int levelID = GameData.Get<int>("Level");

		DisplayTotalNumberOfNotesPlayed(levelID);
		DisplayCompletedCycles(levelID );
		DisplayAccuracy(levelID);
		DisplaySpeed(levelID);
		DisplayBonus(levelID);
		DisplayTotalScore(levelID);

		float totalScore = GameData.TotalScore(levelID);
		scoreOnNeedle = GameObject.Find("PartialScoreOnNeedle").GetComponent<UnityEngine.UI.Text>();
		
		// At or below the threshold, the label is the rounded total and the needle covers that
		// many points' worth of distance.
		if(totalScore <= Globals.requiredScoreForCompletion)
		{
			needleScore = (int)Mathf.Round(totalScore);
			scoreOnNeedle.text = needleScore.ToString();
			distanceToMove = Mathf.Round(minimumMovement * needleScore);
		}
		else
		{
			// With a threshold of 100 and a total of 250, excess is 50 and passes is 2.5,
			// truncated to 2, so the label reads "200+" and the needle moves 50 points' worth.
			float excessScore = totalScore % Globals.requiredScoreForCompletion;
			float passes = totalScore / Globals.requiredScoreForCompletion;
			int completedScoreMultiplier = (int)passes;
			needleScore = completedScoreMultiplier * (int)Globals.requiredScoreForCompletion; //excess score has been rounded so be multiples of requiredScoreForCompletion
			scoreOnNeedle.text = needleScore + "+";
			distanceToMove = Mathf.Round(minimumMovement * excessScore);
		}
	}


	void Update () {
		MoveNeedle();
	}

	private void MoveNeedle()
	{
		// Each frame moves ten score points' worth of distance, or what is left of it.
		float speed = minimumMovement * 10;
		Vector3 current = needle.transform.position;
		// Only x is targeted; y and z are copied so the distance measures the x gap alone, which
		// makes the normalized direction's x either +1 or -1.
		Vector3 postMove = new Vector3(distanceToMove, current.y, current.z);
		
		// Within 0.0001 the needle counts as arrived and is left in place.
		if(Vector3.Distance(current, postMove) > 0.0001f)
		{
			Vector3 direction = postMove - current;
			direction.Normalize();
			// Moving by the smaller of the speed and the remaining gap keeps the last frame from
			// overshooting the target.
			needle.transform.Translate(direction.x * Math.Min(speed, Vector3.Distance(current, postMove)), 0, 0, Space.Self);
		}
	}

	/// <summary>
	/// Coroutine that raises incDegrees by scoreToDegreeRatio every 0.01 seconds until it passes
	/// scoreInDegrees or comes within 0.005 of it, printing progress each step.
	/// </summary>
	private IEnumerator GetScore()
	{
		while(Math.Abs(incDegrees - scoreInDegrees) > 0.005f && incDegrees < scoreInDegrees)
		{
			incDegrees += scoreToDegreeRatio;
			print(incDegrees);
			print(Math.Abs(incDegrees - scoreInDegrees));

			yield return new WaitForSeconds(0.01f);
		}
	}

	void DisplayScore()
	{
		int levelID = GameData.Get<int>("Level");
		GameObject finalScore = GameObject.Find("WeightedScore");
		float score = GameData.TotalScore(levelID);
		finalScore.GetComponent<UnityEngine.UI.Text>().text = score.ToString("F3", CultureInfo.InvariantCulture);
	}

	void CompletedCycles()
	{
		int levelID = GameData.Get<int>("Level");
		GameObject cycleCount = GameObject.Find("CycleCount");
		int cycles =  GameData.TotalNumberOfCycles(levelID);
		
		cycleCount.GetComponent<UnityEngine.UI.Text>().text = cycles.ToString();
	}

	void BestScore()
	{
		GameObject best = GameObject.Find("BestScore");
		int levelID = GameData.Get<int>("Level");
		int bestScore = (int)Math.Round(GameData.MaxScore(levelID));
		best.GetComponent<UnityEngine.UI.Text>().text = bestScore.ToString();
	}

	void BestTiming()
	{
		GameObject timing = GameObject.Find("BestTiming");
		int levelID = GameData.Get<int>("Level");
		// Milliseconds are rounded and then shown as seconds, e.g. 1234.6 becomes 1235 and "1.235
		// sec".
		float bestTimeMilliseconds = (int)Math.Round(GameData.BestTiming(levelID));
		timing.GetComponent<UnityEngine.UI.Text>().text = (bestTimeMilliseconds / 1000).ToString("F3", CultureInfo.InvariantCulture) + " sec";
	}

	void DisplayAccuracy(int levelID)
	{
		var accuracy = GameData.AverageAccuracy(levelID);		
		// F2 with the invariant culture always uses a point, so 97.5 becomes the five characters
		// "97.50", one per slot.
		char[] accuracyAr = accuracy.ToString("F2", CultureInfo.InvariantCulture).ToArray();
		
		for(int s=0; s < accuracyAr.Count(); s++)
		{
			// Every slot turns red when accuracy is below 95 and white otherwise.
			if(accuracy < 95.0f)
				{accuracyArray[s].color = Color.red;}
			else
				{accuracyArray[s].color = Color.white;}
			
			accuracyArray[s].text = accuracyAr[s].ToString();	
		}
	}

	void DisplaySpeed(int levelID)
	{
		var speed = GameData.Speed(levelID);		
		// e.g. 1.2345 gives "1.2345", which is six characters.
		char[] speedAr = speed.ToString("F4", CultureInfo.InvariantCulture).ToArray();
		
		for(int s=0; s < speedAr.Count(); s++)
		{
			speedArray[s].text = speedAr[s].ToString();	
		}
	}

	void DisplayBonus(int levelID)
	{
		var bonus = (int)Mathf.Round(GameData.TotalBonus(levelID));		
		// The "F" format on an integer adds two decimals, so 12 becomes "12.00".
		char[] bonusAr = bonus.ToString("F", CultureInfo.InvariantCulture).ToArray();
		
		for(int s=0; s < bonusAr.Count(); s++)
		{
			bonusArray[s].text = bonusAr[s].ToString();	
		}
	}

	void DisplayTotalScore(int levelID)
	{
		var totalScore = GetIntArray((int)Math.Round(GameData.TotalScore(levelID)));
		
		for(int s=0; s < totalScore.Count(); s++)
		{
			totalScoreArray[s].text = totalScore[s].ToString();	
		}
	}

	void DisplayTotalNumberOfNotesPlayed(int levelID)
	{
		var notesPlayedTotal = GetIntArray(GameData.TotalNumberOfNotesPlayed(levelID));

		for(int s=0; s < notesPlayedTotal.Count(); s++)
		{
			notesPlayedNumberArray[s].text = notesPlayedTotal[s].ToString();	
		}

	}

	void DisplayCompletedCycles(int levelID )
	{
		var cycles = GetIntArray(GameData.TotalNumberOfCycles(levelID));

		for(int s=0; s < cycles.Count(); s++)
		{
			cyclesArray[s].text = cycles[s].ToString();	
		}

	}

	/// <summary>
	/// Splits a number into decimal digits, lowest first: 305 gives [5, 0, 3]. Zero or a negative
	/// input yields an empty array, so the caller writes no slots.
	/// </summary>
	private int[] GetIntArray(int numberOfNotes)
	{
		List<int> ar = new List<int>();
		while(numberOfNotes > 0)
		{
			ar.Add(numberOfNotes % 10);
			numberOfNotes /= 10;
		}
		return ar.ToArray();
	}
}
