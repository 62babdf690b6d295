/*
 * Removes this object's Button component once the linked text is non-empty, so the button cannot
 * fire again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFixButton : MonoBehaviour
{
    public Text inputText;

    public void Tap()
    {
        if (inputText.text.Length <= 0)
        {
            return;
        }

        //ボタンコンポーネントを消す
        Destroy(GetComponent<Button>());
    }
}
