using System;
using UnityEngine;

/// <summary>
/// Root of the UI scene: inits the boxes, keeps which box is current and sends Escape to it.
/// boxes is indexed by (int)UIBoxType; a null entry is a box this part of the game lacks.
/// </summary>
public class UIController : MonoBehaviour
{
    public static bool FirstIn = true;
    public static UIController Instance;
    public UIBoxBase[] boxes;
    public UIBlackBGController blackBG;
    public UIBoxType curBoxType;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (FirstIn)
        {
            //创建内购平台
            GameObject platformObj = (GameObject)GameObject.Instantiate(Resources.Load("UIScene/PlatformSetting"));
            platformObj.transform.position = Vector3.zero;
            platformObj.SetActive(true);
        }
        // Daily goals are rolled once per calendar day; the first tier is made when none exists.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (SingletonBase<PlayerData>.Instance.GetMeiRiRollDate() != today)
        {
            MonoSingletonBase<AchievementCheckManage>.Instance.CreatRandomMeiRiAchieve();
            SingletonBase<PlayerData>.Instance.SetMeiRiRollDate(today);
        }
        if (SingletonBase<PlayerData>.Instance.GetTotalAchievementIds() == null)
        {
            MonoSingletonBase<AchievementCheckManage>.Instance.CreateTotalAchievement(AchievementCheckType.Meiri);
        }
        blackBG.Init();
        foreach (UIBoxBase box in boxes)
        {
            if (box != null)
            {
                box.Init();
            }
        }
        Show(LoadingPage.Instance.showUIBoxType);
        if (ActivityNoticeBox.Instance != null && ActivityNoticeBox.Instance.isNeedToShow)
        {
            Show(UIBoxType.ActivityNoticeBox);
        }
        FirstIn = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && boxes[(int)curBoxType] != null)
        {
            boxes[(int)curBoxType].Back();
        }
    }

    public void Show(UIBoxType type)
    {
        UIBoxBase box = boxes[(int)type];
        if (box != null)
        {
            box.preBoxType = curBoxType;
        }
        curBoxType = type;
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
        if (box != null)
        {
            box.Show();
        }
    }

    /// <summary>
    /// Bookkeeping only: the box hides itself and calls this.
    /// </summary>
    public void Hide(UIBoxType type)
    {
        if (boxes[(int)type] != null)
        {
            curBoxType = boxes[(int)type].preBoxType;
        }
    }
}
