/*
 * Static helpers for Facebook picture and profile data, plus a level test, on a MonoBehaviour.
 * GetPictureURL builds a relative picture path with optional size and type query parts.
 * DeserializePictureURLString parses a JSON response with MiniJSON and hands the result to
 * DeserializePictureURLObject, which reads data.url. DeserializeJSONProfile keeps only the
 * first_name field of a parsed profile.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;

public class Utils : MonoBehaviour {

	static string APP_BANNER_ID = "YOUR_APP_BANNER_ID";
	
	void Awake(){
	}

	public void Mostrar(){
	}

	public bool isAdShowing (){
		return false;
	}

	public bool isShowAddLevel (int level){
		// True only for multiples of 5 from 5 through 95; 0, negatives and values of 100 and above
		// give false.
		return level==5 || level==10 || level==15 || level==20 || level==25 || level==30 || level==35 || level==40 || level==45 || level==50 || level==55 || level==60 || level==65 || level==70 || level==75 || level==80 || level == 85 || level == 90 || level == 95; 
	}

	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null) {
		string url = string.Format("/{0}/picture", facebookID);
		// Each supplied argument adds one &name=value part, and &redirect=false is always
		// appended. So the query is never empty and the check below always passes: width 50 alone
		// gives /{id}/picture?g&width=50&redirect=false.
		string query = width != null ? "&width=" + width.ToString() : string.Empty;
		query += height != null ? "&height=" + height.ToString() : string.Empty;
		query += type != null ? "&type=" + type : string.Empty;
		query += "&redirect=false";
		if (query != string.Empty) {
			url += ("?g" + query);
		}
		return url;
	}


	/// <summary>
	/// Deserializes the JSON profile.
	/// </summary>
	/// <returns>The JSON profile.</returns>
	public static Dictionary<string, string> DeserializeJSONProfile(string response){
		// The response must parse to a JSON object; the result holds first_name when the response
		// has it and is empty otherwise.
		Dictionary<string, object> responseObject = Facebook.MiniJSON.Json.Deserialize (response) as Dictionary<string, object>;
		object name;
		Dictionary<string, string> profile = new Dictionary<string, string>();
		if (responseObject.TryGetValue ("first_name", out name)) {
			profile["first_name"] = (string) name;
		}
		return profile;
	}

	/// <summary>
	/// Deserializes the picture URL string.
	/// </summary>
	/// <returns>The picture URL string.</returns>
	public static string DeserializePictureURLString(string response) {
		return Utils.DeserializePictureURLObject (Facebook.MiniJSON.Json.Deserialize(response));
	}

	/// <summary>
	/// Deserializes the picture URL object.
	/// </summary>
	/// <returns>The picture URL object.</returns>
	/// <param name="pictureObj">Picture object.</param>
	public static string DeserializePictureURLObject(object pictureObj){
		// Expects a JSON object whose data field is itself an object; returns data.url as a
		// string, or null when data has no url entry.
		var picture = (Dictionary<string, object>) (((Dictionary<string, object>) pictureObj)["data"]);
		
		object urlH = null;
		if (picture.TryGetValue ("url", out urlH)) {
			return (string)urlH;
		}
		return null;
	}



}
