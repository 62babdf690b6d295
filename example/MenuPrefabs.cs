// The host's part: the menu and window prefabs that the icons open, as the editor would have saved them.
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// Each public method returns one menu prefab, and BuildIcons in SceneBuilder hands each one to an
/// icon. The private methods build the list-row prefabs that those menus hold. Every field is
/// filled before Prefab is called on its root.
/// </summary>
public static class MenuPrefabs
{
    /// <summary>
    /// Makes a root named after the menu, with a child "Content" that carries the Content component
    /// tagged with the icon type. The root comes back through the out parameter so the caller can
    /// add siblings of Content before making the prefab. The Content is returned so the caller can
    /// set its node prefabs.
    /// </summary>
    static Content Menu(string name, IconManager.ICON_TYPE type, out GameObject root)
    {
        root = Obj(name);
        var content = Add<Content>(Obj("Content", root));
        content.iconType = type;
        return content;
    }

    public static GameObject Reader()
    {
        var content = Menu("ReaderMenu", IconManager.ICON_TYPE.READER, out GameObject root);
        // Only the Reader menu sets nodePrefab2, so it lists both skill rows and Nakama rows.
        // NakamaNode is called again for the Nakama menu, so the two menus get separate row
        // prefabs.
        content.nodePrefab = SkillNode();
        content.nodePrefab2 = NakamaNode();
        return Prefab(root);
    }

    public static GameObject Nakama()
    {
        var content = Menu("NakamaMenu", IconManager.ICON_TYPE.NAKAMA, out GameObject root);
        content.nodePrefab = NakamaNode();
        return Prefab(root);
    }

    public static GameObject Mission()
    {
        var content = Menu("MissionMenu", IconManager.ICON_TYPE.MISSION, out GameObject root);
        // The "Rate" text hangs on the menu root beside Content, not inside it.
        content.text = Txt(root, "Rate");
        var node = Obj("MissionNode");
        // The MissionButton sits on a "Button" child of the row, and every image and text it
        // refers to is a child of that button.
        var button = Add<MissionButton>(Obj("Button", node));
        var go = button.gameObject;
        button.buttonGray = Img(go, "Gray");
        button.infoText = Txt(go, "Info");
        button.costText = Txt(go, "Cost");
        button.slider = Add<Slider>(Obj("Slider", go));
        // The fill image is a child of the Slider's object, not of the button.
        button.fillImage = Img(button.slider.gameObject, "Fill");
        // Blanks("Graph", 2) gives the sprites Graph0 and Graph1; MissionBg below follows the same
        // pattern.
        button.graphSprite = Blanks("Graph", 2);
        button.missionBg = Img(go, "Bg");
        button.missionBgSprite = Blanks("MissionBg", 2);
        button.newIcon = Img(go, "New");
        button.completeImage = Img(go, "Complete");
        content.nodePrefab = Prefab(node);
        return Prefab(root);
    }

    public static GameObject Shop()
    {
        var content = Menu("ShopMenu", IconManager.ICON_TYPE.SHOP, out GameObject root);
        var node = Obj("ShopNode");
        // The ShopListNode and its background Image sit on the row object itself, and the three
        // goods slots are its children.
        var shop = Add<ShopListNode>(node);
        shop.bgImage = Add<Image>(node);
        // The loop fills these arrays, and the lines after it copy them into the component's
        // numbered fields; index 0 goes to field 1.
        var goods = new GameObject[3];
        var bgs = new Image[3];
        var grays = new Image[3];
        var texts = new Text[3];
        var details = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Names are one-based: i = 0 makes "Goods1" and i = 2 makes "Goods3", each with its
            // own Price text and DetailButton.
            goods[i] = Obj("Goods" + (i + 1), node);
            bgs[i] = Add<Image>(goods[i]);
            grays[i] = Img(goods[i], "Gray");
            texts[i] = Txt(goods[i], "Price");
            details[i] = Obj("DetailButton", goods[i]);
        }
        shop.buttonBg1 = bgs[0]; shop.buttonBg2 = bgs[1]; shop.buttonBg3 = bgs[2];
        shop.buttonGray1 = grays[0]; shop.buttonGray2 = grays[1]; shop.buttonGray3 = grays[2];
        shop.moneyText1 = texts[0]; shop.moneyText2 = texts[1]; shop.moneyText3 = texts[2];
        shop.detailButton1 = details[0]; shop.detailButton2 = details[1]; shop.detailButton3 = details[2];
        shop.detailWindow = new GameObject[3];
        // Each slot gets a detail window prefab of its own, ShopDetail1 to ShopDetail3, all with
        // the same message.
        for (int i = 0; i < 3; i++) shop.detailWindow[i] = Prefab(Window("ShopDetail" + (i + 1), "セットの内容"));
        content.nodePrefab = Prefab(node);
        // The log button and its window belong to the menu root, beside Content, and are not part
        // of the row prefab.
        var log = Add<ShopLogButton>(Obj("ShopLogButton", root));
        var logMenu = Window("ShopLogMenu", "購入履歴");
        Obj("Content", logMenu);
        Add<CloseButton>(Obj("Close", logMenu));
        log.logMenuPrefab = Prefab(logMenu);
        var item = Obj("LogItem");
        Add<Text>(item);
        // The target field is non-public, so it is set by reflection. Renaming it on ShopLogButton
        // still compiles, but GetField then returns null and this line throws. The cast requires
        // the prefab's transform to be a RectTransform.
        typeof(ShopLogButton).GetField("prefab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(log, (RectTransform)Prefab(item).transform);
        // Four SnsButton children that differ only in their object names.
        Add<SnsButton>(Obj("Kessai", root));
        Add<SnsButton>(Obj("Terms", root));
        Add<SnsButton>(Obj("Privacy", root));
        Add<SnsButton>(Obj("Mail", root));
        return Prefab(root);
    }

    public static GameObject Status()
    {
        // Three help pages, laid out by HelpPages.
        return Prefab(HelpPages("StatusMenu", new[] { "ステータス", "ヘルプ：敵をタップして攻撃", "ヘルプ：100点でガンツルーム" }));
    }

    /// <summary>
    /// Returns the bare root, not a prefab, so each caller makes the prefab itself; GantzRoom
    /// reuses this method for its own help.
    /// </summary>
    static GameObject HelpPages(string name, string[] pages)
    {
        var root = Obj(name);
        // The page count goes into zukanPageMax, so it always matches the number of Text children
        // made below.
        Add<StatusHelpManager>(root).zukanPageMax = pages.Length;
        for (int i = 0; i < pages.Length; i++)
        {
            // Pages sit 640 apart along x. With three pages they land at 0, 640 and 1280.
            Txt(root, "Page" + (i + 1), pages[i]).transform.localPosition = new Vector3(640 * i, 0, 0);
        }
        return root;
    }

    public static GameObject AdsMain()
    {
        var root = Obj("AdsMainWindow");
        var text = Obj("Text", root);
        // SetText is on the "Text" child, and the Text it fills is that child's own "Message"
        // child.
        Add<SetText>(text).text = Txt(text, "Message");
        Add<AdsButton>(Obj("Yes", root));
        return Prefab(root);
    }

    public static GameObject GantzRoom()
    {
        var root = Obj("GantzRoomMenu");
        var menu = Add<GantzRoomMenu>(root);
        // The cast requires the Bg child's transform to be a RectTransform; its size is set to 640
        // by 1136.
        menu.bgRect = (RectTransform)Obj("Bg", root).transform;
        menu.bgRect.sizeDelta = new Vector2(640, 1136);
        var room = Add<GantzRoomMove>(Obj("RoomGrp", root));
        // Four positions, and the menu receives the same array as RoomGrp, so both scripts use
        // matching positions.
        room.movePosition = new[] { new Vector2(0, 0), new Vector2(0, 200), new Vector2(-200, 0), new Vector2(200, 0) };
        menu.movePosition = room.movePosition;
        // Each ShowInfo lists which of the four views shows the object, in the order room, tensei,
        // weapon, revival. Each of these images appears in exactly one view.
        menu.imageMoveInfo = new[]
        {
            Show(Img(root, "RoomImage").gameObject, true, false, false, false),
            Show(Img(root, "TenseiImage").gameObject, false, true, false, false),
            Show(Img(root, "WeaponImage").gameObject, false, false, true, false),
            Show(Img(root, "RevivalImage").gameObject, false, false, false, true),
        };
        menu.charaNameText = Txt(root, "CharaName");
        menu.charaLvText = Txt(root, "CharaLv");
        menu.weaponNameText = Txt(root, "WeaponName");
        menu.pointText = Txt(root, "Point");
        menu.revivalStrText = Txt(root, "RevivalStr");
        menu.weaponStrText = Txt(root, "WeaponStr");
        menu.weaponSprite = Img(root, "WeaponSprite");
        menu.diaNumText1 = Txt(root, "DiaNum1");
        menu.diaNumText2 = Txt(root, "DiaNum2");
        menu.diaNumText3 = Txt(root, "DiaNum3");
        // The three diamond counts show only in the tensei view, the weapon text only in the
        // weapon view, and the revival text only in the revival view.
        menu.textMoveInfo = new[]
        {
            Show(menu.diaNumText1.gameObject, false, true, false, false),
            Show(menu.diaNumText2.gameObject, false, true, false, false),
            Show(menu.diaNumText3.gameObject, false, true, false, false),
            Show(menu.weaponStrText.gameObject, false, false, true, false),
            Show(menu.revivalStrText.gameObject, false, false, false, true),
        };
        var icons = Obj("CharaIcons", root);
        // All four per-character arrays have CharaMax entries, and index i in each refers to the
        // same icon.
        menu.charaIconInfo = new GantzRoomMenu.ShowInfo[CharaMax];
        menu.charaGrayIconInfo = new GantzRoomMenu.ShowInfo[CharaMax];
        menu.deathMarkInfo = new GantzRoomMenu.ShowInfo[CharaMax];
        menu.charaIconMoveScript = new RoomCharaIconMove[CharaMax];
        for (int i = 0; i < CharaMax; i++)
        {
            var icon = Img(icons, "CharaIcon" + i);
            // Icons sit 146 apart: i = 0 at x 0 and i = 6 at x 876, all at y 65.
            icon.transform.localPosition = new Vector3(146 * i, 65, 0);
            var move = Add<RoomCharaIconMove>(icon.gameObject);
            move.charaIndex = i;
            move.charaImage = icon;
            menu.charaIconMoveScript[i] = move;
            // The icon itself shows in all four views. Its gray cover and death mark show only in
            // the weapon and revival views.
            menu.charaIconInfo[i] = Show(icon.gameObject, true, true, true, true);
            menu.charaGrayIconInfo[i] = Show(Img(icon.gameObject, "Gray").gameObject, false, false, true, true);
            menu.deathMarkInfo[i] = Show(Img(icon.gameObject, "DeathMark").gameObject, false, false, true, true);
        }
        // The level-up effect has no parent; only its prefab is stored, in textEffectData.
        var effect = Obj("WeaponLvUpEffect");
        var lvUp = Add<WeaponLvUpEffectGrp>(effect);
        lvUp.weaponNameText = Txt(effect, "WeaponName");
        lvUp.weaponImage = Img(effect, "Weapon");
        menu.textEffectData = Prefab(effect);
        // Two help pages, at x 0 and 640.
        menu.tenseiHelpPrefab = Prefab(HelpPages("TenseiHelp", new[] { "天聖：レベルとステージが最初に戻る", "天聖：ダイヤがもらえる" }));
        return Prefab(root);
    }

    /// <summary>
    /// The flag parameters follow the ShowInfo fields in the order room, tensei, weapon, revival,
    /// so callers must pass them in that order.
    /// </summary>
    static GantzRoomMenu.ShowInfo Show(GameObject obj, bool room, bool tensei, bool weapon, bool revival)
    {
        return new GantzRoomMenu.ShowInfo { obj = obj, isGantzRoom = room, isTensei = tensei, isWeapon = weapon, isRevival = revival };
    }

    static GameObject NakamaNode()
    {
        var node = Obj("NakamaNode");
        var button = Add<NakamaButton>(Obj("Button", node));
        var go = button.gameObject;
        // The tag is set on the Button child that holds NakamaButton, not on the row root.
        go.tag = "CharaLvUpButton";
        button.nameText = Txt(go, "Name");
        button.lvText = Txt(go, "Lv");
        button.costText = Txt(go, "Cost");
        button.btnText = Txt(go, "ButtonText");
        button.buttonGray = Img(go, "Gray");
        button.charaIcon = Img(go, "CharaIcon");
        button.listNodeBg = Img(go, "Bg");
        button.weaponIcon = Img(go, "WeaponIcon");
        // The three skill icons are children of SkillIconGrp, and the button keeps a reference to
        // that group as well.
        button.skillIconGrpData = Obj("SkillIconGrp", go);
        button.skillIcon1 = Img(button.skillIconGrpData, "SkillIcon1");
        button.skillIcon2 = Img(button.skillIconGrpData, "SkillIcon2");
        button.skillIcon3 = Img(button.skillIconGrpData, "SkillIcon3");
        // These sprites are created but not placed on any image; they are only held by the button.
        button.readerBgSprite = new Sprite("ReaderBg");
        button.nakamaBgSprite1 = new Sprite("NakamaBg");
        button.buttonPlusBg = Obj("ButtonPlusBg", go);
        button.buttonGrayPlus1 = Img(button.buttonPlusBg, "Gray1");
        button.buttonGrayPlus2 = Img(button.buttonPlusBg, "Gray2");
        button.costTextPlus1 = Txt(button.buttonPlusBg, "CostPlus1");
        button.costTextPlus2 = Txt(button.buttonPlusBg, "CostPlus2");
        // The plus-cost group and its four children start inactive in the prefab.
        button.buttonPlusBg.SetActive(false);
        button.charaStateImage1 = Img(go, "State1");
        button.charaStateImage2 = Img(go, "State2");
        button.lvNewIcon = Img(go, "LvNew");
        button.DetailNewIcon = Img(go, "DetailNew");
        // Two sprites, in the order ButtonJoin and then ButtonLvUp.
        button.nakamaButtonSprite = new[] { new Sprite("ButtonJoin"), new Sprite("ButtonLvUp") };
        button.button = Img(go, "ButtonImage");
        return Prefab(node);
    }

    static GameObject SkillNode()
    {
        // Same row shape as NakamaNode, but flat and with a single skill icon.
        var node = Obj("SkillNode");
        var button = Add<SkillButton>(Obj("Button", node));
        var go = button.gameObject;
        button.nameText = Txt(go, "Name");
        button.lvText = Txt(go, "Lv");
        button.costText = Txt(go, "Cost");
        button.infoText = Txt(go, "Info");
        button.btnText = Txt(go, "ButtonText");
        button.skillIcon = Img(go, "SkillIcon");
        button.buttonGray = Img(go, "Gray");
        return Prefab(node);
    }
}
