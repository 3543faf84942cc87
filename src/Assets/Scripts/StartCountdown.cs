/*
 * Freezes the game at scene start and counts down in real time, then shows GO!, hides the
 * countdown objects, starts the music object and restores the time scale. PauseMenu calls
 * SetPaused to hold the count and IsCountdownActive to choose the cursor state.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class StartCountdown : MonoBehaviour
{
    public TextMeshProUGUI startCountdownText;
    public GameObject stopcountdown;
    public GameObject startMusic;
    public int countdownTime = 3;

    private bool isPaused = false;
    private bool isCountdownActive = false;

    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        StartCoroutine(Countdown());
        // This is set after the coroutine starts, but the coroutine keeps running because it waits
        // in real-time seconds.
        Time.timeScale = 0f; // Pause the game at the start
    }

    public void SetPaused(bool paused)
    {
        isPaused = paused;
    }

    public bool IsCountdownActive()
    {
        return isCountdownActive;
    }

    private IEnumerator Countdown()
    {
        // This keeps a second count from running while one is active.
        if (isCountdownActive)
        {
            yield break;
        }

        isCountdownActive = true;

        int currentTime = countdownTime;
        while (currentTime > 0)
        {
            startCountdownText.text = currentTime.ToString();
            yield return new WaitForSecondsRealtime(1f);
            // Pause is checked only after each full second, so a pause holds the count at the next
            // tick.
            while (isPaused)
            {
                yield return null;
            }
            // With countdownTime 3, the text shows 3, 2 and 1 for a second each before GO!.
            currentTime--;
        }

        startCountdownText.text = "GO!";
        yield return new WaitForSecondsRealtime(1f);
        startCountdownText.gameObject.SetActive(false);
        stopcountdown.SetActive(false);
        startMusic.SetActive(true);

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        Time.timeScale = 1f;
        isCountdownActive = false;
    }
}
