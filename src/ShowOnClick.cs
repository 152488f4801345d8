/*
 * Show activates the GameObject in objectToShow, which must be assigned beforehand.
 */
using UnityEngine;

public class ShowOnClick : MonoBehaviour {
	public GameObject objectToShow;
	
	public void Show()
	{
		objectToShow.SetActive(true);
	}
}
