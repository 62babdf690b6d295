/*
 * Drives one party character's sprite each frame from its index and animation state. A dying
 * character pulses a red tint, and open menu windows freeze it. Index 0 plays wait or attack
 * frames with tap chaining, index 2 moves by position instead of changing frames, and other
 * indices play frames and land a hit on a set frame. Damage goes through Attack, which subtracts
 * the character's strength from the enemy through the shared ScriptManager references and spawns a
 * weapon-specific hit effect. Outside code starts attacks through SetAnimState, which also lands a
 * pending hit when an attack ends early, and SetRevival clears the death tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaMove : MonoBehaviour
{

    public CharaManager charaManagerSript;
    /// <summary>
    /// Selects the branch in Update: 0 and 2 get special handling, and every other value uses the
    /// level-gated frame animation and AttackMove.
    /// </summary>
    public int charaIndex;

    public SpriteRenderer spriteRender;
    public ANIM_STATE animState;
    public Sprite[] waitAnimSprite;
    public Sprite[] attackAnimSprite;

    public float waitAnimSpeed = 6.0f;
    public float attackAnimSpeed = 6.0f;

    /// <summary>
    /// Time since the current state started, in GameManager.deltaTime units; multiplied by a speed
    /// it gives the frame index, and it is reset by SetAnimState and on each wait loop.
    /// </summary>
    float animTime;
    /// <summary>
    /// Free-running clock used only by SuzukiMove for the idle bob.
    /// </summary>
    float suzukiMoveTime;

    /// <summary>
    /// Rest position, captured in Start only for index 2; SuzukiMove bobs around it and snaps back
    /// to it after a charge.
    /// </summary>
    Vector3 basePosition = Vector3.zero;
    /// <summary>
    /// Velocity that SuzukiMove adds to the position each frame; SetAnimState sets x to -600 for
    /// index 2, and the attack case accelerates it back.
    /// </summary>
    Vector3 movePower = Vector3.zero;

    /// <summary>
    /// Stops damage from being dealt twice in one attack cycle; set by Attack and by the early-end
    /// path in SetAnimState, cleared at the end of SetAnimState.
    /// </summary>
    bool isAttack = false;
    /// <summary>
    /// Attack frame number at which AttackMove calls Attack.
    /// </summary>
    public int attackIndex;

    public GameObject attackEffectPrefab;

    /// <summary>
    /// Set for the player when an attack is requested during an attack, so the running attack loops
    /// back instead of ending.
    /// </summary>
    bool isPlayerTap = false;
    /// <summary>
    /// Player's current attack frame as a float, kept so SetAnimState can check whether a tap is
    /// accepted.
    /// </summary>
    float playerAnimIndex;

    public SoundManager.SE playWeaponSe;

    public Sprite[] waitAnimChangeSprite;
    public Sprite[] attackAnimChangeSprite;

    public float waitAnimChangeSpeed = 6.0f;
    public float attackAnimChangeSpeed = 6.0f;

    /// <summary>
    /// Per-frame duration used in the wait-speed threshold; with 10 wait frames and 0.1 the
    /// threshold is 1.0.
    /// </summary>
    public float oneSecond = 0.1f;

    /// <summary>
    /// -1 means the hit for the current attack has not fired yet; AttackMove sets it when the hit
    /// fires and the wait state resets it.
    /// </summary>
    int prevAttackIndex = -1;

    /// <summary>
    /// Alpha of the red death tint, moved between about 0.05 and 0.4 by Update.
    /// </summary>
    public float colorAlpha = 0.1f;
    /// <summary>
    /// Direction of the tint pulse: true fades out, false fades in.
    /// </summary>
    bool isColor = false;

    /// <summary>
    /// アニメーションステート
    /// </summary>
    public enum ANIM_STATE
    {
        WAIT,
        ATTACK,
        DEATH,
    }

    // Use this for initialization
    void Start()
    {
        // Only index 2 moves by position, so only it needs a rest position.
        if (charaIndex == 2)
        {
            basePosition = gameObject.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A dying character only pulses its tint and skips everything else, including the window
        // check below, so the pulse keeps running while windows are open.
        if (ScriptManager.charaManagerScript.GetIsDie(charaIndex))
        {
            spriteRender.color = new Color(255, 0, 0, colorAlpha);

            // Alpha changes by 0.1 per deltaTime unit, so rising from the initial 0.1 it passes
            // 0.4 after about 3 units, then falls until below 0.05.
            if (isColor)
            {
                colorAlpha -= 0.1f * GameManager.deltaTime;
                if (colorAlpha < 0.05f)
                {
                    isColor = false;
                }
            }
            else
            {
                colorAlpha += 0.1f * GameManager.deltaTime;
                if (colorAlpha > 0.4f)
                {
                    isColor = true;
                }
            }
            return;
        }
        // While any of these windows or panels is found in the scene, animation, movement and hits
        // pause, and animTime does not advance.
        if (GameObject.Find("reviewBossWindow(Clone)") != null ||
        　  GameObject.Find("TwitterBossWindow(Clone)") != null ||
        　  GameObject.Find("ReaderDetailWindow(Clone)") != null ||
        　  GameObject.Find("NakamaDetailWindow(Clone)") != null ||
        　  GameObject.Find("GantzRoomMenu(Clone)") != null ||
        　  GameObject.Find("StatusMenu(Clone)") != null ||
        　  GameObject.Find("ShopDetail1(Clone)") != null ||
        　  GameObject.Find("ShopDetail2(Clone)") != null ||
        　  GameObject.Find("ShopDetail3(Clone)") != null ||
        　  GameObject.Find("BackKeyPanel") != null ||
        　  GameObject.Find("AdsBossWindow(Clone)") != null ||
        　  GameObject.Find("AdsMainWindow(Clone)") != null)
        {
            return;
        }

        // Companions are shown only once their level is above 0, but they keep animating while
        // hidden.
        if (charaIndex != 0)
        {
            if (charaManagerSript.GetCharaLv(charaIndex) > 0)
            {
                spriteRender.enabled = true;
            }
            else
            {
                spriteRender.enabled = false;
            }
        }
        else
        {
            // The player is always shown and never calls Attack here; its frames only animate.
            switch (animState)
            {
                case ANIM_STATE.WAIT:

                    if (ScriptManager.charaManagerScript.GetCostumeChange(0))
                    {
                        // Frame index is time times speed: at speed 6 and animTime 0.5 it shows
                        // frame 3, and once it reaches the frame count both values reset to 0 to
                        // loop.
                        float animIndexChange = animTime * waitAnimChangeSpeed;
                        if (animIndexChange >= waitAnimChangeSprite.Length)
                        {
                            animIndexChange = 0;
                            animTime = 0;
                        }

                        spriteRender.sprite = waitAnimChangeSprite[(int)animIndexChange];
                    }
                    else
                    {
                        float animIndex = animTime * waitAnimSpeed;
                        if (animIndex >= waitAnimSprite.Length)
                        {
                            animIndex = 0;
                            animTime = 0;
                        }

                        spriteRender.sprite = waitAnimSprite[(int)animIndex];
                    }
                    
                    break;
                case ANIM_STATE.ATTACK:

                    // The attack plays once and returns to WAIT after its last frame.
                    if (ScriptManager.charaManagerScript.GetCostumeChange(0))
                    {
                        playerAnimIndex = animTime * attackAnimChangeSpeed;

                        if (playerAnimIndex < attackAnimChangeSprite.Length)
                        {
                            spriteRender.sprite = attackAnimChangeSprite[(int)playerAnimIndex];

                            // A queued tap is used up at frame 19 by rewinding animTime to 0.15,
                            // which at speed 6 is index 0.9, so the attack restarts from frame 0
                            // without passing through WAIT.
                            if (isPlayerTap)
                            {
                                if ((int)playerAnimIndex >= 19)
                                {
                                    animTime = 0.15f;
                                    isPlayerTap = false;
                                }
                            }
                        }
                        else
                        {
                            SetAnimState(ANIM_STATE.WAIT);
                            isPlayerTap = false;
                        }
                    }
                    else
                    {
                        // Same as the costume branch above, but with the normal attack frames and
                        // speed.
                        playerAnimIndex = animTime * attackAnimSpeed;
						
                        if (playerAnimIndex < attackAnimSprite.Length)
                        {
                            spriteRender.sprite = attackAnimSprite[(int)playerAnimIndex];

                            if (isPlayerTap)
                            {
                                if ((int)playerAnimIndex >= 19)
                                {
                                    animTime = 0.15f;
                                    isPlayerTap = false;
                                }
                            }
                        }
                        else
                        {
                            SetAnimState(ANIM_STATE.WAIT);
                            isPlayerTap = false;
                        }
                    }
                    break;
            }

            // Time advances only after the frame is chosen, so the first frame after a state
            // change shows frame 0.
            animTime += GameManager.deltaTime;
            return;
        }

        // Index 2 is shown or hidden by the level check above, but it moves instead of changing
        // frames.
        if (charaIndex == 2)
        {
            SuzukiMove();
            return;
        }

        switch (animState)
        {
            case ANIM_STATE.WAIT:
                // Clearing this here lets the next attack fire its hit again.
                prevAttackIndex = -1;

                // A character without wait frames keeps its current sprite.
                if (waitAnimSprite.Length != 0)
                {
                    if (ScriptManager.charaManagerScript.GetCostumeChange(charaIndex))
                    {
                        float changeSpeed = waitAnimChangeSpeed;
                        // Wait frames play 1.5 times faster when the summed attack speed is below
                        // frames × oneSecond; with 10 frames and 0.1 the threshold is 1.0, so a
                        // value of 0.8 runs at 9 instead of 6.
                        if (charaManagerSript.GetSumAttackSpeed(charaIndex) < waitAnimChangeSprite.Length * oneSecond)
                        {
                            changeSpeed = waitAnimChangeSpeed * 1.5f;
                        }

                        float animIndexChange = animTime * changeSpeed;
                        if (animIndexChange >= waitAnimChangeSprite.Length)
                        {
                            animIndexChange = 0;
                            animTime = 0;
                        }

                        spriteRender.sprite = waitAnimChangeSprite[(int)animIndexChange];
                    }
                    else
                    {
                        float speed = waitAnimSpeed;
                        if (charaManagerSript.GetSumAttackSpeed(charaIndex) < waitAnimSprite.Length * oneSecond)
                        {
                            speed = waitAnimSpeed * 1.5f;
                        }

                        float animIndex = animTime * speed;
                        if (animIndex >= waitAnimSprite.Length)
                        {
                            animIndex = 0;
                            animTime = 0;
                        }

                        spriteRender.sprite = waitAnimSprite[(int)animIndex];
                    }
                }
                break;
            // AttackMove picks the frame and fires the hit.
            case ANIM_STATE.ATTACK:
                AttackMove();
                break;
        }

        animTime += GameManager.deltaTime;
    }

    /// <summary>
    /// Plays one attack cycle. It picks the costume or normal frame set and runs it 1.5 times
    /// faster when the summed attack speed is below the frame count × 0.1. It fires Attack once
    /// when the frame index reaches attackIndex and returns to WAIT after the last frame.
    /// </summary>
    void AttackMove()
    {
        if (attackAnimSprite.Length != 0)
        {
            if (ScriptManager.charaManagerScript.GetCostumeChange(charaIndex))
            {
                if (charaManagerSript.GetSumAttackSpeed(charaIndex) < attackAnimChangeSprite.Length * 0.1f)
                {
                    float animIndex = animTime * (attackAnimChangeSpeed * 1.5f);

                    if (animIndex < attackAnimChangeSprite.Length)
                    {
                        spriteRender.sprite = attackAnimChangeSprite[(int)animIndex];

                        // prevAttackIndex stops this from firing again on later frames of the same
                        // cycle; with speed 6 and attackIndex 4 the hit lands once animTime
                        // reaches about 0.67.
                        if ((int)animIndex >= attackIndex && prevAttackIndex == -1)
                        {
                            prevAttackIndex = attackIndex;
                            Attack();
                        }
                    }
                    else
                    {
                        // Leaving through SetAnimState still deals the hit if attackIndex was
                        // never reached, for example when attackIndex is past the last frame.
                        SetAnimState(ANIM_STATE.WAIT);
                    }
                }
                else
                {
                    float animIndex = animTime * attackAnimChangeSpeed;

                    if (animIndex < attackAnimChangeSprite.Length)
                    {
                        spriteRender.sprite = attackAnimChangeSprite[(int)animIndex];

                        if ((int)animIndex >= attackIndex && prevAttackIndex == -1)
                        {
                            prevAttackIndex = attackIndex;
                            Attack();
                        }
                    }
                    else
                    {
                        SetAnimState(ANIM_STATE.WAIT);
                    }
                }
            }
            else
            {
                if (charaManagerSript.GetSumAttackSpeed(charaIndex) < attackAnimSprite.Length * 0.1f)
                {
                    float animIndex = animTime * (attackAnimSpeed * 1.5f);

                    if (animIndex < attackAnimSprite.Length)
                    {
                        spriteRender.sprite = attackAnimSprite[(int)animIndex];

                        if ((int)animIndex >= attackIndex && prevAttackIndex == -1)
                        {
                            prevAttackIndex = attackIndex;
                            Attack();
                        }
                    }
                    else
                    {
                        SetAnimState(ANIM_STATE.WAIT);
                    }
                }
                else
                {
                    float animIndex = animTime * attackAnimSpeed;

                    if (animIndex < attackAnimSprite.Length)
                    {
                        spriteRender.sprite = attackAnimSprite[(int)animIndex];

                        if ((int)animIndex >= attackIndex && prevAttackIndex == -1)
                        {
                            prevAttackIndex = attackIndex;
                            Attack();
                        }
                    }
                    else
                    {
                        SetAnimState(ANIM_STATE.WAIT);
                    }
                }
            }

        }
        else
        {
            // With no attack frames the state ends at once, and SetAnimState then deals the hit
            // because isAttack is still false.
            SetAnimState(ANIM_STATE.WAIT);
        }
    }

    /// <summary>
    /// Moves index 2 instead of animating it. In WAIT it bobs 5 units up and down around the rest
    /// height. In ATTACK it starts with x velocity -600 from SetAnimState, accelerates by 9000 per
    /// unit, and hits when it passes back beyond the rest x.
    /// </summary>
    void SuzukiMove()
    {
        Vector3 newCharaPosition = gameObject.transform.position;

        switch (animState)
        {
            case ANIM_STATE.WAIT:
                newCharaPosition.y = basePosition.y + Mathf.Sin(suzukiMoveTime * 4) * 5;
                break;
            case ANIM_STATE.ATTACK:
                // Position follows x(t) ≈ -600t + 4500t², so it backs off about 20 units, turns at
                // t ≈ 0.067 and passes the rest point at t ≈ 0.133.
                movePower.x += 9000 * GameManager.deltaTime;

                if (newCharaPosition.x > basePosition.x)
                {
                    Attack();
                    newCharaPosition = basePosition;
                    // The state is set directly rather than through SetAnimState, so isAttack
                    // stays true and the next SetAnimState call does not deal a second hit.
                    animState = ANIM_STATE.WAIT;
                    movePower = Vector3.zero;
                }
                break;
        }

        newCharaPosition += movePower * GameManager.deltaTime;
        gameObject.transform.position = newCharaPosition;

        suzukiMoveTime += GameManager.deltaTime;
    }

    /// <summary>
    /// Spawns a hit effect chosen by the weapon sound, at (0, 100) shifted by up to 50 units in x
    /// and y; weapon sounds not listed spawn nothing.
    /// </summary>
    void CreateEffect()
    {
        effectManager effectManagerScript = GameObject.Find("effectManager").GetComponent<effectManager>();

        //攻撃エフェクト位置
        Vector3 attackEffectPosition = new Vector3(0, 100, 0);

        //乱数エフェクト位置
        Vector3 effectRandomPosition = new Vector3(Random.Range(-50f, 50f), Random.Range(-50f, 50f), 0);

        attackEffectPosition = attackEffectPosition + effectRandomPosition;

        switch (playWeaponSe)
        {
            case SoundManager.SE.GANTZ_SWORD:
                effectManagerScript.CreateEffect(effectManager.EFFECTLIST.HIT01, attackEffectPosition, Vector3.zero);
                break;
            case SoundManager.SE.X_GUN:
            case SoundManager.SE.Y_GUN:
            case SoundManager.SE.SHOT_GUN:
            case SoundManager.SE.Z_GUN:
                effectManagerScript.CreateEffect(effectManager.EFFECTLIST.HIT03, attackEffectPosition, Vector3.zero);
                break;
            case SoundManager.SE.HANDS_ATTACK:
            case SoundManager.SE.BIKE_ATTACK:
                effectManagerScript.CreateEffect(effectManager.EFFECTLIST.HIT02, attackEffectPosition, Vector3.zero);
                break;
        }
    }

    /// <summary>
    /// Deals the character's summed strength to the current enemy once per cycle; the sound and
    /// effect play only if enemy prefab data is still present after the damage.
    /// </summary>
    void Attack()
    {
        if (!isAttack)
        {
            ScriptManager.enemyManagerScript.NakamaSubEnemyLife(ScriptManager.charaManagerScript.GetNakamaSumStr(charaIndex));
            if (ScriptManager.enemyManagerScript.GetEnemyPrefabData() != null)
            {
                ScriptManager.soundManagerScript.PlaySE(playWeaponSe);
                CreateEffect();
            }

            isAttack = true;
        }
    }

    /// <summary>
    /// For the player, a repeated ATTACK request during an attack does not restart it: it queues a
    /// tap if the frame index is 0 to 49, then returns without touching animTime. For other
    /// characters, leaving an ATTACK whose hit never landed deals that hit now, so each cycle
    /// damages once. The state then switches, time resets to 0 and isAttack clears.
    /// </summary>
    public void SetAnimState(ANIM_STATE setState)
    {
        if (charaIndex == 0)
        {
            if (animState == ANIM_STATE.ATTACK && setState == ANIM_STATE.ATTACK)
            {
                if ((int)playerAnimIndex >= 0 && (int)playerAnimIndex <= 49)
                {
                    isPlayerTap = true;
                }
                return;
            }
        }
        else
        {
            if (!isAttack && animState == ANIM_STATE.ATTACK)
            {
                ScriptManager.enemyManagerScript.NakamaSubEnemyLife(ScriptManager.charaManagerScript.GetNakamaSumStr(charaIndex));

                if (ScriptManager.enemyManagerScript.GetEnemyPrefabData() != null)
                {
                    ScriptManager.soundManagerScript.PlaySE(playWeaponSe);
                    CreateEffect();
                }

                isAttack = true;
            }
        }

        if (charaIndex == 2)
        {
            // Index 2 gets its backward start velocity on every state change, and SuzukiMove's
            // ATTACK case turns it into a charge.
            movePower.x = -600;
        }

        animState = setState;
        animTime = 0.0f;
        isAttack = false;
    }

    /// <summary>
    /// Undoes the red tint that Update applies while the character is dying.
    /// </summary>
    public void SetRevival()
    {
        spriteRender.color = new Color(1, 1, 1, 1);
    }
}
