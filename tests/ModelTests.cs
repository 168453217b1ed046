/*
 * Checks the character screens (detail panel, level upgrade, wake-up and skills) by reading
 * results from PlayerPrefs and the profile. ModelState reads a character's stored code: the
 * hundreds digit is the kind and the units are the level, so 102 is kind 1 at level 2. It defaults
 * to 101 for kind 1 and kind×100 for the rest. Paid paths are tried first with the billing answer
 * false, which must change nothing, then after SetAnswerForTest(true).
 */
using System.IO;
using PayBuild;
using UnityEngine;
using Xunit;

/// <summary>J6 character detail, J7 upgrade, J8 wake-up, J9 skills.</summary>
public class ModelTests : GameTest
{
    static int ModelState(int kind)
    {
        return PlayerPrefs.GetInt("ModelState" + kind, kind == 1 ? 101 : kind * 100);
    }

    /// <summary>
    /// Sets the count to exactly the given value by adding the difference, which can be negative.
    /// </summary>
    static void Give(PlayerData.ItemType type, int count)
    {
        Profile.AddItemNum(type, count - Profile.GetItemNum(type));
    }

    [Fact]
    public void ModelBoxShowsTheCharacterAndRoutesItsButtons()
    {
        Run("call UIController Show ModelBox");
        SelectPart part = ModelBox.Instance.selectPart;
        Assert.Equal("徐芷依 LV.1", part.levelText.text);
        // State 300 is kind 3 at level 0: the button offers 召唤 with no tip and leads to the
        // wake-up box.
        Run("call SelectPart Init 300");
        Assert.Equal("召唤", part.UpgradeText.text);
        Assert.False(part.UpgradeTipText.gameObject.activeSelf);
        Run("call SelectPart UpgradeOnClick");
        Assert.Equal(UIBoxType.PlayerWakeUpBox, UIController.Instance.curBoxType);

        // State 503 is an owned character below max level, so the button reads 升级 and opens the
        // upgrade panel in place of the detail panel.
        Run("call SelectPart Init 503");
        Assert.Equal("升级", part.UpgradeText.text);
        Assert.Equal("2", part.UpgradeTipText.text);
        Run("call SelectPart UpgradeOnClick");
        Assert.True(ModelBox.Instance.upgradePart.gameObject.activeSelf);
        Assert.False(part.gameObject.activeSelf);

        // State 105 is level 5, the top level ("LV.2/5" below shows the cap).
        Run("call SelectPart Init 105");
        Assert.Equal("满级", part.UpgradeText.text);
        Run("call SelectPart SkillBtnOnClick");
        Assert.Equal(UIBoxType.PlayerSkillBox, UIController.Instance.curBoxType);
    }

    [Fact]
    public void UpgradeSpendsOneLevelsCostOrOffersTheGiftBox()
    {
        Run("call UIController Show ModelBox");
        UpgradePart panel = ModelBox.Instance.upgradePart;
        panel.Init(101);
        Assert.Equal("X5000", panel.GiftListTran.Find("GiftItem1/CountText").GetComponent<tk2dTextMesh>().text);
        // 1500 coins pay for level 1 to 2 at 1000 and leave 500. The next level is shown costing
        // 2000.
        Give(PlayerData.ItemType.Coin, 1500);
        Run("call UpgradePart UpgradeOnClick");
        Assert.Equal(102, ModelState(1));
        Assert.Equal(500, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal("LV.2/5", panel.levelText.text);
        Assert.Equal("2000", panel.upgradeCountText.text);

        // 500 coins cannot cover 2000, so the gift box opens instead of upgrading.
        Run("call UpgradePart UpgradeOnClick");
        Assert.Equal(UIBoxType.GiftBox, UIController.Instance.curBoxType);
        // With the billing answer false, buying changes neither the state nor the coins.
        Run("call GiftBox BuyBtnOnClick");
        Assert.Equal(102, ModelState(1));
        Assert.Equal(500, Profile.GetItemNum(PlayerData.ItemType.Coin));
        PayBuildPayManage.Instance.SetAnswerForTest(true);
        Run("call GiftBox BuyBtnOnClick");
        // After a paid buy the level rises to 3 and the coins end at 20500, 20000 above the 500
        // held before.
        Assert.Equal(103, ModelState(1));
        Assert.Equal(20500, Profile.GetItemNum(PlayerData.ItemType.Coin));
    }

    [Fact]
    public void OneKeyFullLevelGrantsOnlyWhenPaid()
    {
        Run("call UIController Show ModelBox");
        // Init(102) only sets what the panel shows; the stored state stays 101 until a purchase
        // succeeds.
        ModelBox.Instance.upgradePart.Init(102);
        Run("call UpgradePart UpgradeToFullLevelOnClick", "call OneKeyFullLevelBox BuyBtnOnClick");
        Assert.Equal(UIBoxType.OneKeyFullLevelBox, UIController.Instance.curBoxType);
        Assert.Equal(101, ModelState(1));
        Assert.Equal(0, Profile.GetItemNum(PlayerData.ItemType.Coin));

        PayBuildPayManage.Instance.SetAnswerForTest(true);
        Run("call OneKeyFullLevelBox BuyBtnOnClick");
        // A paid one-key upgrade sets level 5 and grants 5000 coins and 20 jewels.
        Assert.Equal(105, ModelState(1));
        Assert.Equal(5000, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(20, Profile.GetItemNum(PlayerData.ItemType.Jewel));
        Assert.True(ModelBox.Instance.upgradePart.MaxLevelSprite.activeSelf);
    }

    [Fact]
    public void WakeUpPaysCoinsOrJewelsAndKindsSixAndSevenGoThroughBilling()
    {
        // Exactly 5000 coins pay the kind-2 wake-up, moving its state from 200 to 201 and leaving
        // 0 coins.
        Give(PlayerData.ItemType.Coin, 5000);
        PlayerWakeUpBox.Instance.InitData(200);
        Run("call UIController Show PlayerWakeUpBox", "call PlayerWakeUpBox ZhaohuanOnClick");
        Assert.Equal(201, ModelState(2));
        Assert.Equal(0, Profile.GetItemNum(PlayerData.ItemType.Coin));

        // Kind 4 with no coins opens the gift box and stays at level 0.
        PlayerWakeUpBox.Instance.InitData(400);
        Run("call PlayerWakeUpBox ZhaohuanOnClick");
        Assert.Equal(UIBoxType.GiftBox, UIController.Instance.curBoxType);
        Assert.Equal(400, ModelState(4));

        // Kind 6 waits on billing, so an unpaid click leaves 600.
        PlayerWakeUpBox.Instance.InitData(600);
        Run("call PlayerWakeUpBox ZhaohuanOnClick");
        Assert.Equal(600, ModelState(6));
        // Both commands are written to a separate writer because each is expected to print one
        // error (two in all). This shows that neither a billing answer nor a success callback can
        // be given as text, and the state stays 600.
        StringWriter typed = new StringWriter();
        GameHost.Exec("call PayBuildPayManage SetAnswerForTest true", typed);
        GameHost.Exec("call PlayerWakeUpBox GetPlayerPayCallBack Success", typed);
        Assert.Equal(2, typed.ToString().Split("error:").Length - 1);
        Run("call PlayerWakeUpBox ZhaohuanOnClick");
        Assert.Equal(600, ModelState(6));
        // Only the answer set in code lets the kind-6 wake-up go through, giving 601.
        PayBuildPayManage.Instance.SetAnswerForTest(true);
        Run("call PlayerWakeUpBox ZhaohuanOnClick");
        Assert.Equal(601, ModelState(6));
    }

    [Fact]
    public void SkillsWakeUpgradeAndReachMaxLevel()
    {
        // Own skill level 0 shows the wake button, and the first common skill reads LV.0.
        PlayerSkillBox.Instance.InitData(101);
        Run("call UIController Show PlayerSkillBox");
        PlayerOwnSkill own = PlayerSkillBox.Instance.playerOwnSkill;
        Assert.Equal("LV.0", PlayerSkillBox.Instance.CommonSkillTran.Find("CommonSkillItem0").GetComponent<CommonSkillItem>().levelText.text);
        Assert.True(own.wakeUpBtn.gameObject.activeSelf);

        // 500 coins fall short, so the require text starts with 缺少 and neither the level nor the
        // coins change.
        Give(PlayerData.ItemType.Coin, 500);
        Run("call PlayerOwnSkill WakeUpBtnOnClick");
        Assert.StartsWith("缺少", own.wakeUpRequireText.text);
        Assert.Equal(0, Profile.GetPlayerSkillLevel(101, PlayerData.SkillItemType.OwnSkill));
        Assert.Equal(500, Profile.GetItemNum(PlayerData.ItemType.Coin));

        // From 5000 coins, waking costs 2000 (leaving 3000, level 1) and the first upgrade costs
        // 3000 (leaving 0, level 2).
        Give(PlayerData.ItemType.Coin, 5000);
        Run("call PlayerOwnSkill WakeUpBtnOnClick");
        Assert.Equal(1, Profile.GetPlayerSkillLevel(101, PlayerData.SkillItemType.OwnSkill));
        Assert.Equal(3000, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.True(own.upgradeBtn.gameObject.activeSelf);
        Run("call PlayerOwnSkill UpgradeBtnOnClick");
        Assert.Equal(2, Profile.GetPlayerSkillLevel(101, PlayerData.SkillItemType.OwnSkill));
        Assert.Equal(0, Profile.GetItemNum(PlayerData.ItemType.Coin));

        // With no coins the upgrade opens the gift box. Setting level 3 directly is enough to show
        // the max-level sprite and hide the upgrade button.
        Run("call PlayerOwnSkill UpgradeBtnOnClick");
        Assert.Equal(UIBoxType.GiftBox, UIController.Instance.curBoxType);
        Profile.SetPlayerSkillLevel(101, PlayerData.SkillItemType.OwnSkill, 3);
        own.InitData(101);
        Assert.True(own.maxLevelSprite.activeSelf);
        Assert.False(own.upgradeBtn.gameObject.activeSelf);
    }

    [Fact]
    public void SkillOneKeyFullLevelOpensItsBoxAndGrantsOnlyWhenPaid()
    {
        PlayerSkillBox.Instance.InitData(201);
        // Unpaid, the box stays open and the skill stays at 0. Paid, it jumps to level 3 with the
        // max-level sprite shown.
        Run("call UIController Show PlayerSkillBox", "call PlayerOwnSkill OneKeyFullLevelBtnOnClick", "call OneKeySkillFullLevelBox BuyBtnOnClick");
        Assert.Equal(UIBoxType.OneKeySkillFullLevelBox, UIController.Instance.curBoxType);
        Assert.Equal(0, Profile.GetPlayerSkillLevel(201, PlayerData.SkillItemType.OwnSkill));
        PayBuildPayManage.Instance.SetAnswerForTest(true);
        Run("call OneKeySkillFullLevelBox BuyBtnOnClick");
        Assert.Equal(3, Profile.GetPlayerSkillLevel(201, PlayerData.SkillItemType.OwnSkill));
        Assert.True(PlayerSkillBox.Instance.playerOwnSkill.maxLevelSprite.activeSelf);
    }
}
