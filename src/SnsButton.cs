/*
 * Button handlers for a popup prefab: the decline, review and tweet handlers act and then destroy
 * the parent, while the link and mail handlers open a URL and play a select sound but leave the
 * popup. Both the review and tweet handlers spawn as many diamond objects as GetReviewCreateDia
 * returns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 親オブジェクトを消すので、親オブジェクトがいるプレファブにしかつかえない。
/// 押したときに必ず親オブジェクトを消すということで用意したスクリプト。
/// </summary>
public class SnsButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }


    //ポストするボタン
    public void TapNo()
    {
        Debug.Log("投稿　しない");
        Destroy(transform.parent.gameObject);
    }
    public void DeleteReviewTap()
    {
        Debug.Log("review投稿　２度とださない");
        // Marks the review state on the enemy manager before the popup goes away.
        ScriptManager.enemyManagerScript.OnIsReview();
        Destroy(transform.parent.gameObject);
    }

    public void YesReviewTap()
    {
        Application.OpenURL(ScriptManager.gameManagerScript.GetAndroidStoreUrl());
        ScriptManager.enemyManagerScript.OnIsReview();
        // One diamond object per count; a count of 0 spawns none.
        for (int i = 0; i < ScriptManager.gameManagerScript.GetReviewCreateDia(); i++)
        {
            ScriptManager.gameManagerScript.CreateDiamondObj();

        }
        Destroy(transform.parent.gameObject);
    }
    public void TOSTap()
    {
        Application.OpenURL("http://www.publisher.example/jp/appsterm.html");
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_SELECT);
    }
    public void KessaiTap()
    {
        Application.OpenURL("http://publisher.example/apps/gantzotbr/trade/");
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_SELECT);
    }
    public void PrivacyTap()
    {
        Application.OpenURL("http://www.publisher.example/jp/privacy.html");
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_SELECT);
    }
    public void MailTap()
    {


        var address = ScriptManager.gameManagerScript.GetEmailAddress();
        var subject = ScriptManager.gameManagerScript.GetMailSubject();
        // Device model and OS name are appended so a sent mail includes them, with lines separated
        // by "\n\r".
        var body = "お問い合わせ内容をご記入ください" + "\n\r" + "\n\r" + "端末 : " + SystemInfo.deviceModel + "\n\r" + "OS : " + SystemInfo.operatingSystem;

        // Escaping keeps spaces, line breaks and Japanese text intact in the mailto query; the
        // address is not escaped.
        body = Uri.EscapeDataString(body);
        subject = Uri.EscapeDataString(subject);
        Application.OpenURL("mailto:" + address + "?subject=" + subject + "&body=" + body);
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_SELECT);
    }
    public void YesTwitterBossTap()
    {
        GameObject localnotification = GameObject.Find("localNotification");
        // The int overload of Random.Range excludes its upper bound, so index 0 or 1 is picked and
        // message needs at least two entries; Find returns null if no object has that name.
        var text = localnotification.GetComponent<localNotification>().message[UnityEngine.Random.Range(0, 2)] ;
        var message = text + "\n" + ScriptManager.gameManagerScript.GetIosStoreUrl() + "\n" + ScriptManager.gameManagerScript.GetAndroidStoreUrl() + "\n" + ScriptManager.gameManagerScript.GetHashTagText();
        // Values 0 to 49 of 0 to 99 pick the first image, so each image has an even chance.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            GameObject.Find("Tweet").GetComponent<Twitter>().TweetFixTexture(message, string.Empty, "Twitter01.jpg");
        }
        else { GameObject.Find("Tweet").GetComponent<Twitter>().TweetFixTexture(message, string.Empty, "Twitter02.jpg"); }

        ScriptManager.gameManagerScript.AddTwitterNum();
        // The tweet reward reuses the review diamond count.
        for (int i = 0; i < ScriptManager.gameManagerScript.GetReviewCreateDia(); i++)
        {
            ScriptManager.gameManagerScript.CreateDiamondObj();

        }
        Destroy(transform.parent.gameObject);
    }
}
