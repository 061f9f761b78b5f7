/*
 * On scene start, reads the local player's id from the SFSGameController object and styles four
 * profile slots and a rectangle according to whether that id is odd or even. Odd ids put
 * imgProfile1 in the first slot with the green rectangle. Even ids swap the two portrait sets and
 * use the red rectangle.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Routing;
using Sfs2X.Util;

public class SetProfileStyle : MonoBehaviour {

	public GameObject profile1;
	public GameObject profile2;
	public GameObject profile3;
	public GameObject profile4;
	public GameObject Rectangle;

	public Sprite imgProfile1;
	public Sprite imgProfile1_new;
	public Sprite imgProfile2;
	public Sprite imgProfile2_new;
	public Sprite rectangle_green;
	public Sprite rectangle_red;

	// Use this for initialization
	void Start () {

		// GameObject.Find returns null when no active object named SFSController exists, so that
		// object must be present when this scene starts.
		int playerId = GameObject.Find ("SFSController").GetComponent<SFSGameController> ().getPlayerId();

		// Example: id 3 gives 3 % 2 = 1 and takes the first branch, while id 4 gives 0 and takes
		// the else branch.
		if(playerId%2 != 0)
		{
			profile1.GetComponent<SpriteRenderer>().sprite=imgProfile1;
			profile2.GetComponent<SpriteRenderer>().sprite=imgProfile2_new;
			profile3.GetComponent<SpriteRenderer>().sprite=imgProfile1_new;
			profile4.GetComponent<SpriteRenderer>().sprite=imgProfile2_new;
			Rectangle.GetComponent<SpriteRenderer>().sprite=rectangle_green;
		}
		else
		{
			profile1.GetComponent<SpriteRenderer>().sprite=imgProfile2;
			profile2.GetComponent<SpriteRenderer>().sprite=imgProfile1_new;
			profile3.GetComponent<SpriteRenderer>().sprite=imgProfile2_new;
			profile4.GetComponent<SpriteRenderer>().sprite=imgProfile1_new;
			Rectangle.GetComponent<SpriteRenderer>().sprite=rectangle_red;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
