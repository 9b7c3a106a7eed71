/*
 * Asks through the shared modal panel whether to remove the current level's last cycle score,
 * shown with two decimals, and on Yes shows a message through the display manager.
 */
using UnityEngine;

public class RemoveCycleScore : MonoBehaviour
{
    ModalPanel modalPanel;
    DisplayManager displayManager;
    UnityEngine.Events.UnityAction myYesAction;
    UnityEngine.Events.UnityAction myNoAction;

    void Awake()
    {
        modalPanel = ModalPanel.Instance();
        displayManager = DisplayManager.Instance();
        // The callbacks are built once in Awake and reused by every RemoveScore call.
        myYesAction = new UnityEngine.Events.UnityAction(ConfirmAction);
        myNoAction = new UnityEngine.Events.UnityAction(CancelAction);
    }

    public void RemoveScore()
    {
        var cycleScore=GameData.LastCycleScore(GameData.Get<int>("Level")).ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        string message = "Do you want to remove this Score? " + cycleScore;
        modalPanel.Choice(message, myYesAction);
    }

    void ConfirmAction()
    {
        displayManager.DisplayMessage("Heck yeah! Yup!");
    }

    void CancelAction()
    {
    }
}
