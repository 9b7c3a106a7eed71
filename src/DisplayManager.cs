/*
 * Shows a message in one Text field; Instance finds the scene's first active DisplayManager on
 * each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayManager : MonoBehaviour {
	public Text displayText;

	/// <summary>
	/// The scene's display manager.
	/// </summary>
	public static DisplayManager Instance () {
		return FindObjectOfType<DisplayManager>();
	}

	public void DisplayMessage (string message) {
		displayText.text = message;
	}
}
