using UnityEngine;

public class ZoomIn : MonoBehaviour {
    public void Zoom()
    {
        // Shrinks the main camera's orthographic half-height by one world unit per call.
        Camera.main.orthographicSize--;
    }
}
