/*
 * Tests per-frame behaviour by moving the host clock forward with "wait" and then reading
 * positions, speeds and flags. It covers space flight, the run and follow cameras, the capsule
 * machine, coin pickup, obstacle skills and several UI effects. Most tests load PlayGameScene
 * first, then set state through host "set" and "call" commands or by writing singleton fields, and
 * commands such as StartGame see only what was set before them. The third argument of a float
 * Assert.Equal is the number of decimal places compared, so frame-stepped values need only be
 * close.
 */
using UnityEngine;
using Xunit;

/// <summary>J11 space flight, J12 run camera, J13 capsule machine, J14 items, J15 UI effects, J16 UI time.</summary>
public class MotionTests : GameTest
{
    [Fact]
    public void SpaceFlightFliesInSteersInsideTheFieldScrollsAndDeparts()
    {
        // The craft starts 550 below the origin, with the character model added as its last child.
        Run("scene PlayGameScene", "call SpacePlayerController Init", "call SpacePlayerController StartGame");
        Transform craft = SpacePlayerController.Instance.transform;
        Assert.Equal("XuZhiYi", craft.GetChild(craft.childCount - 1).name.Replace("(Clone)", ""));
        Assert.Equal(-550f, craft.localPosition.y);
        Run("wait 2");
        // After 2 seconds the craft has flown in to about -272 and is no longer marching out.
        Assert.Equal(-272f, craft.localPosition.y, 1);
        Assert.False(SpacePlayerController.Instance.isMarchingOut);

        // A 30-pixel drag (240 to 270) moves the craft 30 units in x.
        Run("mouse down 240 400", "mouse drag 270 400");
        Assert.Equal(30f, craft.position.x, 1);
        // Dragging to 900 would move it 660 units, but x stops at 140, the edge of the field.
        Run("mouse drag 900 400");
        Assert.Equal(140f, craft.position.x, 1);
        Transform model = craft.GetChild(craft.childCount - 1);
        // While steering right the model yaws -6°, which eulerAngles reports as 354.
        Assert.Equal(360f - 6f, model.rotation.eulerAngles.y, 1);
        // On release the yaw returns to 0 within half a second.
        Run("mouse up 900 400", "wait 0.5");
        Assert.Equal(0f, model.rotation.eulerAngles.y, 1);

        float distance = SpaceGameData.Instance.Distance;
        float groupY = SpaceCreateItemGroupManager.Instance.transform.localPosition.y;
        Run("wait 1");
        Assert.True(SpaceGameData.Instance.Distance > distance);
        // The item group moves down by exactly the distance gained in that second.
        Assert.Equal(SpaceGameData.Instance.Distance - distance, groupY - SpaceCreateItemGroupManager.Instance.transform.localPosition.y, 1);
        // While paused, the distance does not change over a full second.
        Run("set SpaceGameData IsPause true");
        distance = SpaceGameData.Instance.Distance;
        Run("wait 1");
        Assert.Equal(distance, SpaceGameData.Instance.Distance);

        // Departure lifts the craft to y 480 within 2 seconds and then clears isDeparturing.
        Run("set SpaceGameData IsPause false", "call SpacePlayerController StartDeparture", "wait 2");
        Assert.Equal(480f, craft.position.y, 1);
        Assert.False(SpacePlayerController.Instance.isDeparturing);
        // After LeaveGame the distance stops growing.
        Run("call SpacePlayerController LeaveGame");
        distance = SpaceGameData.Instance.Distance;
        Run("wait 0.5");
        Assert.Equal(distance, SpaceGameData.Instance.Distance);

        // Reloading the scene must reset distance and run speed to 0 and cloud speed to 1, still
        // so after half a second.
        Run("scene PlayGameScene", "call SpacePlayerController Init", "call SpacePlayerController StartGame", "wait 0.5");
        Assert.Equal(0f, SpaceGameData.Instance.Distance);
        Assert.Equal(0f, SpaceGameData.Instance.runSpeed);
        Assert.Equal(1f, SpaceGameData.Instance.cloudSpeed);
    }

    [Fact]
    public void TheRelaySkillSpawnsTheRelayModelToo()
    {
        // The relay prefs must be written before the scene loads and StartGame runs. The test then
        // expects model 401's clone to be active and the default model's clone hidden.
        PlayerPrefs.SetInt("RoleRelaySkillState", 1);
        PlayerPrefs.SetInt("RoleRelayModelId", 401);
        Run("scene PlayGameScene", "call SpacePlayerController Init", "set GameData isRoleRelay true", "call SpacePlayerController StartGame");
        Transform craft = SpacePlayerController.Instance.transform;
        Assert.False(craft.Find("XuZhiYi(Clone)").gameObject.activeSelf);
        Assert.True(craft.Find(ModelData.Instance.GetPrefabName(401) + "(Clone)").gameObject.activeSelf);
    }

    [Fact]
    public void RunCameraPlaysTheOpeningThenFollows()
    {
        // StartRun plays the "opening" clip. After 8 seconds the controller follows by position
        // while CameraFollow is still stopped, and 2 seconds later following resumes at field of
        // view 45 and height 95.
        Run("scene PlayGameScene", "call CameraController StartRun");
        CameraController cam = CameraController.Instance;
        Assert.Equal("opening", cam.cameraAnim.lastPlayed);
        Assert.True(cam.CameraPS.gameObject.activeSelf);
        Run("wait 8");
        Assert.True(cam.posFollow);
        Assert.True(CameraFollow.Instance.isStopFollow);
        Run("wait 2");
        Assert.False(CameraFollow.Instance.isStopFollow);
        Assert.Equal(45f, cam.followCamera.GetComponent<Camera>().fieldOfView, 1);
        Assert.Equal(95f, cam.followCamera.localPosition.y, 1);

        // MoveForward copies the player's x. A player height of 1 leaves the camera at 0, while a
        // height of 3 is followed.
        cam.player.localPosition = new Vector3(1, 1, 30);
        cam.MoveForward();
        Assert.Equal(0f, cam.transform.position.y);
        Assert.Equal(1f, cam.transform.position.x);
        cam.player.localPosition = new Vector3(1, 3, 30);
        cam.MoveForward();
        Assert.Equal(3f, cam.transform.position.y);

        // While flying left, x is pinned to the centre of the MainMiddle road and ignores the
        // player's x (5 here).
        GameData.Instance.CurPlayerState = PlayerState.FlyLeft;
        cam.MoveForward();
        float x = RoadConst.GetCenterX(RoadConst.GetRoadPosition(RoadPosition.MainMiddle, GameData.Instance.CurMainType, SecondaryType.None, 1), GameData.Instance.CurMainType);
        Assert.Equal(x, cam.transform.position.x);
        cam.player.localPosition = new Vector3(5, 3, 30);
        cam.MoveForward();
        Assert.Equal(x, cam.transform.position.x);

        // Win moves the follow camera to (0, -35, -50) within 3 seconds.
        Run("call CameraController Win", "wait 3");
        Assert.Equal(new Vector3(0, -35, -50), cam.followCamera.localPosition);
    }

    [Fact]
    public void SkillShotPushesInAndReturnsTheCamera()
    {
        // The skill shot stops following, then after a second resumes with the follow camera at
        // (0, 95, -8).
        Run("scene PlayGameScene", "call CameraController ShowPlayerSkill 101");
        Assert.True(CameraFollow.Instance.isStopFollow);
        Run("wait 1");
        Assert.False(CameraFollow.Instance.isStopFollow);
        Assert.Equal(new Vector3(0, 95, -8), CameraController.Instance.followCamera.localPosition);
    }

    [Fact]
    public void FollowCameraHeightsDistanceShakeAndReset()
    {
        Run("scene PlayGameScene", "set GameData isStartRun true");
        CameraFollow follow = CameraFollow.Instance;
        // BeforeFlyLeft pulls the camera to distance -12 and height 2.5. AfterFlyLeft sets -8 and
        // 3.
        Run("set GameData CurPlayerFlyState BeforeFlyLeft", "wait 1");
        Assert.Equal(-12f, follow.distance);
        Assert.Equal(2.5f, follow.height);
        Run("set GameData CurPlayerFlyState AfterFlyLeft", "wait 1");
        Assert.Equal(-8f, follow.distance);
        Assert.Equal(3f, follow.height);

        // The first wait lets the camera settle. The shake moves x within 0.1 s and brings it back
        // to the same x (to 2 decimals) within a second.
        Run("wait 2");
        float x = follow.transform.position.x;
        Run("call CameraFollow ActiveShake", "wait 0.1");
        Assert.NotEqual(x, follow.transform.position.x);
        Run("wait 1");
        Assert.Equal(x, follow.transform.position.x, 2);

        // With road height 10, the expected y of about 13 equals the road height plus the follow
        // height of 3.
        GameData.Instance.CurRoadHeight = 10;
        Run("call CameraFollow EnterElevator", "wait 1");
        Assert.Equal(13f, follow.transform.position.y, 0);
        GameData.Instance.CurRoadHeight = 0;
        Run("call CameraFollow LeaveElevator", "wait 1");
        Assert.True(follow.transform.position.y > 5f);

        // A reset at once restores height 3 and clears the request flag.
        follow.height = 10;
        GameData.Instance.isResetCameraAtOnce = true;
        Run("call CameraFollow ResetCameraAtOnce");
        Assert.Equal(3f, follow.height);
        Assert.False(GameData.Instance.isResetCameraAtOnce);
    }

    [Fact]
    public void CapsulesBounceSlowDownFallAndTheFirstOnTheBottomDrops()
    {
        // Capsules launch at speed 600 with gravity off.
        Run("call UIController Show NiuDanBox", "call NiuDanBox StartBtnOnClick");
        NiuDanController[] capsules = NiuDanMachineBoxControl.Instance.niuDans;
        Rigidbody rb = capsules[0].GetComponent<Rigidbody>();
        Assert.Equal(600f, rb.velocity.magnitude, 1);
        Assert.False(rb.useGravity);
        // The velocity is changed by hand so that the left-wall hit must bring the speed to
        // targetSpeed, which is below 600.
        rb.velocity = new Vector3(0, 100, 0);
        Run("wait 2", "call NiuDan0 OnCollisionEnter left");
        Assert.Equal(capsules[0].targetSpeed, rb.velocity.magnitude, 1);
        Assert.True(capsules[0].targetSpeed < 600f);
        // After 1.5 more seconds gravity is on and velocity updates have stopped.
        Run("wait 1.5");
        Assert.True(rb.useGravity);
        Assert.False(capsules[0].isUpdateVelocity);

        // NiuDan1 hits the bottom first and is the one dropped (hidden). NiuDan2, hitting second,
        // stays, and the machine stops. Starting again shows NiuDan1 and runs the machine.
        Run("call NiuDan1 OnCollisionEnter bottom", "call NiuDan2 OnCollisionEnter bottom", "wait 3");
        Assert.False(capsules[1].gameObject.activeSelf);
        Assert.True(capsules[2].gameObject.activeSelf);
        Assert.False(NiuDanMachineBoxControl.Instance.isRunning);
        Run("call NiuDanBox StartBtnOnClick");
        Assert.True(capsules[1].gameObject.activeSelf);
        Assert.True(NiuDanMachineBoxControl.Instance.isRunning);
    }

    [Fact]
    public void ACoinIsCollected()
    {
        // With CoinMultiple 2, one coin adds 2 to CollectCoin. It also plays the particle and the
        // Get sound, hides the coin and spawns a UI coin.
        Run("scene PlayGameScene", "set GameData CoinMultiple 2", "call Coin GetItem");
        Assert.Equal(2f, GameData.Instance.CollectCoin);
        Assert.True(PlayerController.Instance.coinParticle.isPlaying);
        Assert.Contains(AudioManger.SoundName.Get, AudioManger.Instance.playing);
        Assert.False(Find("Coin").activeSelf);
        Assert.NotNull(Find("UICoin(Clone)"));
    }

    [Fact]
    public void SkillsChangeOrBreakObstaclesAndCountThem()
    {
        // AiMaSkill turns QuanTou into a pink package at the same position and counts one dodge;
        // the Truck is left active.
        Run("scene PlayGameScene", "call AiMaSkill OnTriggerEnter QuanTou", "call AiMaSkill OnTriggerEnter Truck");
        Assert.False(Find("QuanTou").activeSelf);
        Assert.Equal(Find("QuanTou").transform.position, Find("PinkPackage(Clone)").transform.position);
        Assert.Equal(1, GameData.Instance.DodgeQuanTouCount);
        Assert.True(Find("Truck").activeSelf);

        // CrazyRunSkill breaks the Clown, counts it and plays the bomb particle where the Clown
        // stood.
        Run("call CrazyRunSkill OnTriggerEnter Clown");
        Assert.False(Find("Clown").activeSelf);
        Assert.Equal(1, GameData.Instance.DodgeClownCount);
        Assert.True(MagicGiftController.Instance.bombParticle.isPlaying);
        Assert.Equal(Find("Clown").transform.position, MagicGiftController.Instance.bombParticle.transform.position);
    }

    [Fact]
    public void CommonObstacleResetRestoresItsParts()
    {
        // Part 0 is hidden, part 1 moved and the obstacle itself disabled, so Reset must undo all
        // three.
        Run("scene PlayGameScene");
        Transform obstacle = Find("QuanTou").transform;
        obstacle.GetChild(0).gameObject.SetActive(false);
        obstacle.GetChild(1).localPosition = new Vector3(3, 4, 5);
        obstacle.gameObject.SetActive(false);
        Run("call QuanTou Reset");
        Assert.True(obstacle.gameObject.activeSelf);
        Assert.True(obstacle.GetChild(0).gameObject.activeSelf);
        Assert.Equal(Vector3.zero, obstacle.GetChild(1).localPosition);
    }

    [Fact]
    public void BlackBackgroundTakesEachBoxLayerAndOrder()
    {
        UIBlackBGController bg = UIBlackBGController.Instance;
        // GiftBox puts the background on layer 13 at sort order 60.
        bg.ShowBlackBG(UIBoxType.GiftBox);
        Assert.Equal(13, bg.gameObject.layer);
        Assert.Equal(60, bg.renderer.sortingOrder);
        // Hiding a box the background is not showing for still returns it to layer 12 and order 0
        // after 0.1 s, with alpha 0.5.
        bg.HideBlackBG(UIBoxType.OneKeySkillFullLevelBox);
        Run("wait 0.1");
        Assert.Equal(12, bg.gameObject.layer);
        Assert.Equal(0, bg.renderer.sortingOrder);
        Assert.Equal(0.5f, bg.GetComponent<tk2dSprite>().color.a);
        // Called with 0.5 as the second argument, alpha is 0 a second later. A WaitingBox show
        // followed at once by a hide must also leave alpha 0.
        bg.ShowBlackBG(UIBoxType.ModelBox, 0.5f);
        Run("wait 1");
        Assert.Equal(0f, bg.GetComponent<tk2dSprite>().color.a);
        bg.ShowBlackBG(UIBoxType.WaitingBox);
        bg.HideBlackBG(UIBoxType.WaitingBox);
        Run("wait 0.1");
        Assert.Equal(0f, bg.GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void ProgressBarMaskCoversTheUnfilledPart()
    {
        ProgressBar bar = ModelBox.Instance.upgradePart.powerProgressBar;
        bar.SetProgress(0.25f);
        // The mask covers width × (1 − progress): 0.25 gives 0.75 of the width. A progress of 2
        // gives 0 width rather than a negative one.
        Assert.Equal(bar.width * 0.75f, bar.ProgressMask.size.x);
        bar.SetProgress(2);
        Assert.Equal(0f, bar.ProgressMask.size.x);
    }

    [Fact]
    public void FlashingSpriteLoopsAndStopsWhenDisabled()
    {
        Run("call UIController Show AchievementBox");
        // Setting a corner count of 1 shows the badge and starts its flash, with alpha about 0.3
        // at 0.2 s and about 1 at 0.6 s.
        AchievementBox.Instance.MeiriCornerNum = 1;
        GameObject badge = AchievementBox.Instance.meiriCornert.transform.parent.gameObject;
        tk2dSprite sprite = badge.GetComponent<tk2dSprite>();
        Run("wait 0.2");
        Assert.Equal(0.3f, sprite.color.a, 1);
        Run("wait 0.4");
        Assert.Equal(1f, sprite.color.a, 1);
        Run("wait 0.1");
        // A count of 0 hides the badge, and its alpha then stays frozen.
        AchievementBox.Instance.MeiriCornerNum = 0;
        Assert.False(badge.activeSelf);
        float a = sprite.color.a;
        Run("wait 0.5");
        Assert.Equal(a, sprite.color.a);
    }

    [Fact]
    public void MissionBannerDropsHoldsAndLiftsAway()
    {
        // The banner starts at y 1000, is at 0 after 2 seconds, rises but is still shown after 4,
        // and is hidden by 5.1.
        Run("scene PlayGameScene", "call ShowMission Show");
        Transform banner = Find("ShowMission").transform;
        Assert.Equal(1000f, banner.localPosition.y);
        Run("wait 2");
        Assert.Equal(0f, banner.localPosition.y, 1);
        Run("wait 2");
        Assert.True(banner.gameObject.activeSelf);
        Assert.True(banner.localPosition.y > 0);
        Run("wait 1.1");
        Assert.False(banner.gameObject.activeSelf);
    }

    [Fact]
    public void ArrowFollowsItsTargetAndIsRecycled()
    {
        Run("scene PlayGameScene");
        ArrowEffect arrow = Find<ArrowEffect>("Arrow");
        Transform target = Find("Coin").transform;
        // The arrow's localPosition tracks the target's world position plus the offset (0, 2, 0).
        // It is switched off within 2 seconds.
        arrow.FollowTarget(target, new Vector3(0, 2, 0));
        Run("wait 0.1");
        Assert.Equal(target.position + new Vector3(0, 2, 0), arrow.transform.localPosition);
        Run("wait 2");
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void UITimeGivesRealFrameTimeWhateverTheTimeScale()
    {
        // tk2dUITime.deltaTime stays at 1/60 at timeScale 0.5 and 0. The animator's clip time
        // reaches 0.1 + 0.5 = 0.6 seconds, so it keeps running while game time is stopped.
        tk2dUISpriteAnimator ui = new GameObject("UIAnim").AddComponent<tk2dUISpriteAnimator>();
        Run("set Time timeScale 0.5", "wait 0.1");
        Assert.Equal(1f / 60f, tk2dUITime.deltaTime, 4);
        Run("set Time timeScale 0", "wait 0.5");
        Assert.Equal(1f / 60f, tk2dUITime.deltaTime, 4);
        Assert.Equal(0.6f, ui.ClipTimeSeconds, 1);
    }
}
