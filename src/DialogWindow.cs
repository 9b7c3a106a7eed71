/*
 * Shows an IMGUI level-complete window once Open is called, offering a restart from scene 0 or
 * quitting the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogWindow : MonoBehaviour {
	bool show = false;
	Rect windowRect;

	// Unity allows no Screen reads in a constructor, where field initializers run.
	void Awake()
	{
		// Centres a 200×300 window, so on a 1920×1080 screen it starts at (860, 390).
		windowRect = new Rect((Screen.width - 200) / 2, (Screen.height - 300) / 2, 200, 300);
	}

	void OnGUI()
	{

		if (show)
		{
			int level=GameData.Get<int>("Level");
			string levelMessage="Congratulations... You completed Level "+level;
			// GUI.Window returns the possibly dragged rect, which is kept for the next frame; the
			// title rereads the level every frame.
			windowRect = GUI.Window(0, windowRect, SetupDialogWindow, levelMessage);

		}
	}

	void SetupDialogWindow(int windowID)
	{
        float labelYPos = 20;
		GUI.Label(new Rect(5, labelYPos, windowRect.width, 20), "Again?");
        
		//If this button is clicked...
		if (GUI.Button(new Rect(5, labelYPos + 25, windowRect.width - 10, 20), "Restart"))
		{
			SceneManager.LoadScene(0);
            show = false;
		}
       
		if (GUI.Button(new Rect(5, labelYPos + 50, windowRect.width - 10, 20), "Exit"))
		{
			Application.Quit();
            show = false;
        }
	}

	public void Open()
	{
		show = true;
	}
}
