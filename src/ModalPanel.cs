using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ModalPanel : MonoBehaviour {
	public Text question;
	public Button yesButton;
	public Button noButton;
	public GameObject modalPanelObject;

	/// <summary>
	/// The scene's panel.
	/// </summary>
	public static ModalPanel Instance () {
		return FindObjectOfType<ModalPanel>();
	}

	/// <summary>
	/// Shows the question; Yes runs yesEvent, and either button closes the panel.
	/// </summary>
	public void Choice (string question, UnityAction yesEvent) {
		modalPanelObject.SetActive(true);

		yesButton.onClick.RemoveAllListeners();
		yesButton.onClick.AddListener(yesEvent);
		yesButton.onClick.AddListener(ClosePanel);

		noButton.onClick.RemoveAllListeners();
		noButton.onClick.AddListener(ClosePanel);

		this.question.text = question;
	}

	void ClosePanel () {
		modalPanelObject.SetActive(false);
	}
}
