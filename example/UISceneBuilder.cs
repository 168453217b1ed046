/*
 * Builds the menu scene's object tree in code and registers the PlatformSetting prefab and two
 * achievement item prefabs. Build puts UIController on a root object and sizes its boxes array to
 * 29. Box fills that array, storing each box at the index of its UIBoxType and naming the object
 * after that type. Comp adds one component to a new child and, for sprites, sets the sprite to the
 * object's name. Text and Button wrap Comp, and Award, Bar, Tab and Offer build the repeated
 * sub-trees. Script fields are assigned right after the objects they point to exist.
 */
using UnityEngine;

/// <summary>
/// Builds UIScene in code as the Unity scene holds it: UIController on "UIRoot" with the black
/// background and every UI box (each inactive, children named as the scripts look them up), and
/// registers the prefabs the UI scripts load. Art is a placeholder: a sprite is only its name.
/// </summary>
public static class UISceneBuilder
{
    public static void Build()
    {
        GameObject root = Node("UIRoot", null);
        UIController ui = root.AddComponent<UIController>();
        // The size is 29 because Box writes at (int)UIBoxType. A type whose value is 29 or more
        // would throw IndexOutOfRangeException, and slots for types not built here stay null.
        ui.boxes = new UIBoxBase[29];
        Comp<tk2dUIManager>("tk2dUIManager", root.transform);
        Comp<AudioManger>("AudioManger", root.transform);
        GameObject bg = Node("BlackBG", root.transform);
        // The background's sprite is black, and its color alpha is set to 0 so it starts fully
        // transparent.
        bg.AddComponent<tk2dSprite>().SetSprite("black");
        bg.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        bg.AddComponent<Renderer>();
        ui.blackBG = bg.AddComponent<UIBlackBGController>();

        BuildAchievementBox(ui);
        ActivityNoticeBox notice = Box<ActivityNoticeBox>(ui, UIBoxType.ActivityNoticeBox);
        Button("ComformBtn", notice.transform);
        Button("ExchangeBt", notice.transform);
        Button("CloseBt", notice.transform);
        BuildModelBox(ui);
        BuildPlayerWakeUpBox(ui);
        OneKeyFullLevelBox fullLevel = Box<OneKeyFullLevelBox>(ui, UIBoxType.OneKeyFullLevelBox);
        // Both one-key boxes use the same offer layout of BuyBtn, CloseBtn and TipText, and keep
        // the returned TipText.
        fullLevel.tipText = Offer(fullLevel.transform);
        OneKeySkillFullLevelBox skillFullLevel = Box<OneKeySkillFullLevelBox>(ui, UIBoxType.OneKeySkillFullLevelBox);
        skillFullLevel.tipText = Offer(skillFullLevel.transform);
        BuildPlayerSkillBox(ui);
        GiftBox gift = Box<GiftBox>(ui, UIBoxType.GiftBox);
        gift.titleText = Text("TitleText", gift.transform);
        gift.tipText = Offer(gift.transform);
        // SigninBox only needs a close button, so its component reference is not kept.
        Button("CloseBtn", Box<SigninBox>(ui, UIBoxType.SigninBox).transform);
        BuildNiuDanBox(ui);
    }

    /// <summary>Prefabs for Resources.Load; each built inactive: root, children, then components.</summary>
    public static void RegisterPrefabs()
    {
        // PlatformSetting is registered with its component and no children.
        GameObject platform = Prefab("PlatformSetting");
        platform.AddComponent<PlatformSetting>();
        Resources.RegisterPrefab("UIScene/PlatformSetting", platform);

        // Children are built first and the AchievementItem component is added last, then its
        // fields are pointed at those children.
        GameObject item = Prefab("AchievementItem");
        Transform t = item.transform;
        EasyFontTextMesh title = Text("AchievementTitleText", t);
        EasyFontTextMesh desc = Text("AchivementDescText", t);
        EasyFontTextMesh count = Text("MaterialCountText", t);
        GameObject award = Award("AwardContent", t);
        GameObject bar = Bar("ProgressBar", t).gameObject;
        GameObject getButton = Button("GetButton", t);
        // AwardContentTran sits under GetButton, while AwardContent sits directly under the item.
        GameObject awardTran = Award("AwardContentTran", getButton.transform);
        GameObject geted = Comp<tk2dSprite>("GetedContent", t).gameObject;
        AchievementItem a = item.AddComponent<AchievementItem>();
        a.achievementTitleText = title;
        a.achivementDescText = desc;
        a.MaterialCountText = count;
        a.AwardContent = award;
        a.AwardContentTran = awardTran.transform;
        a.progressBar = bar;
        a.GetButton = getButton;
        a.GetedContent = geted;
        Resources.RegisterPrefab("UIScene/AchievementItem", item);

        // The complete-all item reuses the locals above. It has a one-award layout and a two-award
        // layout, whose children are named AwardContent0 and AwardContent1.
        GameObject wanMei = Prefab("WanMeiAchievementItem");
        t = wanMei.transform;
        bar = Bar("ProgressBar", t).gameObject;
        geted = Comp<tk2dSprite>("GetedContent", t).gameObject;
        getButton = Button("GetButton", t);
        tk2dTextMesh countText = Comp<tk2dTextMesh>("CountText", t);
        Transform one = Node("OneAwardTran", t).transform;
        Award("AwardContent", one);
        Transform two = Node("TwoAwardTran", t).transform;
        Award("AwardContent0", two);
        Award("AwardContent1", two);
        FinishAllAchievementItem f = wanMei.AddComponent<FinishAllAchievementItem>();
        f.progressBar = bar;
        f.GetedContent = geted;
        f.GetButton = getButton;
        f.countText = countText;
        f.OneAwardTran = one;
        f.TwoAwardTran = two;
        Resources.RegisterPrefab("UIScene/WanMeiAchievementItem", wanMei);
    }

    static void BuildAchievementBox(UIController ui)
    {
        AchievementBox b = Box<AchievementBox>(ui, UIBoxType.AchievementBox);
        Transform t = b.transform;
        // The box object gets its own tk2dUIScrollableArea, but the field points to the one on the
        // ScrollableArea child.
        b.gameObject.AddComponent<tk2dUIScrollableArea>();
        b.scrollableArea = Comp<tk2dUIScrollableArea>("ScrollableArea", t);
        // The daily and total item containers live inside the scroll area; the WanMei containers
        // are direct children of the box.
        b.meiriAchievementItemContainer = Node("MeiriAchievementItemContainer", b.scrollableArea.transform).transform;
        b.totalAchievementItemContainer = Node("TotalAchievementItemContainer", b.scrollableArea.transform).transform;
        b.meiRiWanMeiItemContainer = Node("MeiRiWanMeiItemContainer", t).transform;
        b.totalWanMeiItemContainer = Node("TotalWanMeiItemContainer", t).transform;
        b.mainTitle = Text("MainTitle", t);
        b.totalTitle = Text("TotalTitle", t);
        // The Meiri tab starts bright and the Total tab dark; each badge's CornerText comes back
        // through the out field.
        b.meiriButton = Tab("MeiriButton", t, true, out b.meiriCornert);
        b.totalButton = Tab("TotalButton", t, false, out b.totalCorner);
        Button("CloseBtn", t);
    }

    /// <summary>A tab: ButtonBG, BrightText, DarkText and a flashing badge (hidden until a count is shown).</summary>
    static Transform Tab(string name, Transform parent, bool bright, out EasyFontTextMesh corner)
    {
        Transform tab = Node(name, parent).transform;
        // A dark tab's background is tinted grey, and a bright one stays white.
        Comp<tk2dSlicedSprite>("ButtonBG", tab).color = bright ? Color.white : new Color(0.654902f, 0.654902f, 0.654902f);
        // Exactly one of BrightText and DarkText is active, matching bright.
        Text("BrightText", tab).gameObject.SetActive(bright);
        Text("DarkText", tab).gameObject.SetActive(!bright);
        // The badge is named from the tab name with Button replaced by Badge, so MeiriButton gives
        // MeiriBadge.
        GameObject badge = Comp<tk2dSprite>(name.Replace("Button", "Badge"), tab).gameObject;
        badge.AddComponent<FlashEffect>();
        corner = Text("CornerText", badge.transform);
        // The badge is deactivated after its CornerText child is added, so the text exists but
        // stays hidden with the badge.
        badge.SetActive(false);
        return tab;
    }

    static void BuildModelBox(UIController ui)
    {
        ModelBox m = Box<ModelBox>(ui, UIBoxType.ModelBox);
        Button("CloseBtn", m.transform);
        // The achievement count is a text child of the AchievementBtn button.
        m.achieveCountText = Text("AchieveCountText", Button("AchievementBtn", m.transform).transform);
        SelectPart s = m.selectPart = Comp<SelectPart>("SelectPart", m.transform);
        UpgradePart u = m.upgradePart = Comp<UpgradePart>("UpgradePart", m.transform);

        Transform t = s.transform;
        // SelectPart gets both the box and the UpgradePart, while UpgradePart gets only the box.
        s.modelBox = m;
        s.upgradePart = u;
        s.nameText = Text("NameText", t);
        s.levelText = Text("LevelText", t);
        s.descText = Text("DescText", t);
        s.topRecordText = Comp<tk2dTextMesh>("TopRecordText", t);
        // UpgradeText and UpgradeTipText are children of the UpgradeBtn button.
        Transform upgrade = Button("UpgradeBtn", t).transform;
        s.UpgradeText = Text("UpgradeText", upgrade);
        s.UpgradeTipText = Text("UpgradeTipText", upgrade);
        Button("SkillBtn", t);

        t = u.transform;
        u.modelBox = m;
        u.roleIconSprite = Comp<tk2dSprite>("RoleIconSprite", t);
        u.roleNameText = Text("RoleNameText", t);
        u.levelText = Text("LevelText", t);
        u.SkillDescText = Text("SkillDescText", t);
        u.powerProgressBar = Bar("PowerProgressBar", t);
        u.coinProgressBar = Bar("CoinProgressBar", t);
        u.UpgradeBtn = Button("UpgradeBtn", t);
        // The upgrade type sprite and count are children of UpgradeBtn.
        u.upgradeTypeSprite = Comp<tk2dSprite>("UpgradeTypeSprite", u.UpgradeBtn.transform);
        u.upgradeCountText = Comp<tk2dTextMesh>("UpgradeCountText", u.UpgradeBtn.transform);
        u.MaxLevelSprite = Comp<tk2dSprite>("MaxLevelSprite", t).gameObject;
        u.FullLevelContent = Node("FullLevelContent", t);
        u.GiftListTran = Node("GiftListTran", u.FullLevelContent.transform).transform;
        // Two gift items, GiftItem1 and GiftItem2, each with NameText and CountText children.
        for (int i = 1; i <= 2; i++)
        {
            Transform giftItem = Comp<tk2dSprite>("GiftItem" + i, u.GiftListTran).transform;
            Text("NameText", giftItem);
            Comp<tk2dTextMesh>("CountText", giftItem);
        }
        GameObject fullLevelBtn = Button("FullLevelBtn", u.FullLevelContent.transform);
        // FullLevelBtnCollider is the BoxCollider that Button already added to this button.
        u.FullLevelBtnCollider = fullLevelBtn.GetComponent<BoxCollider>();
        u.FullLevelText = Text("FullLevelText", fullLevelBtn.transform);
        // The description, power and coin sections each get their own content node with texts
        // beneath it, and all are active at build time.
        u.DescContent = Node("DescContent", t);
        u.DescText = Text("DescText", u.DescContent.transform);
        u.PowerUpgradeContent = Node("PowerUpgradeContent", t);
        u.PowerOriginalText = Text("PowerOriginalText", u.PowerUpgradeContent.transform);
        u.PowerUpgradeText = Text("PowerUpgradeText", u.PowerUpgradeContent.transform);
        u.PowerFullLevelContent = Node("PowerFullLevelContent", t);
        u.PowerFullLevelText = Text("PowerFullLevelText", u.PowerFullLevelContent.transform);
        u.CoinUpgradeContent = Node("CoinUpgradeContent", t);
        u.CoinOriginalText = Text("CoinOriginalText", u.CoinUpgradeContent.transform);
        u.CoinUpgradeText = Text("CoinUpgradeText", u.CoinUpgradeContent.transform);
        u.CoinFullLevelContent = Node("CoinFullLevelContent", t);
        u.CoinFullLevelText = Text("CoinFullLevelText", u.CoinFullLevelContent.transform);
    }

    static void BuildPlayerWakeUpBox(UIController ui)
    {
        PlayerWakeUpBox w = Box<PlayerWakeUpBox>(ui, UIBoxType.PlayerWakeUpBox);
        Transform t = w.transform;
        w.TitleText = Text("TitleText", t);
        w.IconSprite = Comp<tk2dSprite>("IconSprite", t);
        w.RoleSprite = Comp<tk2dSprite>("RoleSprite", t);
        w.NameText = Text("NameText", t);
        w.DescText = Text("DescText", t);
        w.ContentTran = Node("ContentTran", t).transform;
        w.TipText = Text("TipText", w.ContentTran);
        w.GetContent = Node("GetContent", w.ContentTran);
        w.UpdateTypeSprite = Comp<tk2dSprite>("UpdateTypeSprite", w.GetContent.transform);
        w.UpdateCountText = Comp<tk2dTextMesh>("UpdateCountText", w.GetContent.transform);
        w.BuyContent = Node("BuyContent", w.ContentTran);
        w.BuyBtn = Button("BuyBtn", t);
        w.BuyText = Text("BuyText", w.BuyBtn.transform);
        w.CancelBtn = Button("CancelBtn", t);
        w.CloseBtn = Button("CloseBtn", t);
        // CloseSprte is the tk2dSprite that Button created on CloseBtn, not a new component.
        w.CloseSprte = w.CloseBtn.GetComponent<tk2dSprite>();
    }

    static void BuildPlayerSkillBox(UIController ui)
    {
        PlayerSkillBox k = Box<PlayerSkillBox>(ui, UIBoxType.PlayerSkillBox);
        Button("CloseBtn", k.transform);
        k.CommonSkillTran = Node("CommonSkillTran", k.transform).transform;
        // Four common skill items, each with a LevelText child.
        for (int i = 0; i < 4; i++)
        {
            CommonSkillItem c = Comp<CommonSkillItem>("CommonSkillItem" + i, k.CommonSkillTran);
            c.levelText = Text("LevelText", c.transform);
        }
        PlayerOwnSkill o = k.playerOwnSkill = Comp<PlayerOwnSkill>("PlayerOwnSkill", k.transform);
        Transform t = o.transform;
        o.yellowBg = Comp<tk2dSlicedSprite>("YellowBg", t);
        o.brownBg = Comp<tk2dSlicedSprite>("BrownBg", t);
        o.iconSprite = Comp<tk2dSprite>("IconSprite", t);
        o.DescTran = Node("DescTran", t).transform;
        o.nameText = Text("NameText", o.DescTran);
        o.descText = Text("DescText", o.DescTran);
        o.levelText = Text("LevelText", t);
        o.curCountText = Text("CurCountText", t);
        o.toSprite = Comp<tk2dSprite>("ToSprite", t).gameObject;
        o.nextCountText = Text("NextCountText", t);
        o.maxLevelSprite = Comp<tk2dSprite>("MaxLevelSprite", t).gameObject;
        o.wakeUpBtn = Button("WakeUpBtn", t).transform;
        o.wakeUpDescText = Text("WakeUpDescText", o.wakeUpBtn);
        o.wakeUpRequireText = Text("WakeUpRequireText", t);
        // The wake-up requirement text starts hidden, while the rest of the skill panel is active.
        o.wakeUpRequireText.gameObject.SetActive(false);
        o.oneKeyWakeUpBtn = Button("OneKeyWakeUpBtn", t).transform;
        o.upgradeBtn = Button("UpgradeBtn", t).transform;
        // The cost icon and count are children of the upgrade button.
        o.costIconSprite = Comp<tk2dSprite>("CostIconSprite", o.upgradeBtn);
        o.costCountText = Text("CostCountText", o.upgradeBtn);
        o.oneKeyFullLevelBtn = Button("OneKeyFullLevelBtn", t).transform;
    }

    /// <summary>The capsule machine: four capsules inside walls and the "bottom" they fall onto.</summary>
    static void BuildNiuDanBox(UIController ui)
    {
        NiuDanMachineBoxControl n = Box<NiuDanMachineBoxControl>(ui, UIBoxType.NiuDanBox);
        Transform t = n.transform;
        Button("StartBtn", t);
        Button("CloseBtn", t);
        // The walls are colliders named top, left, right and bottom at the box origin; no
        // positions or sizes are set here.
        foreach (string wall in new[] { "top", "left", "right", "bottom" })
        {
            Comp<BoxCollider>(wall, t);
        }
        n.niuDans = new NiuDanController[4];
        for (int i = 0; i < n.niuDans.Length; i++)
        {
            GameObject capsule = Node("NiuDan" + i, t);
            // Capsules are spread on x at -90, -30, 30 and 90, at y 100 and z 80. Each has a
            // Rigidbody, a sphere collider and a clipped sprite named niudan0 to niudan3.
            capsule.transform.localPosition = new Vector3(-90 + 60 * i, 100, 80);
            capsule.AddComponent<Rigidbody>();
            capsule.AddComponent<SphereCollider>();
            capsule.AddComponent<tk2dClippedSprite>().SetSprite("niudan" + i);
            n.niuDans[i] = capsule.AddComponent<NiuDanController>();
        }
    }

    /// <summary>A box under the root, made inactive before its components are added.</summary>
    static T Box<T>(UIController ui, UIBoxType type) where T : UIBoxBase
    {
        // The object is named after the enum value, so Find can reach each box by its UIBoxType
        // name.
        GameObject go = Node(type.ToString(), ui.transform);
        go.SetActive(false);
        T box = go.AddComponent<T>();
        // The box is stored in UIController's array slot for its type.
        ui.boxes[(int)type] = box;
        return box;
    }

    /// <summary>Buy and close buttons of an offer box; returns its tip text.</summary>
    static EasyFontTextMesh Offer(Transform box)
    {
        Button("BuyBtn", box);
        Button("CloseBtn", box);
        return Text("TipText", box);
    }

    static GameObject Prefab(string name)
    {
        GameObject go = Node(name, null);
        // Prefab roots have no parent and are deactivated before any child or component is added.
        go.SetActive(false);
        return go;
    }

    static GameObject Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // Setting transform.parent keeps the world placement, and with a null parent the object
        // becomes a root.
        go.transform.parent = parent;
        return go;
    }

    /// <summary>A child holding T; a sprite is named after its object.</summary>
    static T Comp<T>(string name, Transform parent) where T : Component
    {
        T c = Node(name, parent).AddComponent<T>();
        (c as tk2dBaseSprite)?.SetSprite(name);
        return c;
    }

    static EasyFontTextMesh Text(string name, Transform parent)
    {
        return Comp<EasyFontTextMesh>(name, parent);
    }

    /// <summary>A tappable sprite with a collider.</summary>
    static GameObject Button(string name, Transform parent)
    {
        GameObject go = Comp<tk2dSprite>(name, parent).gameObject;
        // Unlike PlaySceneBuilder's Btn, a button here has both a sprite and a BoxCollider.
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Award(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        // Every award layout has the same two children, AwardTypeSprite and AwardCountText.
        Comp<tk2dSprite>("AwardTypeSprite", go.transform);
        Comp<tk2dTextMesh>("AwardCountText", go.transform);
        return go;
    }

    /// <summary>A progress bar whose child "Mask" holds the mask it resizes.</summary>
    static ProgressBar Bar(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        tk2dUIMask mask = Comp<tk2dUIMask>("Mask", go.transform);
        // The mask starts at 136 by 20, and the ProgressBar reaches it through ProgressMask.
        mask.size = new Vector2(136, 20);
        ProgressBar bar = go.AddComponent<ProgressBar>();
        bar.ProgressMask = mask;
        return bar;
    }
}
