using UnityEngine;
using UnityEngine.UI;

public class CheckButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs AllTenseiReset, then removes the parent window this button sits in.
    /// </summary>
    public void TapTensei()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().AllTenseiReset();

        //ゲームオブジェクトの削除
        Destroy(transform.parent.gameObject);
    }

}
