/*
 * Drives the game from standard input. Start registers the Main scene's build action, requests
 * scene 0 and runs one 0.02-second frame, because the engine only builds a requested scene at the
 * end of a frame. Main then reads one command per line: axis sets a value that stays until set
 * again, press marks a button, wait runs fixed frames, show prints the main camera's view, and
 * anything else prints the usage line.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Start()
    {
        SceneManager.AddScene("Main", MainScene.Build);
        SceneManager.LoadScene(0);
        Engine.Frame(0.02f);
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole 0.02-second frames: wait 0.5 gives 25 frames, and anything under 0.01
        // gives none.
        for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++)
        {
            Engine.Frame(0.02f);
        }
    }

    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 3 && word[0] == "axis" && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                Input.SetAxis(word[1], value);
            }
            else if (word.Length == 2 && word[0] == "press")
            {
                // The press is cleared at the end of the next frame, so scripts see it only during
                // a following wait.
                Input.PressButton(word[1]);
            }
            else if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Wait(seconds);
            }
            else if (word.Length == 1 && word[0] == "show")
            {
                Camera.main.Render();
            }
            else
            {
                Console.WriteLine("commands: axis NAME VALUE | press NAME | wait SECONDS | show");
            }
        }
    }
}
