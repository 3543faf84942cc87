/*
 * Shows the reveal object, hides the previous and time objects, and restores normal time speed.
 */
using UnityEngine;

public class Reveal : MonoBehaviour
{
    [SerializeField] private GameObject reveal;
    [SerializeField] private GameObject previous;
    [SerializeField] private GameObject time;

    public void revealNext()
    {
        // Only reveal is checked here, so previous and time must be assigned.
        if (reveal != null)
        {
            reveal.SetActive(true);
            previous.SetActive(false);
            time.SetActive(false);
            Time.timeScale = 1f;
        }
    }
}
