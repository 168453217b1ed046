/*
 * Tests the play scene by issuing text commands through `Run` (load a scene, set a field, call a
 * method, wait) and then asserting on singletons, scene objects and the saved `Profile`. Singleton
 * state carries over between `Run` calls within a test, so later steps see what earlier ones left
 * behind. `Result` builds a win screen for a given star count, challenge level and selected level.
 * `Draw` presses the get button on that screen and returns the prize the draw picked.
 */
using System.Linq;
using PayBuild;
using UnityEngine;
using Xunit;

/// <summary>J1 play scene start, J2 resume after a pause, J10 level result and prize draw.</summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Counts root objects that carry a `PlatformSetting`, so the tests can see whether loading the
    /// play scene adds another one.
    /// </summary>
    static int Platforms()
    {
        return UnityEngine.Host.RootObjects().Count(g => g.GetComponent<PlatformSetting>() != null);
    }

    [Fact]
    public void PlaySceneStartInitsEveryManagerAndSetsFog()
    {
        Assert.Equal(1, Platforms());
        Run("scene PlayGameScene");
        // The count stays at 1 after the load, so a plain scene load adds no second platform
        // object.
        Assert.Equal(1, Platforms());
        // Fog runs from 20 to 200 while the camera far clip is 190, so geometry is cut off just
        // inside the fog end.
        Assert.Equal(20f, RenderSettings.fogStartDistance);
        Assert.Equal(200f, RenderSettings.fogEndDistance);
        Assert.Equal(20f, GameData.Instance.runSpeed);
        Assert.Equal(RoadPosition.MainMiddle, PlayerController.Instance.CurRunRoadPosition);
        Assert.Equal(190f, CameraFollow.Instance.GetComponent<Camera>().farClipPlane);
        Assert.NotNull(GameResumeBox.Instance);
        Assert.NotNull(GameRewardBox.Instance);

        // With `FirstIn` set before the reload, one more platform object appears and the count
        // goes from 1 to 2.
        UIController.FirstIn = true;
        Run("scene PlayGameScene");
        Assert.Equal(2, Platforms());
    }

    [Fact]
    public void ResumeAfterAPausePausesTheModeBeingPlayedAndOpensTheResumeBox()
    {
        // `isStartRun` must be true, because the next test shows the resume path does nothing
        // outside a run.
        Run("scene PlayGameScene", "set GameData isStartRun true", "call GameController OnApplicationPause false");
        Assert.True(GameData.Instance.IsPause);
        Assert.True(GameResumeBox.Instance.gameObject.activeSelf);
        Run("call GameResumeBox ResumeBtnOnClick");
        Assert.False(GameData.Instance.IsPause);

        // With `isSpaceGame` set, the pause goes to `SpaceGameData` and `GameData` stays unpaused.
        Run("set GameData isSpaceGame true", "call GameController OnApplicationPause false");
        Assert.True(SpaceGameData.Instance.IsPause);
        Assert.False(GameData.Instance.IsPause);
        Run("call GameResumeBox ResumeBtnOnClick");
        Assert.False(SpaceGameData.Instance.IsPause);
    }

    [Fact]
    public void ResumeDoesNothingWhenNotRunningWonOrDead()
    {
        Run("scene PlayGameScene");
        // Each string names one field and value that should block the resume box.
        foreach (string state in new[] { "isStartRun false", "isWin true", "IsDead true" })
        {
            // `Init` resets the flag from the previous pass, and `isStartRun` is then forced true,
            // so each pass tests exactly one blocking condition.
            GameData.Instance.Init();
            GameData.Instance.isStartRun = true;
            Run("set GameData " + state, "call GameController OnApplicationPause false");
            Assert.False(GameData.Instance.IsPause);
            Assert.False(GameResumeBox.Instance.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Gives a win of 1000 score at 1.2 and 100 coins at 1.5, with `stars` as the mission count.
    /// `level` goes into the `SelectedLevel` pref and the challenge level is preset before the
    /// scene loads.
    /// </summary>
    static ScoreXunBaoBox Result(int stars, int challengeLevel = 0, int level = 1)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
        Profile.SetCurrentChallengeLevel(challengeLevel);
        Run("scene PlayGameScene", "set GameData isWin true", "set GameData ScoreCount 1000", "set GameData ScorePercent 1.2",
            "set GameData CollectCoin 100", "set GameData CoinPercent 1.5", "set MissionState MissionAlreadyGet " + stars,
            "call ScoreXunBaoBox Init", "wait 2");
        return Find<ScoreXunBaoBox>("ScoreXunBaoBox");
    }

    static GameRewardItemData Draw(ScoreXunBaoBox box)
    {
        Run("call ScoreXunBaoBox GetBtnOnClick", "wait 2");
        // Looks at four reward slots; `Single` throws unless exactly one of them is marked
        // selected.
        return Enumerable.Range(0, 4).Select(i => box.RewardItem.GetChild(i).GetComponent<GameRewardItemData>()).Single(d => d.isSelected);
    }

    [Fact]
    public void WinAwardsCoinsScoreFruitAndStarsThenTheDrawGrantsCrazyRunOnTheFirstLevel()
    {
        Run("scene PlayGameScene", "set GameData appleConut 3", "set GameData bananaConut 2");
        Profile.SetCurrentChallengeLevel(0);
        Run("set GameData isWin true", "set GameData ScoreCount 1000", "set GameData ScorePercent 1.2",
            "set GameData CollectCoin 100", "set GameData CoinPercent 1.5", "set MissionState MissionAlreadyGet 3",
            "call ScoreXunBaoBox Init", "wait 2");
        ScoreXunBaoBox box = Find<ScoreXunBaoBox>("ScoreXunBaoBox");
        // Coins are 100 × 1.5 = 150 and score is 1000 × 1.2 = 1200. The 0.2 bonus is shown as
        // "20%".
        Assert.Equal(150, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(1200, Profile.GetItemNum(PlayerData.ItemType.Score));
        Assert.Equal("1200", box.winScoreText.text);
        Assert.Equal("20%加成", box.winScorePercentText.text);
        // 3 apples and 2 bananas show as "X3" and "X2". The third fruit slot is hidden because no
        // third fruit was set.
        Assert.Equal("X3", Text("FruitItem0/Count"));
        Assert.Equal("X2", Text("FruitItem1/Count"));
        Assert.False(Find("FruitItem2").activeSelf);
        Assert.Equal(3, Profile.GetItemNum(PlayerData.ItemType.Apple));
        Assert.Equal(3, Profile.GetLevelStarState(1));
        Assert.Equal(3, Profile.GetLevelStarCount());
        // Starting from challenge level 0, the win moves it to 1.
        Assert.Equal(1, Profile.GetCurrentChallengeLevel());

        // On the first level the draw gives exactly one `CrazyRun`.
        GameRewardItemData prize = Draw(box);
        Assert.Equal(PlayerData.ItemType.CrazyRun, prize.itemType);
        Assert.Equal(1, Profile.GetItemNum(PlayerData.ItemType.CrazyRun));
    }

    [Fact]
    public void StarsAreSavedOnlyWhenBetterAndTheDrawFollowsTheStars()
    {
        Result(3, 2);
        // A 2-star result after a 3-star one on the same level leaves the saved 3 stars and the
        // total of 3 unchanged.
        Result(2, 2);
        Assert.Equal(3, Profile.GetLevelStarState(1));
        Assert.Equal(3, Profile.GetLevelStarCount());
        Assert.Equal(2, Profile.GetCurrentChallengeLevel());

        // After the 2-star result, the draw gives a silver box holding 50 to 100 coins, and that
        // amount is added to the coin count.
        int coins = Profile.GetItemNum(PlayerData.ItemType.Coin);
        GameRewardItemData prize = Draw(Find<ScoreXunBaoBox>("ScoreXunBaoBox"));
        Assert.Equal(PlayerData.ItemType.Coin, prize.itemType);
        Assert.InRange(prize.count, 50, 100);
        Assert.Equal(coins + prize.count, Profile.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal("box_silver", prize.boxSprite.spriteName);

        Result(3, 2);
        prize = Draw(Find<ScoreXunBaoBox>("ScoreXunBaoBox"));
        // Collects the reward ids of table rows 1 through `GetDataRow()`, so the 3-star prize type
        // can be checked against that table.
        int[] tableIds = Enumerable.Range(1, GameRewardData.Instance.GetDataRow()).Select(r => GameRewardData.Instance.GetRewardId(r)).ToArray();
        Assert.Contains(tableIds, id => RewardData.Instance.GetItemType(id) == prize.itemType);
    }

    [Fact]
    public void TheBundleIsGrantedOnlyWhenPaid()
    {
        ScoreXunBaoBox box = Result(3, 2, 2);
        Draw(box);
        int magnets = Profile.GetItemNum(PlayerData.ItemType.Magnet);
        int fullPower = Profile.GetItemNum(PlayerData.ItemType.FullPower);
        // A second press after the draw is the paid bundle. Without a pay answer it grants nothing
        // and leaves the reward box hidden.
        Run("call ScoreXunBaoBox GetBtnOnClick");
        Assert.Equal(magnets, Profile.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.False(GameRewardBox.Instance.gameObject.activeSelf);

        PayBuildPayManage.Instance.SetAnswerForTest(true);
        Run("call ScoreXunBaoBox GetBtnOnClick");
        // Once payment answers true, the same press adds 5 magnets and 5 full power and opens the
        // reward box.
        Assert.Equal(magnets + 5, Profile.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.Equal(fullPower + 5, Profile.GetItemNum(PlayerData.ItemType.FullPower));
        Assert.True(GameRewardBox.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ResultButtonsLeaveForTheRightScene()
    {
        Result(1, 2);
        // The first close only shows the bottom part. The second close, after 0.1, leaves for
        // `UIRoot` on the main interface.
        Run("call ScoreXunBaoBox CloseOnClick");
        Assert.True(Find<ScoreXunBaoBox>("ScoreXunBaoBox").BottomPartTran.gameObject.activeSelf);
        Run("call ScoreXunBaoBox CloseOnClick", "wait 0.1");
        Assert.NotNull(Find("UIRoot"));
        Assert.Null(Find("ScoreXunBaoBox"));
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);

        Result(1, 2);
        // With no strength left, restart opens the gift box instead of restarting. After the buy,
        // the result box is still there.
        Run("call ScoreXunBaoBox RestartBtnOnClick");
        Assert.True(GameGiftBox.Instance.gameObject.activeSelf);
        Run("call GameGiftBox BuyBtnOnClick");
        Assert.NotNull(Find("ScoreXunBaoBox"));
        Profile.AddItemNum(PlayerData.ItemType.Strength, 1);
        // With 1 strength, restart spends it (1 → 0) and reloads the play scene without `UIRoot`.
        Run("call ScoreXunBaoBox RestartBtnOnClick");
        Assert.Equal(0, Profile.GetItemNum(PlayerData.ItemType.Strength));
        Assert.NotNull(Find("ScoreXunBaoBox"));
        Assert.Null(Find("UIRoot"));

        Result(1, 2);
        // Next level goes through the loading page, which targets the main interface.
        Run("call ScoreXunBaoBox NextLevelBtnOnClick");
        Assert.Equal(UIBoxType.MainInterface, LoadingPage.Instance.showUIBoxType);
        Assert.NotNull(Find("UIRoot"));
    }

    [Fact]
    public void ALossFillsTheLosePanel()
    {
        // Without `isWin` the result is a loss: the lose panel shows 500, the back key is enabled,
        // and no stars are saved.
        Run("scene PlayGameScene", "set GameData ScoreCount 500", "set GameData CollectCoin 40", "call ScoreXunBaoBox Init", "wait 2");
        ScoreXunBaoBox box = Find<ScoreXunBaoBox>("ScoreXunBaoBox");
        Assert.True(box.LoseContent.activeSelf);
        Assert.False(box.WinContent.activeSelf);
        Assert.Equal("500", box.loseScoreText.text);
        Assert.True(GameBackClickManage.Instance.AndroidBackKeyEnable);
        Assert.Equal(0, Profile.GetLevelStarCount());
    }
}
