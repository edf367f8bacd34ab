/*
 * Plays the game from standard input. It starts the scenes, runs one frame and prints the screen,
 * then reads commands until input ends, printing again only after a command that worked. Each
 * command either sets input for the next frame, calls on the first matching component the method a
 * scene button would call, or steps frames through Host.Frame. The host clears input at the end of
 * every frame, so each input needs a frame after it to take effect.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: loads the menu and plays from commands typed one a line, printing the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        // Start runs on the loaded scripts in this frame, before the first print.
        Host.Frame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Run(line))
                Show();
        }
    }

    /// <summary>
    /// One command: its input or button, then one frame (or the frames it asks for).
    /// </summary>
    public static bool Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // The second word read as a number, or 0 when missing or unreadable: "wait 1" gives 1, and
        // "a x" gives 0, so it runs no frames.
        float number = words.Length > 1 && float.TryParse(words[1], out float n) ? n : 0;
        switch (words.FirstOrDefault())
        {
            case "a":
            case "d":
                // The key is added again before every frame because each frame clears it; since
                // the count is a float, "a 2.5" holds A for three frames (i = 0, 1, 2).
                for (int i = 0; i < number; i++)
                {
                    Input.held.Add(words[0] == "a" ? KeyCode.A : KeyCode.D);
                    Host.Frame();
                }
                return true;
            case "space":
                Input.pressed.Add(KeyCode.Space);
                break;
            case "tap":
                Input.mouseDown = true;
                break;
            case "wait":
                // Seconds become frames of 0.02 s: "wait 1" runs 50 frames, and "wait 0.01" rounds
                // to 0 but still counts as done.
                frames = (int)Math.Round(number / Host.deltaTime);
                break;
            case "level":
                // A level opens only if a level button with that ID exists and is interactable; a
                // missing button counts as locked.
                LvlUI button = Object.FindObjectsOfType(typeof(LvlUI)).Cast<LvlUI>().FirstOrDefault(b => b.ID == number);
                if (button != null && button.GetComponent<Button>().interactable)
                    return Press<LevelManager>(m => m.Menu((int)number));
                Console.WriteLine("Level " + number + " is locked.");
                return false;
            case "play":
                Find<UiAnim>()?.Animate();
                return Press<_SceneManager>(s => s.startGame());
            case "pause":
                return Press<UI>(ui => ui.Pause(true));
            case "unpause":
                return Press<UI>(ui => ui.Pause(false));
            case "watch":
                return Press<AdManager>(ad => ad.ShowRewardedAd());
            case "skip":
                return Press<UI>(ui => ui.AdSkip());
            case "resume":
                return Press<UI>(ui => ui.AdResume());
            case "ok":
                return Press<UI>(ui => ui.AdFail(false));
            case "retry":
                Scenes.fader.Reload();
                break;
            case "home":
                return Press<_SceneManager>(s => s.jumpToScene(0));
            default:
                Console.WriteLine("Unknown command. Commands: a N, d N, space, tap, wait S, level N, play, pause, unpause, watch, skip, resume, ok, retry, home.");
                return false;
        }
        // Commands that break out of the switch land here and run their frames, one unless "wait"
        // set another count.
        for (int i = 0; i < frames; i++)
            Host.Frame();
        return true;
    }

    /// <summary>
    /// Calls what a button of the scene would, then runs a frame.
    /// </summary>
    static bool Press<T>(Action<T> click) where T : Component
    {
        T target = Find<T>();
        if (target == null)
        {
            Console.WriteLine("That button is not on this screen.");
            return false;
        }
        click(target);
        // The frame after the click applies its effects, such as a LoadLevel that waits for the
        // end of the frame, before the screen is printed.
        Host.Frame();
        return true;
    }

    static T Find<T>() where T : Component
    {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault();
    }

    /// <summary>
    /// The scene, each text shown with the name of its object (a button's for its label), and in the game
    /// the turret's angle and each enemy's angle and distance from the centre.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel);
        foreach (Text text in Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled))
        {
            // A text object named "Text" is shown under its parent's name, so a "Text" child of a
            // "Play" button prints as [Play].
            GameObject shown = text.gameObject.name == "Text" ? text.transform.parent.gameObject : text.gameObject;
            Console.WriteLine("  [" + shown.name + "] " + text.text);
        }
        if (Application.loadedLevel != 1)
            return;
        Player turret = Find<Player>();
        if (turret != null)
            Console.WriteLine("  turret at " + turret.transform.rotation.eulerAngles.z.ToString("0") + " degrees");
        foreach (Enemy enemy in Object.FindObjectsOfType(typeof(Enemy)))
        {
            Vector3 at = enemy.transform.position;
            // Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps this to 0
            // to 360, so (0, -1) gives -90 + 360 = 270.
            float angle = (Mathf.Atan2(at.y, at.x) * Mathf.Rad2Deg + 360) % 360;
            Console.WriteLine("  enemy at " + angle.ToString("0") + " degrees, " + at.magnitude.ToString("0.0") + " away");
        }
    }
}
