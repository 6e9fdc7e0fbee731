// The start: plays the engine host's part. It loads the menu, plays through to the first mission's success
// as a player would, and prints at each step what the game's scripts show.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The scripts log every frame; what matters is read off the objects below.
        Console.SetError(TextWriter.Null);
        // Reset also empties the scene table, so the scenes are registered after it, and every run
        // starts with no saved prefs, time 0 and random seed 0.
        Host.Reset();
        Scenes.Register();
        Host.LoadScene("Main");
        // Awake runs during the load, but Start waits for the next frame, so one frame is run
        // before the menu is read.
        Host.Frame();
        var menu = UnityEngine.Object.FindObjectOfType<MainMenuController>();
        Show("Menu opens", menu.Cruncey);

        menu.LevelSelectButtonPress(Level(menu, "3"));
        Host.Frame();
        Show("Locked level 3 pressed", menu.Cruncey);

        menu.OnPlayButtonPress();
        Host.Frame();
        Show("Play pressed", menu.Cruncey);

        menu.LevelSelectButtonPress(Level(menu, "1"));
        Show("Level 1 pressed, LevelNo " + GlobalGameHandler.LevelNo, menu.Cruncey);
        // A load that the scripts ask for happens only at the end of a frame, and the new scene's
        // scripts Start in the frame after that.
        Host.Frames(2);

        var game = UnityEngine.Object.FindObjectOfType<GamPlayController>();
        Show("Scene \"" + Application.loadedLevelName + "\" started, " + game.LevelLabel.text, game.coinCountText);
        var truck = PlayerManager.Target.transform;
        Console.WriteLine("  driving " + truck.name + " from " + truck.position + " to " + GameObject.Find("Parking4").transform.position);
        for (int i = 0; i < 1000 && !game.SuccessPanal.activeSelf; i++)
        {
            // At the default 0.02 s step this moves 0.2 units a frame. It uses unscaled time so
            // that a changed time scale cannot stall the drive, and the loop gives up after 1000
            // frames.
            truck.position = Vector3.MoveTowards(truck.position, GameObject.Find("Parking4").transform.position, 10 * Time.unscaledDeltaTime);
            Host.Frame();
            if (i % 50 == 0)
                Console.WriteLine("  at " + truck.position + ", timer " + game.timeUILabel.text);
        }
        Show("Truck parked in Parking4, timer " + game.timeUILabel.text, game.coinCountText);
        Console.WriteLine("  time scale " + Time.timeScale);
    }

    /// <summary>
    /// Matches the names "1" to "6" given to the level buttons in Scenes.MainMenu; First throws if
    /// none matches.
    /// </summary>
    static Button Level(MainMenuController menu, string name) =>
        menu.UnLockLevels.Select(g => g.GetComponent<Button>()).First(b => b.name == name);

    static void Show(string step, Text coins)
    {
        var shown = UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => t.name.EndsWith("Panal") || t.name.EndsWith("Panel") || t.name == "ModeSelection" || t.name == "Loading" || t.name == "GamePlay")
            .Select(t => t.name);
        Console.WriteLine(step);
        Console.WriteLine("  panels up: " + string.Join(", ", shown));
        Console.WriteLine("  LevelOpen " + PlayerPrefs.GetInt("LevelOpen") + ", coins " + coins.text);
    }
}
