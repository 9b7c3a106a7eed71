/*
 * Checks the training screen, which the constructor opens before each test: where a note's sprites
 * sit on the staff, how the clef button, the gear and the dropdown change the stave option, the
 * labels and which note buttons work, the stave toggles, and the help dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainingTests : PlayerTest
{
    public TrainingTests()
    {
        Do("click Training");
    }

    static Vector3 At(string sprite)
    {
        return GameObject.Find(sprite).transform.localPosition;
    }

    static bool Interactable(string button)
    {
        return GameObject.Find(button).GetComponent<Button>().interactable;
    }

    [Fact]
    public void ANoteButtonShowsWhereTheNoteSitsInEachPartOfTheStaff()
    {
        Do("click G");
        // G has no space position in the default G clef, so only its line, above and below sprites
        // appear.
        Assert.Null(GameObject.Find("SpaceSprite"));
        Assert.Equal(new Vector3(0, -30, 0), At("LineSprite"));
        Assert.Equal(new Vector3(0, 75, 0), At("AboveSprite"));
        Assert.Equal(new Vector3(0, -135, 0), At("BelowSprite"));
    }

    [Fact]
    public void TheClefButtonSwitchesTheClefAndGreysTheButtonsForIt()
    {
        // The gear click sets the stave option to spaces, so the buttons greyed after the clef
        // switch are notes with no space in that clef: B, D and F in the bass clef, G, B and D in
        // the treble.
        Do("click SettingsPS", "click ClefButton");
        Assert.Equal("FClef", GameObject.Find("ClefButton").GetComponent<Image>().sprite.name);
        Assert.Equal((int)Globals.Clef.FClef, PlayerPrefs.GetInt("Clef"));
        Assert.False(Interactable("B") || Interactable("D") || Interactable("F"));
        Assert.True(Interactable("G"));
        Assert.Equal(Color.gray, GameObject.Find("F").GetComponentInChildren<Text>().color);
        // In the F clef, G sits in a space, at −15.
        Assert.Equal(new Vector3(0, -15, 0), At("SpaceSprite"));

        Do("click ClefButton");
        Assert.Equal("GClef", GameObject.Find("ClefButton").GetComponent<Image>().sprite.name);
        Assert.Equal((int)Globals.Clef.GClef, PlayerPrefs.GetInt("Clef"));
        Assert.False(Interactable("G") || Interactable("B") || Interactable("D"));
        Assert.True(Interactable("F"));
    }

    [Fact]
    public void TheGearCyclesTheStaveOptions()
    {
        Do("click SettingsPS");
        Assert.Equal("Notes in the Space", TextOf("DisplayText"));
        Assert.Null(GameObject.Find("AboveStaff"));
        Assert.Null(GameObject.Find("BelowStaff"));
        Assert.False(Interactable("G"));
        // The stub Quaternion is compared field by field, so the gear must hold exactly what
        // Euler(0, 0, 35) computes.
        Assert.Equal(Quaternion.Euler(0, 0, 35), GameObject.Find("SettingsPS").transform.localRotation);
        Do("wait 1");
        Assert.InRange(GameObject.Find("DisplayText").GetComponent<Text>().color.a, 0.3f, 0.6f);

        // Each pair of clicks moves two options on: spaces, then above the staff, then all notes,
        // where G works again and the gear is back at identity.
        Do("click SettingsPS", "click SettingsPS");
        Assert.Equal("Notes Above the staff", TextOf("DisplayText"));
        Assert.NotNull(GameObject.Find("AboveStaff"));
        Assert.Null(GameObject.Find("BelowStaff"));

        Do("click SettingsPS", "click SettingsPS");
        Assert.Equal("All the notes", TextOf("DisplayText"));
        Assert.NotNull(GameObject.Find("BelowStaff"));
        Assert.True(Interactable("G"));
        Assert.Equal(Quaternion.identity, GameObject.Find("SettingsPS").transform.localRotation);
    }

    [Fact]
    public void TheDropdownRelabelsTheButtonsAndSetsTheStaveOption()
    {
        Do("select NoteLocation 1");
        // Option 1, spaces, relabels the first four buttons F A C E and hides D; G's button, now
        // labelled F, shows its space sprite at −45.
        Assert.Equal("F A C E", string.Join(" ", TextOf("G/Text"), TextOf("A/Text"), TextOf("B/Text"), TextOf("C/Text")));
        Assert.Null(GameObject.Find("D"));
        Do("click G");
        Assert.Equal(new Vector3(0, -45, 0), At("SpaceSprite"));
        Assert.Null(GameObject.Find("LineSprite"));

        // Option 2 labels five buttons with the line notes E G B D F and hides E.
        Do("select NoteLocation 2");
        Assert.Equal("E G B D F", string.Join(" ", TextOf("G/Text"), TextOf("A/Text"), TextOf("B/Text"), TextOf("C/Text"), TextOf("D/Text")));
        Assert.Null(GameObject.Find("E"));

        // Option 0 puts the note names back.
        Do("select NoteLocation 0");
        Assert.Equal("G", TextOf("G/Text"));
        Assert.Equal("F", TextOf("F/Text"));
    }

    [Fact]
    public void TheTogglesSetTheStaveFilter()
    {
        Do("click OnTheLine");
        Assert.Equal(Globals.Stave.On, Globals.stave);
        Do("click BelowTheStave");
        Assert.Equal(Globals.Stave.Below, Globals.stave);
    }

    [Fact]
    public void HelpAsksWithTheHeaderAndShowsTheContentOnYes()
    {
        Do("click Help");
        Assert.Equal("How do I practise?", TextOf("ModalPanel/Panel/Question"));
        // No closes the panel and writes nothing to DisplayManager; Yes shows the help text there.
        Do("click No");
        Assert.Null(GameObject.Find("ModalPanel/Panel"));
        Assert.Equal("", TextOf("DisplayManager"));

        Do("click Help", "click Yes");
        Assert.Null(GameObject.Find("ModalPanel/Panel"));
        Assert.StartsWith("Press a note to see where it sits on the staff.", TextOf("DisplayManager"));
    }
}
