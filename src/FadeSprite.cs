/*
 * Dims this sprite to half brightness while it is pressed and restores full colour on release; on
 * press it also plays the Sound object's AudioSource while the SoundEffects preference is at its
 * default of 0.
 */
using UnityEngine;

public class FadeSprite : MonoBehaviour {
	
	SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
		
	public void OnMouseDown() 
	{
        spriteRenderer.material.color = new Color(0.5f, 0.5f, 0.5f);
        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
        {
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
        }
	}
	
	public void OnMouseUp()
	{
        spriteRenderer.material.color = new Color(1f, 1f, 1f);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
