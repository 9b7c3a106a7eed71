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

		//Make a and b lists
		IList<int> a = Enumerable.Range(1,scores.Count).ToList();

		//Select the score of each test cycle
		IList<float> b = scores.Select(score => score.absoluteScore).ToList();
		
		//Trendline will calculate the slope
		Trendline t = new Trendline(b, a);
		float slope = t.Slope;
	}
}
