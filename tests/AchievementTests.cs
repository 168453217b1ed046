/*
 * Drives the achievement system through the profile (PlayerData) and the AchievementCheckManage
 * singleton, then reads the results back from the profile or from the achievement box's rows and
 * labels. Tests seed progress with SetDaily or the profile setters and then call InitData so the
 * manager works from the new values. Some tests go through host commands and others call the
 * manager or the UI directly. The last test starts the host on a real temporary prefs file, so the
 * once-a-day notice is checked across restarts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J3 achievement tracking, J4 the achievement screen, J5 the activity notice.</summary>
public class AchievementTests : GameTest
{
    static AchievementCheckManage Manage
    {
        get { return MonoSingletonBase<AchievementCheckManage>.Instance; }
    }

    /// <summary>Daily goals 10 (total coins, 500), 2 (single score, 10000), 9 (single coins, 300).</summary>
    static void SetDaily(params float[] state)
    {
        // Reloads the manager once the profile is written; the tests call InitData again whenever
        // they change the profile underneath the manager.
        Profile.SetMeiRiAchievementIds(new[] { 10, 2, 9 });
        Profile.SetMeiRiState(state);
        Manage.InitData();
    }

    [Fact]
    public void StartRollsDailyGoalsAndFirstTierAndCheckAdvancesThem()
    {
        int[] daily = Profile.GetMeiRiAchievementIds();
        // The three rolled daily ids must all differ.
        Assert.Equal(3, daily.Distinct().Count());
        // A fresh profile starts on the first tier: five ids 5 apart. Each later tier adds 1 to
        // each id (31 becomes 32, then 34 for the third tier and 35 for the last).
        Assert.Equal(new[] { 31, 36, 41, 46, 51 }, Profile.GetTotalAchievementIds());
        Assert.Equal((int)AchievementCheckType.TotalXinShou, Profile.GetCurTotalAchieveType());
        SetDaily(0, 0, 0);
        // Daily total coins add up: 50 + 30 gives 80 in daily slot 0 (goal 10). The Total_GetCoin
        // 70 lands in slot 1 of the current tier.
        Run("call AchievementCheckManage Check Meiri_TotalGetCoin 50",
            "call AchievementCheckManage Check Meiri_TotalGetCoin 30",
            "call AchievementCheckManage Check Total_GetCoin 70");
        Assert.Equal(80, Profile.GetMeiRiState(0));
        Assert.Equal(70, Profile.GetCurTotalAchievementState(1));
    }

    [Fact]
    public void CheckReplacesSingleRunValuesClampsAtTargetAndSkipsClaimed()
    {
        SetDaily(0, 0, 0);
        // Single-run goals keep the latest value, not the best: 3000 followed by 2000 leaves 2000.
        Manage.Check(AchievementType.Meiri_SingleboardScore, 3000);
        Manage.Check(AchievementType.Meiri_SingleboardScore, 2000);
        Assert.Equal(2000, Profile.GetMeiRiState(1));
        // Total goals clamp at their target: 9000 is cut to goal 10's 500, and a later 10 cannot
        // raise it.
        Manage.Check(AchievementType.Meiri_TotalGetCoin, 9000);
        Manage.Check(AchievementType.Meiri_TotalGetCoin, 10);
        Assert.Equal(500, Profile.GetMeiRiState(0));
        bool got;
        // GetAchieveState returns the progress and reports got as false while the goal is
        // unclaimed.
        Assert.Equal(500, Manage.GetAchieveState(AchievementCheckType.Meiri, 10, out got));
        Assert.False(got);

        // Once goal 9 is marked claimed, Check no longer writes its slot (it stays 0).
        // GetAchieveState then reports its full target of 300 with got true.
        Profile.AddMeiRiAlreadyGet(9);
        Manage.InitData();
        Manage.Check(AchievementType.Meiri_SingleboardGetCoin, 100);
        Assert.Equal(0, Profile.GetMeiRiState(2));
        Assert.Equal(300, Manage.GetAchieveState(AchievementCheckType.Meiri, 9, out got));
        Assert.True(got);
    }

    [Fact]
    public void DailyRollTakesThreeDifferentGroups()
    {
        // The roll is random, so it is repeated 50 times. Each pass needs three distinct groups
        // and the steps 1, 2, 3 in slot order.
        for (int i = 0; i < 50; i++)
        {
            Manage.CreatRandomMeiRiAchieve();
            int[] groups = Profile.GetMeiRiAchievementIds().Select(id => AchievementData.Instance.GetGroup(id)).ToArray();
            Assert.Equal(3, groups.Distinct().Count());
            Assert.Equal(new[] { 1, 2, 3 }, Profile.GetMeiRiAchievementIds().Select(id => AchievementData.Instance.GetStep(id)));
        }
    }

    [Fact]
    public void ChallengeTierGoalsAllProgress()
    {
        // Progress is cleared before the tier is switched, so no counts from the previous tier
        // carry over.
        Profile.SetCurTotalAchievementState(null);
        Manage.CreateTotalAchievement(AchievementCheckType.TotalGaoShou);
        Manage.InitData();
        Assert.Equal(new[] { 34, 39, 44, 49, 54 }, Profile.GetTotalAchievementIds());
        // Total_PushChomper counts into slot 4, whose id in this tier is 54.
        Manage.Check(AchievementType.Total_PushChomper, 7);
        Assert.Equal(7, Profile.GetCurTotalAchievementState(4));
    }

    /// <summary>
    /// Rows are children named AchievementItem plus their index under the given container.
    /// </summary>
    static AchievementItem Row(Transform container, int i)
    {
        return container.Find("AchievementItem" + i).GetComponent<AchievementItem>();
    }

    [Fact]
    public void AchievementBoxListsSortsAndPaysFinishedGoals()
    {
        // Only goal 2 reaches its target (10000). Goal 10 has 100 of 500 and goal 9 has 0 of 300.
        SetDaily(100, 10000, 0);
        // The rows are built when the UI scene starts.
        Run("scene UIScene", "call UIController Show ModelBox", "call UIController Show AchievementBox", "wait 0.5");
        AchievementBox box = AchievementBox.Instance;
        Assert.Equal(3, box.meiriAchievementItemContainer.childCount);
        Assert.Equal(5, box.totalAchievementItemContainer.childCount);
        Assert.Equal("每日任务", box.mainTitle.text);
        // The daily badge counts the single finished goal that has not been claimed.
        Assert.Equal("1", box.meiriCornert.text);
        AchievementItem finished = Row(box.meiriAchievementItemContainer, 1);
        // The test treats AchievementItem1 as the finished goal and pins its height at 116.
        Assert.Equal(116, finished.transform.localPosition.y);

        int coins = Profile.GetItemNum(PlayerData.ItemType.Coin);
        // Pressing the button on an unfinished row pays nothing.
        Row(box.meiriAchievementItemContainer, 0).GetBtn();
        Assert.Equal(coins, Profile.GetItemNum(PlayerData.ItemType.Coin));
        // Claiming goal 2 pays 1000 coins and records id 2 as claimed. Because nothing is left to
        // claim, the badge's parent is hidden.
        finished.GetBtn();
        Assert.Equal(coins + 1000, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(new[] { 2 }, Profile.GetMeiRiAlreadyGet());
        Assert.False(box.meiriCornert.transform.parent.gameObject.activeSelf);

        Run("call AchievementBox TotalOnClick");
        Assert.Equal("新手任务", box.mainTitle.text);
        Assert.True(box.totalAchievementItemContainer.gameObject.activeSelf);
        Assert.False(box.meiriAchievementItemContainer.gameObject.activeSelf);
        // With the tier ids cleared, InitTotal must still run without printing an error, since Run
        // fails on any "error:".
        Profile.SetTotalAchievementIds(null);
        Run("call AchievementBox InitTotal");
    }

    [Fact]
    public void BadgeCountsTheAllFinishBonusOnceEveryUnclaimedGoalIsDone()
    {
        // Goals 10 and 2 are done and goal 9 is not, so the count is 2.
        SetDaily(500, 10000, 0);
        Assert.Equal(2, AchievementBox.Instance.GetTotalAchieveCount());
        // With all three done the count is 4: three goals plus the all-finish bonus. Once the
        // bonus is marked taken, the count drops to 3.
        SetDaily(500, 10000, 300);
        Assert.Equal(4, AchievementBox.Instance.GetTotalAchieveCount());
        Profile.SetMeiRiAllFinishAwardAlreadyGet(1);
        Assert.Equal(3, AchievementBox.Instance.GetTotalAchieveCount());
    }

    /// <summary>
    /// Sets every goal of the current tier to its target, refreshes, opens the tier tab and claims
    /// each row and then the all-finish item. The last wait lets the box rebuild for the next tier.
    /// </summary>
    static void ClaimTier(AchievementBox box)
    {
        int[] ids = Profile.GetTotalAchievementIds();
        Profile.SetCurTotalAchievementState(ids.Select(id => (float)AchievementData.Instance.GetTargetNum(id)).ToArray());
        box.RefreshTotal();
        Run("wait 0.1", "call AchievementBox TotalOnClick");
        for (int i = 0; i < ids.Length; i++)
        {
            Row(box.totalAchievementItemContainer, i).GetBtn();
        }
        box.totalWanMeiItemContainer.GetChild(0).GetComponent<FinishAllAchievementItem>().GetBtn();
        Run("wait 0.1");
    }

    [Fact]
    public void ClaimingATierAndItsBonusMovesToTheNextTierUntilTheLast()
    {
        Run("call UIController Show AchievementBox");
        AchievementBox box = AchievementBox.Instance;
        int coins = Profile.GetItemNum(PlayerData.ItemType.Coin);
        ClaimTier(box);
        // Five goals at 1000 coins each plus the 5000 bonus.
        Assert.Equal(coins + 5 * 1000 + 5000, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal((int)AchievementCheckType.TotalJinJie, Profile.GetCurTotalAchieveType());
        Assert.Equal(new[] { 32, 37, 42, 47, 52 }, Profile.GetTotalAchievementIds());
        // The claimed list is reset to null for the new tier.
        Assert.Null(Profile.GetTotalAlreadyGet());
        Assert.Equal("进阶任务", box.totalTitle.text);
        Assert.Equal(5, box.totalAchievementItemContainer.childCount);

        // Jumps straight to the fourth tier and claims it; the test then expects the last tier's
        // ids and the all-finish flag set to 1.
        Profile.SetCurTotalAchievementState(null);
        Manage.CreateTotalAchievement(AchievementCheckType.TotalTiaoZhan);
        Manage.InitData();
        ClaimTier(box);
        Assert.Equal((int)AchievementCheckType.TotalDaRen, Profile.GetCurTotalAchieveType());
        Assert.Equal(new[] { 35, 40, 45, 50, 55 }, Profile.GetTotalAchievementIds());
        Assert.Equal(1, Profile.GetCurTotalAllFinishAwardAlreayGet());
    }

    [Fact]
    public void ActivityNoticeShowsOncePerDay()
    {
        // GetTempFileName creates the file. Deleting it gives the host a fresh path with no saved
        // prefs, and the finally block removes what the host writes there.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        try
        {
            GameHost.Start(prefs);
            Assert.Equal(UIBoxType.ActivityNoticeBox, UIController.Instance.curBoxType);
            Assert.True(Find("ActivityNoticeBox").activeSelf);
            Run("call ActivityNoticeBox ExchangeBtOnClick");
            Assert.Equal(UIBoxType.KeyConversionBox, UIController.Instance.curBoxType);

            // A second start on the same prefs on the same day must not show the notice again.
            GameHost.Start(prefs);
            Assert.False(ActivityNoticeBox.Instance.isNeedToShow);
            Assert.NotEqual(UIBoxType.ActivityNoticeBox, UIController.Instance.curBoxType);

            // The last notice date is moved 1.5 days back, in DateTime's default text form, so the
            // next start shows the notice again.
            Profile.SetLastActivityNoticeDate(DateTime.Now.AddDays(-1.5).ToString());
            GameHost.Start(prefs);
            Assert.Equal(UIBoxType.ActivityNoticeBox, UIController.Instance.curBoxType);
            // The wait gives the box time to close before its active flag is checked.
            Run("call ActivityNoticeBox ComformBtnOnClick", "wait 1");
            Assert.False(Find("ActivityNoticeBox").activeSelf);
        }
        finally
        {
            File.Delete(prefs);
        }
    }
}
