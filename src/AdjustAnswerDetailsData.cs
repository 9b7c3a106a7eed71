using UnityEngine;

/// <summary>
/// Adjust answer details data.
/// </summary>
public class AdjustAnswerDetailsData : MonoBehaviour {
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// This runs whenever an object with this component starts, which is once each time its
		// scene loads.
		GameData.RemoveUncommittedData ();
	}
}
