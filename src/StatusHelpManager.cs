/*
 * Slides a row of help pages spaced 640 units apart so that page nowPage sits at x = -640 ×
 * nowPage. Each frame it moves at a speed that would cover the remaining distance in moveTime. A
 * tap, or a horizontal swipe of at least swipeRange, changes the page, but input is read only once
 * the row is within swipeRange of its target. When the slide to zukanPageMax settles, the object
 * destroys itself.
 */
using UnityEngine;

public class StatusHelpManager : MonoBehaviour
{
    private const float swipeRange = 50f;            //スワイプに必要な幅
    private Vector2 touchPosition = Vector2.zero;  //タッチの場所
    private Vector2 touchStartPosition = Vector2.zero;    //タッチ開始の場所

    private int nowPage;                //今何ページ目(初めは0)

    private bool isSwipe;               //スワイプしてるか
    private float moveTime = 0.25f;     //移動にかける時間

    private float moveSpeed;    //動く速さ

    public int zukanPageMax = 2;  //タップで遷移できるページ数(0~n)

    private bool isStartPosition;   //移動終了したか

    private SoundManager soundManagerScript;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //ページ更新
        UpdatePage();
    }

    //ページ更新
    public void UpdatePage()
    {
        //現在の位置
        Vector3 nowPosition = transform.localPosition;
        //移動場所
        Vector3 movePosition = new Vector3(nowPage * -640, 0, 0);

        // Speed is recomputed from the remaining distance, so each step shrinks as the target
        // nears. At 640 units away the speed is 2560 per second.
        moveSpeed = Vector3.Distance(movePosition, nowPosition) / moveTime;

        Vector3 moveDirection = movePosition - nowPosition;
        moveDirection.Normalize();
        nowPosition += moveDirection * moveSpeed * GameManager.deltaTime;

        // Input is allowed only near the target, so taps during a slide are ignored.
        if (Vector3.Distance(nowPosition, movePosition) < swipeRange)
        {
            isStartPosition = true;
        }
        else
        {
            isStartPosition = false;
        }
        //居たい場所に着いたら
        if (Vector3.Distance(nowPosition, movePosition) < 1)
        {
            //居たい場所に指定
            nowPosition = movePosition;
            moveSpeed = 0;

            // Arriving at the last page ends the help, and no input is read on that page.
            if (nowPage == zukanPageMax)
            {
                Destroy(this.gameObject);
            }
        }
        //位置指定
        transform.localPosition = nowPosition;

        if (nowPage == zukanPageMax)
        {

            return;
        }

        //マウスの現在の座標を取得
        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.localPosition);
        // The mouse position is converted to world space at this object's screen depth, so x
        // distances can be compared with swipeRange.
        Vector3 worldPos = Camera.main.ScreenToWorldPoint
                (new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));

        touchPosition = worldPos;

        //タップ
        TapButtonDawn();
        // Order matters: the start point is recorded on the press frame before the drag width is
        // measured.
        TapButton();

        //タップが終わったら
        if (Input.GetMouseButtonUp(0) && isStartPosition)
        {
            //スワイプしてたら
            if (isSwipe)
            {
                isSwipe = false;
                AddPage();
            }
            //スワイプしてなかったら
            else
            {
                // A release without a swipe advances one page and plays no sound.
                if (nowPage < zukanPageMax)
                {
                    nowPage++;
                }
            }
        }
    }

    //タップしたら(タッチの場所に記録)
    void TapButtonDawn()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchStartPosition = touchPosition;
        }
    }

    //タップしてる間
    void TapButton()
    {
        if (Input.GetMouseButton(0))
        {
            // Swipe status is re-decided on every held frame, so the last held position is what
            // counts at release.
            if (Mathf.Abs(touchPosition.x - touchStartPosition.x) < swipeRange)
            {
                isSwipe = false;
            }
            else
            {
                isSwipe = true;
            }
        }
    }

    //ページ増やす
    void AddPage()
    {
        //右スワイプ(ページ減)
        if (touchStartPosition.x - touchPosition.x < 0)
        {
            // A rightward drag, where the end x is greater than the start, goes back a page; a
            // leftward drag goes forward. Each plays the select sound, and both stop at the page
            // limits.
            if (nowPage > 0)
            {
                nowPage--;
                GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySE(SoundManager.SE.BUTTON_SELECT);
            }
        }
        //左スワイプ(ページ増)
        else if (touchStartPosition.x - touchPosition.x > 0)
        {
            if (nowPage < zukanPageMax)
            {
                nowPage++;
                GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySE(SoundManager.SE.BUTTON_SELECT);
            }
        }
    }

}
