/*
 * Switches the main menu, level list and credits panels on and off, and loads scenes by build
 * index behind a loading screen. Every scene change, whether start, level select, restart or back
 * to menu, goes through LoadScene. LoadScene starts a coroutine that waits a fixed real-time
 * delay, then loads asynchronously and updates a percentage label until the new scene activates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections;

public class MainMenuManager : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject Levels;
    public GameObject credits;
    public GameObject loadingScreen; 
    public TMP_Text loadingText; 
    public float minLoadingDelay = 2f;

    public void ShowMainMenu()
    {
        mainMenu.SetActive(true);
        Levels.SetActive(false);
        credits.SetActive(false);
    }

    public void ShowLevels()
    {
        Levels.SetActive(true);
    }

    public void ExitCredits()
    {
        credits.SetActive(false);
    }

    public void ExitLevels()
    {
        Levels.SetActive(false);
    }

    public void ShowCredits()
    {
        credits.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ReturnToMainMenu()
    {
        ShowMainMenu();
    }

    public void StartGame()
    {
        LoadScene(1);
    }

    public void Startlvltwo()
    {
        LoadScene(2);
    }

    public void Startlvlthree()
    {
        LoadScene(3);
    }

    public void Startlvlfour()
    {
        LoadScene(4);
    }

    public void Startlvlfive()
    {
        LoadScene(5);
    }

    public void Startlvlsix()
    {
        LoadScene(6);
    }

    public void Startlvlseven()
    {
        LoadScene(7);
    }

    public void BacktoMainMenu()
    {
        LoadScene(0);
        // Time.timeScale carries over between scenes, so it is restored here so the menu does not
        // open frozen; the coroutine's real-time wait runs either way.
        Time.timeScale = 1f;
    }

    public void RestartGame()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        LoadScene(currentScene.buildIndex);
    }

    public void LoadScene(int sceneIndex)
    {
        StartCoroutine(LoadAsyncScene(sceneIndex));
    }

    private IEnumerator LoadAsyncScene(int sceneIndex)
    {
        loadingScreen.SetActive(true);

        // A real-time wait, so the delay still passes when the time scale is 0.
        yield return new WaitForSecondsRealtime(minLoadingDelay);

        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        // Holding activation makes Unity stop the reported progress at 0.9 until activation is
        // allowed.
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            // Progress is divided by 0.9 so that the held load reads as 100%; for example, 0.45
            // shows 50%.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            loadingText.text = "Loading... " + (progress * 100f).ToString("F0") + "%";

            if (operation.progress >= 0.9f)
            {
                operation.allowSceneActivation = true;
            }

            yield return null;
        }

    }

        
}
