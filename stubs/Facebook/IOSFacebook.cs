// Plain stand-in for the Facebook sign-in service, which is not rebuilt. It signs in the account
// that the host names and answers the game's queries for it; it reaches no network.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using Facebook.Unity;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		/// <summary>
		/// Host side: the account that Login signs in; with none, Login fails.
		/// </summary>
		public static string account;

		string user;
		int requests;

		public bool IsLoggedIn {
			get { return user != null; }
		}

		public void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			if (onInitComplete != null)
				onInitComplete ();
		}

		public void Login (string scope, FacebookDelegate callback)
		{
			user = account;
			Answer (callback, user == null ? null : new Dictionary<string, object> { { "user_id", Id () } }, "no account to sign in");
		}

		public void Logout ()
		{
			user = null;
		}

		/// <summary>
		/// Knows the signed-in user's profile (/me) and picture (/me/picture or /ID/picture).
		/// </summary>
		public void API (string query, HttpMethod method, FacebookDelegate callback)
		{
			string path = query.Split ('?')[0];
			Dictionary<string, object> answer = null;
			if (user != null && path == "/me")
				answer = new Dictionary<string, object> { { "id", Id () }, { "first_name", user } };
			else if (user != null && (path == "/me/picture" || path == "/" + Id () + "/picture"))
				answer = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "picture://" + Id () } } } };
			Answer (callback, answer, user == null ? "not signed in" : "unknown query " + path);
		}

		public void AppRequest (string message, FacebookDelegate callback)
		{
			requests++;
			Answer (callback, user == null ? null : new Dictionary<string, object> { { "request", Id () + "" + requests }, { "to", new string[0] } }, "not signed in");
		}

		public void Feed (string linkCaption, string picture, FacebookDelegate callback)
		{
			if (user != null)
				Debug.Log ("Facebook feed post by " + user + ": " + linkCaption + " [" + picture + "]");
			Answer (callback, user == null ? null : new Dictionary<string, object> { { "id", Id () + "_" + requests } }, "not signed in");
		}

		string Id ()
		{
			uint hash = 2166136261;
			foreach (char c in user)
				hash = (hash ^ c) * 16777619;
			return hash.ToString ();
		}

		static void Answer (FacebookDelegate callback, Dictionary<string, object> answer, string error)
		{
			if (callback != null)
				callback (answer == null ? new FBResult (null, error) : new FBResult (JsonSerializer.Serialize (answer)));
		}
	}
}
