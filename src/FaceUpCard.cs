using UnityEngine;

public class FaceUpCard : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// player is a GameObject name, and Find sees only active objects.
    /// </summary>
    public void toggleCardFace(string player)
    {
        GameObject.Find(player).GetComponent<CardStackView>().faceUp = true;
    }
}
