using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Shows or hides every card in CurrentCardViewer's CardStackView on each click. isVisible must
/// start out matching the renderers, or the first click changes nothing.
/// </summary>
public class ViewCurrentTrick : MonoBehaviour 
{
	public bool isVisible;
	public GameObject CurrentCardViewer;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/**
	 * This function is called when user clicks on the current trick 
	 * gameobject. Attached with the same gameobject.
	 * Toggles the SpriteRenderer of every card in CardStackView's 
	 * List<GameObject> cardObjectList
	 */
		
	void OnMouseDown()
	{  
		if (isVisible == false) 
		{
			foreach( GameObject card in this.CurrentCardViewer.GetComponent<CardStackView>().cardObjectList)
			{
				card.GetComponent<SpriteRenderer>().enabled = true;
			}
			isVisible = !isVisible;

		}
		else
		{
			foreach( GameObject card in this.CurrentCardViewer.GetComponent<CardStackView>().cardObjectList)
			{
				card.GetComponent<SpriteRenderer>().enabled = false;
			}
			isVisible = !isVisible;
		}
	}
}
