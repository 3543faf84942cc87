/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
