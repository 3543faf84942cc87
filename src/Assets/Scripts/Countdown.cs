/*
 * Counts a level timer down by scaled frame time and shows it as minutes and seconds; at zero it
 * shows the lose image and sets the time scale to 0.
 */
using UnityEngine;
using TMPro;

public class Countdown : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timerText;
    [SerializeField] private float remainingTime; 
    [SerializeField] private GameObject LoseImage; 

    void Update()
    {
        if (remainingTime > 0)
        {
            remainingTime -= Time.deltaTime;
        }
        else if (remainingTime <= 0)
        {
            remainingTime = 0;

            if (LoseImage != null)
            {
                LoseImage.SetActive(true);
                Time.timeScale = 0f;
            }
        }

        // For example, 75.4 seconds left gives 1 minute and 15 seconds, shown as 01:15.
        int minutes = Mathf.FloorToInt(remainingTime / 60);
        int seconds = Mathf.FloorToInt(remainingTime % 60);

        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
    
}
