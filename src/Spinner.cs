using UnityEngine;

public class Spinner : MonoBehaviour 
{
	public Transform LoadingBar;
	public float currentAmount;
	[SerializeField]
	private float speed;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (currentAmount < 20) 
		{
			currentAmount += speed * Time.deltaTime;			
		} 
		else 
		{
			currentAmount = 0;		
		}

		// currentAmount cycles from 0 to 20, so fill is currentAmount/20; for example, 10 gives
		// 0.5. Image clamps any overshoot to 1.
		LoadingBar.GetComponent<UnityEngine.UI.Image>().fillAmount = (currentAmount / 100) * 5;


	}
}
