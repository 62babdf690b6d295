/*
 * Shows the terms prompt until the user accepts it. Awake removes the prompt if the Kiyaku key
 * exists, whatever its value. YesTap writes that key and removes the prompt, and KiyakuJumpTap
 * opens the terms page in a browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopKiyaku : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {

        //同意してたら
        if (PlayerPrefs.HasKey("Kiyaku"))
        {
            Destroy(this.gameObject);
        }

    }

    void Start()
    {

    }

    void Update()
    {

    }

    //はいを押したら
    public void YesTap()
    {

        PlayerPrefs.SetInt("Kiyaku", 1);

        Destroy(this.gameObject);
    }

    //利用規約飛ばし
    public void KiyakuJumpTap()
    {
        Application.OpenURL("http://www.publisher.example/jp/appsterm.html");
    }

    //キャンセル
    public void NoTap()
    {
    }

}
