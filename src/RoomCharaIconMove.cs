/*
 * Slides a character icon left or right by one 146-unit step for each arrow tap, easing toward its
 * goal and wrapping at the edges. Each tap moves only the goal; Update moves the icon there over
 * the following frames.
 */
using UnityEngine;
using UnityEngine.UI;


public class RoomCharaIconMove : MonoBehaviour
{
    /// <summary>
    /// One step between icon slots. The distance from -584 to 1022 is 1606, which is eleven steps.
    /// </summary>
    private const float moveRangeX = 146f;

    private const float leftMaxPositionX = -584f;
    private const float rightMaxPositionX = 1022f;

    private float moveSpeed;
    private bool isMove;
    public int charaIndex;

    public Image charaImage;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < ScriptManager.charaManagerScript.GetCharaMax(); i++)
        {
            // Picks the sprite from the slot whose character id equals charaIndex.
            if(ScriptManager.charaManagerScript.GetCharaId(i) == charaIndex)
            {
                charaImage.sprite = GameObject.Find("CharaManager").GetComponent<CharaManager>().GetCharaIconSprite(i);
                break;
            }
        }
        goalPosition = transform.localPosition;
    }
    Vector2 newPosition = Vector3.zero;
    private Vector2 goalPosition = Vector2.zero;
    // Update is called once per frame
    void Update()
    {
        // Converting to Vector2 drops z, so writing the position back at the end sets z to 0.
        newPosition = transform.localPosition;

        if (isMove)
        {
            // Speed is the remaining distance divided by 0.1, so each frame covers deltaTime/0.1
            // of what is left. With deltaTime 0.016, that is 16% per frame.
            moveSpeed = Vector2.Distance(goalPosition, newPosition) / 0.1f;

            Vector2 v = goalPosition - newPosition;
            v.Normalize();

            newPosition += v * moveSpeed * GameManager.deltaTime;

            // Within 5 units the icon snaps to the goal. Past the right limit it jumps to the left
            // limit, so 1022 plus 146 becomes -584, and the left edge mirrors this.
            if(Vector2.Distance(newPosition, goalPosition) < 5f)
            {
                newPosition = goalPosition;

                if(newPosition.x > rightMaxPositionX)
                {
                    newPosition = new Vector2(leftMaxPositionX, 65f);
                    goalPosition.x = leftMaxPositionX;
                }
                else if(newPosition.x < leftMaxPositionX)
                {
                    newPosition = new Vector2(rightMaxPositionX, 65f);
                    goalPosition.x = rightMaxPositionX;
                }

                isMove = false;
            }
        }
        transform.localPosition = newPosition;
    }
    public void TapLeftArrow()
    {
        if (!isMove)
        {
            // Only the icon with charaIndex 0 updates the menu's index, so the index changes once
            // per tap and not once per icon.
            if (charaIndex == 0)
            {
                GameObject.Find("GantzRoomMenu(Clone)").GetComponent<GantzRoomMenu>().AddNowCharaIndex(-1);
            }

            goalPosition.x = goalPosition.x + moveRangeX;
            isMove = true;
        }
    }
    public void TapRightArrow()
    {
        if (!isMove)
        {
            if (charaIndex == 0)
            {
                GameObject.Find("GantzRoomMenu(Clone)").GetComponent<GantzRoomMenu>().AddNowCharaIndex(1);
            }
            goalPosition.x = goalPosition.x - moveRangeX;
            isMove = true;
        }
    }
}
