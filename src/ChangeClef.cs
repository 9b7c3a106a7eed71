/*
 * Toggles the clef from a button. Each click alternates between F and G clef, swaps the button
 * sprite and broadcasts "CurrentClef" to this object and its children. It also stores the clef as
 * an int under the "Clef" key in GameData. ChangeClefSignature applies a given clef to the display
 * without storing it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Change clef.
/// </summary>
public class ChangeClef : MonoBehaviour {
    //Declarations
    Button clefButton;
    public Sprite FClefSprite;
    public Sprite GClefSprite;
    int clickCount;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
        clickCount = 0;
        clefButton = GetComponent<Button>();
        // If the Button component is missing, the exception is logged rather than stopping Start.
        try { 
        clefButton.onClick.AddListener(OnChangeClefButtonClick);
        }
        catch(System.NullReferenceException e)
        {
            Debug.Log(e.Message);
        }
	}
	/// <summary>
	/// Raises the change clef button click event.
	/// </summary>
    void OnChangeClefButtonClick()
    {
        // clickCount alternates 1, 0, 1, and so on, so the first click after Start selects FClef.
        clickCount++;
        if(clickCount>1)
        {
            clickCount = 0;
        }
        int clefFlag;
        switch(clickCount)
        {
            case 0:
                BroadcastMessage("CurrentClef", Globals.Clef.GClef);
                this.GetComponent<Image>().sprite = GClefSprite;
				clefFlag=(int)Globals.Clef.GClef;
				GameData.Set<int>("Clef", ref clefFlag);
                break;
            case 1:
                BroadcastMessage("CurrentClef", Globals.Clef.FClef);
                this.GetComponent<Image>().sprite = FClefSprite;
				clefFlag=(int)Globals.Clef.FClef;
				GameData.Set<int>("Clef", ref clefFlag);
                break;
            // clickCount is only ever 0 or 1 here, so this branch only mirrors case 0.
            default:
                BroadcastMessage("CurrentClef", Globals.Clef.GClef);
                this.GetComponent<Image>().sprite = GClefSprite;
				clefFlag=(int)Globals.Clef.GClef;
				GameData.Set<int>("Clef", ref clefFlag);
                break;
        }

    }
	/// <summary>
	/// Changes the clef signature.
	/// </summary>
	/// <param name="clef">Clef.</param>
	public void ChangeClefSignature(Globals.Clef clef)
    {
        // Any value other than GClef or FClef falls back to GClef, and nothing is written to
        // GameData here.
        switch(clef)
        {
            case Globals.Clef.GClef:
                BroadcastMessage("CurrentClef", Globals.Clef.GClef);
                this.GetComponent<Image>().sprite = GClefSprite;
                break;
            case Globals.Clef.FClef:
                BroadcastMessage("CurrentClef", Globals.Clef.FClef);
                this.GetComponent<Image>().sprite = FClefSprite;
                break;
            default:
                BroadcastMessage("CurrentClef", Globals.Clef.GClef);
                this.GetComponent<Image>().sprite = GClefSprite;
                break;

        }
    }


    
}
