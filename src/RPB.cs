/*
 * Runs a countdown bar. Each frame, currentAmount drops by speed per second, and the bar turns
 * green above 10, yellow above 5 and red otherwise. The text shows the value truncated to an
 * integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class RPB : MonoBehaviour {

    public Transform LoadingBar;
    public Transform TextIndicator;
    public float currentAmount;

    [SerializeField]
    private float speed;

    void Start()
    {
        
    }

    void Update()
    {
        if (currentAmount > 0)
        {
            currentAmount -= speed * Time.deltaTime;
            if (currentAmount > 10)
            {
                LoadingBar.GetComponent<Image>().color = Color.green;
            }
            else if (currentAmount > 5)
            {
                LoadingBar.GetComponent<Image>().color = Color.yellow;
            }
            else
            {
                LoadingBar.GetComponent<Image>().color = Color.red;
            }
            TextIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString();
        }

        // Fill is currentAmount × 5 / 100, so 20 fills the bar and 10 fills half. It is still set
        // each frame after the countdown stops at or below zero.
        LoadingBar.GetComponent<Image>().fillAmount = (currentAmount / 100) * 5;
    }
}
