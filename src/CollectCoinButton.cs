using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows the collect sprite once 60 minutes have passed since the stored collection time, otherwise
/// a countdown.
/// </summary>
public class CollectCoinButton : MonoBehaviour
{

    public GameObject CoinButton;
    public GameObject Timer;
    public Sprite coinCollect;
    public Sprite coinNotAvailable;
    private DateTime collectionTime;

    // Use this for initialization
    void Start()
    {
        Debug.Log("String Format " + PlayerPrefs.GetString("CoinCollectionTime", string.Empty));
        // The stored value is a DateTime.ToBinary Int64 kept as a string in PlayerPrefs; with none
        // stored, 0 reads as the earliest time, so the coins are collectable.
        collectionTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("CoinCollectionTime", "0")));
        // Becomes collectable exactly 60 minutes after the stored time; collected at 10:00 means
        // collectable from 11:00.
        if (DateTime.Now >= collectionTime.AddMinutes(60))
        {
            CoinButton.GetComponent<Image>().sprite = coinCollect;
            Timer.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            var timeDiff = collectionTime.Subtract(DateTime.Now);
            CoinButton.GetComponent<Image>().sprite = coinNotAvailable;
            Timer.GetComponent<Text>().text = "Collect in: " + timeDiff.Minutes + "m " + timeDiff.Seconds + "s";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-read every frame so a collection time written elsewhere takes effect immediately.
        collectionTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("CoinCollectionTime", "0")));
        if (DateTime.Now >= collectionTime.AddMinutes(60))
        {
            CoinButton.GetComponent<Image>().sprite = coinCollect;
            Timer.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            var timeDiff = collectionTime.Subtract(DateTime.Now);
            CoinButton.GetComponent<Image>().sprite = coinNotAvailable;
            var m = timeDiff.Minutes + 59;
            var s = timeDiff.Seconds + 59;
            Timer.GetComponent<Text>().text = "Collect in: " + m + "m " + s + "s";
        }
    }
}
