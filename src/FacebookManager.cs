/*
 * Handles Facebook login, first-name lookup and link sharing, and persists across scene loads.
 * Once SDK initialisation completes, a logged-in user's first name is fetched and stored in
 * PlayerInfo and PlayerPrefs. A share requested while logged out sets a pending flag and starts
 * login, and LoginCallback replays that share on success. Both share callbacks grant two tokens,
 * and login progress is shown by playing the "Loading start 1" clip forward, then backward when
 * the result arrives.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
public class FacebookManager : MonoBehaviour
{
    public string shareTo;
    private bool isAlreadyCallGetPermisson = false;
    private bool isInit=false;
    private bool callLogin=false;
    public List<GameObject> logInBtns;
    public List<GameObject> logOutBtns;
    /// <summary>
    /// Set when a share is asked for while logged out; LoginCallback replays the share after a
    /// successful login, and each share method clears its own flag once it posts.
    /// </summary>
    private bool pendingFeedShare;
    private bool pendingScoreShare;
    void Awake()
    {
        // Keeps this object, and so its pending callbacks, alive when scenes change.
        DontDestroyOnLoad(gameObject);
        FB.Init(OnInitComplete);

    }
    void Start()
    {
        
    }
    private void OnInitComplete()
    {
        SetLoginButtonText();
    }
  
    private bool stopLogInPopUp=true;
    public void SetLoginButtonText()
    {
        if (FB.IsLoggedIn)
        {
            GetName();
        }
        else
        {
        }
    }
    public void UserLogin()
    {
        if (!FB.IsLoggedIn)
        {
            // Plays the loading clip forward from its start; LoginCallback closes it by playing
            // from the end at speed -1.
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1f;
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0f;
            GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
            // public_profile alone covers the first_name field that GetName requests.
            List<string> perms = new List<string>() { "public_profile"};
            FB.LogInWithReadPermissions(perms, LoginCallback);
        }
        else
        {
            
        }
    }

    

    private IEnumerator UserLogOut()
    {
        // Clears the cached picture and name, then waits frame by frame until the SDK reports
        // logged out, so SetLoginButtonText sees the new state.
        FB.LogOut();
        profilePicture = null;
        userName = string.Empty;
        while (FB.IsLoggedIn)
        {
            yield return null;

        }
        SetLoginButtonText();
    }
    private void GetName()
    {
        // Only first_name is requested; SetUserNameCallback handles the reply.
        FB.API("/me?fields=first_name", HttpMethod.GET, SetUserNameCallback);
    }
    public Sprite profilePicture;
    public string userName;
    private void SetUserNameCallback(IResult result)
    {
        // An error result (no network, say) has no first_name: the name stays as it was.
        if (result.Error != null)
        {
            return;
        }
        // Stored in this field, in static PlayerInfo.name and in PlayerPrefs key "name"; the
        // PlayerName text is updated only in the Menu scene.
        userName = result.ResultDictionary["first_name"].ToString();
        PlayerInfo.name = userName;
        PlayerPrefs.SetString("name", PlayerInfo.name);
        if (Application.loadedLevelName == "Menu")
        {
            GameObject.Find("PlayerName").GetComponent<TextMesh>().text = PlayerInfo.name;
        }
    }
    public void FeedShare()
    {
        if (!FB.IsLoggedIn)
        {
            pendingFeedShare = true;
            UserLogin();
            return;
        }
        pendingFeedShare = false;
        Debug.Log("FeedShare");
        var linkURL = "https://quizgame.example/";
        // Element 1 comes first and elements 2 to 5 are the four choices, so the array needs six
        // entries. random picks which one goes last as D, and the rest follow in rotation: for
        // random 1, A is pitanje[4], B pitanje[5], C pitanje[2], D pitanje[3].
        string[] pitanje = GameObject.Find("Main Camera").GetComponent<Manager>().pitanje;
        int random = UnityEngine.Random.Range(0, 4);
        string message = pitanje[1] + "A. " + pitanje[(2 + ((random + 1) % 4))] + "   B. " + pitanje[(2 + ((random + 2) % 4))] + "  C. " + pitanje[(2 + ((random + 3) % 4))] + "  D. " + pitanje[2 + random];
        FB.ShareLink(
    new Uri(linkURL),
    "Geography Quiz 3D",
   message,
    new Uri("https://images.example/quiz-share.png"), FeedCallBack);
    }

    public void ShareScore()
    {
        if (!FB.IsLoggedIn)
        {
            pendingScoreShare = true;
            UserLogin();
            return;
        }
        pendingScoreShare = false;
        Debug.Log("ShareScore");
        var linkURL = "https://quizgame.example/";
      
        FB.ShareLink(
    new Uri(linkURL),
    "Geography Quiz 3D",
"If you liked out previous version,  YOU WILL LOVE 3D version EVEN MORE! Our well-known Geography Quiz game that has achieved great worldwide success and reached the top of the iTunes app charts all over the world is available now in the 3D version! Try it out!",
    new Uri("https://images.example/quiz-share.png"), ShareScoreCallBack);
    }

    public void FeedCallBack(IShareResult result)
    {
       // The result is not inspected, so two tokens are added and saved whenever this callback
       // runs.
       PlayerInfo.tokens+=2;
       PlayerPrefs.SetInt("tokens", PlayerInfo.tokens);
       PlayerPrefs.Save();
       GameObject.Find("Main Camera").GetComponent<Manager>().CancelPost();
    }
    public void ShareScoreCallBack(IShareResult result)
    {
        // Hides the first two children of "Dugme face", then grants the same reward as
        // FeedCallBack.
        GameObject.Find("Dugme face").transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        GameObject.Find("Dugme face").transform.GetChild(1).GetComponent<Renderer>().enabled = false;
        PlayerInfo.tokens += 2;
        PlayerPrefs.SetInt("tokens", PlayerInfo.tokens);
        PlayerPrefs.Save();
        GameObject.Find("Main Camera").GetComponent<Manager>().CancelPost();
    }
    public void LoginCallback(IResult result)
    {
        Debug.Log("result received");
        // Three outcomes: an error, no error but still logged out (cancelled), or success; both
        // failures show the NoConnection clip and reverse the loading clip.
        if(result.Error!=null)
        {
            GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].speed = 1f;
            GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].normalizedTime = 0f;
            GameObject.Find("nointernet").GetComponent<Animation>().Play("NoConnection");
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = -1f;
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 1f;
            GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
            Debug.Log("Login error: " + result.Error.ToString());
        } else
        if (!FB.IsLoggedIn)
        {
                GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].speed = 1f;
                GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].normalizedTime = 0f;
                GameObject.Find("nointernet").GetComponent<Animation>().Play("NoConnection");
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = -1f;
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 1f;
                GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
                Debug.Log("Login canceled by user");
        }
        else
        {
            SetLoginButtonText();
            GetName();
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = -1f;
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 1f;
            GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
            GameObject.Find("facenotif").GetComponent<Animator>().SetBool("IsOpen", false);
            // Replays a share asked for before login; if both flags are set, both run, feed first.
            if (pendingFeedShare)
            {
                FeedShare();
            }
            if (pendingScoreShare)
            {
                ShareScore();
            }
            if (Application.loadedLevelName == "Menu")
            {
                GameObject.Find("Main Camera").GetComponent<MenuScript>().LogedIn();

            }
        }
        // Either failure case in the Menu scene is also reported to MenuScript.
        if ((result.Error != null || !FB.IsLoggedIn) && Application.loadedLevelName == "Menu")
        {
            GameObject.Find("Main Camera").GetComponent<MenuScript>().NoConnection();
        }
    }
}
