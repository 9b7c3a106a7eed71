/*
 * Loads a scene by build index after setting the shared flag that NotesButton reads: 1 turns
 * training on, 2 and 4 turn it off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}

	public void LoadScene(int level)
	{
		if(level == 1)
		{
			NotesButton.trainingMode = true;
		}
		else if(level == 2)
		{
			NotesButton.trainingMode = false;
		}
		else if(level == 4)
		{
			NotesButton.trainingMode = false;
		}

		SceneManager.LoadScene(level);
	}
}
