/*
 * Wires this GameObject's Button to quit the application, and only logs a NullReferenceException
 * during setup, such as when no Button is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitApp : MonoBehaviour
{
    Button quitButton;

    void Start()
    {
        quitButton = GetComponent<Button>();
        try
        {
            quitButton.onClick.AddListener(OnQuitButtonClick);
        } catch(System.NullReferenceException e) { Debug.Log(e.Message); }
    }

    void OnQuitButtonClick()
    {
        Application.Quit();
    }
}
