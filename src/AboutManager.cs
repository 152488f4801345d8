/*
 * At Start, fills versionText with the three name lines, the version and the company name, one per
 * line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AboutManager : MonoBehaviour {

	public Text versionText;

	public string appNameLineOne = "Survive";
	public string appNameLineTwo = "the temple";
	public string appNameLineThree = "of doom";
	public string appVersion = "v1.0.1";
	public string companyName = "ZENTEDOR Games";

	// Use this for initialization
	void Start () {
		versionText.text = appNameLineOne + "\n" +
			appNameLineTwo + "\n" + 
			appNameLineThree + "\n" +
			appVersion + "\n" +
			companyName;
	}

}
