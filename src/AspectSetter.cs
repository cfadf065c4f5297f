/*
 * Enlarges the main orthographic camera on screens taller than 2:3 so the width shown at 2:3 stays
 * visible.
 */
using UnityEngine;

public class AspectSetter : MonoBehaviour
{
    void Awake()
    {
        float aspect = (float)Screen.height / Screen.width;
        aspect = aspect / (1.5f); // Default ratio for mobile  2:3
        if (aspect > 1)
        {
            // For 1080x1920, 1.78 / 1.5 ≈ 1.19 gives a size of about 5.93.
            Camera.main.orthographicSize = 5f * aspect;
        }
    }
}
