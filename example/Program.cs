/*
 * Drives the game from standard input. Main registers and loads the first scene, then reads one
 * command per line. Run turns each command into engine frames that carry synthetic touches, into a
 * direct button invocation, or into idle time. After each accepted command, Print writes a text
 * snapshot built from the objects Scenes recorded in its shown list, plus a few objects looked up
 * by tag or name. Every frame goes through Engine.Step with the fixed frameTime. A command whose
 * verb or word count doesn't match prints the usage line instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part and no more: builds the scenes, loads the first, turns each typed command
/// into touches, button clicks or passing time, and prints what a player would see.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each simulated frame lasts 0.05 s, so one second of "wait" is 20 frames.
    /// </summary>
    public const float frameTime = 0.05f;
    /// <summary>
    /// A drag takes seven frames: one Began, five Moved steps and one Ended.
    /// </summary>
    const int dragFrames = 5;
    const string usage = "commands: tap X Y | drag X1 Y1 X2 Y2 | click NAME | wait SECONDS (screen pixels, 100 to a cell)";

    public static void Main()
    {
        Scenes.Register();
        Engine.LoadFirstScene();
        // One frame runs before the first print, so the first scene's components have run Awake
        // and Start before anything is shown.
        Frames(1);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped without an echo or the usage text.
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            if (Run(line))
                Print();
            else
                Console.WriteLine(usage);
        }
    }

    /// <summary>
    /// Runs one command and the frames it takes, then two more for what it sets off.
    /// </summary>
    public static bool Run(string line)
    {
        // The line is not empty after trimming, so this split yields at least one word and
        // words[0] is always the verb.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = new float[words.Length];
        // A word that doesn't parse leaves its slot at 0, so "tap x 250" taps at (0, 250); n[0]
        // stays 0 because the verb is never parsed.
        for (int i = 1; i < words.Length; i++)
            float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
        switch (words[0])
        {
            // Each verb is guarded by its exact word count; "tap 100" falls through to default,
            // returns false and Main prints the usage line.
            case "tap" when words.Length == 3:
                Vector2 at = new Vector2(n[1], n[2]);
                // A tap is two frames at the same point, Began then Ended, with no Moved frame
                // between them, so it never crosses SexyTouch_Behavior's drag threshold.
                Engine.Step(frameTime, Finger(TouchPhase.Began, at));
                Engine.Step(frameTime, Finger(TouchPhase.Ended, at));
                break;
            case "drag" when words.Length == 5:
                Vector2 from = new Vector2(n[1], n[2]);
                Vector2 to = new Vector2(n[3], n[4]);
                Engine.Step(frameTime, Finger(TouchPhase.Began, from));
                for (int i = 1; i <= dragFrames; i++)
                {
                    // Worked example for a drag from (0, 0) to (500, 0): the Moved frames land at
                    // 100, 200, 300, 400 and 500, so the last Moved frame already reaches the
                    // target and Ended repeats it.
                    Vector2 next = from + (to - from) * ((float)i / dragFrames);
                    Engine.Step(frameTime, Finger(TouchPhase.Moved, next));
                }
                Engine.Step(frameTime, Finger(TouchPhase.Ended, to));
                break;
            case "click" when words.Length == 2:
                // Click calls the button's listeners directly; no touch is produced, so no
                // OnMouseDown, tap or swipe happens.
                GameObject go = GameObject.Find(words[1]);
                Button button = go == null ? null : go.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no button " + words[1] + " on screen");
                else
                    button.onClick.Invoke();
                break;
            case "wait" when words.Length == 2:
                // The wait becomes whole frames: 0.5 s gives 10 frames and 0.01 s rounds to 0,
                // though the two trailing frames below still run.
                Frames((int)Math.Round(n[1] / frameTime));
                break;
            default:
                return false;
        }
        // Two frames without touches follow every command, so TapEnd or DragEnd falls back to None
        // and any scene load or coroutine resumption the command triggered is finished before
        // printing.
        Frames(2);
        return true;
    }

    public static Touch Finger(TouchPhase phase, Vector2 position)
    {
        // Only phase and position are set; every other Touch field keeps its default.
        return new Touch { phase = phase, position = position };
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(frameTime);
    }

    static void Print()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        // The laser is found by its tag, and its path is printed as the 2D points of its
        // LineRenderer.
        GameObject laser = GameObject.FindGameObjectWithTag("Laser");
        if (laser != null)
        {
            LineRenderer path = laser.GetComponent<LineRenderer>();
            List<string> points = new List<string>();
            for (int i = 0; i < path.positionCount; i++)
                points.Add(((Vector2)path.GetPosition(i)).ToString());
            Console.WriteLine("laser " + string.Join(" ", points));
        }
        List<string> buttons = new List<string>();
        // Only objects registered through Scenes.Shown are listed; null and inactive ones (for
        // example, children of a hidden panel) are skipped.
        foreach (GameObject go in Scenes.shown)
        {
            if (go == null || !go.activeInHierarchy)
                continue;
            string at = " at " + (Vector2)go.transform.position;
            Reflective_Object mirror = go.GetComponent<Reflective_Object>();
            Bomb_Behavior bomb = go.GetComponent<Bomb_Behavior>();
            // The first matching kind wins. Every board piece from Scenes.Piece has a
            // BoxCollider2D, so mirrors, bombs and walls must be tested before the generic blocker
            // case; a slider ends up as "blocker".
            if (mirror != null)
                Console.WriteLine("mirror " + go.name + at + " orientation " + mirror.orientation + (mirror.fixedMirror ? " fixed" : ""));
            else if (bomb != null)
                Console.WriteLine((bomb.finalBomb ? "core " : "bomb ") + go.name + at);
            else if (go.GetComponent<Destructable_Behavior>() != null)
                Console.WriteLine("wall " + go.name + at);
            else if (go.GetComponent<Collider2D>() != null)
                Console.WriteLine("blocker " + go.name + at);
            else if (go.GetComponent<Text>() != null)
                Console.WriteLine("message: " + go.GetComponent<Text>().text);
            else if (go.GetComponent<Image>() != null)
                Console.WriteLine("image " + go.GetComponent<Image>().sprite);
            // Button names are gathered for every object with a Button, whatever kind line it
            // printed, such as the Image-backed Slide.
            if (go.GetComponent<Button>() != null)
                buttons.Add(go.name);
        }
        if (buttons.Count > 0)
            Console.WriteLine("buttons: " + string.Join(" ", buttons));
        // Looks for a copy of the Exclaim prefab by its clone name and reports only the first one
        // found.
        GameObject exclamation = GameObject.Find("Exclaim(Clone)");
        if (exclamation != null)
            Console.WriteLine("! at " + (Vector2)exclamation.transform.position);
        GameObject music = GameObject.Find("BackgroundMusic");
        AudioSource source = music == null ? null : music.GetComponent<AudioSource>();
        if (source != null)
            Console.WriteLine("music " + source.clip + " volume " + source.volume.ToString(CultureInfo.InvariantCulture) + (source.isPlaying ? " playing" : " stopped"));
        GameObject menu = GameObject.Find("Menu");
        // The Menu object exists only in scenes built with Scenes.Board, where it always has an
        // Animator; its EndAnim flag is what gets reported as completion.
        if (menu != null && menu.GetComponent<Animator>().GetBool("EndAnim"))
            Console.WriteLine("level complete");
        Console.WriteLine();
    }
}
