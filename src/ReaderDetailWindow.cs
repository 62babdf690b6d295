/*
 * Fills the leader's detail window, always reading character 0. Init must run before
 * TapCostumeChangeButton, because that is where the manager references are looked up. Init writes
 * skill levels, strength, description, weapon and skill texts, and removes the costume button if
 * no costume was bought. The costume button flips the costume flag, runs Init again and refreshes
 * the leader menu.
 */
using UnityEngine.UI;
using UnityEngine;

public class ReaderDetailWindow : MonoBehaviour
{
    public Text[] skillInfoText;
    public Text[] skillLvText;
    public Text charaLvText;
    public Text charaStrText;
    public Text charaDetailText;
    public Text weaponText;
    public Text weaponStrText;
    SkillManager skillManagerScript;
    CharaManager charaManagerScript;
    public GameObject costumeChangeButton;
    public Image charaIcon;

    public void Init()
    {
        skillManagerScript = GameObject.Find("SkillManager").GetComponent<SkillManager>();
        charaManagerScript = GameObject.Find("CharaManager").GetComponent<CharaManager>();

        charaIcon.sprite = ScriptManager.charaManagerScript.GetCharaIconSprite(0);

        // skillLvText must have at least GetReaderSkillMax entries. A skill at or above its level
        // cap shows "Lv.Max" instead of a number.
        for (int i = 0; i < skillManagerScript.GetReaderSkillMax(); i++)
        {
            if(ScriptManager.skillManagerScript.GetReaderSkillLv(i) >= ScriptManager.skillManagerScript.GetReaderLvMax(i))
            {
                skillLvText[i].text = "Lv.Max";
            }
            else
            {
                skillLvText[i].text = "Lv." + skillManagerScript.GetReaderSkillLv(i);
            }
        }

        charaLvText.text = "Lv." + charaManagerScript.GetCharaLv(0);
        charaStrText.text = charaManagerScript.GetPlayerSumStr().ToString("N0") + "/ダメージ";
        charaDetailText.text = charaManagerScript.GetCharaDetailText(0);

        for (int i = 0; i < skillInfoText.Length; i++)
        {
            skillInfoText[i].text = skillManagerScript.GetReaderInfoText(i);
        }

        // Weapon levels 0 and 1 show the bare name. Higher levels add level minus one, so level 3
        // shows "+2".
        if(charaManagerScript.GetWeaponLv(0) == 0 || charaManagerScript.GetWeaponLv(0) == 1)
        {
            weaponText.text = charaManagerScript.GetWeaponName(0);
        }
        else
        {
            weaponText.text = charaManagerScript.GetWeaponName(0) + "+" + (charaManagerScript.GetWeaponLv(0) - 1);
        }

        weaponStrText.text = charaManagerScript.GetWeaponStr(0, false).ToString("N0") + "/ダメージ";

        // The costume toggle exists only after the costume has been bought.
        if(!charaManagerScript.GetIsBuyCostume(0))
        {
            Destroy(costumeChangeButton);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TapCloseDetail()
    {
        GameObject.Find("IconManager").GetComponent<IconManager>().DeleteWindow();
    }

    public void TapCostumeChangeButton()
    {
        // Flips the costume flag, then re-runs Init so the icon and texts reflect the new costume.
        if(!charaManagerScript.GetCostumeChange(0))
        {
            charaManagerScript.SetCostumeChange(0, true);
        }
        else
        {
            charaManagerScript.SetCostumeChange(0, false);
        }

        Init();
        ScriptManager.iconManagerScript.ReaderMenuReset();
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_SELECT);
    }
}
