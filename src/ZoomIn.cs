using UnityEngine;

public class ZoomIn : MonoBehaviour {
    public void Zoom()
    {
        // Shrinks the main camera's orthographic half-height by one world unit per call, while it
        // stays above zero.
        if (Camera.main.orthographicSize > 1)
            Camera.main.orthographicSize--;
    }
}
