/*
 * Lets other code hide the hearts object or show the ex object.
 */
using UnityEngine;

public class Hearts : MonoBehaviour
{
    [SerializeField] private GameObject hearts;
    [SerializeField] private GameObject ex;

    public void losehearts()
    {
        hearts.SetActive(false);
    }

    public void wrong()
    {
        ex.SetActive(true);
    }
}
