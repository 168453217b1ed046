/*
 * A summary row for the bonus given for finishing a whole achievement set, either the Meiri set or
 * the current cumulative set. Init reads the bonus rewards, state and claimed flag from
 * PlayerData, counts claimed achievements against the set size, and draws one or two reward slots
 * plus the count text and progress bar. While the row is enabled, it listens to
 * AchievementCheckManage.AchievementChange to refresh the flags and the claimed count. GetBtn pays
 * the bonus only when it is unclaimed and its state is nonzero, then marks it claimed and lowers
 * the corner counter. For a cumulative set other than TotalDaRen, GetBtn also rebuilds the
 * cumulative achievements.
 */
using UnityEngine;

public class FinishAllAchievementItem : MonoBehaviour {

    /// <summary>
    /// 进度条
    /// </summary>
    public GameObject progressBar;

    /// <summary>
    /// 领取后
    /// </summary>
    public GameObject GetedContent;

    public GameObject GetButton;

    /// <summary>
    /// 个数文本显示
    /// </summary>
    public tk2dTextMesh countText;

    /// <summary>
    /// 一个奖励
    /// </summary>
    public Transform OneAwardTran;

    /// <summary>
    /// 两个奖励
    /// </summary>
    public Transform TwoAwardTran;

    /// <summary>
    /// Counts achievements whose rewards were claimed, taken from the already-get lists.
    /// totalFinishCount is the number of ids in the set.
    /// </summary>
    private int curFinishCount;
    private int totalFinishCount;
    private int[] curRewardIdArr;
    private int[] curRewardCountArr;
    /// <summary>
    /// Integer flags copied from PlayerData. GetBtn pays out only when isGet is not 1 and state is
    /// not 0.
    /// </summary>
    private int state;
    private int isGet;
    /// <summary>
    /// Set by Init. Meiri selects the daily getters and setters; any other value selects the
    /// cumulative ones.
    /// </summary>
    private AchievementCheckType achievementType;
    private string iconName;

    /// <summary>
    /// 奖励类型
    /// </summary>
    private PlayerData.ItemType rewardType;

    /// <summary>
    /// 进度条长度
    /// </summary>
    private float percent;

    /// <summary>
    /// Must run before GetBtn or the change handler, which use the type, arrays and totals stored
    /// here.
    /// </summary>
    public void Init(AchievementCheckType type)
    {
        achievementType = type;
        //奖励显示
        if (achievementType == AchievementCheckType.Meiri)
        {
            curRewardIdArr = SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardType();
            curRewardCountArr = SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardNum();
            state = SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardState();
            isGet = SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardAlreadyGet();
            // A null claimed list counts as zero claimed.
            if (SingletonBase<PlayerData>.Instance.GetMeiRiAlreadyGet() == null)
            {
                curFinishCount = 0;
            }
            else
            {
                curFinishCount = SingletonBase<PlayerData>.Instance.GetMeiRiAlreadyGet().Length;
            }
            // The Meiri branch always shows only the first reward, in OneAwardTran, whatever the
            // array length.
            totalFinishCount = SingletonBase<PlayerData>.Instance.GetMeiRiAchievementIds().Length;
            rewardType = RewardData.Instance.GetItemType(curRewardIdArr[0]);
            if (rewardType == PlayerData.ItemType.Coin)
            {
                iconName = "coin";
            }
            else if (rewardType == PlayerData.ItemType.Jewel)
            {
                iconName = "jewel";
            }
            else
            {
                iconName = RewardData.Instance.GetIconName(curRewardIdArr[0]);
            }
            OneAwardTran.gameObject.SetActive(true);
            TwoAwardTran.gameObject.SetActive(false);
            Transform trans = OneAwardTran.FindChild("AwardContent");
            trans.FindChild("AwardTypeSprite").GetComponent<tk2dSprite>().SetSprite(iconName);
            trans.FindChild("AwardCountText").GetComponent<tk2dTextMesh>().text = curRewardCountArr[0].ToString();
        }
        else
        {
            curRewardIdArr = SingletonBase<PlayerData>.Instance.GetTotalAllFinishAwardType();
            curRewardCountArr = SingletonBase<PlayerData>.Instance.GetTotalAllFinishAwardNum();
            state = SingletonBase<PlayerData>.Instance.GetCurTotalAllFinishState();
            isGet = SingletonBase<PlayerData>.Instance.GetCurTotalAllFinishAwardAlreayGet();
            if (SingletonBase<PlayerData>.Instance.GetTotalAlreadyGet() == null)
            {
                curFinishCount = 0;
            }
            else
            {
                curFinishCount = SingletonBase<PlayerData>.Instance.GetTotalAlreadyGet().Length;
            }
            // A null id list gives a total of zero.
            totalFinishCount = SingletonBase<PlayerData>.Instance.GetTotalAchievementIds() == null ? 0 : SingletonBase<PlayerData>.Instance.GetTotalAchievementIds().Length;
            int rewardCount = curRewardIdArr.Length;
            // Exactly one reward uses OneAwardTran. Any other count uses TwoAwardTran and reads
            // positions 0 and 1.
            if (rewardCount == 1)
            {
                rewardType = RewardData.Instance.GetItemType(curRewardIdArr[0]);
                if (rewardType == PlayerData.ItemType.Coin)
                {
                    iconName = "coin";
                }
                else if (rewardType == PlayerData.ItemType.Jewel)
                {
                    iconName = "jewel";
                }
                else
                {
                    iconName = RewardData.Instance.GetIconName(curRewardIdArr[0]);
                }
                OneAwardTran.gameObject.SetActive(true);
                TwoAwardTran.gameObject.SetActive(false);
                Transform trans = OneAwardTran.FindChild("AwardContent");
                trans.FindChild("AwardTypeSprite").GetComponent<tk2dSprite>().SetSprite(iconName);
                trans.FindChild("AwardCountText").GetComponent<tk2dTextMesh>().text = curRewardCountArr[0].ToString();
            }
            else
            {
                OneAwardTran.gameObject.SetActive(false);
                TwoAwardTran.gameObject.SetActive(true);
                // Each of the two slots has its own AwardTypeSprite and AwardCountText children,
                // filled with the same icon rule as the single slot.
                Transform trans = TwoAwardTran.FindChild("AwardContent0");
                Transform trans1 = TwoAwardTran.FindChild("AwardContent1");
                rewardType = RewardData.Instance.GetItemType(curRewardIdArr[0]);
                if (rewardType == PlayerData.ItemType.Coin)
                {
                    iconName = "coin";
                }
                else if (rewardType == PlayerData.ItemType.Jewel)
                {
                    iconName = "jewel";
                }
                else
                {
                    iconName = RewardData.Instance.GetIconName(curRewardIdArr[0]);
                }
                trans.FindChild("AwardTypeSprite").GetComponent<tk2dSprite>().SetSprite(iconName);
                trans.FindChild("AwardCountText").GetComponent<tk2dTextMesh>().text = curRewardCountArr[0].ToString();
                rewardType = RewardData.Instance.GetItemType(curRewardIdArr[1]);
                if (rewardType == PlayerData.ItemType.Coin)
                {
                    iconName = "coin";
                }
                else if (rewardType == PlayerData.ItemType.Jewel)
                {
                    iconName = "jewel";
                }
                else
                {
                    iconName = RewardData.Instance.GetIconName(curRewardIdArr[1]);
                }
                trans1.FindChild("AwardTypeSprite").GetComponent<tk2dSprite>().SetSprite(iconName);
                trans1.FindChild("AwardCountText").GetComponent<tk2dTextMesh>().text = curRewardCountArr[1].ToString();
            }
        }
        // Shows claimed count, the separator "I", then the total. For example, 4 claimed of 10
        // gives "4I10" and a bar at 0.4.
        countText.text = curFinishCount + "I" + totalFinishCount;
        progressBar.GetComponent<ProgressBar>().SetProgress((curFinishCount * 1.0f) / totalFinishCount);
        // isGet of 1 shows the claimed text; any other value shows the Get button, even while
        // state is 0.
        if (isGet == 1)
        {
            GetedContent.SetActive(true);
            GetButton.SetActive(false);
        }
        else
        {
            GetedContent.SetActive(false);
            GetButton.SetActive(true);
        }
    }

    /// <summary>
    /// count replaces the claimed count, while the total stays as set by Init. The flags are
    /// re-read, but the claimed text and Get button are left as they are.
    /// </summary>
    private void AchievementChange(int count)
    {
        if (achievementType == AchievementCheckType.Meiri)
        {
            state = SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardState();
            isGet = SingletonBase<PlayerData>.Instance.GetMeiRiAllFinishAwardAlreadyGet();
        }
        else
        {
            isGet = SingletonBase<PlayerData>.Instance.GetCurTotalAllFinishAwardAlreayGet();
            state = SingletonBase<PlayerData>.Instance.GetCurTotalAllFinishState();
        }
        curFinishCount = count;
        countText.text = curFinishCount + "I" + totalFinishCount;
        percent = (curFinishCount * 1.0f) / totalFinishCount;
        progressBar.GetComponent<ProgressBar>().SetProgress(percent);
    }

    /// <summary>
    /// Attaching in OnEnable and detaching in OnDisable keeps the static event from calling this
    /// row while it is inactive.
    /// </summary>
    void OnEnable()
    {
        AchievementCheckManage.AchievementChange += AchievementChange;
    }

    void OnDisable()
    {
        AchievementCheckManage.AchievementChange -= AchievementChange;
    }

    public void GetBtn()
    {
        // A press after the bonus was claimed, or while state is 0, does nothing.
        if (isGet == 1)
        {
            return;
        }
        if (state == 0)
        {
            return;
        }
        // Each bonus reward id is paid with its paired count.
        for (int i = 0; i < curRewardIdArr.Length; i++)
        {
            SingletonBase<PlayerData>.Instance.AddItemNum(RewardData.Instance.GetItemType(curRewardIdArr[i]),
                        curRewardCountArr[i]);
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);
        if (achievementType == AchievementCheckType.Meiri)
        {
            SingletonBase<PlayerData>.Instance.SetMeiRiAllFinishAwardAlreadyGet(1);
            AchievementBox.Instance.MeiriCornerNum--;
        }
        else
        {
            SingletonBase<PlayerData>.Instance.SetCurTotalAllFinishAwardAlreayGet(1);
            AchievementBox.Instance.TotalCornerNum--;
            // After the overall bonus is claimed, the overall list is refreshed unless the current
            // overall achievement type is the last one, TotalDaRen.
            if (SingletonBase<PlayerData>.Instance.GetCurTotalAchieveType() != (int)AchievementCheckType.TotalDaRen)
            {
                // Progress state is cleared first. Then the set for the type PlayerData now
                // reports is created, the manager is reinitialized, and the box's cumulative list
                // is redrawn.
                SingletonBase<PlayerData>.Instance.SetCurTotalAchievementState(null);
                MonoSingletonBase<AchievementCheckManage>.Instance.CreateTotalAchievement((AchievementCheckType)SingletonBase<PlayerData>.Instance.GetCurTotalAchieveType());
                MonoSingletonBase<AchievementCheckManage>.Instance.InitData();
                AchievementBox.Instance.RefreshTotal();
            }
        }
        // Both branches end by switching this row to its claimed display.
        GetedContent.SetActive(true);
        GetButton.SetActive(false);
    }
}
