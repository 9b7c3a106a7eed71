/*
 * Lights up the level-select screen from saved progress. Each stored Level record is read through
 * FileDB and mapped to a clef group by its ID. Its badge and star images, found by scene path, are
 * then filled in, and badges won in the last ten minutes get a particle burst.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Accomplishments : MonoBehaviour {
	// Use this for initialization
	void Start () {
        InitializeBadges();
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Initializes the badges.
	/// </summary>
	private void InitializeBadges(){
		FileDB fd=new FileDB();
		List<Level> levels=fd.Open<Level>();
		string[] clefs={"GClef","FClef","GFClef"};
		List<int> levelRange1=new List<int>(){1,2,3,4,5};
		List<int> levelRange2=new List<int>(){6,7,8,9,10};
		List<int> levelRange3=new List<int>(){11,12,13,14,15};
		if(levels!=null){
			foreach(Level level in levels){
				int levelID=level.levelID;
                CheckAchievements(clefs,level,levelID);
			}
		}
	}
	/// <summary>
	/// Levels 1–5 map to GClef, 6–10 to FClef and 11–15 to GFClef, and any other ID stays on GClef.
	/// Level 7, for example, looks under "FClef/Level7/...".
	/// </summary>
	private void CheckAchievements(string[] clefs, Level level, int levelID){
		string clef=clefs[0];
		if(levelID<6){
			clef=clefs[0];
		}else if(levelID>5 && levelID<11){
			clef=clefs[1];
		}else if(levelID>10 && levelID<16){
			clef=clefs[2];
		}
		if(level.passed){
			GameObject background=GameObject.Find(clef+"/Level"+levelID.ToString()+"/BG");
			GameObject badge=GameObject.Find(clef+"/Level"+levelID.ToString()+"/Badge");
			background.GetComponent<Image>().fillAmount=0f;
			badge.GetComponent<Image>().fillAmount=1f;
			// A record whose date was never set keeps DateTime.MinValue, so the span is huge and
			// no firework plays.
			System.TimeSpan span=System.DateTime.Now-level.date;
			float minutes=(float)span.TotalMinutes;
			if(minutes<10)
			{
				ParticleSystem firework=GameObject.Find("ParticleSystem").GetComponent<ParticleSystem>();
				Vector3 position=badge.transform.position;
				firework.transform.position=position;
				firework.maxParticles=1;
				firework.Play();
			}
		}
		// A starRating of 3 fills Star1 to Star3, and star objects missing from the scene are
		// skipped.
		for(int star=0;star<level.starRating; star++){
			GameObject gObject=GameObject.Find(clef+"/Level"+levelID.ToString()+"/Stars/Star"+(star+1).ToString());
			if(gObject!=null){
				gObject.GetComponent<Image>().fillAmount=1f;
			}
		}
	}
}
