// Plain stand-in for the Facebook SDK, a sign-in service that is not rebuilt: the types and members
// that the game calls. FB's calls go through the IFacebook that the platform's loader hands it.
using UnityEngine;
using Facebook;
using Facebook.Unity;

namespace Facebook.Unity
{
	public delegate void InitDelegate ();

	public delegate void HideUnityDelegate (bool isUnityShown);

	public delegate void FacebookDelegate (FBResult result);
}

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }

	public enum IfNotExist { AddNew, ReturnNull }

	public interface IFacebook
	{
		bool IsLoggedIn { get; }

		void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity);

		void Login (string scope, FacebookDelegate callback);

		void Logout ();

		void API (string query, HttpMethod method, FacebookDelegate callback);

		void AppRequest (string message, FacebookDelegate callback);

		void Feed (string linkCaption, string picture, FacebookDelegate callback);
	}

	/// <summary>
	/// Keeps the SDK's components on one object that lives across scenes.
	/// </summary>
	public static class FBComponentFactory
	{
		static GameObject holder;

		public static T GetComponent<T> (IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			if (holder == null) {
				holder = new GameObject ("UnityFacebookSDKPlugin");
				Object.DontDestroyOnLoad (holder);
			}
			T component = holder.GetComponent<T> ();
			if (component == null && ifNotExist == IfNotExist.AddNew)
				component = holder.AddComponent<T> ();
			return component;
		}
	}
}

public class FBResult
{
	public FBResult (string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}

public static class FB
{
	static IFacebook facebook;
	static InitDelegate onInitComplete;
	static HideUnityDelegate onHideUnity;

	public static bool IsLoggedIn {
		get { return facebook != null && facebook.IsLoggedIn; }
	}

	/// <summary>
	/// Adds the platform's loader; once it has handed over its IFacebook, onInitComplete is called.
	/// </summary>
	public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		FB.onInitComplete = onInitComplete;
		FB.onHideUnity = onHideUnity;
		FBComponentFactory.GetComponent<IOSFacebookLoader> ();
	}

	public static void Login (string scope = "", FacebookDelegate callback = null)
	{
		facebook.Login (scope, callback);
	}

	public static void Logout ()
	{
		facebook.Logout ();
	}

	public static void API (string query, HttpMethod method, FacebookDelegate callback = null)
	{
		facebook.API (query, method, callback);
	}

	public static void AppRequest (string message, FacebookDelegate callback = null)
	{
		facebook.AppRequest (message, callback);
	}

	public static void Feed (string linkCaption = "", string picture = "", FacebookDelegate callback = null)
	{
		facebook.Feed (linkCaption, picture, callback);
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start ()
		{
			facebook = fb;
			facebook.Init (onInitComplete, onHideUnity);
			Destroy (this);
		}
	}
}
