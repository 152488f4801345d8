/*
 * Each call widens the main camera's orthographic view by one unit, unbounded.
 */
using UnityEngine;

public class ZoomOut : MonoBehaviour {
    public void Zoom()
    {
        Camera.main.orthographicSize++;
    }
}
