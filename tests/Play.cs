using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a world that the engine stand-in has reset, built by the example's own
/// scenes and pieces, and plays it with the example's commands.
/// </summary>
static class Play
{
    /// <summary>
    /// A board of the given pieces beside the persistent objects of the first scene.
    /// </summary>
    public static void Board(Action build)
    {
        Engine.Reset();
        Engine.AddScene("Test", () => { Scenes.Persistent(); build(); });
        Engine.LoadFirstScene();
        Program.Frames(1);
    }

    /// <summary>
    /// The game as its players start it, then the scene of that index.
    /// </summary>
    public static void Game(int sceneIndex)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene();
        Program.Frames(1);
        SceneManager.LoadScene(sceneIndex);
        Program.Frames(2);
    }

    public static void Tap(int x, int y)
    {
        Program.Run("tap " + Screen(x) + " " + Screen(y));
    }

    public static void Drag(int x1, int y1, int x2, int y2)
    {
        Program.Run("drag " + Screen(x1) + " " + Screen(y1) + " " + Screen(x2) + " " + Screen(y2));
    }

    public static void Click(string button)
    {
        Program.Run("click " + button);
    }

    public static void Wait(double seconds)
    {
        Program.Run(FormattableString.Invariant($"wait {seconds}"));
    }

    /// <summary>
    /// One frame with the first touch at cell (x, y).
    /// </summary>
    public static void Touch(TouchPhase phase, int x, int y)
    {
        Vector2 at = new Vector2(Screen(x), Screen(y));
        Engine.Step(Program.frameTime, Program.Finger(phase, at));
    }

    static int Screen(int cell)
    {
        return cell * 100 + 50;
    }

    public static Vector2 Cell(float x, float y)
    {
        return new Vector2(x + .5f, y + .5f);
    }

    public static List<Vector2> Laser()
    {
        LineRenderer path = GameObject.FindGameObjectWithTag("Laser").GetComponent<LineRenderer>();
        List<Vector2> points = new List<Vector2>();
        for (int i = 0; i < path.positionCount; i++)
            points.Add(path.GetPosition(i));
        return points;
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
