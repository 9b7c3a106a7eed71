// The six scenes: each builder makes the objects that the scripts look up or reference, adds the scripts,
// and wires what Unity's inspector would (public fields, OnClick, onValueChanged).
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when Engine starts or loads a scene; the index is the position in
/// Names.
/// </summary>
public static class Scenes
{
    public static readonly string[] Names = { "Menu", "Training", "Level select", "Test", "Scores", "Achievements" };
    static readonly string[] NoteNames = { "G", "A", "B", "C", "D", "E", "F" };
    /// <summary>
    /// Canvas of the scene being built. Build replaces it on every call, and Ui hangs each object
    /// that has no parent under it, so the builders must run only after it is set.
    /// </summary>
    static GameObject canvas;

    /// <summary>
    /// Engine clears its object list, calls this, and only then wakes the scripts, so every field
    /// and listener set here is in place before any Awake or Start runs.
    /// </summary>
    public static void Build(int index)
    {
        Console.WriteLine("scene " + index + ": " + Names[index]);
        // Because it is made first, the canvas is the first root in Engine.Objects, so Show lists
        // it before later roots such as LoadUser or the note sprites.
        canvas = new GameObject("Canvas", typeof(RectTransform));
        switch (index)
        {
            case 0: Menu(); break;
            case 1: Training(); break;
            case 2: LevelSelect(); break;
            case 3: Test(); break;
            case 4: Scores(); break;
            case 5: Achievements(); break;
        }
    }

    static void Menu()
    {
        new GameObject("LoadUser").AddComponent<LoadUser>();
        SceneButton("Training", 1);
        SceneButton("Test", 2);
        SceneButton("Scores", 4);
        SceneButton("Achievements", 5);
        AddButton("Quit", "Quit").gameObject.AddComponent<QuitApp>();
    }

    static void Training()
    {
        foreach (string note in NoteNames)
        {
            GameObject button = AddButton(note, note).gameObject;
            button.AddComponent<NotesButton>();
            button.AddComponent<NotesDisplayManager>();
        }
        // A null caption gives no Text child. With the GClef sprite set, Describe lists the button
        // as " image GClef fill 1 [button]".
        GameObject clef = AddButton("ClefButton", null).gameObject;
        ChangeClef changeClef = clef.AddComponent<ChangeClef>();
        changeClef.GClefSprite = new Sprite { name = "GClef" };
        changeClef.FClefSprite = new Sprite { name = "FClef" };
        clef.GetComponent<Image>().sprite = changeClef.GClefSprite;
        clef.AddComponent<ActivateStaff>();
        clef.AddComponent<NotesDisplayManager>();
        AddButton("SettingsPS", null);
        Label("DisplayText", "");
        Ui("AboveStaff");
        Ui("BelowStaff");
        NoteSprites();

        GameObject location = Ui("NoteLocation");
        Dropdown dropdown = location.AddComponent<Dropdown>();
        // The order of the options sets their indices, so "select NoteLocation 2" picks "On the
        // line".
        foreach (string option in new[] { "All the notes", "In the space", "On the line", "Above the stave", "Below the stave" })
            dropdown.options.Add(new Dropdown.OptionData(option));
        location.AddComponent<NoteLocationOption>().locationOfNoteDD = dropdown;
        location.AddComponent<NotesDisplayManager>();
        foreach (string name in new[] { "InTheSpace", "OnTheLine", "AboveTheStave", "BelowTheStave", "All" })
        {
            GameObject toggle = Ui(name);
            // The left side is evaluated first, so the ToggleScript is added before the Toggle it
            // is given.
            toggle.AddComponent<ToggleScript>().toggleObject = toggle.AddComponent<Toggle>();
        }

        Button help = AddButton("Help", "?");
        DisplayHelpText helpText = help.gameObject.AddComponent<DisplayHelpText>();
        helpText.headerText = Label("HelpHeader", "How do I practise?", help.gameObject);
        helpText.helpContent = Label("HelpContent", "Press a note to see where it sits on the staff. The clef button switches between the G and F clefs; "
            + "the gear and the list show the notes in the spaces, on the lines, above or below the staff.", help.gameObject);
        // The help labels start hidden under the Help button, so Show leaves them out until they
        // are made active again.
        helpText.headerText.gameObject.SetActive(false);
        helpText.helpContent.gameObject.SetActive(false);
        help.onClick.AddListener(helpText.ShowHelp);
        Dialogs();
        SceneButton("Back", 0);
    }

    static void LevelSelect()
    {
        GameObject manager = Ui("LoadTestLevelManager");
        manager.AddComponent<LoadTestLevelManager>().versionNumber = Label("VersionNumber", "", manager);
        for (int n = 1; n <= Globals.numberOfLevels; n++)
        {
            GameObject level = Ui("Level" + n);
            Toggle toggle = level.AddComponent<Toggle>();
            SwitchLevel switchLevel = level.AddComponent<SwitchLevel>();
            switchLevel.toggleObject = toggle;
            switchLevel.toggleID = n;
            // Levels 1 to 5 get the G clef, 6 to 10 the F clef and the rest both; level 7, for
            // example, gives FClef.
            switchLevel.clef = n <= 5 ? Globals.Clef.GClef : n <= 10 ? Globals.Clef.FClef : Globals.Clef.All;
            // The listener runs on every change of the toggle, whether on or off.
            toggle.onValueChanged.AddListener(delegate { switchLevel.SwitchToLevel(); });
            Label("Label", "Level " + n, level);
        }
        SceneButton("Back", 0);
    }

    static void Test()
    {
        GameObject panel = Ui("NotesButtonPanel");
        foreach (string note in NoteNames)
            TestButton(AddButton(note, note, panel).gameObject).AddComponent<NotesButton>();
        Button start = AddButton("TestStartButton", "Start");
        StartTest startTest = TestButton(start.gameObject).AddComponent<StartTest>();
        startTest.button = start;
        startTest.beatCount = Label("NotesRemaining", "");
        startTest.timer = Label("Timer", "");
        Label("Bonus", "");
        Label("WeightedScore", "");
        Text timeToComplete = Label("TimeToCompleteText", "");
        Text info = Label("InfoText", "");
        // Engine.Objects holds only what this builder has made so far, so this reaches the
        // TestManagers of the seven note buttons and the start button. Each of them, active or
        // not, gets the same two labels. Moving this loop above the TestButton calls would leave
        // those labels unset.
        foreach (GameObject g in Engine.Objects)
        {
            TestManager manager = g.GetComponent<TestManager>();
            if (manager != null)
            {
                manager.infoText = info;
                manager.timeToCompleteText = timeToComplete;
            }
        }
        Title("Test");
        Ui("FClefSignature");
        Ui("GClefSignature");
        NoteSprites();
        // These are made with new GameObject rather than Ui, so this object and
        // AdjustAnswerDetailsData are roots outside the canvas.
        new GameObject("WrongAudio").AddComponent<AudioSource>();
        new GameObject("AdjustAnswerDetailsData").AddComponent<AdjustAnswerDetailsData>();
        GameObject health = Ui("Healthbar");
        health.AddComponent<Healthbar>().healthbar = health.AddComponent<Image>();
        SceneButton("Scores", 4);
        SceneButton("Back", 0);
    }

    static void Scores()
    {
        GameObject high = Ui("HighLevelScore");
        HighLevelScore score = high.AddComponent<HighLevelScore>();
        // Each row holds six Text slots, named 0 to 5, under its own child of HighLevelScore.
        score.notesPlayedNumberArray = Digits("NotesPlayed", high);
        score.cyclesArray = Digits("CyclesCompleted", high);
        score.accuracyArray = Digits("Accuracy", high);
        score.speedArray = Digits("Speed", high);
        score.bonusArray = Digits("TotalBonus", high);
        score.totalScoreArray = Digits("TotalScore", high);
        score.needle = Ui("Needle", high);
        Ui("TotalScorePanel", high).AddComponent<Image>();
        Label("PartialScoreOnNeedle", "", high);

        GameObject scorePanel = Ui("ScorePanel");
        ScoreDrillDown drillDown = scorePanel.AddComponent<ScoreDrillDown>();
        drillDown.parentPanel = Ui("Table", scorePanel);
        // The item is a prefab: an asset, not an object of the scene.
        drillDown.item = new GameObject("Item", typeof(RectTransform)).AddComponent<Text>();
        // Once it is out of Engine.Objects, the template is never shown, found, woken or updated.
        // Copies made from it by Instantiate are new objects and do join the scene.
        Engine.Objects.Remove(drillDown.item.gameObject);
        Button close = AddButton("Close", "Close", scorePanel);
        CloseScorePanel closeScorePanel = close.gameObject.AddComponent<CloseScorePanel>();
        closeScorePanel.scorePanel = scorePanel;
        closeScorePanel.closeButton = close;

        for (int n = 1; n <= Globals.numberOfLevels; n++)
        {
            // A null caption leaves the button without a Text child; its label is the separate
            // child made below, such as Level3Text.
            Button level = AddButton("Level" + n, null);
            LoadScoreForLevel load = level.gameObject.AddComponent<LoadScoreForLevel>();
            load.levelID = n;
            level.onClick.AddListener(load.Load);
            Label("Level" + n + "Text", "", level.gameObject);
        }
        new GameObject("LevelsCompleted").AddComponent<LevelsCompleted>();
        new GameObject("LearningTrend").AddComponent<LearningTrend>();
        Button remove = AddButton("RemoveScore", "Remove score");
        // The RemoveCycleScore component is added first, and its RemoveScore then becomes the
        // button's listener.
        remove.onClick.AddListener(remove.gameObject.AddComponent<RemoveCycleScore>().RemoveScore);
        Dialogs();
        Title("Scores");
        SceneButton("Back", 0);
    }

    static void Achievements()
    {
        GameObject accomplishments = Ui("Accomplishments");
        accomplishments.AddComponent<Accomplishments>();
        string[] clefs = { "GClef", "FClef", "GFClef" };
        for (int c = 0; c < clefs.Length; c++)
        {
            GameObject clef = Ui(clefs[c], accomplishments);
            // Five levels per clef: c = 0 gives Level1 to Level5 under GClef, c = 1 gives Level6
            // to Level10 under FClef, and c = 2 gives Level11 to Level15 under GFClef.
            for (int n = 5 * c + 1; n <= 5 * c + 5; n++)
            {
                GameObject level = Ui("Level" + n, clef);
                Ui("BG", level).AddComponent<Image>();
                // Badge and star images start at fill 0, so Describe lists each of them as " image
                // fill 0".
                Ui("Badge", level).AddComponent<Image>().fillAmount = 0f;
                GameObject stars = Ui("Stars", level);
                for (int star = 1; star <= 5; star++)
                    Ui("Star" + star, stars).AddComponent<Image>().fillAmount = 0f;
            }
        }
        // Like the other objects made with new GameObject, this is a root outside the canvas.
        new GameObject("ParticleSystem").AddComponent<ParticleSystem>();
        Button earned = AddButton("EarnedLevelBadge", "Badge");
        earned.onClick.AddListener(earned.gameObject.AddComponent<EarnedLevelBadge>().Congratulations);
        Button dialog = AddButton("DialogWindow", "Finish");
        dialog.onClick.AddListener(dialog.gameObject.AddComponent<DialogWindow>().Open);
        Dialogs();
        SceneButton("Back", 0);
    }

    /// <summary>
    /// Every UI object gets a RectTransform and a parent, the canvas when none is given. Its
    /// position is zero when it is made, so keeping the world position in SetParent changes
    /// nothing.
    /// </summary>
    static GameObject Ui(string name, GameObject parent = null)
    {
        GameObject ui = new GameObject(name, typeof(RectTransform));
        ui.transform.SetParent((parent ?? canvas).transform);
        return ui;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image is added before the Button. A given caption becomes a child Text named "Text", so
    /// Find("Help/Text") reaches the Help button's caption.
    /// </summary>
    static Button AddButton(string name, string caption, GameObject parent = null)
    {
        GameObject button = Ui(name, parent);
        button.AddComponent<Image>();
        if (caption != null)
            Label("Text", caption, button);
        return button.AddComponent<Button>();
    }

    /// <summary>A button whose OnClick calls LoadLevel.LoadScene(scene).</summary>
    static void SceneButton(string name, int scene)
    {
        // The caption is the name itself.
        Button button = AddButton(name, name);
        LoadLevel loadLevel = button.gameObject.AddComponent<LoadLevel>();
        // The delegate keeps this call's scene, so each button loads its own index when clicked.
        button.onClick.AddListener(delegate { loadLevel.LoadScene(scene); });
    }

    /// <summary>
    /// Gives a button a TestManager and a NotesDisplayManager, then returns it so the caller can
    /// add one more script.
    /// </summary>
    static GameObject TestButton(GameObject button)
    {
        button.AddComponent<TestManager>();
        button.AddComponent<NotesDisplayManager>();
        return button;
    }

    /// <summary>
    /// Four root objects outside the canvas. Each has a SpriteRenderer, so Show always prints its
    /// position.
    /// </summary>
    static void NoteSprites()
    {
        foreach (string name in new[] { "SpaceSprite", "LineSprite", "AboveSprite", "BelowSprite" })
        {
            GameObject sprite = new GameObject(name);
            sprite.AddComponent<NotesRenderer>().spriteRenderer = sprite.AddComponent<SpriteRenderer>();
        }
    }

    static void Title(string text)
    {
        Text title = Label("LevelTitle", text);
        // The label's own DisplayLevel is given that same label as its target.
        title.gameObject.AddComponent<DisplayLevel>().displayLevel = title;
    }

    static Text[] Digits(string row, GameObject parent)
    {
        GameObject digits = Ui(row, parent);
        Text[] slots = new Text[6];
        // Slot i is named i.ToString(), so Find("TotalScore/0") reaches the first slot of that
        // row.
        for (int i = 0; i < slots.Length; i++)
            slots[i] = Label(i.ToString(), "", digits);
        return slots;
    }

    /// <summary>ModalPanel, with its panel hidden, and DisplayManager.</summary>
    static void Dialogs()
    {
        ModalPanel modalPanel = Ui("ModalPanel").AddComponent<ModalPanel>();
        modalPanel.modalPanelObject = Ui("Panel", modalPanel.gameObject);
        modalPanel.question = Label("Question", "", modalPanel.modalPanelObject);
        modalPanel.yesButton = AddButton("Yes", "Yes", modalPanel.modalPanelObject);
        modalPanel.noButton = AddButton("No", "No", modalPanel.modalPanelObject);
        // The panel starts hidden. ModalPanel.Choice makes it active, and its buttons close it
        // again.
        modalPanel.modalPanelObject.SetActive(false);
        GameObject displayManager = Ui("DisplayManager");
        // The DisplayManager and its Text share one object under the canvas, and
        // DisplayManager.Instance finds it while it is active.
        displayManager.AddComponent<DisplayManager>().displayText = displayManager.AddComponent<Text>();
    }
}
