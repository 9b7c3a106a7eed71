/*
 * Stores game records as binary-serialized lists under Unity's persistent data path, one file per
 * record type, and reads them back whole. Every FileDB construction checks a TblInfo marker file.
 * If the marker is missing or its flag isn't 1, it is rewritten, each type's file is emptied, a
 * fresh player profile is created and default preferences are written. Reads and updates load the
 * entire list, change it in memory and rewrite the file.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class FileDB
{
	public FileDB()
	{
		// The reset runs only when CreateAll reports a missing or invalid marker, so existing data
		// survives later constructions.
		if(CreateAll()){
			CreateFile<Level>();
			CreateFile<TestCycle>();
			CreateFile<AnswerDetails>();
			CreateFile<Preferences>();
			CreateFile<Achievements>();
			CreateFile<Achievement>();
			CreateFile<PlayerProfile>();
			CreateUser();
			PreferenceValues();
		}
	}
	/// <summary>
	/// Builds the file name from the full type name, nested types separated by dots.
	/// </summary>
	private string FormFileName<T>()
	{
		// A nested type Outer+Inner gives the file name "Outer.Inner", and Level, declared without
		// a namespace here, gives "Level".
		string typeName=typeof(T).FullName;
		Regex nestedSeparator=new Regex("\\+");
		return nestedSeparator.Replace(typeName,".");
	}
	private void CreateFile<T>()
	{
		string path=GetDataPath()+"/"+FormFileName<T>();
		try{
			// FileMode.Create truncates an existing file, so the type's file ends up empty.
			BinaryWriter writer=new BinaryWriter(new FileStream(path,FileMode.Create));
			writer.Close();
		}catch(IOException e){
			Console.WriteLine(e.Message+"\n Cannot create file.");
		}
	}
	private void Insert<T>(List<T> obj)
	{
		Write<T>(obj);
	}
	public void Reset<T>()
	{
		string path=GetDataPath()+"/"+FormFileName<T>();
		try{
			using(Stream stream=File.Open(path,FileMode.OpenOrCreate)){
				stream.SetLength(0);
				stream.Close();
			}
		}catch(SerializationException e){
			Debug.Log(e.Message);
		}
	}
	public void Update<T>(T obj, Predicate<T> predicate)
	{
		List<T> all=Open<T>();
		List<T> matches=Get<T>(predicate);
		// No match appends obj and exactly one match replaces it in place; with two or more
		// matches nothing is written.
		if(matches.Count==0){
			all.Add(obj);
			Write<T>(all);
		}else if(matches.Count==1){
			// FindIndex uses the same predicate, so the element replaced is the single match
			// counted above.
			int index=all.FindIndex(predicate);
			if(index!=-1){
				all[index]=obj;
			}
			Write<T>(all);
		}
	}
	public void Write<T>(List<T> obj)
	{
		string path=GetDataPath()+"/"+FormFileName<T>();
		try{
			using(Stream stream=File.Open(path,FileMode.OpenOrCreate)){
				BinaryFormatter formatter=new BinaryFormatter();
				formatter.Serialize(stream,obj);
				stream.Close();
			}
		}catch(SerializationException e){
			Debug.Log(e.Message);
		}
	}
	public List<T> Open<T>()
	{
		string path=GetDataPath()+"/"+FormFileName<T>();
		List<T> items=new List<T>();
		try{
			// An empty file, as left by CreateFile or Reset, makes Deserialize throw a
			// SerializationException. That exception is caught, so callers get an empty list.
			using(Stream stream=File.Open(path,FileMode.Open)){
				BinaryFormatter formatter=new BinaryFormatter();
				items=(List<T>)formatter.Deserialize(stream);
				stream.Close();
			}
		}catch(SerializationException e){
			Debug.Log(e.Message);
		}
		return items;
	}
	public string GetDataPath()
	{
		return Application.persistentDataPath;
	}
	public List<T> Get<T>(Predicate<T> match)
	{
		List<T> all=Open<T>();
		return all.FindAll(match);
	}
	/// <summary>
	/// Returns true when the data files have to be (re)created.
	/// </summary>
	public bool CreateAll()
	{
		// The marker file doubles as the first-run flag: if it is absent, or its initialized value
		// isn't 1, the constructor does a full reset.
		string path=GetDataPath()+"/"+FormFileName<TblInfo>();
		if(!File.Exists(path)){
			TblInfo info=new TblInfo();
			info.initialized=1;
			Write(info);
			return true;
		}
		// If deserialization fails, Open returns a fresh TblInfo whose initialized is 0, which
		// also counts as corrupted.
		TblInfo stored=Open();
		if(stored.initialized!=1){
			Console.WriteLine("Data corrupted in game data.");
			Console.WriteLine("All the Level Data will be erased");
			stored.initialized=1;
			Write(stored);
			return true;
		}
		return false;
	}
	private void Write(TblInfo obj)
	{
		string path=GetDataPath()+"/"+FormFileName<TblInfo>();
		try{
			// Unlike the generic Write, this uses FileMode.Create, so the marker file is truncated
			// before writing.
			using(Stream stream=File.Open(path,FileMode.Create)){
				BinaryFormatter formatter=new BinaryFormatter();
				formatter.Serialize(stream,obj);
				stream.Close();
			}
		}catch(SerializationException e){
			Debug.Log(e.Message);
		}
	}
	private TblInfo Open()
	{
		string path=GetDataPath()+"/"+FormFileName<TblInfo>();
		TblInfo info=new TblInfo();
		try{
			using(Stream stream=File.Open(path,FileMode.Open)){
				BinaryFormatter formatter=new BinaryFormatter();
				info=(TblInfo)formatter.Deserialize(stream);
				stream.Close();
			}
		}catch(SerializationException e){
			Debug.Log(e.Message);
		}
		return info;
	}
	private void PreferenceValues()
	{
		List<Preferences> preferences=new List<Preferences>();
		// Writes one record per level, from 1 to Globals.numberOfLevels, with id and levelID both
		// set to the level number.
		for(int levelNumber=1;levelNumber<=Globals.numberOfLevels;levelNumber++){
			Preferences preference=new Preferences();
			preference.id=levelNumber;
			preference.levelID=levelNumber;
			preference.beatCount=25;
			preference.cycleCount=5;
			preference.timePerNote=3f;
			preference.weightage=180f;
			preference.bestTimePerNote=1f;
			preference.topScoreForBestTiming=20f;
			preference.lowScoreForDefaulttiming=1f;
			// The slope is the line through (bestTimePerNote, topScore) and (timePerNote,
			// lowScore): (20 − 1) / (−3 + 1) = −9.5.
			preference.slope=(preference.topScoreForBestTiming-preference.lowScoreForDefaulttiming)/(-preference.timePerNote+preference.bestTimePerNote);
			preferences.Add(preference);
		}
		Write<Preferences>(preferences);
		GameData.Dump<Preferences>();
	}
	public void CreateUser()
	{
		List<PlayerProfile> profiles=new List<PlayerProfile>();
		PlayerProfile profile=new PlayerProfile();
		// The profile file is overwritten with this single profile, whose name is the string form
		// of its new GUID.
		profile.id=GameData.AutoIncrementID<PlayerProfile>();
		profile.guid=Guid.NewGuid();
		profile.name=profile.guid.ToString();
		profiles.Add(profile);
		Write<PlayerProfile>(profiles);
	}
}

/// <summary>
/// Marker record read by CreateAll; initialized equals 1 once the data files have been set up.
/// </summary>
[Serializable]
public class TblInfo
{
	public int initialized;
}

[Serializable]
public class UserInformation
{
    public int id { get; set; }
    public UserInformation()
	{ }

    public string UUID { get; set; }

    public string name { get; set; }
}

[Serializable]
public class Level
{
    /// <summary>
    /// date is not set here and stays at DateTime.MinValue until assigned.
    /// </summary>
    public Level()
    {
        levelID = 0;
        guid = Guid.Empty;
        passed = false;
        starRating = 0;
        score = 0;

    }
    public int id { get; set; }
    public Guid guid { get; set; }
    public int levelID { get; set; }
    public bool passed { get; set; }
    public int starRating { get; set; }
    public float score { get; set; }
    public DateTime date { get; set; }
}
[Serializable]
public class Preferences
{ 
    public Preferences(){}
	public int id { get; set; }
	public int levelID{ get; set;}
	public int beatCount{ get; set;}
    public int cycleCount { get; set; }
    public float timePerNote { get; set; }
	public float bestTimePerNote{get;set;}
	public float topScoreForBestTiming{ get; set;}
	public float lowScoreForDefaulttiming { get; set; }
	public float slope{ get; set;}
	public float weightage{ get; set;}

}

[Serializable]
public class TestCycle
{
    public TestCycle()
    {
        guid = Guid.Empty;
        levelID = 0;
        date = System.DateTime.Now;
		absoluteScore = 0.0f;
		weightedScore = 0.0f;
        accuracy = 0.0f;
        speed = 0.0f;
        timeTaken = 0.0f;
        bonus = 0.0f;
    }
    public int id { get; set; }
    public Guid guid { get; set; }
    public int levelID { get; set; }
    public System.DateTime date { get; set; }
	public float absoluteScore{ get; set;}
	public float weightedScore{ get; set;}
    public float accuracy{ get; set;}
    public float speed{ get; set;}
    public float timeTaken{ get; set;}
    public float bonus{ get; set;}

}

[Serializable]
public class AnswerDetails
{
	public AnswerDetails()
	{
		correct = 0;
		guid = Guid.Empty;
		wrong = 0;
		missed=0;
		note=0;
		stave=0;
		levelID=0;
		// keyPressed and cycleID start at -1 while the counters start at 0; clef is not set and
		// stays 0.
		keyPressed = -1;
		cycleID=-1;
		date=System.DateTime.Now;
		committed = false;
	}
	public int id{get;set;}
	public Guid guid{get;set;}
	public int note{get;set;}
	public int stave{get;set;}
	public int levelID{ get; set; }
	public int correct{ get; set; }
	public int wrong{ get; set; }
	public int missed{ get; set; }
	public DateTime date{ get; set; }
	public int keyPressed{ get; set;}
	public int cycleID{get;set;}
	public int clef{get;set;}
	public bool committed{ get; set;}
}

[Serializable]
public class Achievements
{
	public Achievements()
	{}
	public int id{get;set;}
	public int levelID{ get; set; }
	public int stars{ get; set; }
	/// <summary>
	/// BinaryFormatter serializes fields, including this property's private backing field, so date
	/// is stored even though it is private.
	/// </summary>
	private System.DateTime date{ get; set; }
	public int achievementID{ get; set; }
}
