using UnityEngine;

public class FadeUpSprite : MonoBehaviour {
	
	SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
		
	private void OnMouseDown() 
	{
        // Tint goes above 1 while pressed, and OnMouseUp restores white.
        spriteRenderer.material.color = new Color(1.5f, 1.5f, 1.5f);
	}
	
	private void OnMouseUp()
	{
        spriteRenderer.material.color = new Color(1f, 1f, 1f);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
