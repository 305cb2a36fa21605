// What a player does, one command a line (see ../shared/DESIGN.md), and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start runs once, then Do handles one input line at a time and Screen renders the result. All of
/// them read the static Scenes.Main and Scenes.Details, and a build leaves only one of the two set.
/// </summary>
public static class Player
{
    /// <summary> Loads Main and runs frames until nothing waits. </summary>
    public static void Start(bool clearConfigDataOnStart)
    {
        // Registers the scene builders under their names before the load that names Main.
        Scenes.AddToBuild(clearConfigDataOnStart);
        SceneManager.LoadScene(Constants.MAIN_SCENE_NAME);
        Engine.RunUntilIdle();
    }

    /// <summary> Does one command, then runs frames until nothing waits; false for quit. What it prints goes to output. </summary>
    public static bool Do(string line, StringBuilder output)
    {
        // At most two parts, the command and the rest of the line kept whole: "toggle Science
        // Fiction" gives "toggle" and "Science Fiction".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);

        // A blank line returns true without running a frame.
        if (words.Length == 0)
            return true;

        string argument = words.Length > 1 ? words[1] : "";
        MainScene main = Scenes.Main;

        switch (words[0])
        {
            case "wait":
                // Seconds become frames by rounding: wait 0.5 at a frame time of 0.02 runs 25
                // frames. Math.Round sends halves to even, and a missing argument makes
                // float.Parse throw.
                for (int i = 0; i < Math.Round(Number(argument) / Engine.FrameTime); i++)
                    Engine.RunFrame();
                break;
            case "drag":
                // The argument is a Mouse X value and a frame count: "drag -1.5 10" holds the
                // button at -1.5 for 10 frames, and drag[1] throws if the count is missing.
                string[] drag = argument.Split(' ');
                for (int i = 0; i < int.Parse(drag[1]); i++)
                {
                    Input.SetMouse(true, Number(drag[0]));
                    Engine.RunFrame();
                }
                // One more frame runs with the button up, so the frame after the drag can see the
                // release.
                Input.SetMouse(false, 0f);
                Engine.RunFrame();
                break;
            case "click":
                // In the details scene Scenes.Main is null, so commands meant for Main do nothing
                // but still run frames.
                main?.ClickableArea.OnClick();
                break;
            case "slider":
                if (main != null)
                {
                    main.Slider.value = Number(argument);
                    main.ControlBar.SetNumberOfDisplayItems(main.Slider);
                }
                break;
            case "more":
                main?.MovieInfoDisplay.LoadLongMovieDetails();
                break;
            case "back":
                Scenes.Details?.Display.LoadMainScene();
                break;
            case "toggle":
                // An unknown label is ignored.
                FilterDisplayItem toggle = Toggle(argument);
                if (toggle != null)
                    toggle.isOn = !toggle.isOn;
                break;
            case "filter":
                main?.FilterResultsView.SetFilters();
                break;
            case "clear":
                main?.FilterResultsView.ClearAllFilters();
                break;
            case "retry":
                main?.UIInfoDisplay.Retry();
                break;
            case "inspect":
                // Append rather than AppendLine, as Inspect's text always ends in a newline.
                output.Append(Inspect(argument));
                break;
            case "quit":
                // Returns before RunUntilIdle, so no frame runs after Quit and the caller stops
                // reading.
                Engine.Quit();
                return false;
            default:
                output.AppendLine("unknown command: " + words[0]);
                return true;
        }

        // Frames run until idle, so the next Screen shows the state after all waiting work.
        Engine.RunUntilIdle();
        return true;
    }

    private static float Number(string text)
    {
        // Invariant culture, so a dot is the decimal point on any machine.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary> The active genre toggles, in the order the pool made them. </summary>
    public static List<FilterDisplayItem> Toggles()
    {
        // Inactive pool objects are left out, and the list is empty in the details scene.
        return Scenes.Main == null ? new List<FilterDisplayItem>()
            : Scenes.Main.FilterPool.PoolOfObjects.OfType<FilterDisplayItem>().Where(t => t.gameObject.activeSelf).ToList();
    }

    private static FilterDisplayItem Toggle(string label)
    {
        // Exact, case-sensitive label match: the first of any duplicates wins, and the result is
        // null if none matches.
        return Toggles().FirstOrDefault(t => t.DisplayText.text == label);
    }

    /// <summary> The editor's part: the inspector of the toggle labelled so, and the lines it draws. </summary>
    public static string Inspect(string label)
    {
        FilterDisplayItem toggle = Toggle(label);

        if (toggle == null)
            return "no genre toggle labelled " + label + "\n";

        Editor editor = Editor.CreateEditor(toggle);
        // DrawnLines is static and accumulates, so it is emptied before this inspector draws.
        EditorGUILayout.DrawnLines.Clear();
        editor.OnInspectorGUI();

        return "Inspector of " + toggle + " (" + editor.GetType().Name + ")\n"
            + string.Concat(EditorGUILayout.DrawnLines.Select(l => "  " + l + "\n"));
    }

    /// <summary> The items on the carousel, in child order. </summary>
    public static List<MovieDataDisplayItem> DisplayedItems()
    {
        List<MovieDataDisplayItem> items = new List<MovieDataDisplayItem>();

        // Needs Scenes.Main to be set; inactive children are skipped.
        foreach (Transform child in Scenes.Main.DisplayItemParent)
        {
            if (child.gameObject.activeSelf)
                items.Add(child.GetComponent<MovieDataDisplayItem>());
        }

        return items;
    }

    /// <summary> The movie whose item is straight ahead of the camera, or -1. </summary>
    public static int MovieAhead()
    {
        Transform camera = Camera.main.transform;

        // The nearest collider on the camera's view line decides, and hitting anything without a
        // MovieDataDisplayItem gives -1 just as a miss does.
        MovieDataDisplayItem item = Physics.Raycast(new Ray(camera.position, camera.forward), out RaycastHit hit)
            ? hit.transform.GetComponent<MovieDataDisplayItem>() : null;

        return item == null ? -1 : item.MovieDataID;
    }

    /// <summary> The angle of an item's slot around the carousel's centre. </summary>
    public static float SlotAngle(MovieDataDisplayItem item)
    {
        Vector3 position = item.transform.localPosition;
        // Atan2(x, z) counts from local +z toward +x: (0, 0, 5) is 0, (5, 0, 0) is 90, and (-5, 0,
        // 0) is -90, which Degrees turns into 270.
        return Degrees(MathF.Atan2(position.x, position.z) * Mathf.Rad2Deg);
    }

    /// <summary> An angle in 0..360, to a tenth of a degree. </summary>
    public static float Degrees(float angle)
    {
        // The + 360 and the second % bring negatives into range, so -90 gives 270; 359.96 rounds
        // to 360, which becomes 0.
        float rounded = (float)Math.Round((angle % 360f + 360f) % 360f, 1);
        return rounded >= 360f ? 0f : rounded;
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("== " + Scenes.Current + " ==");

        // The details scene returns early, since Scenes.Main is null there.
        if (Scenes.Details != null)
        {
            foreach (UnityEngine.UI.Text text in Scenes.Details.Texts)
                screen.AppendLine("  " + text.name + ": " + text.text);
            screen.AppendLine("  poster: " + Size(Scenes.Details.Poster.sprite));
            return screen.ToString();
        }

        MainScene main = Scenes.Main;
        screen.AppendLine("loading panel: " + (main.LoadingPanel.activeSelf ? "shown" : "hidden"));
        screen.AppendLine("error panel: " + (main.ErrorPanel.activeSelf ? "shown: " + main.ErrorText.text : "hidden"));
        screen.AppendLine("carousel rotation: " + Degrees(main.DisplayItemParent.localEulerAngles.y).ToString(CultureInfo.InvariantCulture));

        foreach (MovieDataDisplayItem item in DisplayedItems())
        {
            screen.AppendLine("  slot " + SlotAngle(item).ToString(CultureInfo.InvariantCulture) + ": movie " + item.MovieDataID
                + ", poster " + Size(item.GetComponent<SpriteRenderer>().sprite)
                + ", animation " + (item.GetComponent<Animator>().PlayedState ?? "none"));
        }

        int ahead = MovieAhead();
        screen.AppendLine("straight ahead: " + (ahead == -1 ? "nothing" : "movie " + ahead));
        screen.AppendLine("info panel: " + (main.InfoPanel.activeSelf ? main.TitleText.text + " | " + main.OverviewText.text : "hidden"));
        screen.AppendLine("count: " + main.CountText.text);
        screen.AppendLine("genres: " + string.Join("  ", Toggles().Select(t => (t.isOn ? "[x] " : "[ ] ") + t.DisplayText.text)));
        return screen.ToString();
    }

    private static string Size(Sprite sprite)
    {
        // No sprite prints "none"; otherwise the texture's width x height is shown.
        return sprite == null ? "none" : sprite.texture.width + "x" + sprite.texture.height;
    }
}
