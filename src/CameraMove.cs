/*
 * Drives a camera's local position and a fading Z-axis shake, both chosen by
 * EnemyManager.ENEMY_TYPE. OnIsShakeMove arms the shake with a type and a starting range. Update
 * rotates the camera along a sine wave whose amplitude shrinks each frame, and every frame it
 * eases the camera toward the current enemy type's goal, timed by GameManager.deltaTime.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour
{
    const float cameraMoveTime = 0.1f;
    
    public float moveRange1 = 10f;
    public float moveSpeed1 = 20f;
    public float timeRate1 = 0.99f;
    
    public float moveRange2 = 10f;
    public float moveSpeed2 = 20f;
    public float timeRate2 = 0.99f;
    
    public float moveRange3 = 10f;
    public float moveSpeed3 = 20f;
    public float timeRate3 = 0.99f;
    
    float rotationZ;
    float moveTime;
    bool isShakeMove;
    EnemyManager.ENEMY_TYPE shakeMoveType;
    float commonMoveRange;

    public Vector3 moveCamera1;
    public Vector3 moveCamera2;
    public Vector3 moveCamera3;

    float cameraMoveSpeed;
    Vector3 goalPosition;

	// Use this for initialization
	void Start ()
    {
	    
	}

    // Update is called once per frame
    void Update()
    {
        if(isShakeMove)
        {
            switch(shakeMoveType)
            {
                case EnemyManager.ENEMY_TYPE.NORMAL:
                    rotationZ = Mathf.Sin(moveTime * moveSpeed1) * commonMoveRange;
                    // The decay is per frame, not per second. A range of 10 with a rate of 0.99
                    // drops below 0.01 after about 688 frames, so the shake's length depends on
                    // frame rate.
                    commonMoveRange *= timeRate1;
                    break;
                case EnemyManager.ENEMY_TYPE.MIDDLE_BOSS:
                    rotationZ = Mathf.Sin(moveTime * moveSpeed2) * commonMoveRange;
                    commonMoveRange *= timeRate2;
                    break;
                case EnemyManager.ENEMY_TYPE.GREAT_BOSS:
                    rotationZ = Mathf.Sin(moveTime * moveSpeed3) * commonMoveRange;
                    commonMoveRange *= timeRate3;
                    break;
            }   

            moveTime += GameManager.deltaTime;
            transform.rotation = Quaternion.Euler(0, 0, rotationZ);

            if(Mathf.Abs(commonMoveRange) < 0.01f)
            {
                // Resetting to identity keeps the last sine sample from staying as a leftover
                // tilt.
                transform.rotation = Quaternion.identity;
                isShakeMove = false;
            }
        }


        //other enemyが表示された時に移動する
        Vector3 position = transform.localPosition;

        // An enemy type not listed here leaves goalPosition at its previous value.
        switch(ScriptManager.enemyManagerScript.GetEnemyType())
        {
            case EnemyManager.ENEMY_TYPE.NORMAL:
                goalPosition = moveCamera1;
                break;

            case EnemyManager.ENEMY_TYPE.MIDDLE_BOSS:
                goalPosition = moveCamera2;
                break;
            
            case EnemyManager.ENEMY_TYPE.GREAT_BOSS:
                goalPosition = moveCamera3;
                break;
        }

        // Speed is distance divided by 0.1, so each frame covers deltaTime/0.1 of the remaining
        // gap. With a 5-unit gap and a deltaTime of 0.02, the camera moves 1 unit. A deltaTime
        // above 0.1 overshoots the goal.
        cameraMoveSpeed = Vector3.Distance(goalPosition, position) / cameraMoveTime;

        Vector3 direction = goalPosition - position;
        direction.Normalize();
        position += direction * cameraMoveSpeed * GameManager.deltaTime;
        
        transform.localPosition = position;
    }


    public void OnIsShakeMove(EnemyManager.ENEMY_TYPE setType)
    {
        shakeMoveType = setType;
        isShakeMove = true;
        // Zeroing the clock and angle lets a new shake start cleanly, even while another is
        // running.
        moveTime = 0;
        rotationZ = 0;
        switch (shakeMoveType)
        {
            case EnemyManager.ENEMY_TYPE.NORMAL:
                commonMoveRange = moveRange1;
                break;
            case EnemyManager.ENEMY_TYPE.MIDDLE_BOSS:
                commonMoveRange = moveRange2;
                break;
            case EnemyManager.ENEMY_TYPE.GREAT_BOSS:
                commonMoveRange = moveRange3;
                break;
        }

    }
}
