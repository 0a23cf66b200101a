/*
 * Registers both scenes, loads the main menu, runs one frame and prints the status. After that
 * each input line becomes a button tap followed by a frame, or a timed advance, and each ends with
 * a fresh status line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the scenes, runs frames, and turns typed commands into taps.
public static class Program
{
    const string Help = "commands: menu: play, sound, leaderboard | game: run, shoot, power, pause, resume, restart, menu, "
        + "life, watch, close, double, startpower, go, ok | wait S | quit";

    public static void Main()
    {
        SceneBuilder.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting drops empty entries, so repeated spaces cannot produce blank words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            // The invariant culture makes "0.5" parse in any locale. A malformed wait falls
            // through to Command("wait"), which finds no buttons and prints the help.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Engine.Advance(seconds);
            else if (Command(words[0])) Engine.Frame();
            else { Console.WriteLine(Help); continue; }
            Console.WriteLine(Status());
        }
    }

    // A tap on the button behind the command; false for a command no button in this scene has.
    public static bool Command(string name)
    {
        // The sound toggle is not a Button, so it is not in Commands and is handled here.
        if (name == "sound" && Engine.SceneName == "mainMenu") { MainMenuScene.Menu.soundToggle.Tap(); return true; }
        if (!SceneBuilder.Commands.TryGetValue(name, out var buttons)) return false;
        // Any stops at the first button whose Tap returns true. For "restart", the pause-panel
        // button is tried before the end-screen one.
        if (!buttons.Any(b => b.Tap())) Console.WriteLine(name + ": not available now");
        return true;
    }

    public static string Status()
    {
        // Any scene name other than "gamePlay" is reported as the main menu.
        return Engine.SceneName == "gamePlay" ? GamePlayScene.Status() : MainMenuScene.Status();
    }
}
