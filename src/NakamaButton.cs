/*
 * Drives one row of the character list: it shows a character's name, level, icons and costs, and
 * buys levels for that character. Init fills the row from the character and skill managers, then
 * calls Update so the state marks and gray overlays are right at once. Every frame, Update
 * refreshes those overlays, times the long press that opens the +1/+2 panel, and closes that panel
 * after 8 seconds. Each purchase spends money, adds levels and re-runs Init. Buttons tagged
 * "CharaLvUpButton" share a two-tap counter: any purchase or detail tap on one row zeroes the
 * counters of the others.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;


public class NakamaButton : MonoBehaviour
{
    /// <summary>
    /// Character index passed to every charaManager and skillManager lookup; 0 is treated as the
    /// leader.
    /// </summary>
    int id;
    /// <summary>
    /// isTap is set on pointer down; isLongTap becomes true once the press has been held past 0.8
    /// seconds. Both are cleared by ResetTapFlag.
    /// </summary>
    bool isTap;
    bool isLongTap;
    /// <summary>
    /// Seconds the pointer has been held, summed from GameManager.deltaTime.
    /// </summary>
    float longTapCount;

    public Text nameText;
    public Text lvText;
    public Text costText;
    public Text btnText;
    public Image buttonGray;
    public Image charaIcon;
    public Image listNodeBg;
    public Image weaponIcon;
    public Image skillIcon1;
    public Image skillIcon2;
    public Image skillIcon3;
    public GameObject skillIconGrpData;
    public Sprite readerBgSprite;
    public Sprite nakamaBgSprite1;
    public GameObject buttonPlusBg;
    public Image buttonGrayPlus1;
    public Image buttonGrayPlus2;
    public Text costTextPlus1;
    public Text costTextPlus2;
    public Image charaStateImage1;
    public Image charaStateImage2;
    /// <summary>
    /// Seconds the plus panel has been open. It returns to 0 only when the panel auto-closes.
    /// </summary>
    float buttonPlusDeleteCount;
    /// <summary>
    /// Taps on this row since the last reset. The second tap opens the plus panel.
    /// </summary>
    int tapCount;
    public Image lvNewIcon;
    public Image DetailNewIcon;

    /// <summary>
    /// Index 0 is used while the character is level 0, and index 1 after that.
    /// </summary>
    public Sprite[] nakamaButtonSprite;
    public Image button;

    // Start is called before the first frame update
    void Start()
    {
    }
    /// <summary>
    /// Re-run after every purchase, so each label and icon here must be safe to set again.
    /// </summary>
    public void Init(int setId)
    {
        id = setId;

        nameText.text = ScriptManager.charaManagerScript.GetCharaName(id);
        lvText.text = "Lv." + ScriptManager.charaManagerScript.GetCharaLv(id);
        charaIcon.sprite = ScriptManager.charaManagerScript.GetCharaIconSprite(id);

        // At level 0 the character is not yet owned, so the button gets the recruit label and
        // sprite 0. Any higher level shows the level-up label and sprite 1.
        if (ScriptManager.charaManagerScript.GetCharaLv(id) == 0)
        {
            btnText.text = "仲間にする";
            button.sprite = nakamaButtonSprite[0];
        }
        else
        {
            btnText.text = "レベルアップ";
            button.sprite = nakamaButtonSprite[1];
        }

        weaponIcon.sprite = ScriptManager.charaManagerScript.GetWeaponIconSprite(id);

        // Character 0 has no companion skills, so its whole skill icon group is removed and it
        // gets the leader background.
        if (id == 0)
        {
            Destroy(skillIconGrpData);
            listNodeBg.sprite = readerBgSprite;
        }
        else
        {
            // Characters without a third skill use the other background and lose their third icon.
            // The null check matters because Init runs again after each level-up, and once Unity
            // destroys the icon, the reference compares equal to null.
            if (ScriptManager.charaManagerScript.GetSkillType3(id) == SkillManager.SKILL_TYPE.NONE)
            {
                listNodeBg.sprite = nakamaBgSprite1;
                if (skillIcon3 != null)
                {
                    Destroy(skillIcon3.gameObject);
                }
            }
            else
            {
                skillIcon3.sprite = ScriptManager.skillManagerScript.GetNakamaSkillIcon(ScriptManager.charaManagerScript.GetSkillType3(id));
            }
            
            skillIcon1.sprite = ScriptManager.skillManagerScript.GetNakamaSkillIcon(ScriptManager.charaManagerScript.GetSkillType1(id));
            skillIcon2.sprite = ScriptManager.skillManagerScript.GetNakamaSkillIcon(ScriptManager.charaManagerScript.GetSkillType2(id));
        }

        // Refreshes the overlays right away instead of waiting a frame. This call also advances
        // the long-press and panel timers by one more deltaTime.
        Update();

        // At level 999 or above no purchase is offered, so all three cost labels show a dash line
        // instead of a price.
        if(ScriptManager.charaManagerScript.GetCharaLv(id) >= 999)
        {
            costText.text = "ーーーーーーーーーーーーーー";
            costTextPlus1.text = "ーーーーーーーーーーーーーー";
            costTextPlus2.text = "ーーーーーーーーーーーーーー";
        }
        else
        {
            // "N0" adds group separators and drops decimals under the current culture, so 12345
            // becomes "12,345".
            costText.text = ScriptManager.charaManagerScript.GetBuyCostList(id).ToString("N0");
            costTextPlus1.text = ScriptManager.charaManagerScript.GetBuyCostListPlus1(id).ToString("N0");
            costTextPlus2.text = ScriptManager.charaManagerScript.GetBuyCostListPlus2(id).ToString("N0");
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        // A dead character shows both state images. A level-0 character shows only the first, and
        // any other character shows neither.
        if (ScriptManager.charaManagerScript.GetIsDie(id))
        {
            charaStateImage2.enabled = true;
            charaStateImage1.enabled = true;
        }
        else if (ScriptManager.charaManagerScript.GetCharaLv(id) == 0)
        {
            charaStateImage1.enabled = true;
            charaStateImage2.enabled = false;
        }
        else
        {
            charaStateImage2.enabled = false;
            charaStateImage1.enabled = false;
        }

        // The check runs before the add, so the panel opens on the first frame after the held time
        // passes 0.8 seconds. isLongTap stops the count and keeps the panel from reopening during
        // the same press.
        if (isTap && !isLongTap)
        {
            if(longTapCount > 0.8f)
            {
                isLongTap = true;
                Debug.Log("長押し");
                buttonPlusBg.SetActive(true);
            }
            longTapCount += GameManager.deltaTime;
        }
        if (buttonPlusBg.activeSelf)
        {
            buttonPlusDeleteCount += GameManager.deltaTime;
            // Closes the panel 8 seconds after it opened and zeroes the timer so the next opening
            // starts fresh.
            if (buttonPlusDeleteCount > 8f)
            {
                buttonPlusBg.SetActive(false);
                buttonPlusDeleteCount = 0f;
            }

            // Each plus button stays gray unless three things hold: the level is under 999, its
            // own cost fits the current money, and the character is alive.
            if (ScriptManager.charaManagerScript.GetCharaLv(id) < 999 &&
                ScriptManager.charaManagerScript.GetBuyCostListPlus1(id) <= ScriptManager.gameManagerScript.GetNowMoney() &&
                !ScriptManager.charaManagerScript.GetIsDie(id))
            {
                buttonGrayPlus1.enabled = false;
            }
            else
            {
                buttonGrayPlus1.enabled = true;
            }

            if (ScriptManager.charaManagerScript.GetCharaLv(id) < 999 &&
                ScriptManager.charaManagerScript.GetBuyCostListPlus2(id) <= ScriptManager.gameManagerScript.GetNowMoney() &&
                !ScriptManager.charaManagerScript.GetIsDie(id))
            {
                buttonGrayPlus2.enabled = false;
            }
            else
            {
                buttonGrayPlus2.enabled = true;
            }
        }

        // The same rule applies to the normal button. The level icon appears only when a level-0
        // character is affordable, so it marks a recruit that can be bought now.
        if (ScriptManager.charaManagerScript.GetCharaLv(id) < 999 &&
            ScriptManager.charaManagerScript.GetBuyCostList(id) <= ScriptManager.gameManagerScript.GetNowMoney() &&
            !ScriptManager.charaManagerScript.GetIsDie(id))
        {
            buttonGray.enabled = false;
            if (ScriptManager.charaManagerScript.GetCharaLv(id) == 0)
            {
                lvNewIcon.enabled = true;
            }
            else
            {
                lvNewIcon.enabled = false;
            }
        }
        else
        {
            buttonGray.enabled = true;
            lvNewIcon.enabled = false;
        }

        // The detail icon is cleared every frame, then lit if any skill check passes. The leader
        // and dead characters never show it.
        DetailNewIcon.enabled = false;
        if (!ScriptManager.charaManagerScript.GetIsDie(id) && id != 0)
        {
            // A skill qualifies when it exists and is still locked. The level of the character
            // returned by GetNakamaLimitCharaId must reach the skill's level limit, and its
            // diamond cost must fit the current diamonds. Skills 2 and 3 repeat this check.
            if (ScriptManager.charaManagerScript.GetSkillType1(id) != SkillManager.SKILL_TYPE.NONE &&
                !ScriptManager.skillManagerScript.GetNakamaIsUnLock(ScriptManager.charaManagerScript.GetSkillType1(id)) &&
                ScriptManager.skillManagerScript.GetNakamaLimitCharaLv(ScriptManager.charaManagerScript.GetSkillType1(id)) <=
                ScriptManager.charaManagerScript.GetCharaLv(ScriptManager.skillManagerScript.GetNakamaLimitCharaId(ScriptManager.charaManagerScript.GetSkillType1(id))) &&
                ScriptManager.skillManagerScript.GetNakamaCost(ScriptManager.charaManagerScript.GetSkillType1(id)) <=
                ScriptManager.gameManagerScript.GetNowDiamond())
            {
                DetailNewIcon.enabled = true;
            }
            if (ScriptManager.charaManagerScript.GetSkillType2(id) != SkillManager.SKILL_TYPE.NONE &&
                !ScriptManager.skillManagerScript.GetNakamaIsUnLock(ScriptManager.charaManagerScript.GetSkillType2(id)) &&
                ScriptManager.skillManagerScript.GetNakamaLimitCharaLv(ScriptManager.charaManagerScript.GetSkillType2(id)) <=
                ScriptManager.charaManagerScript.GetCharaLv(ScriptManager.skillManagerScript.GetNakamaLimitCharaId(ScriptManager.charaManagerScript.GetSkillType2(id))) &&
                ScriptManager.skillManagerScript.GetNakamaCost(ScriptManager.charaManagerScript.GetSkillType2(id)) <=
                ScriptManager.gameManagerScript.GetNowDiamond())
            {
                DetailNewIcon.enabled = true;
            }
            if (ScriptManager.charaManagerScript.GetSkillType3(id) != SkillManager.SKILL_TYPE.NONE &&
                !ScriptManager.skillManagerScript.GetNakamaIsUnLock(ScriptManager.charaManagerScript.GetSkillType3(id)) &&
                ScriptManager.skillManagerScript.GetNakamaLimitCharaLv(ScriptManager.charaManagerScript.GetSkillType3(id)) <=
                ScriptManager.charaManagerScript.GetCharaLv(ScriptManager.skillManagerScript.GetNakamaLimitCharaId(ScriptManager.charaManagerScript.GetSkillType3(id))) &&
                ScriptManager.skillManagerScript.GetNakamaCost(ScriptManager.charaManagerScript.GetSkillType3(id)) <=
                ScriptManager.gameManagerScript.GetNowDiamond())
            {
                DetailNewIcon.enabled = true;
            }
        }
    }

    public void TapPointerDown()
    {
        isTap = true;
    }

    public void TapPointerClick()
    {
        // A release that ends a long press only opens the panel. The normal purchase is skipped.
        if (!isLongTap)
        {
            Debug.Log("Tap");
            //ボタンが押されたら金を減らしてレベルアップ
            ScriptManager.gameManagerScript.AddNowMoney(-ScriptManager.charaManagerScript.GetBuyCostList(id));
            ScriptManager.charaManagerScript.AddCharaLv(id);
            ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
            // Re-running Init shows the new level, button label and next costs.
            Init(id);

            tapCount++;
            // Every second tap on the same row opens the plus panel and restarts the count.
            if(tapCount >= 2)
            {
                buttonPlusBg.SetActive(true);
                tapCount = 0;
            }

            // Zeroes the counters of the other rows so two taps must land on the same row to open
            // its panel. Every object with this tag must carry a NakamaButton, or GetComponent
            // returns null and the call throws.
            GameObject[] gObj = GameObject.FindGameObjectsWithTag("CharaLvUpButton");

            foreach (GameObject gb in gObj)
            {
                if(gb != gameObject)
                {
                    gb.GetComponent<NakamaButton>().ResetTapCount();
                }
            }
        }
        // Clears the press state on every release, including after a long press.
        ResetTapFlag();
    }

    public int GetId()
    {
        return id;
    }
    /// <summary>
    /// A single purchase like a normal tap, but the tap counter and the other rows are left
    /// untouched.
    /// </summary>
    public void TutorialTap()
    {
        //ボタンが押されたら金を減らしてレベルアップ
        ScriptManager.gameManagerScript.AddNowMoney(-ScriptManager.charaManagerScript.GetBuyCostList(id));
        ScriptManager.charaManagerScript.AddCharaLv(id);
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
        Init(id);

        
    }
    /// <summary>
    /// Deducts the Plus1 cost once, then adds one level per count returned by GetLongPresslvUp1. If
    /// that count is 10, one charge buys 10 AddCharaLv calls.
    /// </summary>
    public void TapLvUpPlus1()
    {
        //ボタンが押されたら金を減らしてレベルアップ
        ScriptManager.gameManagerScript.AddNowMoney(-ScriptManager.charaManagerScript.GetBuyCostListPlus1(id));
        for (int i = 0; i < ScriptManager.charaManagerScript.GetLongPresslvUp1(); i++)
        {
            ScriptManager.charaManagerScript.AddCharaLv(id);
        }
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
        Init(id);
        // Zeroes this row's counter and the other rows' counters, so the next single tap starts a
        // new pair.
        tapCount = 0;

        GameObject[] gObj = GameObject.FindGameObjectsWithTag("CharaLvUpButton");

        foreach (GameObject gb in gObj)
        {
            if (gb != gameObject)
            {
                gb.GetComponent<NakamaButton>().ResetTapCount();
            }
        }
    }
    /// <summary>
    /// Same as TapLvUpPlus1, but with the Plus2 cost and GetLongPresslvUp2 as the level count.
    /// </summary>
    public void TapLvUpPlus2()
    {
        //ボタンが押されたら金を減らしてレベルアップ
        ScriptManager.gameManagerScript.AddNowMoney(-ScriptManager.charaManagerScript.GetBuyCostListPlus2(id));
        for (int i = 0; i < ScriptManager.charaManagerScript.GetLongPresslvUp2(); i++)
        {
            ScriptManager.charaManagerScript.AddCharaLv(id);
        }
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
        Init(id);
        tapCount = 0;

        GameObject[] gObj = GameObject.FindGameObjectsWithTag("CharaLvUpButton");

        foreach (GameObject gb in gObj)
        {
            if (gb != gameObject)
            {
                gb.GetComponent<NakamaButton>().ResetTapCount();
            }
        }
    }
    /// <summary>
    /// Moving the pointer off the row cancels the press, so the long-press timer starts again from
    /// zero.
    /// </summary>
    public void TapPointerExit()
    {
        ResetTapFlag();
    }

    void ResetTapFlag()
    {
        isLongTap = false;
        isTap = false;
        longTapCount = 0f;
    }

    public void NoTap()
    {
            // Finds the GameManager by object name and asks it to create its text through
            // CreateTarineText.
            GameObject.Find("GameManager").GetComponent<GameManager>().CreateTarineText();
    }

    /// <summary>
    /// Opens the detail view for this character and zeroes all tap counters, the same as a purchase
    /// does.
    /// </summary>
    public void TapCharaDetail()
    {
        ScriptManager.charaManagerScript.CreateCharaDetail(id);
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_SELECT);

        tapCount = 0;
        GameObject[] gObj = GameObject.FindGameObjectsWithTag("CharaLvUpButton");

        foreach (GameObject gb in gObj)
        {
            if (gb != gameObject)
            {
                gb.GetComponent<NakamaButton>().ResetTapCount();
            }
        }
    }

    public void ResetTapCount()
    {
        tapCount = 0;
    }
}
