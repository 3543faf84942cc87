/*
 * Toggles a pause menu with Escape, hiding the timestop and music objects while paused and telling
 * the scene's StartCountdown to hold its count. Pausing works through these objects and
 * StartCountdown, not through Time.timeScale.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public bool isPaused;
    [SerializeField] private GameObject music;
    [SerializeField] private GameObject timestop;
    private StartCountdown startCountdown;

    private void Start()
    {
        pauseMenu.SetActive(false);
        // This is null when the scene has no StartCountdown, and every use below checks for that.
        startCountdown = FindObjectOfType<StartCountdown>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                ResumeGame();
            }
            else
            {
                PauseGame();
            }
        }
    }

    public void PauseGame()
    {
        pauseMenu.SetActive(true);
        timestop.SetActive(false);
        isPaused = true;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        if (music != null)
        {
            music.SetActive(false);
        }

        if (startCountdown != null)
        {
            startCountdown.SetPaused(true);
        }
    }

    public void ResumeGame()
    {
        pauseMenu.SetActive(false);
        timestop.SetActive(true);
        isPaused = false;

        // While the start countdown is still running, the cursor is locked and hidden again to
        // match StartCountdown's state; otherwise it stays free and visible.
        if (startCountdown != null && startCountdown.IsCountdownActive())
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        if (music != null)
        {
            music.SetActive(true);
        }

        if (startCountdown != null)
        {
            startCountdown.SetPaused(false);
        }
    }
}
