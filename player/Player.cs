// Does the engine's part for the game's scripts: loads scene 0, takes typed clicks, runs frames and shows the screen.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>Seconds of game time in one frame.</summary>
    public const float Step = 0.1f;

    public Player()
    {
        // Engine.Start keeps Scenes.Build as the scene builder and builds scene 0 at once, so the
        // Player is ready for commands when it is constructed.
        Engine.Start(Scenes.Build);
    }

    /// <summary>Carries out one command (click, select, gui, wait, show), then runs a frame.</summary>
    public void Command(string line)
    {
        // The limit of 2 splits only at the first space: "select NoteLocation 2" gives the command
        // "select" and the argument "NoteLocation 2". A blank line gives an empty command and
        // falls to the help text.
        string[] word = line.Trim().Split(' ', 2);
        string argument = word.Length > 1 ? word[1].Trim() : "";
        switch (word[0])
        {
            case "click":
                Click(argument);
                break;
            case "select":
                string[] choice = argument.Split(' ');
                Dropdown dropdown = Find(choice[0])?.GetComponent<Dropdown>();
                if (dropdown != null)
                    Engine.Run(delegate { dropdown.value = int.Parse(choice[1], CultureInfo.InvariantCulture); });
                break;
            case "gui":
                // Engine.Frame sets GUI.clicked back to null after its OnGUI pass, so the label
                // holds only for the one frame run at the end of this command.
                GUI.clicked = argument;
                break;
            case "wait":
                // Runs one frame per Step of game time, and the 0.0001 margin keeps float drift
                // from adding a frame. For "wait 0.3" the loop runs at 0, 0.1 and 0.2 and stops
                // near 0.3, so three frames run; "wait 0" runs none.
                for (float waited = 0; waited < float.Parse(argument, CultureInfo.InvariantCulture) - 0.0001f; waited += Step)
                    Engine.Frame(Step);
                // Returns so that the frame below is not added to the counted ones.
                return;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("commands: click NAME, select NAME N, gui LABEL, wait SECONDS, show, quit");
                break;
        }
        // Every other command, the help text included, ends with one frame; "show" prints the
        // screen before that frame runs.
        Engine.Frame(Step);
    }

    /// <summary>Every active object's path and what it shows, then what the GUI drew.</summary>
    public string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject g in Engine.Objects)
        {
            // Only roots start a walk, and Show recurses into children, so each object is listed
            // once, under its root.
            if (g.transform.parent == null)
                Show(g.transform, screen);
        }
        // Engine.Frame clears GUI.drawn before each OnGUI pass, so these are the labels of the
        // last frame only.
        foreach (string drawn in GUI.drawn)
            screen.AppendLine("GUI " + drawn);
        return screen.ToString();
    }

    static void Show(Transform t, StringBuilder screen)
    {
        // Returning here drops an inactive object together with its whole subtree, even children
        // that are active themselves.
        if (!t.gameObject.activeSelf)
            return;
        screen.AppendLine(Path(t) + Describe(t.gameObject));
        foreach (Transform child in t)
            Show(child, screen);
    }

    static void Click(string name)
    {
        // A missing object is reported by Find and again below, because target is then null. A
        // Selectable that is neither a Button nor a Toggle, such as a Dropdown, gets no click and
        // no message.
        Selectable target = Find(name)?.GetComponent<Selectable>();
        if (target is Button || target is Toggle)
        {
            if (!target.interactable)
                Console.WriteLine(name + " is not interactable");
            else if (target is Button button)
                Engine.Run(button.onClick.Invoke);
            else
                Engine.Run(delegate { ((Toggle)target).isOn = !((Toggle)target).isOn; });
        }
        else if (target == null)
            Console.WriteLine("nothing to click at " + name);
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
            Console.WriteLine("no active object " + name);
        return found;
    }

    static string Path(Transform t)
    {
        // Joins the names from the root down, as in "Canvas/Level3/Label".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    static string Describe(GameObject g)
    {
        StringBuilder s = new StringBuilder();
        Text text = g.GetComponent<Text>();
        if (text != null)
            s.Append(" \"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : " " + text.color));
        Image image = g.GetComponent<Image>();
        Selectable selectable = g.GetComponent<Selectable>();
        // An Image on an object without a Selectable is always listed. On a button it is listed
        // only with a sprite or a fill other than 1, so plain button backgrounds are left out; the
        // clef button, with sprite GClef, gives " image GClef fill 1".
        if (image != null && (selectable == null || image.sprite != null || image.fillAmount != 1f))
            s.Append(" image" + (image.sprite == null ? "" : " " + image.sprite.name) + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        if (selectable is Button)
            s.Append(" [button]");
        if (selectable is Toggle toggle)
            s.Append(" [toggle " + (toggle.isOn ? "on" : "off") + "]" + (toggle.colors.normalColor.Equals(Color.white) ? "" : " " + toggle.colors.normalColor));
        if (selectable is Dropdown dropdown)
            s.Append(" [dropdown " + dropdown.value + ": " + dropdown.options[dropdown.value].text + "]");
        if (selectable != null && !selectable.interactable)
            s.Append(" not interactable");
        Quaternion rotation = g.transform.localRotation;
        // Sprites always print their world position; other objects print it only once they are
        // moved from their parent's origin.
        if (g.GetComponent<SpriteRenderer>() != null || !g.transform.localPosition.Equals(Vector3.zero))
            s.Append(" at " + g.transform.position);
        if (!rotation.Equals(Quaternion.identity))
            s.Append(" turned " + (2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI).ToString("0.#", CultureInfo.InvariantCulture) + " degrees");
        if (g.GetComponent<AudioSource>()?.isPlaying == true || g.GetComponent<ParticleSystem>()?.isPlaying == true)
            s.Append(" playing");
        return s.ToString();
    }
}
