/*
 * Sets the shared Globals.stave from the name of a Toggle each time that toggle's value changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToggleScript : MonoBehaviour
{
    public Toggle toggleObject;
    // Use this for initialization
    void Start()
    {
        // A NullReferenceException while registering the listener is logged instead of stopping
        // Start.
        try
        {
            toggleObject.onValueChanged.AddListener((bool value) =>
            {
                // The new value is passed along but does not decide the stave, which is set on
                // every change, whether the toggle turns on or off.
                OnToggleClick(value);
            });
        }
        catch (System.NullReferenceException e) { Debug.Log(e.Message); }
    }

    void OnToggleClick(bool value)
    {
        SetNotesAtStave(toggleObject.name, value);
    }

    void SetNotesAtStave(string name, bool value)
    {
        // Matching ignores case, e.g. a toggle named InTheSpace sets Space; a name that matches no
        // case leaves Globals.stave unchanged.
        switch (name.ToLower())
        {
            case "inthespace":
                {
                    Globals.stave= Globals.Stave.Space;
                    break;
                }
            case "ontheline":
                {
                    Globals.stave = Globals.Stave.On;
                    break;
                }
            case "abovethestave":
                {
                    Globals.stave = Globals.Stave.Above;
                    break;
                }
            case "belowthestave":
                {
                    Globals.stave = Globals.Stave.Below;
                    break;
                }
            case "all":
                {
                    Globals.stave = Globals.Stave.All;
                    break;
                }
            default:
                break;
        }
    }
}
