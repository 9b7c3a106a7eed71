/*
 * Appends the stored level number to the label, so "Current" becomes "Current Level 3".
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayLevel : MonoBehaviour {
    public Text displayLevel;
	// Use this for initialization
	void Start () {
		int levelID=GameData.Get<int> ("Level");
		displayLevel.text=displayLevel.text+" Level "+ levelID;
	}
}
