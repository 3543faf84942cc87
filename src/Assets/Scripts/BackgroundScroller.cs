/*
 * Scrolls a renderer's main texture sideways each frame, at a speed set by Scrollsoeed divided by
 * ten.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
    public float Scrollsoeed = 0.5f;
    private float offset;
    private Material mat;

    void Start()
    {
        mat = GetComponent<Renderer>().material;
    }

    void Update()
    {
        // At the default 0.5 the offset grows by 0.05 per second.
        offset += (Time.deltaTime * Scrollsoeed / 10f);
        mat.SetTextureOffset("_MainTex", new Vector2(offset,0 ));  
    }
}
