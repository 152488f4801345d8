/*
 * Quits the application when its public Exit method is called.
 */
using UnityEngine;

public class ExitApp : MonoBehaviour {

	public void Exit(){
		Application.Quit();
	}

	void OnApplicationQuit() 
	{

	}

}
