/*
 * Handles a level's win and lose outcomes and counts attempts. Each Attempts call counts up to
 * maxAttempts and updates the text; the call after that shows the lose image and turns off the
 * music and countdown objects. WinScene sets the time scale to 0, while the lose path sets it to
 * 1. playAudio plays the gameaudio object for nine seconds of scaled time.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class Task : MonoBehaviour
{
    [SerializeField] private GameObject winImage;
    [SerializeField] private GameObject LoseImage;
    [SerializeField] private TextMeshProUGUI attemptsText;
    [SerializeField] private GameObject music;
    [SerializeField] private GameObject countdown;
    [SerializeField] private GameObject gameaudio;

    private int currentAttempts = 0;
    private int maxAttempts = 2;

    public void WinScene()
    {
        if (winImage != null)
        {
            winImage.SetActive(true);
            music.SetActive(false);
            Time.timeScale = 0f;
        }
        else
        {
            Debug.LogWarning("Win Image GameObject is not assigned.");
        }
    }

    public void playAudio()
    {
        gameaudio.SetActive(true);
        StartCoroutine(DeactivateGameAudioAfterDelay(9f));
    }

    public void stopAudio()
    {
        gameaudio.SetActive(false);
    }


    public void Attempts()
    {
        // With maxAttempts at 2, the first two calls show 1/2 and 2/2, and the third shows the
        // lose image.
        if (currentAttempts < maxAttempts)
        {
            currentAttempts++;
            UpdateAttemptsText();
        }
        else
        {
            if (LoseImage != null)
            {
                LoseImage.SetActive(true);
                music.SetActive(false);
                countdown.SetActive(false);
                Time.timeScale = 1f;
            }
        }
    }

    private void UpdateAttemptsText()
    {
        if (attemptsText != null)
        {
            attemptsText.text = currentAttempts.ToString() + "/" + maxAttempts.ToString();
        }
        else
        {
            Debug.LogWarning("Attempts TextMeshProUGUI is not assigned.");
        }
    }

    private IEnumerator DeactivateGameAudioAfterDelay(float delay)
    {
        // This is a scaled wait, so it stalls while Time.timeScale is 0, for example after
        // WinScene.
        yield return new WaitForSeconds(delay);
        gameaudio.SetActive(false);
    }
}
