/*
 * Animates one enemy sprite. Init records its rest height, and Update idles it and shakes it after
 * OnIsDamage. After OnIsDelete, Update fades and shrinks it, destroys it and asks EnemyManager for
 * the next enemy. The restart flag given to OnIsDelete decides the argument passed to CreateEnemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private const float damageMoveTimeMax = 0.15f;

    bool isDelete;

    EnemyManager.ENEMY_NAME enemyName;

    float moveTime;

    float basePositionY;

    bool isDamage;
    float damageMoveTime;
    float damageMoveCount;

    bool isReStart;

    // Use this for initialization
    void Start()
    {
    }

    public void Init(EnemyManager.ENEMY_NAME setEnemyName)
    {
        enemyName = setEnemyName;
        basePositionY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 newPosition = transform.position;

        if (isDelete)
        {
            Color newColor = GetComponent<SpriteRenderer>().color;
            // Alpha drops 1.5 per unit, so removal from full alpha takes about 0.67 units; the y
            // scale is multiplied by 0.85 each frame and stays positive, so the alpha check
            // normally ends it.
            newColor.a -= 1.5f * GameManager.deltaTime;
            GetComponent<SpriteRenderer>().color = newColor;

            Vector3 newLocalScale = transform.localScale;
            newLocalScale.y *= 0.85f;
            transform.localScale = newLocalScale;

            if (newColor.a <= 0 || newLocalScale.y <= 0)
            {
                DestroyImmediate(gameObject);

                if (isReStart)
                {
                    // A restart request passes false; a normal removal passes true.
                    GameObject.Find("EnemyManager").GetComponent<EnemyManager>().CreateEnemy(false);
                }
                else
                {
                    GameObject.Find("EnemyManager").GetComponent<EnemyManager>().CreateEnemy(true);
                }
            }

            return;
        }

        if (isDamage)
        {
            // For 0.15 units the y position jumps to a random offset within ±20 of rest every
            // 0.015 units, then snaps back.
            if (damageMoveTimeMax > damageMoveCount)
            {
                if (damageMoveTime > damageMoveTimeMax / 10)
                {
                    newPosition.y = basePositionY + Random.Range(-20f, 20f);

                    damageMoveTime = 0;
                }
            }
            else
            {
                newPosition.y = basePositionY;
                isDamage = false;
            }

            damageMoveCount += GameManager.deltaTime;
            damageMoveTime += GameManager.deltaTime;
        }
        else
        {
            // THIBI bobs ±15 and rocks ±2.5 degrees; other enemies only sway ±0.1 degree about y.
            switch (enemyName)
            {
                case EnemyManager.ENEMY_NAME.THIBI:
                    newPosition.y = basePositionY + (Mathf.Sin(moveTime * 4) * 15);
                    transform.rotation = Quaternion.Euler(
                        new Vector3(0, 0, Mathf.Sin(moveTime * 2) * 2.5f));
                    break;
                default:
                    transform.rotation = Quaternion.Euler(
                        new Vector3(0, Mathf.Sin(moveTime * 4) * 0.1f, 0));
                    break;
            }

            // z is pulled toward 0 at 0.4 per unit and snapped to 0 once within 0.04.
            if (newPosition.z > 0)
            {
                newPosition.z -= 0.4f * GameManager.deltaTime;
            }
            if (Mathf.Abs(newPosition.z) < 0.04f)
            {
                newPosition.z = 0;
            }
        }

        moveTime += GameManager.deltaTime;

        transform.position = newPosition;
    }

    public void OnIsDamage()
    {
        isDamage = true;

        damageMoveCount = 0;
    }

    public void OnIsDelete(bool setRestart = false)
    {
        isReStart = setRestart;
        isDelete = true;

        // Update stops setting rotation while deleting, so any idle tilt is cleared here.
        transform.rotation = Quaternion.identity;

        if (GameObject.Find("HelpManager") != null)
        {
            GameObject.Find("HelpManager").GetComponent<HelpManager>().OnIsDefault();
        }
    }

    public bool GetIsDelete()
    {
        return isDelete;
    }
}
