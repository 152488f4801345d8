/*
 * Keeps one persistent Facebook object that initialises the SDK, switches UI panels by login
 * state, and sends invites and feed posts. Initialisation and login both lead to OnLoggedIn, which
 * starts two separate requests: one reads the profile text for the first name, and one resolves a
 * picture address and downloads it in a coroutine. Invite results show as a timed popup drawn in
 * OnGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UI = UnityEngine.UI;

public class FacebookLoader : MonoBehaviour
{
    private delegate void LoadPictureCallback(Texture texture);

    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own game object.
    /// </summary>
    public static FacebookLoader instance;
    /// <summary>
    /// Parsed profile response; only first_name is read from it.
    /// </summary>
    private Dictionary<string, string> profile;

    /// <summary>
    /// State names passed to SetCanvas; any other string hides every panel.
    /// </summary>
    public static string FACEBOOK_CANVAS_INIT = "init";
    public static string FACEBOOK_CANVAS_LOGGED = "loggedIn";
    public static string FACEBOOK_CANVAS_BRAG = "brag";
    public static string FACEBOOK_CANVAS_GONE = "gone";

    public GameObject logginPanel;
    public GameObject logoutPanel;
    public GameObject bragPanel;
    public GameObject userPanel;

    public UI.Image facebookImage;
    public UI.Text facebookUsername;

    public int inviteDisplayTime;
    /// <summary>
    /// Public but hidden from the inspector; Brag posts whatever it holds as the feed link caption.
    /// </summary>
    [HideInInspector]
    public string bragString;

    string popupMessage;
    float popupTime = 0;
    float popupDuration;
	
    private static string FACEBOOK_BRAG_IMAGE_URL = "http://www.gamesite.example/images/192x192.png";

	void Awake()
	{
        if (instance == null)
        {
            instance = this;
            // Disabled until FB.Init reports back through SetInit, so OnGUI draws nothing before
            // the SDK is ready.
            this.enabled = false;
            FB.Init(SetInit, OnHideUnity);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        SetCanvas(FACEBOOK_CANVAS_GONE);
        DontDestroyOnLoad(gameObject);
	}

	void OnGUI()
	{
        DrawPopupMessage();
	}

    public bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Shows the panels of the state: init the login panel, loggedIn the logout and user panels,
    /// brag the brag panel, gone none.
    /// </summary>
    public void SetCanvas(string state)
    {
        logginPanel.SetActive(state == FACEBOOK_CANVAS_INIT);
        logoutPanel.SetActive(state == FACEBOOK_CANVAS_LOGGED);
        bragPanel.SetActive(state == FACEBOOK_CANVAS_BRAG);
        userPanel.SetActive(state == FACEBOOK_CANVAS_LOGGED);
    }

    public void Login()
    {
        FB.Login("public_profile,user_friends", LoginCallback);
    }

    public void Logout()
    {
        FB.Logout();
        SetCanvas(FACEBOOK_CANVAS_INIT);
    }

    public void Invite()
    {
        FB.AppRequest("Come and try to escape the temple!", appRequestCallback);
    }

    public void Brag()
    {
        FB.Feed(linkCaption: bragString, picture: FACEBOOK_BRAG_IMAGE_URL);
    }

    private void SetInit()
    {
        // Re-enables OnGUI now that the SDK is ready; an existing session goes straight to loading
        // the profile.
        this.enabled = true;

        if (FB.IsLoggedIn) {
            OnLoggedIn ();
        } else {
            SetCanvas (FACEBOOK_CANVAS_INIT);
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }

    void LoginCallback(FBResult result)
    {
        // Checks login state rather than the result, so a cancelled or failed login leaves the
        // panels unchanged.
        if (FB.IsLoggedIn) {
            OnLoggedIn ();
        }
    }

    private void OnLoggedIn()
    {
        // Asks for the profile and up to 50 friends; the logged-in canvas appears only after this
        // succeeds.
        FB.API("/me?fields=id,first_name,friends.limit(50).fields(first_name,id)", Facebook.HttpMethod.GET, APICallback);
        LoadPictureAPI(Utils.GetPictureURL("me", 128, 128), MyPictureCallback);
    }

    private void APICallback(FBResult result)
    {
        // On error the panels stay as they were and the name is not set.
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        profile = Utils.DeserializeJSONProfile(result.Text);
        string name = profile["first_name"];

        facebookUsername.text = name;

        SetCanvas(FACEBOOK_CANVAS_LOGGED);
    }

    void MyPictureCallback(Texture texture)
    {
        if (texture == null)
        {
            return;
        }
        facebookImage.sprite = Sprite.Create(texture as Texture2D, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
    {
        WWW www = new WWW(url);
        yield return www;
        callback(www.texture);
    }

    void LoadPictureAPI(string url, LoadPictureCallback callback)
    {
        // The graph call returns JSON holding the picture address, and a coroutine then downloads
        // the image itself.
        FB.API(url, Facebook.HttpMethod.GET, delegate(FBResult result)
            {
                if (result.Error != null)
                {
                    Debug.LogError(result.Error);
                    return;
                }
                string imageUrl = Utils.DeserializePictureURLString(result.Text);
                StartCoroutine(LoadPictureEnumerator(imageUrl, callback));
            });
    }

    void appRequestCallback(FBResult result)
    {
        if (result != null)
        {
            // Falls back to an empty dictionary when the text is not a JSON object, so no popup is
            // shown.
            var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object> ?? new Dictionary<string, object>();
            object obj;
            // A cancelled key takes precedence; a response with neither key shows nothing.
            if (responseObject.TryGetValue ("cancelled", out obj))
            {
                AddPopupMessage("Invite cancelled", inviteDisplayTime);
            }
            else if (responseObject.TryGetValue ("request", out obj))
            {
                AddPopupMessage("Invite sent", inviteDisplayTime);
            }
        }
    }

    public void AddPopupMessage(string message, float duration)
    {
        popupMessage = message;
        // Real time is used so the popup still expires while timeScale is zero.
        popupTime = Time.realtimeSinceStartup;
        popupDuration = duration;
    }

    public void DrawPopupMessage()
    {
        // Example: added at 12.0 s with duration 3, it is drawn on each OnGUI call until 15.0 s.
        if (popupTime != 0 && popupTime + popupDuration > Time.realtimeSinceStartup)
        {
            Rect popupRect = new Rect();
            popupRect.width = 800;
            popupRect.height = 100;
            // Centres the 800 by 100 box; on a 1920 wide screen x is 960 - 400 = 560.
            popupRect.x = Screen.width / 2 - popupRect.width / 2;
            popupRect.y = Screen.height / 2 - popupRect.height / 2;
            GUI.Box(popupRect, string.Empty);
            GUI.Label(popupRect, popupMessage);
        }
    }

}
