/*
 * Deactivates a chosen game object when its Hide method is called.
 */
using UnityEngine;

public class HideOnClick : MonoBehaviour 
{
    public GameObject objectToHide;

    public void Hide()
    {
        objectToHide.SetActive(false);
    }
}
