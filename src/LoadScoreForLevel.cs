/*
 * Stores this button's level id under "Level" and opens scene 4, but does nothing when that level
 * is already selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScoreForLevel : MonoBehaviour {

	public int levelID = 0;
	
	public void Load()
	{
		int currentLevel = GameData.Get<int>("Level");
		if( currentLevel!= levelID)
		{
			GameData.Set<int>("Level", ref levelID);

			SceneManager.LoadScene(4);
		}
	}
}
