using UnityEngine;
using UnityEngine.UI;

public class CloseScorePanel : MonoBehaviour {
	public GameObject scorePanel;
	public Button closeButton;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// The close button only hides the panel, so it can be shown again later.
		closeButton.onClick.AddListener(delegate { scorePanel.SetActive(false); });
	}
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	}
}
