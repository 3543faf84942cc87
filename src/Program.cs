// The start: builds the editor's scenes in code, then plays the player's clicks and keys read from standard input.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Prints the main menu's first state before any input, so each later output line answers
        // one input line.
        Console.WriteLine(Open(0));
        string command;
        // Engine.quit is checked before the next line is read, so input after a quitting command
        // stays unread; the end of input also stops the loop.
        while (!Engine.quit && (command = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(command.Trim()));
        }
    }

    // Starts the game afresh on a scene and runs its first frame.
    public static string Open(int scene)
    {
        // Time.timeScale is static and outlives a scene, so a game that was paused, won or lost
        // would otherwise start the next one at scale 0.
        Time.timeScale = 1f;
        Engine.build = Build;
        Engine.Load(scene);
        Engine.Frame();
        return Show();
    }

    // "Component.method" clicks a button bound to it, a key's name presses that key, "wait N" lets N seconds pass.
    public static string Do(string command)
    {
        string[] words = command.Split('.');
        if (command.StartsWith("wait ") && float.TryParse(command.Substring(5), out float seconds))
        {
            // One frame for each 0.1-second Step, rounded: wait 8.8 runs 88 frames, and wait 0.04
            // runs none but still reports the state.
            for (int i = 0; i < Math.Round(seconds / Engine.Step); i++)
            {
                Engine.Frame();
            }
            return Show();
        }
        // Only components on active objects are searched, and the first match by type name wins. A
        // command without exactly one dot finds nothing, and the ?. below then never indexes
        // words[1].
        Component target = Engine.Components().FirstOrDefault(c => words.Length == 2 && c.GetType().Name == words[0]);
        // This overload of GetMethod matches only public methods without parameters; overloads
        // that take arguments are never chosen.
        MethodInfo method = target?.GetType().GetMethod(words[1], Type.EmptyTypes);
        if (method != null && !method.ContainsGenericParameters)
        {
            method.Invoke(target, null);
        }
        else if (Enum.TryParse(command, out KeyCode key) && char.IsLetter(command[0]))
        {
            // The key counts as pressed only during the frame run below, because Frame clears keys
            // at its end.
            Engine.keys.Add(key);
        }
        else
        {
            return "unknown command: " + command;
        }
        Engine.Frame();
        return Show();
    }

    static string Show()
    {
        // Lists active objects in creation order; a text shows in quotes and a renderer shows its
        // texture's x offset to three decimals, for example Background 0.000.
        var shown = Engine.objects.Where(o => o.activeSelf).Select(o => o.name
            + (o.GetComponent<TMP_Text>() is TMP_Text text ? " \"" + text.text + "\"" : "")
            + (o.GetComponent<Renderer>() is Renderer renderer ? " " + renderer.material.mainTextureOffset.x.ToString("F3") : ""));
        return $"scene {Engine.scene} | time {Time.timeScale} | cursor {Cursor.lockState} | " + string.Join(" | ", shown);
    }

    // Scene 0 is the main menu; scenes 1-7 are the levels.
    static void Build(int scene)
    {
        // The order of creation here is the order in which Show prints objects and Engine runs
        // Start and Update, and the tests' expected strings depend on it.
        GameObject background = new GameObject("Background");
        background.AddComponent<Renderer>();
        background.AddComponent<BackgroundScroller>();
        MainMenuManager manager = new GameObject("Menu Manager").AddComponent<MainMenuManager>();
        manager.loadingScreen = new GameObject("Loading Screen", false);
        manager.loadingText = manager.loadingScreen.AddComponent<TextMeshProUGUI>();
        if (scene == 0)
        {
            manager.mainMenu = new GameObject("Main Menu");
            manager.Levels = new GameObject("Levels", false);
            manager.credits = new GameObject("Credits", false);
            return;
        }
        GameObject timer = new GameObject("Timer");
        GameObject music = new GameObject("Music", false);
        GameObject lose = new GameObject("Lose", false);
        Set(timer.AddComponent<Countdown>(), "timerText", timer.AddComponent<TextMeshProUGUI>(), "remainingTime", 60f, "LoseImage", lose);
        GameObject win = new GameObject("Win", false);
        GameObject gameAudio = new GameObject("Game Audio", false);
        TextMeshProUGUI attempts = new GameObject("Attempts").AddComponent<TextMeshProUGUI>();
        attempts.text = "0/2";
        GameObject level = new GameObject("Level");
        StartCountdown start = level.AddComponent<StartCountdown>();
        start.stopcountdown = new GameObject("Countdown Panel");
        start.startCountdownText = new GameObject("Start Countdown").AddComponent<TextMeshProUGUI>();
        start.startMusic = music;
        PauseMenu pause = level.AddComponent<PauseMenu>();
        pause.pauseMenu = new GameObject("Pause Menu");
        Set(pause, "music", music, "timestop", timer);
        Set(level.AddComponent<Task>(), "winImage", win, "LoseImage", lose, "attemptsText", attempts, "music", music, "countdown", timer, "gameaudio", gameAudio);
        Set(level.AddComponent<Hearts>(), "hearts", new GameObject("Hearts"), "ex", new GameObject("Wrong", false));
        Set(level.AddComponent<Reveal>(), "reveal", new GameObject("Answer", false), "previous", new GameObject("Question"), "time", timer);
    }

    // Sets [SerializeField] private fields by name, as Unity's serializer does.
    public static void Set(object target, params object[] fields)
    {
        // Arguments alternate between a field name and its value. A missing or public field makes
        // GetField return null, so SetValue throws, and an odd count runs past the end of the
        // array.
        for (int i = 0; i < fields.Length; i += 2)
        {
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }
}
