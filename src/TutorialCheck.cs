/*
 * On start, while the FirstRun key is absent or InternetStatus is not "Online", turns off each
 * listed object's BoxCollider2D and tints it grey. The arrow is shown only when FirstRun is
 * absent.
 */
using UnityEngine;

public class TutorialCheck : MonoBehaviour {
	public GameObject[] gameObjectList;
	public GameObject Arrow;
	// Use this for initialization
	
	void Start () {
		if (!PlayerPrefs.HasKey ("FirstRun") || PlayerPrefs.GetString("InternetStatus") != "Online") {
			if(!PlayerPrefs.HasKey ("FirstRun")){
			Arrow.SetActive(true);
			}
			for(int i=0; i<gameObjectList.Length; i++)
			{
				gameObjectList[i].GetComponent<BoxCollider2D>().enabled = false;
			gameObjectList[i].GetComponent<SpriteRenderer>().material.color = new Color(0.5f,0.5f,0.5f);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
