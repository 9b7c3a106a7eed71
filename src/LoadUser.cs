/*
 * Makes sure a player profile exists, creating one if the store is empty, and saves the first
 * profile's guid under "PlayerName".
 */
using UnityEngine;
using UnityEngine.UI;


public class LoadUser : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FileDB db = new FileDB();
		var user = db.Open<PlayerProfile>();
		if(user.Count == 0)
		{	
			db.CreateUser();
			user = db.Open<PlayerProfile>();
		}
		
		string userGuid = user[0].guid.ToString();
		GameData.Set<string>("PlayerName", ref userGuid);
	
	}
	

}
