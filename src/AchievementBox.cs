/*
 * Builds and runs the achievements panel, which has a daily tab and a total tab; each tab has a
 * container of rows plus a container holding one finish-all row. Init stores the singleton, loads
 * the two row prefabs once and builds both tabs from the id and claimed-id arrays in PlayerData,
 * showing the daily tab first. InitTotal can later rebuild the total tab alone. Show and the tab
 * buttons reorder rows by finished state and progress, and the scrollable area's content container
 * and length are swapped to the active tab. GetTotalAchieveCount recomputes the claimable counts
 * shown on the two tab badges.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 成就界面
/// </summary>
public class AchievementBox : UIBoxBase
{
    /// <summary>
    /// Assigned in Init, so it stays null until the panel has been initialized.
    /// </summary>
    [HideInInspector]
    public static AchievementBox Instance;


    /// <summary>
    /// Badge texts for the two tabs; ShowCornerNum toggles each text's parent object, which holds
    /// the whole badge.
    /// </summary>
    public EasyFontTextMesh meiriCornert;
    public EasyFontTextMesh totalCorner;

    /// <summary>
    /// Row containers; rows sit at local y = 116 - 92 * index inside them, and whichever container
    /// is active becomes the scrollable area's content.
    /// </summary>
    public Transform meiriAchievementItemContainer;
    public Transform totalAchievementItemContainer;
    public Transform meiRiWanMeiItemContainer;
    public Transform totalWanMeiItemContainer;

    public tk2dUIScrollableArea scrollableArea;

    public EasyFontTextMesh mainTitle;
    public EasyFontTextMesh totalTitle;

    /// <summary>
    /// Prefab handle cached by InitItem; the Tran fields are scratch references reused by every
    /// build loop and keep only the last instance created.
    /// </summary>
    private Object finishAchievementItemObj;
    private Transform finishAchievementItemTran;


    private Object achievementItemObj;
    private Transform achievementItemTran;

    /// <summary>
    /// Scroll length for the total tab, computed in InitTotal and applied only when the total tab
    /// is shown; the daily tab always uses 0.
    /// </summary>
    private float scrollableAreaContentLength;
    private int totalAchieveCount;

    //排序用数组
    private SortItem sortItem;
    /// <summary>
    /// sortItem is a struct, so each Add stores a copy and refilling sortItem for the next row
    /// leaves earlier entries unchanged.
    /// </summary>
    private List<SortItem> meiriSortItemList = new List<SortItem>();
    private List<SortItem> totalSortItemList = new List<SortItem>();

    /// <summary>
    /// Row layout: row 0 at y 116, row 1 at 24, row 2 at -68, each 92 below the previous.
    /// </summary>
    private Vector3 FirstItemPos = new Vector3(0, 116, 0);
    private float ItemHight = 92;

    /// <summary>
    /// Setting either badge count also redraws its badge, so GetTotalAchieveCount updates the
    /// display just by assigning.
    /// </summary>
    public int MeiriCornerNum
    {
        get
        {
            return meiriCornerNum;
        }
        set
        {
            meiriCornerNum = value;
            ShowCornerNum(meiriCornerNum, meiriCornert);
        }
    }

    public int TotalCornerNum
    {
        get
        {
            return totalCornerNum;
        }
        set
        {
            totalCornerNum = value;
            ShowCornerNum(totalCornerNum, totalCorner);
        }
    }

    /// <summary>
    /// A count of zero or less hides the badge; a positive count shows the number.
    /// </summary>
    private void ShowCornerNum(int num, EasyFontTextMesh textEasy)
    {
        if (num > 0)
        {
            textEasy.transform.parent.gameObject.SetActive(true);
            textEasy.text = num.ToString();
        }
        else
        {
            textEasy.transform.parent.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 使用对象池建立选项
    /// </summary>
    private void InitItem()
    {
        // The daily tab is the starting tab, so its container becomes the scroll content here and
        // the content length is set to 0 below.
        scrollableArea.contentContainer = meiriAchievementItemContainer.gameObject;
        // Resources.Load runs only while the cached reference is null, so repeated calls reuse the
        // loaded prefab.
        if (achievementItemObj == null)
        {
            achievementItemObj = Resources.Load("UIScene/AchievementItem");
        }
        if (finishAchievementItemObj == null)
        {
            finishAchievementItemObj = Resources.Load("UIScene/WanMeiAchievementItem");
        }

        // Both tabs are built only after the two prefabs are loaded, since their build methods
        // instantiate them.
        InitMeiRi();

        InitTotal();

        meiriAchievementItemContainer.gameObject.SetActive(true);
        meiRiWanMeiItemContainer.gameObject.SetActive(true);
        totalAchievementItemContainer.gameObject.SetActive(false);
        totalWanMeiItemContainer.gameObject.SetActive(false);
        scrollableArea.ContentLength = 0;
        // Appending string.Empty turns the enum value into its name for display.
        mainTitle.text = AchievementNames.每日任务 + string.Empty;

    }

    public void RefreshTotal()
    {
        // Rebuilds the total rows from current PlayerData, then updates the title, resets the
        // scroll position to 0 and applies the newly computed length.
        InitTotal();
        mainTitle.text = (AchievementNames)SingletonBase<PlayerData>.Instance.GetCurTotalAchieveType() + string.Empty;
        // This reads the tk2dUIScrollableArea on this panel's own GameObject, not through the
        // scrollableArea field.
        GetComponent<tk2dUIScrollableArea>().Value = 0f;
        scrollableArea.ContentLength = scrollableAreaContentLength;
    }

    /// <summary>
    /// 初始化每日成就
    /// </summary>
    private void InitMeiRi()
    {
        // The finish-all row sits at its container's origin and is set up for the daily check
        // type.
        finishAchievementItemTran = ((GameObject)Instantiate(finishAchievementItemObj)).transform;
        finishAchievementItemTran.parent = meiRiWanMeiItemContainer;
        finishAchievementItemTran.localPosition = Vector3.zero;
        finishAchievementItemTran.GetComponent<FinishAllAchievementItem>().Init(AchievementCheckType.Meiri);

        int[] meiriAchievementIds = SingletonBase<PlayerData>.Instance.GetMeiRiAchievementIds();
        int[] meiriAlreadyGet = SingletonBase<PlayerData>.Instance.GetMeiRiAlreadyGet();

        // A null id array leaves the daily tab with only its finish-all row.
        if (meiriAchievementIds != null)
        {
            int meiriIdLeng = meiriAchievementIds.Length;
            for (int i = 0; i < meiriIdLeng; i++)
            {
                achievementItemTran = ((GameObject)Instantiate(achievementItemObj)).transform;
                // The suffix is the row's build index; SortAchievement finds rows by this exact
                // name, so the naming must stay "AchievementItem" + index.
                achievementItemTran.name = "AchievementItem" + i;
                achievementItemTran.parent = meiriAchievementItemContainer;
                achievementItemTran.localPosition = new Vector3(0, FirstItemPos.y - ItemHight * i, 0);

                // A row counts as claimed when its id appears anywhere in the claimed array; a
                // null claimed array means nothing is claimed. Example: ids {4, 9} with claimed
                // {9} gives false for row 0 and true for row 1.
                bool ifAlreadyGet = false;
                if (meiriAlreadyGet != null)
                {
                    for (int j = 0; j < meiriAlreadyGet.Length; j++)
                    {
                        if (meiriAlreadyGet[j] == meiriAchievementIds[i])
                        {
                            ifAlreadyGet = true;
                            break;
                        }
                    }
                }
                itemScript = achievementItemTran.GetComponent<AchievementItem>();
                // Each row receives its id, its build index and its claimed flag.
                itemScript.Init(meiriAchievementIds[i], i, ifAlreadyGet);
            }
        }
    }

    private void RemoveChildren(Transform parent)
    {
        // Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
        // and every child present at call time is scheduled for removal.
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 初始化总成就
    /// </summary>
    public void InitTotal()
    {

        // Both total containers are cleared first so repeated calls through RefreshTotal replace
        // rows instead of adding more.
        RemoveChildren(totalAchievementItemContainer);
        RemoveChildren(totalWanMeiItemContainer);

        totalTitle.text = (AchievementNames)SingletonBase<PlayerData>.Instance.GetCurTotalAchieveType() + string.Empty;
        // The total tab button's bright label mirrors the current total-type title.
        totalButton.Find("BrightText").GetComponent<EasyFontTextMesh>().text = totalTitle.text;
        int[] totalAchievemntIds = SingletonBase<PlayerData>.Instance.GetTotalAchievementIds();
        int[] totalAlreayGet = SingletonBase<PlayerData>.Instance.GetTotalAlreadyGet();

        finishAchievementItemTran = ((GameObject)Instantiate(finishAchievementItemObj)).transform;
        finishAchievementItemTran.parent = totalWanMeiItemContainer;
        finishAchievementItemTran.localPosition = Vector3.zero;
        // TotalXinShou is the check type this panel uses for the total tab here, in Show and in
        // TotalOnClick.
        finishAchievementItemTran.GetComponent<FinishAllAchievementItem>().Init(AchievementCheckType.TotalXinShou);

        if (totalAchievemntIds != null)
        {
            int totalIdLen = totalAchievemntIds.Length;
            for (int i = 0; i < totalIdLen; i++)
            {
                achievementItemTran = ((GameObject)Instantiate(achievementItemObj)).transform;
                achievementItemTran.name = "AchievementItem" + i;
                achievementItemTran.parent = totalAchievementItemContainer;
                achievementItemTran.localPosition = new Vector3(0, FirstItemPos.y - ItemHight * i, 0);
                bool ifAlreadyGet = false;
                if (totalAlreayGet != null)
                {
                    for (int j = 0; j < totalAlreayGet.Length; j++)
                    {
                        if (totalAlreayGet[j] == totalAchievemntIds[i])
                        {
                            ifAlreadyGet = true;
                            break;
                        }
                    }
                }
                itemScript = achievementItemTran.GetComponent<AchievementItem>();
                itemScript.Init(totalAchievemntIds[i], i, ifAlreadyGet);
            }
        }
        // Three rows fit without scrolling, and 90 is added on top. With 8 items, the length is 90
        // + 92 * 5 = 550. A null array counts as no items, as in the loop above.
        scrollableAreaContentLength = 90 + ItemHight * ((totalAchievemntIds == null ? 0 : totalAchievemntIds.Length) - 3);
    }

    /// <summary>
    /// 比较方法
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int CompareSortItem(SortItem x, SortItem y)
    {
        //先比较完成状态
        int ifFinish = y.itemFinish.CompareTo(x.itemFinish);
        // Comparing y to x makes the order descending: finished rows first, then higher percent.
        // Example: (finish 1, 0.2), (finish 0, 0.9), (finish 0, 0.4) end up in that order.
        // List.Sort is not stable, so fully equal rows may swap places.
        if (ifFinish == 0)
        {
            return y.itemPercent.CompareTo(x.itemPercent);
        }
        else
        {
            return ifFinish;
        }
    }
    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="type">成就类型</param>
    private void SortAchievement(AchievementCheckType type)
    {
        // Any type other than Meiri sorts the total tab.
        if (type == AchievementCheckType.Meiri)
        {
            meiriSortItemList.Clear();
            // Rows are fetched by name for indices 0 to childCount - 1 rather than by child order,
            // so the build-time names keep each row findable after earlier sorts have moved it.
            for (int i = 0; i < meiriAchievementItemContainer.childCount; i++)
            {
                achievementItemTran = meiriAchievementItemContainer.FindChild("AchievementItem" + i);
                itemScript = achievementItemTran.GetComponent<AchievementItem>();
                sortItem.itemFinish = itemScript.finish;
                sortItem.itemPercent = itemScript.percent;
                sortItem.itemTran = achievementItemTran;
                meiriSortItemList.Add(sortItem);
            }
            meiriSortItemList.Sort(CompareSortItem);
            int listLength = meiriSortItemList.Count;
            for (int i = 0; i < listLength; i++)
            {
                // Rows are repositioned in sorted order with the same spacing as the build loops;
                // x comes from FirstItemPos.x, which is 0.
                meiriSortItemList[i].itemTran.localPosition = new Vector3(FirstItemPos.x, FirstItemPos.y - ItemHight * i, 0);
            }
        }
        else
        {
            totalSortItemList.Clear();
            for (int i = 0; i < totalAchievementItemContainer.childCount; i++)
            {
                achievementItemTran = totalAchievementItemContainer.FindChild("AchievementItem" + i);
                itemScript = achievementItemTran.GetComponent<AchievementItem>();
                sortItem.itemFinish = itemScript.finish;
                sortItem.itemPercent = itemScript.percent;
                sortItem.itemTran = achievementItemTran;
                totalSortItemList.Add(sortItem);
            }
            totalSortItemList.Sort(CompareSortItem);
            int listLength = totalSortItemList.Count;
            for (int i = 0; i < listLength; i++)
            {
                totalSortItemList[i].itemTran.localPosition = new Vector3(FirstItemPos.x, FirstItemPos.y - ItemHight * i, 0);
            }
        }
    }

    /// <summary>
    /// 获取可领取奖励个数
    /// </summary>
    /// <returns></returns>
    public int GetTotalAchieveCount()
    {
        // For each tab, counts unclaimed rows whose current progress reaches their target; claimed
        // rows are skipped. If no unclaimed row falls short, the finish-all reward counts too
        // unless PlayerData reports it taken (value 1). Example: daily ids {3, 5, 8}, claimed {3},
        // row 1 reached, row 2 not: meiriNum is 1 and no extra is added.
        int meiriNum = 0;
        int totalNum = 0;
        totalAchieveCount = 0;
        int[] meiriAchievementIds = SingletonBase<PlayerData>.Instance.GetMeiRiAchievementIds();
        int[] meiriAlreadyGet = SingletonBase<PlayerData>.Instance.GetMeiRiAlreadyGet();
        if (meiriAchievementIds != null)
        {
            //判断完美领取状态：第一步
            bool isWanMei = true;
            for (int i = 0; i < meiriAchievementIds.Length; i++)
            {
                bool ifPass = false;
                if (meiriAlreadyGet != null)
                {
                    for (int j = 0; j < meiriAlreadyGet.Length; j++)
                    {
                        if (meiriAlreadyGet[j] == meiriAchievementIds[i])
                        {
                            ifPass = true;
                            break;
                        }
                    }
                }
                if (ifPass)
                {
                    continue;
                }
                // Progress is read by row position i, not by achievement id.
                int nowNum = (int)SingletonBase<PlayerData>.Instance.GetMeiRiState(i);
                int targetNum = AchievementData.Instance.GetTargetNum(meiriAchievementIds[i]);
                if (nowNum >= targetNum)
                {
                    meiriNum += 1;
                }
                else
                {
                    isWanMei = false;
                }
            }
            //判断完美领取状态：第二步
            if (isWanMei)
            {
                // When every row is already claimed the flag stays true, so the finish-all reward
                // alone can make the count 1.
                if (SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardAlreadyGet() != 1)
                {
                    //算上完美领取按钮的数量统计
                    meiriNum += 1;
                }

            }
        }

        int[] totalAchievemntIds = SingletonBase<PlayerData>.Instance.GetTotalAchievementIds();
        int[] totalAlreayGet = SingletonBase<PlayerData>.Instance.GetTotalAlreadyGet();
        if (totalAchievemntIds != null)
        {
            //判断完美领取状态：第一步
            bool isWanMei = true;
            for (int i = 0; i < totalAchievemntIds.Length; i++)
            {
                bool ifPass = false;
                if (totalAlreayGet != null)
                {
                    for (int j = 0; j < totalAlreayGet.Length; j++)
                    {
                        if (totalAlreayGet[j] == totalAchievemntIds[i])
                        {
                            ifPass = true;
                            break;
                        }
                    }
                }
                if (ifPass)
                {
                    continue;
                }
                // As for the daily tab, progress is read by row position rather than by id.
                int nowNum = (int)SingletonBase<PlayerData>.Instance.GetCurTotalAchievementState(i);
                int targetNum = AchievementData.Instance.GetTargetNum(totalAchievemntIds[i]);
                if (nowNum >= targetNum)
                {
                    totalNum += 1;
                }
                else
                {
                    isWanMei = false;
                }
            }
            //判断完美领取状态：第二步
            if (isWanMei)
            {
                if (SingletonBase<PlayerData>.Instance.GetCurTotalAllFinishAwardAlreayGet() != 1)
                {
                    //算上完美领取按钮的数量统计
                    totalNum += 1;
                }
            }
        }
        // Assigning through the properties refreshes both badges; the sum is also kept in
        // totalAchieveCount.
        MeiriCornerNum = meiriNum;
        TotalCornerNum = totalNum;

        totalAchieveCount = meiriNum + totalNum;

        return totalAchieveCount;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        // Instance is set before the rows are built and before the check manager is initialized.
        Instance = this;

        InitItem();

        MonoSingletonBase<AchievementCheckManage>.Instance.Init();
    }

    /// <summary>
    /// Show starts the panel 1000 units above center and Hide ends it 1000 below. playTime is
    /// overwritten by every Show; Hide reuses the value from the last Show, or 0.4 before any Show.
    /// </summary>
    private Vector3 hidePos = new Vector3(0, 1000f, 0);
    private float playTime = 0.4f;

    public override void Show()
    {
        transform.localPosition = hidePos;
        gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.AchievementBox, 0f, 0.5f);
        // Killing without completing stops a still-running Hide tween, so its HideCall cannot
        // deactivate the panel after it has been shown again.
        DOTween.Kill(transform, false);
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
        }
        else
        {
            playTime = 0.3f;
        }
        // OutElastic overshoots and settles at the center.
        transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);

        // Both tabs are re-sorted on every open so row order reflects progress made while the
        // panel was hidden.
        SortAchievement(AchievementCheckType.Meiri);
        SortAchievement(AchievementCheckType.TotalXinShou);
    }

    public override void Hide()
    {
        // The black background, UI controller and event layer are updated at once; the object
        // itself is only deactivated when the slide-out tween completes in HideCall.
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.AchievementBox, 0f);
        UIController.Instance.Hide(UIBoxType.AchievementBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.OutBack).OnComplete(HideCall);

    }
    void HideCall()
    {
        gameObject.SetActive(false);
    }

    public override void Back()
    {
        // Same steps as CloseOnClick except that the sound plays after Hide; both refresh the
        // count shown by ModelBox.
        Hide();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        ModelBox.Instance.ShowTotalAchieveCount();
    }

    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
        Hide();
        ModelBox.Instance.ShowTotalAchieveCount();
    }

    private void MeiriOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // Switching tabs moves the scroll content to the visible container; the daily tab gets
        // length 0.
        scrollableArea.contentContainer = meiriAchievementItemContainer.gameObject;
        meiriAchievementItemContainer.gameObject.SetActive(true);
        meiRiWanMeiItemContainer.gameObject.SetActive(true);
        totalAchievementItemContainer.gameObject.SetActive(false);
        totalWanMeiItemContainer.gameObject.SetActive(false);
        scrollableArea.ContentLength = 0f;
        mainTitle.text = AchievementNames.每日任务 + string.Empty;
        ToggleBrightColor("Meiri");
        SortAchievement(AchievementCheckType.Meiri);
    }

    private void TotalOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // The total tab's length comes from the most recent InitTotal.
        scrollableArea.contentContainer = totalAchievementItemContainer.gameObject;
        meiriAchievementItemContainer.gameObject.SetActive(false);
        meiRiWanMeiItemContainer.gameObject.SetActive(false);
        totalAchievementItemContainer.gameObject.SetActive(true);
        totalWanMeiItemContainer.gameObject.SetActive(true);
        scrollableArea.ContentLength = scrollableAreaContentLength;
        mainTitle.text = (AchievementNames)SingletonBase<PlayerData>.Instance.GetCurTotalAchieveType() + string.Empty;
        ToggleBrightColor("Total");
        SortAchievement(AchievementCheckType.TotalXinShou);

    }

    //左边选项卡
    public Transform meiriButton;
    public Transform totalButton;

    /// <summary>
    /// Equal RGB values, a mid grey, used for the unselected tab's background.
    /// </summary>
    private Color darkButtonBGColor = new Color(0.654902f, 0.654902f, 0.654902f);    //深色选项卡背景色
    private AchievementItem itemScript;

    /// <summary>
    /// 切换左边选项卡状态
    /// </summary>
    /// <param name="kind"></param>
    private void ToggleBrightColor(string kind)
    {
        // Any kind other than "Meiri" or "Total" leaves both tabs unchanged. Each tab button must
        // have children named ButtonBG, BrightText and DarkText for these lookups.
        switch (kind)
        {
            case "Meiri":
                {
                    //Meiri设为亮色
                    meiriButton.Find("ButtonBG").GetComponent<tk2dSlicedSprite>().color = Color.white;
                    meiriButton.Find("BrightText").gameObject.SetActive(true);
                    meiriButton.Find("DarkText").gameObject.SetActive(false);
                    //totle设为暗色
                    totalButton.Find("ButtonBG").GetComponent<tk2dSlicedSprite>().color = darkButtonBGColor;
                    totalButton.Find("BrightText").gameObject.SetActive(false);
                    totalButton.Find("DarkText").gameObject.SetActive(true);
                    break;
                }
            case "Total":
                {
                    //meiri设为暗色
                    meiriButton.Find("ButtonBG").GetComponent<tk2dSlicedSprite>().color = darkButtonBGColor;
                    meiriButton.Find("BrightText").gameObject.SetActive(false);
                    meiriButton.Find("DarkText").gameObject.SetActive(true);
                    //total设为亮色
                    totalButton.Find("ButtonBG").GetComponent<tk2dSlicedSprite>().color = Color.white;
                    totalButton.Find("BrightText").gameObject.SetActive(true);
                    totalButton.Find("DarkText").gameObject.SetActive(false);
                    break;
                }
        }
    }

    /// <summary>
    /// Backing fields for the badge properties; the shown code changes them only through the
    /// setters, which also redraw the badges.
    /// </summary>
    private int meiriCornerNum;
    private int totalCornerNum;

    /// <summary>
    /// One row's sort keys plus its transform, filled per row in SortAchievement.
    /// </summary>
    private struct SortItem
    {
        public float itemFinish;
        public float itemPercent;
        public Transform itemTran;
    }
}
