/*
 * Saves this toggle's level ID and clef to PlayerPrefs under Level and Clef, then loads the scene
 * at build index 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SwitchLevel : MonoBehaviour
{
    public Toggle toggleObject;
	public int toggleID;
    public Globals.Clef clef;
	
    void Start()
    {
    }

    public void SwitchToLevel()
    {
        PlayerPrefs.SetInt("Level", toggleID);
        PlayerPrefs.SetInt("Clef", (int) clef);
        SceneManager.LoadScene(3);
    }
}
