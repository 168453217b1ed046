/*
 * A single achievement row. Init reads the achievement's title, description, target and rewards
 * from AchievementData, and its current progress from PlayerData by index, using daily or
 * cumulative state depending on the check type. It then fills the count text and progress bar and
 * shows one of three states: unfinished with a reward preview, reached and claimable with the Get
 * button, or already claimed. GetBtn, once progress has reached the target, adds the rewards to
 * PlayerData and switches the row to claimed. It also records the id as claimed and lowers the
 * matching corner counter on AchievementBox. GetBtn relies on fields that Init sets, so Init must
 * run first.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour {

    /// <summary>
    /// 成就名
    /// </summary>
    public EasyFontTextMesh achievementTitleText;

    /// <summary>
    /// 成就描述
    /// </summary>
    public EasyFontTextMesh achivementDescText;

    /// <summary>
    /// 达成条件
    /// </summary>
    public EasyFontTextMesh MaterialCountText;

    /// <summary>
    /// 奖励内容模版
    /// </summary>
    public GameObject AwardContent;

    /// <summary>
    /// 奖励内容
    /// </summary>
    public Transform AwardContentTran;

    public GameObject progressBar;

    /// <summary>
    /// Get按钮
    /// </summary>
    public GameObject GetButton;

    /// <summary>
    /// 领取后的文字
    /// </summary>
    public GameObject GetedContent;


    /// <summary>
    /// Set by Init together with totalCount; GetBtn compares the two again to decide whether a
    /// claim is allowed.
    /// </summary>
    private int curCount;
    /// <summary>
    /// 总数
    /// </summary>
    private int totalCount;
    private int curAchievementId;
    /// <summary>
    /// Parallel arrays: the reward id at position i pairs with the amount at position i. GetBtn
    /// pays every pair, while Init only displays the first.
    /// </summary>
    private int[] curRewardIdArr;
    private int[] curRewardCountArr;
    private string iconName;
    /// <summary>
    /// Chosen in Init; it decides which PlayerData list records the claim and which AchievementBox
    /// corner counter GetBtn lowers.
    /// </summary>
    private AchievementCheckType checkType;
    private PlayerData.ItemType rewardType;

    /// <summary>
    /// 进度条的长度
    /// </summary>
    [HideInInspector]
    public float percent;
    /// <summary>
    /// Written as 1 while the row is unfinished or claimable, and 0 once the reward is claimed.
    /// </summary>
    [HideInInspector]
    public float finish;

    /// <summary>
    /// index selects the progress entry in PlayerData. isGet only matters once progress has reached
    /// the target, where it picks between the claimed text and the Get button.
    /// </summary>
    public void Init(int achievementId, int index, bool isGet)
    {
        curAchievementId = achievementId;
        //奖励信息
        curRewardIdArr = AchievementData.Instance.GetAwardType(achievementId);
        curRewardCountArr = AchievementData.Instance.GetAwardNum(achievementId);
        //名字信息
        achievementTitleText.text = AchievementData.Instance.GetTitleName(achievementId);
        achivementDescText.text = AchievementData.Instance.GetDescription(achievementId);
        //进度信息
        checkType = (AchievementCheckType)AchievementData.Instance.GetCheckType(achievementId);
        // Meiri achievements read progress from the daily state and all others from the cumulative
        // state, both at the same index.
        if (checkType == AchievementCheckType.Meiri)
        {
            curCount = (int)SingletonBase<PlayerData>.Instance.GetMeiRiState(index);
        }
        else
        {
            curCount = (int)SingletonBase<PlayerData>.Instance.GetCurTotalAchievementState(index);
        }
        totalCount = AchievementData.Instance.GetTargetNum(achievementId);
        MaterialCountText.text = curCount + "/" + totalCount;

        //进度条显示
        percent = (curCount * 1.0f) / totalCount;
        progressBar.GetComponent<ProgressBar>().SetProgress(percent);

        //是否已领取了该奖励
        if (curCount < totalCount)
        {
            finish = 1;
            AwardContent.SetActive(true);
            GetButton.SetActive(false);
            GetedContent.SetActive(false);
            AwardContent.transform.FindChild("AwardCountText").GetComponent<tk2dTextMesh>().text = curRewardCountArr[0].ToString();
            rewardType = RewardData.Instance.GetItemType(curRewardIdArr[0]);
            // Coin and jewel rewards use fixed sprite names; every other item type asks RewardData
            // for its icon.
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
            AwardContent.transform.FindChild("AwardTypeSprite").GetComponent<tk2dSprite>().SetSprite(iconName);
            }
        else
        {
            AwardContent.SetActive(false);
            if (isGet)
            {
                finish = 0;
                GetedContent.SetActive(true);
                GetButton.SetActive(false);
            }
            else
            {
                finish = 1;
                GetedContent.SetActive(false);
                GetButton.SetActive(true);
                // The claimable reward is drawn into AwardContentTran, not into AwardContent,
                // which was just hidden.
                AwardContentTran.FindChild("AwardCountText").GetComponent<tk2dTextMesh>().text = curRewardCountArr[0].ToString();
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
                AwardContentTran.FindChild("AwardTypeSprite").GetComponent<tk2dSprite>().SetSprite(iconName);
            }
        }
        
    }

    /// <summary>
    /// Get按钮
    /// </summary>
    public void GetBtn()
    {
        // A press before progress reaches the target only logs and changes nothing.
        if (curCount < totalCount)
        {
            Debug.Log("achievement no finish");
        }
        else
        {
            // Each reward id is paid with its paired count, and the item type is looked up per id.
            for (int i = 0; i < curRewardIdArr.Length; i++)
            {
                SingletonBase<PlayerData>.Instance.AddItemNum(RewardData.Instance.GetItemType(curRewardIdArr[i]),
                    curRewardCountArr[i]);
            }
            finish = 0;
            GetedContent.SetActive(true);
            GetButton.SetActive(false);
            AwardContent.SetActive(false);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);
            // The claim is recorded in the same daily or cumulative list the progress came from,
            // and that list's corner counter is lowered by one.
            if (checkType == AchievementCheckType.Meiri)
            {
                SingletonBase<PlayerData>.Instance.AddMeiRiAlreadyGet(curAchievementId);
                AchievementBox.Instance.MeiriCornerNum--;
            }
            else
            {
                SingletonBase<PlayerData>.Instance.AddTotalAlreadyGet(curAchievementId);
                AchievementBox.Instance.TotalCornerNum--;
            }
        }
    }


}
