/*
 * Runs the Facebook login panel and fills it with the user's picture and first name. On wake it
 * either shows the logged-in panel at once (level 2 with GameManager.FBLogin set) or initialises
 * the SDK and lets SetInit choose the panel from the login state and loaded level. FBlogin leads
 * to AuthCallback, which loads level 2 from level 1 and otherwise refreshes the panel.
 * DealWithFBMenu switches the two panel objects and, when logged in, issues Graph requests whose
 * callbacks cache the picture and name in ApplicationManager's static fields for later scenes.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Collections.Generic;
using Facebook.Unity;

public class FBholder : MonoBehaviour
{
	public GameObject UIFBisLoggedIn = null;
	public GameObject UIFBNotLoggedIn = null;
	public GameObject UIFBAvatar = null;
	public GameObject UIFBUserName = null;
	
	private Dictionary<string, string> profile = null;
	
	void Awake()
	{
		// Level 2 with a stored login flag skips SDK setup entirely; in every other case the SDK
		// is initialised once and reused if it already is.
		if( Application.loadedLevel == 2 && GameManager.FBLogin != 0 )
		{
			DealWithFBMenu (true);
		}
		else
		{
			if (!FB.IsInitialized)
			{
				// SetInit runs when initialisation completes, and OnHideUnity runs whenever the
				// SDK hides or shows the game.
				FB.Init(SetInit, OnHideUnity, null);
			}
			else
			{
				SetInit();
			}
		}
	}
	
	private void SetInit()
	{
		Debug.Log("FB Init done.");
		if(FB.IsLoggedIn)
		{
			Debug.Log("FB logged in");
			
			if( Application.loadedLevel == 3 )
			{
				// A cached picture is reused here without any Graph request; only without one does
				// DealWithFBMenu fetch the picture and the name.
				if (ApplicationManager.userProfilePicture != null)
				{
					SpriteRenderer pic = UIFBAvatar.GetComponent<SpriteRenderer>();
					pic.sprite = ApplicationManager.userProfilePicture;
					UIFBUserName.GetComponent<TextMesh>().text = ApplicationManager.userProfileName;
					// A higher sortingOrder draws later, so 57 puts the name above lower-ordered
					// renderers; a later DealWithUserName reply sets it back to 4.
					UIFBUserName.GetComponent<MeshRenderer>().sortingOrder = 57;
				}
				else
				{
					DealWithFBMenu(true);
					UIFBUserName.GetComponent<TextMesh>().text = ApplicationManager.userProfileName;
					UIFBUserName.GetComponent<MeshRenderer>().sortingOrder = 57;
				}
			}
			else if( Application.loadedLevel == 4 )
			{
				DealWithFBMenu (true);
				UIFBUserName.GetComponent<MeshRenderer>().sortingOrder = 57;
			}
			else
			{
				DealWithFBMenu (true);				
			}
		}
		else
		{
			// When logged out, only level 0 switches to the logged-out panel; other levels leave
			// both panel objects as they are.
			if( Application.loadedLevel == 0 )
			{
				DealWithFBMenu (false);
			}
		}
	}
	
	/// <summary>
	/// Returns up to 80 characters from one Read of a 2xx response body, or an empty string for any
	/// other status or any exception.
	/// </summary>
	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		
		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				// Codes 200 to 298 count as success; for example, 200 reads the body and 404
				// leaves html empty.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							html += ch;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
		return html;		
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		// Game time stops while the SDK reports the game as hidden and returns to normal speed
		// when it is shown again.
		if (!isGameShown)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	
	public void FBlogin()
	{
		List<string> perms = new List<string>();
		perms.AddRange(new string[] { "public_profile", "email", "user_friends" });
		
		FB.LogInWithReadPermissions(perms, AuthCallback);
	}
	
	private void AuthCallback(ILoginResult result)
	{
		if(FB.IsLoggedIn)
		{
			Debug.Log("FB Login worked!");
			
			// Level 2's Awake then rebuilds the panel, through SetInit whenever FBLogin is still
			// 0.
			if( Application.loadedLevel == 1 )
			{
				Application.LoadLevel( 2 );
			}
			else
			{
				DealWithFBMenu (true);
			}
		}
		else
		{
			// A failed or cancelled login changes nothing on level 1; on other levels the
			// logged-out panel is shown.
			if( Application.loadedLevel != 1 )
			{
				Debug.Log("FB Login failed");
				DealWithFBMenu (false);
			}
		}    
	}
	
	private void DealWithFBMenu(bool isLoggedIn)
	{
		if (isLoggedIn)
		{
			// FBLogin = 1 is what lets a later Awake on level 2 skip SDK initialisation.
			GameManager.FBLogin = 1;
			UIFBisLoggedIn.SetActive (true);
			UIFBNotLoggedIn.SetActive (false);
			
			// With both cached values present, only the name is requested again; otherwise both
			// the picture and the name are fetched.
			if (ApplicationManager.userProfilePicture != null && ApplicationManager.userProfileName != string.Empty)
			{
				SpriteRenderer pic = UIFBAvatar.GetComponent<SpriteRenderer>();
				
				pic.sprite = ApplicationManager.userProfilePicture;
				UIFBUserName.GetComponent<TextMesh>().text = ApplicationManager.userProfileName;
				
				FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, DealWithUserName );
			}
			else
			{
				// Requests the large picture for the current token's user id; the texture comes
				// back to DealWithProfilePicture.
				FB.API("https://graph.facebook.com/"+AccessToken.CurrentAccessToken.UserId+"/picture?type=large&access_token="+AccessToken.CurrentAccessToken.TokenString, HttpMethod.GET, DealWithProfilePicture);
				FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, DealWithUserName);
			}
		}
		else
		{
			UIFBisLoggedIn.SetActive (false);
			UIFBNotLoggedIn.SetActive (true);
		}
	}
	
	// Facebook SDK call backs
	private void DealWithProfilePicture(IGraphResult result)
	{
		// On error the same request is sent again with this method as its callback, so it repeats
		// until a reply without an error arrives.
		if(result.Error != null)
		{
			Debug.Log ("problem loading profile picture");
			FB.API("https://graph.facebook.com/"+AccessToken.CurrentAccessToken.UserId+"/picture?type=large&access_token="+AccessToken.CurrentAccessToken.TokenString, HttpMethod.GET, DealWithProfilePicture);
		}
		else
		{
			SpriteRenderer pic = UIFBAvatar.GetComponent<SpriteRenderer>();
			
			// Uses the whole picture with a bottom-left pivot, at 1 pixel per unit.
			ApplicationManager.userProfilePicture = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0, 0), 1f);

			pic.sprite = ApplicationManager.userProfilePicture;
		}
	}
	
	private void DealWithUserName(IGraphResult result)
	{
		if(result.Error != null)
		{
			Debug.Log ("problem loading user name");
			FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, DealWithUserName);
		}
		else
		{
			// Only the first_name entry is shown and cached, and it overwrites the name already on
			// screen.
			if( result.ResultDictionary != null )
			{
				foreach (string key in result.ResultDictionary.Keys)
				{
				}
				
				UIFBUserName.GetComponent<TextMesh>().text = result.ResultDictionary["first_name"].ToString();
				ApplicationManager.userProfileName = result.ResultDictionary["first_name"].ToString();
				// This replaces the 57 that SetInit uses on levels 3 and 4 once the reply arrives.
				UIFBUserName.GetComponent<MeshRenderer>().sortingOrder = 4;
			}
		}
	}
	
	public void ShareWithFriends()
	{
		if(FB.IsLoggedIn)
		{
		}
	}
	
	void ShareWithFriendsResponse(IGraphResult result)
	{
	}
	
	public void InviteFriends()
	{
		// Sends an app request with a fixed message and title, with no recipients, filters or
		// callback.
		FB.AppRequest(
			"Court Piece is awesome, come join me !",
			null,
			null,
			null,
			null,
			string.Empty,
			"Invite Friends",
			null
		);
	}
	
	void InviteFriendsResponse(IGraphResult result)
	{
	}
	
	public void QueryScores()
	{
	}
	
	public void SetScore()
	{
	}
}
