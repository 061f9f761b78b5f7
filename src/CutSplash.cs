/*
 * CutEffect triggers vibration, sound and a radial image, and stores a deadline two seconds ahead
 * in time. Update then drains the image's fill toward that deadline and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutSplash : MonoBehaviour
{
    public GameObject CutImage;

    float time;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (CutImage == null)
        {
            CutImage = GameObject.Find("CutSplash");
        }
        if (CutImage != null)
        {
            if (CutImage.activeSelf && (int)time != (int)Time.time)
            {
                // The fill is the share of two seconds left. If CutEffect ran at 10.0, the fill is
                // 0.5 at 11.0.
                CutImage.GetComponent<Image>().fillAmount = (time - Time.time) / 2;
            }
            // The image hides once the whole seconds match, so a deadline of 12.3 hides it at
            // 12.0.
            if (CutImage.activeSelf && (int)time == (int)Time.time)
            {
                CutImage.SetActive(false);
            }
        }
    }
    public void CutEffect()
    {
        if (PlayerPrefs.GetInt("Vibration", 0) == 0)
        {
            Handheld.Vibrate();
        }
        CutImage.SetActive(true);
        if (PlayerPrefs.GetInt("SoundEffects", 0) == 0)
        {
            CutImage.GetComponent<AudioSource>().Play();
        }
        time = Time.time + 2;
        

    }
}
