// Stand-in for the Twitter share plug-in (object "Tweet"): posts nothing, prints what it would share.
using UnityEngine;

public class Twitter : MonoBehaviour
{
    public void TweetFixTexture(string text, string url, string imageFile)
    {
        Debug.Log("Tweet: " + text + " [" + imageFile + "]");
    }
}
