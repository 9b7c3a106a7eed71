#pragma warning disable 649

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This class is the main display logic for all the sub panels on the notes display page - such as the type clef, the current stave and pass error information to the text box
/// </summary>
public class NotesDisplayManager : MonoBehaviour
{
    // current stave - i.e. are we displaying all notes or practicing single sets of notes?
    private static Globals.Stave stave;

    // the current musical clef being used
    private static Globals.Clef clef;

    // the current note being examined - this will default to C
    private Globals.Note note;
    
    // the sprites that will be displayed to users - note these are actually the free-to-use sprites from IMSLP
    private GameObject spaceSprite;
    private GameObject lineSprite;
    private GameObject aboveSprite;
    private GameObject belowSprite;

    /// <summary>
    /// Static fields are shared by every instance and keep their values across scene loads.
    /// </summary>
    private static Dictionary<string, int> gk;

    // Use this for initialization
    void Start()
    {
        stave = Globals.Stave.All;
        note = Globals.Note.C;
        clef = Globals.Clef.GClef;

        spaceSprite = GameObject.Find("SpaceSprite");
        lineSprite = GameObject.Find("LineSprite");
        aboveSprite = GameObject.Find("AboveSprite");
        belowSprite = GameObject.Find("BelowSprite");
    }

    /// <summary>
    /// Awake runs before Start, so the sprite references exist for any Start code that calls
    /// DisplayNotes. Start then resets the stave and note and sets the clef back to GClef.
    /// </summary>
    private void Awake()
    {
        stave = Globals.Stave.All;
        note = Globals.Note.C;

        spaceSprite = GameObject.Find("SpaceSprite");
        lineSprite = GameObject.Find("LineSprite");
        aboveSprite = GameObject.Find("AboveSprite");
        belowSprite = GameObject.Find("BelowSprite");
    }

    #region All the event handlers for all user note selections
    /// <summary>
    /// Button handler; the button's label text selects the practice note. The new note only appears
    /// once DisplayNotes runs again.
    /// </summary>
    private void CurrentNoteButton(string text)
    {
        SetupNote(text);
    }

    private void CurrentClef(Globals.Clef clef)
    {
        // The parameter shadows the static field, so the class name is needed to assign the field.
        NotesDisplayManager.clef = clef;

        // The enum is stored as an int under "Clef"; DisplayRandomNotesForTesting reads it back
        // from PlayerPrefs under the same key.
        int temp = (int)clef;
        GameData.Set("Clef", ref temp);

        DisplayNotes();
    }

    private void CurrentStaveOption(Globals.Stave stave)
    {
        // Only stores the mode. Nothing is redrawn until DisplayNotes is called.
        NotesDisplayManager.stave = stave;
    }
    #endregion


    // sets the current note from the text of the selected note button
    private void SetupNote(string text)
    {
        // Any label outside G to F, including null or empty, falls back to G rather than keeping
        // the previous note.
        switch (text)
        {
            case "G":
                note = Globals.Note.G;
                break;
            case "A":
                note = Globals.Note.A;
                break;
            case "B":
                note = Globals.Note.B;
                break;
            case "C":
                note = Globals.Note.C;
                break;
            case "D":
                note = Globals.Note.D;
                break;
            case "E":
                note = Globals.Note.E;
                break;
            case "F":
                note = Globals.Note.F;
                break;
            default:
                note = Globals.Note.G;
                break;
        }
    }


    // This is the main entry point for displaying all notes on the notes page
    public void DisplayNotes()
    {
        // instantiate a new object - this determines what the notation displaying will actually be
        NotesFactory factory = new NotesFactory(clef);

        //get the list of notes that must be displayed
        List<NoteAttribute> attributes = factory.GetNotesFor(stave, Globals.MusicalNotationName.Semibreve, note);


        // setthe active state of all sprites to false
        SpritesSetActive(false);
        
        // determine which sprite will be used - i.e. note or practice mode?
        for (int i = 0; i < attributes.Count; i++)
        {
            // Each attribute turns on one sprite and moves it, so only the last note of each stave
            // type stays visible.
            DisplayThisNoteForPractice(attributes[i]);
        }
    }

    // displays a particular note for practice mode - i.e. not all notes
    public void DisplayThisNoteForPractice(NoteAttribute note)
    {
        // In all mode the sprite is picked by the note's stave type. Any other stave value leaves
        // every sprite hidden.
        if (stave.Equals(Globals.Stave.All)) // all mode
        {
            if (note.stave.Equals(Globals.Stave.Space))
            {
                spaceSprite.SetActive(true);

                NotesRenderer renderer = spaceSprite.GetComponent<NotesRenderer>();
                renderer.Display(note.position, note.rotation);
            }
            else if (note.stave.Equals(Globals.Stave.On))
            {
                lineSprite.SetActive(true);

                NotesRenderer renderer = lineSprite.GetComponent<NotesRenderer>();
                renderer.Display(note.position, note.rotation);
            }
            else if (note.stave.Equals(Globals.Stave.Above))
            {
                aboveSprite.SetActive(true);

                NotesRenderer renderer = aboveSprite.GetComponent<NotesRenderer>();
                renderer.Display(note.position, note.rotation);
            }
            else if (note.stave.Equals(Globals.Stave.Below))
            {
                belowSprite.SetActive(true);

                NotesRenderer renderer = belowSprite.GetComponent<NotesRenderer>();
                renderer.Display(note.position, note.rotation);
            }
        }
        else // practice mode
        {
            // Practice mode always draws with the space sprite, whatever the note's stave type.
            spaceSprite.SetActive(true);

            NotesRenderer renderer = spaceSprite.GetComponent<NotesRenderer>();
            renderer.Display(note.position, note.rotation);
        }
    }

    // displays a particular note 
    public void DisplayNoteForTest(NoteAttribute note)
    {
        // The sprite is looked up again here, so this works even before Awake has stored the
        // references.
        spaceSprite = GameObject.Find("SpaceSprite");

        NotesRenderer renderer = spaceSprite.GetComponent<NotesRenderer>();
        renderer.Display(note.position, note.rotation);
    }


    // sets the active state of all sprites to the specified value - used for display logic - all modes and practice modes
    private void SpritesSetActive(bool value)
    {
        spaceSprite.SetActive(value);
        lineSprite.SetActive(value);
        aboveSprite.SetActive(value);
        belowSprite.SetActive(value);
    }

    // displays note for testing
    public NoteAttribute DisplayRandomNotesForTesting()
    {
        // The clef is taken from the saved preference and replaces the clef chosen on the page.
        // With no saved value GetInt returns 0.
        clef = (Globals.Clef)PlayerPrefs.GetInt("Clef");
        NoteAttribute attribute = GetNoteForLevel(PlayerPrefs.GetInt("Level"));

        NotesRenderer renderer = spaceSprite.GetComponent<NotesRenderer>();
        renderer.Display(attribute.position, attribute.rotation);

        return attribute;
    }

    // gets a note for a particular level being played
    private NoteAttribute GetNoteForLevel(int level)
    {
        NotesFactory factory = new NotesFactory(clef);
        NoteAttribute attribute = new NoteAttribute();

        // Levels follow a five-step cycle: spaces, lines, above, below, then any note. For example
        // level 7 gives a line note. A level outside 1 to 15 returns the default NoteAttribute.
        switch (level)
        {
            case 1:
            case 6:
            case 11:
                attribute = factory.GetRandomNoteForSpaces();
                break;
            case 2:
            case 7:
            case 12:
                attribute = factory.GetRandomNoteForLines();
                break;
            case 3:
            case 8:
            case 13:
                attribute = factory.GetRandomNoteForAbove();
                break;
            case 4:
            case 9:
            case 14:
                attribute = factory.GetRandomNoteForBelow();
                break;
            case 5:
            case 10:
            case 15:
                attribute = factory.RandomNote();
                break;
        }

        return attribute;
    }


    // displays text - this is used if the user gets a note incorrect for the record their guess has been logged in this text section - i.e. they play E instead of G
    public void DisplayIncorrectText(NoteAttribute noteAttribute, string text)
    {
        NotesFactory factory = new NotesFactory(clef);
        List<NoteAttribute> attributes = factory.GetNotesFor(noteAttribute.stave, noteAttribute.notationName, noteAttribute.note);
        
        // The text is placed only when the lookup finds exactly one note. With none or several,
        // the text and its position stay unchanged.
        if (attributes.Count == 1)
        {
            Vector3 attributePosition = attributes[0].position;
            
            GameObject infoText = GameObject.Find("InfoText");

            // The info text goes 40 units to the right of the note, at the same height. For
            // example a note at (100, -20) puts the text at (140, -20).
            infoText.GetComponent<RectTransform>().anchoredPosition = new Vector3(attributePosition.x + 40, attributePosition.y, attributePosition.z); 

            infoText.GetComponent<Text>().text = text;

        }
    }
}
