using UnityEngine;
using UnityEngine.UI;

public class EarnedLevelBadge : MonoBehaviour {
    ModalPanel modalPanel;
    DisplayManager displayManager;

    UnityEngine.Events.UnityAction actionYes;
    UnityEngine.Events.UnityAction actionNo;

    void Awake()
    {
        modalPanel = ModalPanel.Instance();
        displayManager = DisplayManager.Instance();

        // The yes action runs Congratulations, not ActionYes.
        actionYes = new UnityEngine.Events.UnityAction(Congratulations);
        actionNo = new UnityEngine.Events.UnityAction(ActionNo);
    }
    /// <summary>
    /// Checks whether the first level has been completed.
    /// </summary>
    public void Congratulations()
    {
        // The bronze badge corresponds to level 1 being completed.
        bool bronze=GameData.LevelCompleted(1);
        if(bronze){
        }

    }
    /// <summary>
    /// Actions the yes.
    /// </summary>
    void ActionYes()
    {
        displayManager.DisplayMessage("Yes");
    }
    /// <summary>
    /// Actions the no.
    /// </summary>
    void ActionNo()
    {
        displayManager.DisplayMessage("No");
    }
	// Update is called once per frame
	void Update () {
	
	}
}
