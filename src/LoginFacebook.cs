using UnityEngine;

/// <summary>
/// Hands the tap to the FBholder on FB.
/// </summary>
public class LoginFacebook : MonoBehaviour {

	public GameObject FB;

	// Function to start the Facebook login
	void OnMouseDown()
	{
		FB.GetComponent<FBholder>().FBlogin();
	}

}
