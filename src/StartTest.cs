using UnityEngine;
using UnityEngine.UI;

public class StartTest : MonoBehaviour
{
    public Button button;
    public static GameObject buttonPanel;
    public Text timer;
    public Text beatCount;

    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        button.onClick.AddListener(OnStartButtonClick);
        // GameObject.Find returns only active objects, so the panel is found while it is active at
        // the scene's start, and kept when a later call finds it hidden. It stays hidden until
        // Start is pressed.
        buttonPanel = GameObject.Find("NotesButtonPanel") ?? buttonPanel;
        buttonPanel.SetActive(false);
        SetupDisplay();
    }

    public void SetupDisplay()
    {
        var levelID = GameData.Get<int>("Level");
        var beatCount = GameData.BeatCount(levelID);
        var counter = GameObject.Find("NotesRemaining");

        counter.GetComponent<Text>().text = beatCount.ToString();

        var timePerNote = (int)GameData.TimePerNote(levelID);
        var timer = GameObject.Find("Timer");
        // Time per note is truncated to whole seconds before multiplying, e.g. 3 seconds per note
        // and 10 notes show 30.
        timer.GetComponent<Text>().text = (timePerNote * beatCount).ToString();
    }

    void OnStartButtonClick()
    {
        // Clicks are ignored while a test runs; the panel is hidden again only when the test ends.
        if (!buttonPanel.activeSelf)
        {
            buttonPanel.SetActive(true);
            RunTests();
        }
    }

    void RunTests()
    {
        TestManager testManager = GetComponent<TestManager>();
        GameObject source = GameObject.Find("TestStartButton");

        testManager.TestStarted(source, buttonPanel);
    }

    public void StartTestAgain()
    {
        Initialize();
    }
}
