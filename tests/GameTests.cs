/*
 * Drives whole scenes through Program.Open and Program.Do, and checks the one-line state that Show
 * returns after each command. Those expected strings depend on the order in which Build creates
 * objects and on which ones are active. Play opens a fresh scene and returns the state after its
 * last command only, and later Program.Do calls keep playing that same scene. Waits are counted in
 * frames of 0.1 simulated seconds, so the timings follow from frame counts and not from wall time.
 * The tests share the static state of Engine and Time, and two of them redirect Console input or
 * output.
 */
using System;
using System.IO;
using Xunit;

// Each test starts from a scene that the start builds and plays it with the start's own commands.
public class GameTests
{
    static string Play(int scene, params string[] commands)
    {
        string shown = Program.Open(scene);
        foreach (string command in commands)
        {
            shown = Program.Do(command);
        }
        return shown;
    }

    [Fact]
    public void MenuPanels()
    {
        Assert.EndsWith("Main Menu | Levels", Play(0, "MainMenuManager.ShowLevels"));
        Assert.EndsWith("Main Menu", Program.Do("MainMenuManager.ExitLevels"));
        Assert.EndsWith("Main Menu | Credits", Program.Do("MainMenuManager.ShowCredits"));
        Assert.EndsWith("Main Menu", Program.Do("MainMenuManager.ExitCredits"));
        Assert.EndsWith("Main Menu", Play(0, "MainMenuManager.ShowLevels", "MainMenuManager.ShowCredits", "MainMenuManager.ReturnToMainMenu"));
    }

    [Fact]
    public void LevelButtons()
    {
        // Taken two seconds after the first level's button, while the menu scene with its loading
        // screen is still shown; the buttons below wait three seconds, and by then the level has
        // replaced the menu.
        Assert.Contains("Loading Screen \"Loading... 33%\"", Play(0, "MainMenuManager.StartGame", "wait 2"));
        string[] buttons = { "StartGame", "Startlvltwo", "Startlvlthree", "Startlvlfour", "Startlvlfive", "Startlvlsix", "Startlvlseven" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Button i loads scene i + 1, and time 0 with a locked cursor is a new level's state
            // during its start countdown.
            Assert.StartsWith($"scene {i + 1} | time 0 | cursor Locked", Play(0, "MainMenuManager." + buttons[i], "wait 3"));
        }
    }

    [Fact]
    public void RestartGame()
    {
        Assert.StartsWith("scene 3 | time 0 | cursor Locked", Play(3, "wait 5", "MainMenuManager.RestartGame", "wait 3"));
    }

    [Fact]
    public void RestartGameAfterTheTimerRanOut()
    {
        // Seventy seconds outlast the 60 that Build gives the timer; after the restart the rebuilt
        // level is counting down again, and Lose, created inactive, is not shown.
        string shown = Play(1, "wait 70", "MainMenuManager.RestartGame", "wait 3");
        Assert.Contains("Start Countdown \"3\"", shown);
        Assert.DoesNotContain("Lose", shown);
    }

    [Fact]
    public void BacktoMainMenu()
    {
        Assert.StartsWith("scene 0 | time 1 |", Play(1, "Task.WinScene", "MainMenuManager.BacktoMainMenu", "wait 3"));
    }

    [Fact]
    public void QuitGame()
    {
        // Application.Quit in the stub sets Engine.quit, so Main stops before reading the second
        // line, and the test then reads that line itself.
        Console.SetIn(new StringReader("MainMenuManager.QuitGame\nwait 1"));
        Program.Main();
        Assert.Equal("wait 1", Console.ReadLine());
    }

    [Fact]
    public void StartCountdown()
    {
        // Each wait 1 is ten frames; the text goes 2, 1, GO!, and one second later the panel is
        // gone, time runs and the cursor is free.
        Assert.StartsWith("scene 1 | time 0 | cursor Locked", Play(1));
        Assert.Contains("\"2\"", Program.Do("wait 1"));
        Assert.Contains("\"1\"", Program.Do("wait 1"));
        Assert.Contains("Timer \"01:00\" | Attempts \"0/2\" | Level | Countdown Panel | Start Countdown \"GO!\"", Program.Do("wait 1"));
        Assert.Equal("scene 1 | time 1 | cursor None | Background 0.000 | Menu Manager | Timer \"01:00\" | Music | Attempts \"0/2\" | Level | Hearts | Question", Program.Do("wait 1"));
    }

    [Fact]
    public void LevelTimer()
    {
        // The start countdown uses about four of these 14 seconds, which leaves ten for the level
        // timer, so 01:00 falls to 00:50.
        Assert.Contains("Timer \"00:50\"", Play(1, "wait 14"));
        Assert.Contains("time 0 | cursor None | Background 3.010 | Menu Manager | Timer \"00:00\" | Music | Lose", Program.Do("wait 60"));
    }

    [Fact]
    public void PauseOnEscape()
    {
        // Escape hides Timer and Music and shows Pause Menu; the second Escape below brings them
        // back.
        Assert.Contains("Menu Manager | Attempts \"0/2\" | Level | Pause Menu", Play(1, "wait 14", "Escape"));
        Assert.Contains("Timer \"00:49\" | Music", Program.Do("Escape"));
        Assert.Contains("Start Countdown \"3\" | Pause Menu", Play(1, "Escape", "wait 5"));
        Assert.StartsWith("scene 1 | time 0 | cursor Locked", Program.Do("Escape"));
    }

    [Fact]
    public void WrongAttempts()
    {
        Assert.Contains("Attempts \"1/2\"", Play(1, "wait 4", "Task.Attempts"));
        Assert.Contains("Attempts \"2/2\"", Program.Do("Task.Attempts"));
        Assert.Contains("Menu Manager | Lose | Attempts \"2/2\"", Program.Do("Task.Attempts"));
    }

    [Fact]
    public void WinScene()
    {
        Assert.Contains("time 0 | cursor None | Background 0.000 | Menu Manager | Timer \"01:00\" | Win", Play(1, "wait 4", "Task.WinScene"));
    }

    [Fact]
    public void GameAudio()
    {
        Assert.Contains("Game Audio", Play(1, "wait 4", "Task.playAudio", "wait 8.8"));
        Assert.DoesNotContain("Game Audio", Program.Do("wait 0.2"));
        Assert.DoesNotContain("Game Audio", Play(1, "wait 4", "Task.playAudio", "Task.stopAudio"));
    }

    [Fact]
    public void Hearts()
    {
        // Hearts is missing between the start countdown's "3" and Question, so losehearts has
        // hidden it.
        Assert.EndsWith("\"3\" | Question", Play(1, "Hearts.losehearts"));
        Assert.EndsWith("Hearts | Wrong | Question", Play(1, "Hearts.wrong"));
    }

    [Fact]
    public void Reveal()
    {
        // Timer is hidden at once and is missing between Menu Manager and Attempts; Answer appears
        // only a second later.
        Assert.Contains("time 1 | cursor Locked | Background 0.005 | Menu Manager | Attempts", Play(1, "Reveal.revealNext"));
        Assert.EndsWith("Hearts | Answer", Program.Do("wait 1"));
    }

    [Fact]
    public void Background()
    {
        Assert.Contains("Background 0.500", Play(1, "wait 14", "Task.WinScene", "wait 10"));
    }

    [Fact]
    public void WinSceneWarnsWithoutWinImage()
    {
        Program.Open(1);
        Program.Set(UnityEngine.Object.FindObjectOfType<Task>(), "winImage", null);
        StringWriter output = new StringWriter();
        // Output is captured only after Open, and Do returns the state instead of printing it, so
        // the warning is the only text written.
        Console.SetOut(output);
        Program.Do("Task.WinScene");
        Assert.Equal("Warning: Win Image GameObject is not assigned.\n", output.ToString());
    }
}
