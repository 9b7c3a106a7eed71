using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour {

	public float currentValue;
	
	public Image healthbar;

	// Use this for initialization
	void Start () {
		currentValue = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// The value is a percentage: 50 gives a fillAmount of 0.5, which is half the bar.
		healthbar.fillAmount = currentValue / 100.0f;
	}
}
