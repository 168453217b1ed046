/*
 * Creates the play scene's object tree in code and wires the references that scripts would
 * otherwise get from the inspector. Build goes section by section: managers under the
 * GameController object, the player and its skill triggers, the camera rig, the play UI and result
 * panel, road items, then the space mode's data, flyer and SpawnPool objects. Objects come from
 * Node, and Comp, PS and Btn each add one component to a new child. An active flag lets closed
 * panels and idle effects start inactive. Pool prefabs are built once and kept in Resources, so
 * later builds of the scene reuse them.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Builds PlayGameScene as the Unity scene holds it: GameController and its managers, the camera rig
/// and player, the play UI with its boxes and the result panel, items, and the space mode with its
/// pools. Inspector fields are wired here; Awake/OnEnable run after Build returns.
/// </summary>
public static class PlaySceneBuilder
{
    public static void Build()
    {
        // Managers that GameController.Start inits.
        GameObject game = Node("GameController", null);
        game.AddComponent<GameController>();
        Transform gc = game.transform;
        Comp<CreateRoadManage>("CreateRoadManage", gc);
        Comp<CreateItemGroupManage>("CreateItemGroupManage", gc);
        Comp<DestroyController>("DestroyController", gc);
        Comp<TurnDirectionController>("TurnDirectionController", gc);
        Comp<ItemDropManager>("ItemDropManager", gc);
        Comp<AudioManger>("AudioManger", gc);
        Comp<CollectEffectManager>("CollectEffectManager", gc);
        Comp<MissionPromptCheckManager>("MissionPromptCheckManager", gc);
        MagicGiftController magic = Comp<MagicGiftController>("MagicGiftController", gc);
        magic.bombParticle = PS("BombParticle", magic.transform);
        magic.coinParticle = PS("MagicCoinParticle", magic.transform);
        // tk2dUIManager is a root object rather than a child of GameController.
        Comp<tk2dUIManager>("tk2dUIManager", null);

        // The runner, with its skill triggers.
        PlayerController player = Comp<PlayerController>("Player", null);
        Transform pt = player.transform;
        player.coinParticle = PS("CoinParticle", pt);
        // Each skill trigger is a sphere collider on its own child of the player, with its check
        // script on the same object.
        Comp<SphereCollider>("AiMaSkill", pt).gameObject.AddComponent<AiMaSkillCheck>();
        Comp<SphereCollider>("CrazyRunSkill", pt).gameObject.AddComponent<CrazyRunSkill>();

        // Camera rig: the rig holds the opening animation, the camera follows the player.
        CameraController cam = Comp<CameraController>("CameraController", null);
        Transform rig = cam.transform;
        cam.player = pt;
        cam.cameraAnim = cam.gameObject.AddComponent<Animation>();
        cam.loveAnim = Comp<Animation>("LoveAnim", rig);
        Camera camera = Comp<Camera>("FollowCamera", rig);
        cam.followCamera = camera.transform;
        // The follow camera sits 3 up and 8 back from the rig origin, in rig-local coordinates.
        cam.followCamera.localPosition = new Vector3(0, 3, -8);
        camera.gameObject.AddComponent<CameraFollow>().target = pt;
        // TargetBox is parented to the player, 1 up and 10 ahead along its local z, so it moves
        // with the runner.
        cam.targetBox = Node("TargetBox", pt).transform;
        cam.targetBox.localPosition = new Vector3(0, 1, 10);
        // Both camera particle systems start inactive.
        cam.CameraPS = PS("CameraPS", cam.followCamera, false);
        cam.LovePS = PS("LovePS", cam.loveAnim.transform, false);

        // Play UI: the game boxes (closed), the result panel (off screen) and the mission banner.
        UIManager ui = Comp<UIManager>("UIManager", null);
        Transform ut = ui.transform;
        // Each game box is created inactive, and its buttons are active children that appear once
        // the box is activated.
        ui.gameResumeBox = Comp<GameResumeBox>("GameResumeBox", ut, false);
        Btn("ResumeBtn", ui.gameResumeBox.transform);
        ui.gameRewardBox = Comp<GameRewardBox>("GameRewardBox", ut, false);
        // Three reward slots: the icon and count arrays are filled index by index, and each count
        // text is a child named Count under its icon.
        ui.gameRewardBox.rewardIcons = new tk2dSprite[3];
        ui.gameRewardBox.countTexts = new tk2dTextMesh[3];
        for (int i = 0; i < 3; i++)
        {
            ui.gameRewardBox.rewardIcons[i] = Comp<tk2dSprite>("RewardIcon" + i, ui.gameRewardBox.transform);
            ui.gameRewardBox.countTexts[i] = Comp<tk2dTextMesh>("Count", ui.gameRewardBox.rewardIcons[i].transform);
        }
        Btn("CloseBtn", ui.gameRewardBox.transform);
        ui.unLockWuJinBox = Comp<UnLockWuJinBox>("UnLockWuJinBox", ut, false);
        Btn("CloseBtn", ui.unLockWuJinBox.transform);
        ui.gameGiftBox = Comp<GameGiftBox>("GameGiftBox", ut, false);
        ui.gameGiftBox.titleText = Comp<EasyFontTextMesh>("TitleText", ui.gameGiftBox.transform);
        ui.gameGiftBox.tipText = Comp<EasyFontTextMesh>("TipText", ui.gameGiftBox.transform);
        Btn("BuyBtn", ui.gameGiftBox.transform);
        Btn("CloseBtn", ui.gameGiftBox.transform);
        BuildScoreBox(ut);
        // The mission banner starts inactive, with its text and icon as children.
        ShowMission mission = Comp<ShowMission>("ShowMission", ut, false);
        mission.ContentText = Comp<EasyFontTextMesh>("ContentText", mission.transform);
        mission.MissionIcon = Comp<tk2dSprite>("MissionIcon", mission.transform);

        Comp<ArrowEffect>("Arrow", null);

        // Items on the road.
        Transform items = Node("Items", null).transform;
        // Items are spaced 20 units apart along local z under Items: Coin at 20, then the three
        // obstacles at 40, 60 and 80.
        Coin coin = Item<Coin>("Coin", items, ItemType.Coin, typeof(SphereCollider), 20);
        coin.anim = coin.gameObject.AddComponent<Animation>();
        // The trailing names become empty child objects of each obstacle.
        Obstacle("QuanTou", items, ItemType.QuanTou, 40, "Glove", "Spring");
        Obstacle("Clown", items, ItemType.Clown, 60, "Body", "Balloon");
        Obstacle("Truck", items, ItemType.TruckObstacle, 80, "Cab", "Trailer");

        // Space mode: its state, the item groups it scrolls, the flyer and the pools.
        Comp<SpaceGameData>("SpaceGameData", null);
        Comp<SpaceCreateItemGroupManager>("SpaceCreateItemGroupManager", null);
        SpacePlayerController space = Comp<SpacePlayerController>("SpacePlayer", null);
        space.FeiXingParticle = PS("FeiXingParticle", space.transform, false);
        space.JinBiParticle = PS("JinBiParticle", space.transform, false);
        space.JinBiDaParticle = PS("JinBiDaParticle", space.transform, false);
        space.JiFenParticle = PS("JiFenParticle", space.transform, false);
        var models = new List<Transform>();
        // One model prefab per kind 1 to 7, named by ModelData for ids kind * 100 + 1, that is
        // 101, 201 and so on up to 701.
        for (int kind = 1; kind <= 7; kind++)
        {
            models.Add(Prefab(ModelData.Instance.GetPrefabName(kind * 100 + 1), g =>
            {
                g.AddComponent<AnimatorManager>();
                g.AddComponent<Animation>();
            }));
        }
        // Each pool's object name also becomes its poolName, and the pool gets its prefabs in the
        // order given.
        Pool("SpaceModelPool", models.ToArray());
        Pool("EffectPool", Prefab("UICoin", g => g.AddComponent<ParticleSystem>()));
        // The pool item is tagged Item and carries a sphere collider and a PropsBase set to
        // PinkPackage, like the road items built by Item.
        Pool("ItemPool", Prefab("PinkPackage", g =>
        {
            g.tag = "Item";
            g.AddComponent<SphereCollider>();
            g.AddComponent<PropsBase>().itemType = ItemType.PinkPackage;
        }));
    }

    /// <summary>The level result panel: win/lose contents, stars, fruit, the four-box draw, buttons.</summary>
    static void BuildScoreBox(Transform parent)
    {
        ScoreXunBaoBox box = Comp<ScoreXunBaoBox>("ScoreXunBaoBox", parent);
        Transform s = box.transform;
        // The panel is active but placed 1000 units up the y axis.
        s.localPosition = new Vector3(0, 1000, 0);
        box.TitleText = Comp<EasyFontTextMesh>("TitleText", s);

        // WinContent starts active and LoseContent inactive. The win side holds three stars, five
        // fruit items and four draw boxes.
        box.WinContent = Node("WinContent", s);
        Transform win = box.WinContent.transform;
        box.winScoreText = Comp<tk2dTextMesh>("ScoreText", win);
        box.winCoinText = Comp<tk2dTextMesh>("CoinText", win);
        box.winScorePercentText = Comp<EasyFontTextMesh>("ScorePercentText", win);
        box.winCoinPercentText = Comp<EasyFontTextMesh>("CoinPercentText", win);
        box.starTran = Node("Star", win).transform;
        for (int i = 0; i < 3; i++)
        {
            // Each star carries its own UI_xingxing particle system as a child.
            PS("UI_xingxing", Comp<tk2dSprite>("Star" + i, box.starTran).transform);
        }
        box.PaticleLiHua = PS("PaticleLiHua", win);
        box.fruitTran = Node("Fruit", win).transform;
        for (int i = 0; i < 5; i++)
        {
            Comp<tk2dTextMesh>("Count", Comp<tk2dSprite>("FruitItem" + i, box.fruitTran).transform);
        }
        box.StarCountText = Comp<EasyFontTextMesh>("StarCountText", win);
        box.BoxTypeText = Comp<EasyFontTextMesh>("BoxTypeText", win);
        box.TipText = Comp<EasyFontTextMesh>("TipText", win);
        box.RewardItem = Node("RewardItem", win).transform;
        for (int i = 0; i < 4; i++)
        {
            // Each draw box starts with its selection sprite hidden and its reward content
            // inactive, while both of its particle systems stay active.
            GameRewardItemData d = Comp<GameRewardItemData>("GameRewardItem" + i, box.RewardItem);
            Transform t = d.transform;
            d.boxSprite = Comp<tk2dSprite>("Box", t);
            d.selectedSprite = Comp<tk2dSprite>("Selected", t).gameObject;
            d.selectedSprite.SetActive(false);
            d.rewardContent = Node("RewardContent", t, false);
            d.rewardIcon = Comp<tk2dSprite>("RewardIcon", d.rewardContent.transform);
            d.countText = Comp<tk2dTextMesh>("Count", d.rewardContent.transform);
            d.rewardParticle = PS("RewardParticle", t);
            d.selectedParticle = PS("SelectedParticle", t);
        }
        box.GetBtnTran = Btn("GetBtn", win);
        box.GetButtonText = Comp<EasyFontTextMesh>("GetButtonText", box.GetBtnTran);
        // Buy and Cancel start hidden while GetBtn stays active; GetButtonText is a child of
        // GetBtn.
        box.BuyBtn = Btn("BuyBtn", win, false).gameObject;
        box.CancelBtn = Btn("CancelBtn", win, false).gameObject;

        box.LoseContent = Node("LoseContent", s, false);
        Transform lose = box.LoseContent.transform;
        box.loseScoreText = Comp<tk2dTextMesh>("ScoreText", lose);
        box.loseCoinText = Comp<tk2dTextMesh>("CoinText", lose);
        box.loseScorePercentText = Comp<EasyFontTextMesh>("ScorePercentText", lose);
        box.loseCoinPercentText = Comp<EasyFontTextMesh>("CoinPercentText", lose);
        Btn("RestartBtn", lose);
        Btn("HomeBtn", lose);

        // The close button and the bottom row of Restart, NextLevel and Home buttons start
        // inactive under their own parents; CloseSprite is added on the button object itself.
        box.CloseBtnTran = Node("Close", s, false).transform;
        box.CloseBtn = Btn("CloseBtn", box.CloseBtnTran).gameObject;
        box.CloseSprite = box.CloseBtn.AddComponent<tk2dSprite>();
        box.BottomPartTran = Node("BottomPart", s, false).transform;
        Btn("RestartBtn", box.BottomPartTran);
        Btn("NextLevelBtn", box.BottomPartTran);
        Btn("HomeBtn", box.BottomPartTran);
    }

    static GameObject Node(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // SetParent with false keeps the new object's local position, rotation and scale
            // instead of adjusting them to preserve its world placement.
            go.transform.SetParent(parent, false);
        }
        // The active flag is applied after parenting, so components that Comp adds afterwards land
        // on an object already in its final state.
        go.SetActive(active);
        return go;
    }

    static T Comp<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    static ParticleSystem PS(string name, Transform parent, bool active = true)
    {
        return Comp<ParticleSystem>(name, parent, active);
    }

    /// <summary>A button: its tap area; the host sends the button's message itself.</summary>
    static Transform Btn(string name, Transform parent, bool active = true)
    {
        // A button here is a BoxCollider alone, with no sprite; the returned Transform belongs to
        // the button object.
        return Comp<BoxCollider>(name, parent, active).transform;
    }

    static T Item<T>(string name, Transform parent, ItemType type, Type collider, float z) where T : ItemBase
    {
        GameObject go = Node(name, parent);
        // Road items are tagged Item and placed at the given local z. The collider comes in as a
        // Type, so each caller can choose a sphere or a box.
        go.tag = "Item";
        go.transform.localPosition = new Vector3(0, 0, z);
        go.AddComponent(collider);
        T item = go.AddComponent<T>();
        item.itemType = type;
        return item;
    }

    /// <summary>A common obstacle with parts under it, which its Reset puts back.</summary>
    static void Obstacle(string name, Transform parent, ItemType type, float z, params string[] parts)
    {
        Transform t = Item<CommonObstacle>(name, parent, type, typeof(BoxCollider), z).transform;
        foreach (string part in parts)
        {
            Node(part, t);
        }
    }

    /// <summary>A prefab asset, built once (root inactive, then its parts) and registered.</summary>
    static Transform Prefab(string name, Action<GameObject> fill)
    {
        string path = "PlayGameScene/" + name;
        // Resources.Load is checked first, so a prefab registered by an earlier Build is reused
        // and fill runs only once per name.
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            // The root is made inactive before fill adds its parts, so the registered asset itself
            // is never activated here.
            prefab = Node(name, null, false);
            fill(prefab);
            Resources.RegisterPrefab(path, prefab);
        }
        return prefab.transform;
    }

    static void Pool(string name, params Transform[] prefabs)
    {
        SpawnPool pool = Comp<SpawnPool>(name, null);
        // The pool's name matches its object name, and its list is a new copy of the prefab array.
        pool.poolName = name;
        pool.prefabs = new List<Transform>(prefabs);
    }
}
