using UnityEngine;
using System.Collections;

//draws menu when person clicks on the button found on the top left of the screen.

public class DrawMenu : MonoBehaviour
{
	public GameObject menu = null;
	private bool toggleMenu = false;
	/// <summary>
	/// Each click flips the menu between its shown and hidden positions, and a new slide starts at
	/// once in place of any slide still running.
	/// </summary>
	private void OnMouseDown()
	{
		StopAllCoroutines();
		if (toggleMenu)
		{
			Vector3 thePosition = new Vector3(1535, menu.transform.position.y, transform.position.z);
			StartCoroutine ( AnimateMenu (thePosition) );
			toggleMenu = false;
		}
		else
		{
			Vector3 thePosition = new Vector3(-344, -89, transform.position.z);
			StartCoroutine ( AnimateMenu (thePosition) );
			toggleMenu = true;
		}
	}
	
	/// <summary>
	/// Each frame closes a fifth of the remaining gap, so the slide eases out. For example, 100
	/// units away moves 20 units, then 16. It stops within 0.05.
	/// </summary>
	IEnumerator AnimateMenu (Vector3 targetPosition)
	{
		while(Vector3.Distance(menu.transform.position, targetPosition) > .05f)
		{
			menu.transform.position = Vector3.Lerp(menu.transform.position, targetPosition, 0.2f);
			yield return null;
		}
		yield return 0;
	}
}
