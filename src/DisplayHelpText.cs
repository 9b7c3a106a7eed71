using UnityEngine;
using UnityEngine.UI;

public class DisplayHelpText : MonoBehaviour {
    ModalPanel modalPanel;
    DisplayManager displayManager;
    public Text headerText;
    public Text helpContent;

    UnityEngine.Events.UnityAction displayTextAction;

    void Awake()
    {
        modalPanel = ModalPanel.Instance();
        displayManager = DisplayManager.Instance();

        // The action is built once, so every ShowHelp passes the same delegate.
        displayTextAction = new UnityEngine.Events.UnityAction(ShowHelpPanel);
    }
    /// <summary>
    /// Shows the help panel with the header text.
    /// </summary>
    public void ShowHelp()
    {
        // The modal shows only the header. The help body appears when the panel invokes
        // displayTextAction.
        modalPanel.Choice(headerText.text, displayTextAction);
    }
    /// <summary>
    /// Displays the help content.
    /// </summary>
    void ShowHelpPanel()
    {
        displayManager.DisplayMessage(helpContent.text);
    }
}
