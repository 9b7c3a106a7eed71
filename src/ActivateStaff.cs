/*
 * Drives the stave filter on the note-input screen. Each press of the settings gear steps through
 * five stave options. Each option shows or hides the above and below staff objects, greys out note
 * buttons for the current clef, tells the parent's children the new option and redraws the notes.
 * Clef changes arrive by message and reapply the current option. A caption names the option and
 * fades out over two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateStaff : MonoBehaviour {
    GameObject settingsButton;
    private GameObject F;
    private GameObject A;
    private GameObject C;
    private GameObject E;
    private GameObject G;
    private GameObject B;
    private GameObject D;
    private GameObject aboveStaff;
    private GameObject belowStaff;
    private GameObject staffOptionText;
    /// <summary>
    /// Counts gear presses modulo five, and its value picks both the stave option and the gear's
    /// rotation.
    /// </summary>
    private int clickCount=0;
    /// <summary>
    /// Set only through CurrentClef; the space and line filters read it to choose which buttons to
    /// grey.
    /// </summary>
    private Globals.Clef clef;
    private Globals.Stave stave;
    /// <summary>
    /// Caption opacity: Update lowers it by 0.5 per second and RotateSprite resets it to 1, so each
    /// caption fades out in two seconds.
    /// </summary>
    private float alpha = 3.0f;

    // Use this for initialization
    void Start () {
         settingsButton = GameObject.Find("SettingsPS");
         clickCount = 0;
        // A missing gear object makes this throw, and the exception is only logged, so the note
        // buttons and staff lookups below still run.
        try { 
        settingsButton.GetComponent<Button>().onClick.AddListener(OnSettingsButtonClick);
        }
        catch (System.NullReferenceException e)
        {
            Debug.Log(e.Message);
        }
        //Load the Buttons for the notes
		F=GameObject.Find("F");
	    A = GameObject.Find("A");
        C = GameObject.Find("C");
        E = GameObject.Find("E");
        G = GameObject.Find("G");
        B = GameObject.Find("B");
        D = GameObject.Find("D");
        //Load the staff
        aboveStaff = GameObject.Find("AboveStaff");
        belowStaff = GameObject.Find("BelowStaff");
        staffOptionText = GameObject.Find("DisplayText");
        aboveStaff.SetActive(true);
        belowStaff.SetActive(true);
        // Starts in the all-notes state with the gear unrotated, both staff extensions shown and
        // every button enabled.
        RotateSprite(0,"Display All the Notes");
        EnableAll(true);
    }
    /// <summary>
    /// Invoked by name through Unity messaging, matching the "CurrentClef" message ChangeClef
    /// broadcasts. It reapplies the current stave option so the greyed buttons match the new clef.
    /// </summary>
    private void CurrentClef(Globals.Clef clef)
    {
        this.clef = clef;
        ActivateButtons(stave);
        SetStaffActive(stave);
    }

    // Update is called once per frame
    void Update () {
        // The text colour is only written while alpha is positive, so the fade stops updating once
        // it reaches zero.
        alpha -= 0.5f * Time.deltaTime;
        if (alpha > 0)
        {
            staffOptionText.GetComponent<Text>().color = new Color(0.0f, 0.0f, 0.0f, alpha);
        }
    }
    void OnSettingsButtonClick()
    {
        string displayMessage=string.Empty;
        // clickCount runs 1, 2, 3, 4, 0 and wraps, so the first press after Start selects the
        // space option.
        clickCount++;
        if(clickCount>4)
        {
            clickCount = 0;
        }
        settingsButton.transform.localRotation=Quaternion.identity;
        switch(clickCount)
        {
            case 0:
                stave =  Globals.Stave.All;
                displayMessage = "All the notes";
                break;
            case 1:
                stave = Globals.Stave.Space;
                SetActiveinTheSpace(true);
                displayMessage = "Notes in the Space";
                break;
            case 2:
                stave = Globals.Stave.On;
                displayMessage = "Notes on the Line";
                break;
            case 3:
                stave = Globals.Stave.Above;
                EnableAll(true);
                displayMessage = "Notes Above the staff";
                break;
            case 4:
                stave = Globals.Stave.Below;
                EnableAll(true);
                displayMessage = "Notes Below the staff";
                break;
            // clickCount is always 0–4 here, so this branch only mirrors case 0.
            default:
                stave=Globals.Stave.All;
                displayMessage = "All the notes";
                break;
        }
        // The stave goes to every component under this object's parent that has a
        // CurrentStaveOption method. This object must also carry a NotesDisplayManager for the
        // redraw.
        ActivateButtons(stave);
        SetStaffActive(stave);
        transform.parent.BroadcastMessage("CurrentStaveOption", stave);
        gameObject.GetComponent<NotesDisplayManager>().DisplayNotes();
        RotateSprite(clickCount, displayMessage);
    }
    /// <summary>
    /// Above, Below and All leave every note button enabled; only On and Space grey some out.
    /// </summary>
    private void ActivateButtons(Globals.Stave stave)
    {
        switch (stave)
        {
            case Globals.Stave.All:
                EnableAll(true);
                break;
            case Globals.Stave.Above:
                EnableAll(true);
                break;
            case Globals.Stave.Below:
                EnableAll(true);
                break;
            case Globals.Stave.On:
                SetActiveOnTheLine(true);
                break;
            case Globals.Stave.Space:
                SetActiveinTheSpace(true);
                break;

        }
    }
    /// <summary>
    /// Besides showing or hiding the staff extensions, this repeats the button filtering of
    /// ActivateButtons for the Above, Below, On and Space options.
    /// </summary>
    private void SetStaffActive(Globals.Stave stave)
    {
        switch (stave)
        {
            case Globals.Stave.All:
                aboveStaff.SetActive(true);
                belowStaff.SetActive(true);
                break;
            case Globals.Stave.Above:
                aboveStaff.SetActive(true);
                belowStaff.SetActive(false);
                EnableAll(true);
                break;
            case Globals.Stave.Below:
                EnableAll(true);
                aboveStaff.SetActive(false);
                belowStaff.SetActive(true);
                break;
            case Globals.Stave.On:
                SetActiveOnTheLine(true);
                aboveStaff.SetActive(false);
                belowStaff.SetActive(false);
                break;
            case Globals.Stave.Space:
                SetActiveinTheSpace(true);
                aboveStaff.SetActive(false);
                belowStaff.SetActive(false);
                break;
            default:
                aboveStaff.SetActive(true);
                belowStaff.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Resets the button labels to their letter names and shows or hides all seven buttons
    /// together.
    /// </summary>
    private void SetActiveAll(bool state)
    {
        G.GetComponentInChildren<Text>().text = "G";
        A.GetComponentInChildren<Text>().text = "A";
        B.GetComponentInChildren<Text>().text = "B";
        C.GetComponentInChildren<Text>().text ="C";
        D.GetComponentInChildren<Text>().text = "D";
        E.GetComponentInChildren<Text>().text = "E";
        F.GetComponentInChildren<Text>().text = "F";
        F.SetActive(state);
        A.SetActive(state);
        C.SetActive(state);
        E.SetActive(state);
        G.SetActive(state);
        B.SetActive(state);
        D.SetActive(state);
        F.SetActive(state);
    }
    // Activate the notes in the space
    // The buttons of the notes on the line are disabled
    // If there is a change in clef, then the appropriate
    // space labels will be highlighted
    private void SetActiveinTheSpace(bool state)
    {
        // Clearing all greying first means a switch between filters or clefs never leaves buttons
        // greyed from the previous state.
        EnableAll(true);
        // GClef greys G, B and D, and FClef greys B, D and F; any other clef leaves all seven
        // enabled.
        if (clef.Equals(Globals.Clef.GClef))
        {
            G.GetComponent<Button>().interactable = false;
            B.GetComponent<Button>().interactable = false;
            D.GetComponent<Button>().interactable = false;
            G.GetComponentInChildren<Text>().color = Color.gray;
            B.GetComponentInChildren<Text>().color = Color.gray;
            D.GetComponentInChildren<Text>().color = Color.gray;
        }
        else if (clef.Equals(Globals.Clef.FClef))
        {
            B.GetComponent<Button>().interactable = false;
            D.GetComponent<Button>().interactable = false;
            F.GetComponent<Button>().interactable = false;
            B.GetComponentInChildren<Text>().color = Color.gray;
            D.GetComponentInChildren<Text>().color = Color.gray;
            F.GetComponentInChildren<Text>().color = Color.gray;
        }
    }
    //Activate the notes on the line
    //If there is a change in clef, then the appropriate
    //line labels will be highlighted
    private void SetActiveOnTheLine(bool state)
    {
        EnableAll(true);
        // FClef greys C and E, and GClef greys C and A; any other clef leaves all seven enabled.
        if (clef.Equals(Globals.Clef.FClef))
        {
            C.GetComponent<Button>().interactable = false;
            E.GetComponent<Button>().interactable = false;
            E.GetComponentInChildren<Text>().color = Color.gray;
            C.GetComponentInChildren<Text>().color = Color.gray;
        }
        else if (clef.Equals(Globals.Clef.GClef))
        {
            C.GetComponent<Button>().interactable = false;
            A.GetComponent<Button>().interactable = false;
            C.GetComponentInChildren<Text>().color = Color.gray;
            A.GetComponentInChildren<Text>().color = Color.gray;
        }
    }
    // Rotates the sprite which is the triangle gear
    // The triangle gear rotates based on the clickCount
    private void RotateSprite(int count,string text)
    {
        // Each option turns the gear 35 degrees further: option 4 sits at 140 degrees and option 0
        // returns it to 0.
        settingsButton.transform.localRotation = Quaternion.Euler(0, 0, 35*count);
        staffOptionText.GetComponent<Text>().text = text;
        alpha = 1.0f;
    }
    // Enable all the buttons
    private void EnableAll(bool state){
        G.GetComponent<Button>().interactable = state;
        A.GetComponent<Button>().interactable = state;
        B.GetComponent<Button>().interactable = state;
        C.GetComponent<Button>().interactable = state;
        D.GetComponent<Button>().interactable = state;
        E.GetComponent<Button>().interactable = state;
        F.GetComponent<Button>().interactable = state;
        G.GetComponentInChildren<Text>().color = Color.white;
        A.GetComponentInChildren<Text>().color = Color.white;
        B.GetComponentInChildren<Text>().color = Color.white;
        C.GetComponentInChildren<Text>().color = Color.white;
        D.GetComponentInChildren<Text>().color = Color.white;
        E.GetComponentInChildren<Text>().color = Color.white;
        F.GetComponentInChildren<Text>().color = Color.white;

    }
}
