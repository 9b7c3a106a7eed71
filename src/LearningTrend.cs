using UnityEngine; 
using System.Linq;
using System.Collections.Generic;

public class LearningTrend : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DisplayLearningTrend();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void DisplayLearningTrend()
	{
		int levelID = GameData.Get<int>("Level");
		
		FileDB db = new FileDB();
		var scores = db.Get<TestCycle>(delegate(TestCycle obj) { return obj.levelID == levelID; });

		//Make the x and y lists
		IList<int> cycleNumbers = Enumerable.Range(1,scores.Count).ToList();

		//Select the score of each test cycle
		IList<float> absoluteScores = scores.Select(score => score.absoluteScore).ToList();
		
		//Trendline will calculate the slope
		Trendline trendline = new Trendline(absoluteScores, cycleNumbers);
		float slope = trendline.Slope;
	}
}
