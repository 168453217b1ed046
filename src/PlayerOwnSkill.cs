/*
 * Shows one model's own skill and handles waking it up and upgrading it. InitData reads the level
 * from PlayerData and builds a skill ID by appending that level to the skill name. It then picks
 * one of three layouts: dormant (level 0), upgradable (below the max level) or maxed. The click
 * handlers spend items through PlayerData, write the new level, then call InitData again to
 * rebuild the panel. So costType and costCount hold whatever the last InitData call set, and the
 * handlers rely on those cached values.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerOwnSkill : MonoBehaviour
{
    [HideInInspector]
    public static PlayerOwnSkill Instance;
    int modelId;
    string skillId;
    int curLevel;
    int maxLevel;
    string skillName;
    /// <summary>
    /// Assigned only when curLevel is below maxLevel; at max level it keeps the value from an
    /// earlier InitData call or the enum default.
    /// </summary>
    PlayerData.ItemType costType;//升级价格
    /// <summary>
    /// Set only in the dormant and upgradable branches; the max-level branch leaves it unchanged.
    /// </summary>
    int costCount;

	public tk2dSprite iconSprite;
	public EasyFontTextMesh nameText;
	public EasyFontTextMesh descText;
	public EasyFontTextMesh levelText;
	public EasyFontTextMesh curCountText;
	public EasyFontTextMesh nextCountText;

	public tk2dSprite costIconSprite;
	public EasyFontTextMesh costCountText;
	public EasyFontTextMesh wakeUpDescText;
	public EasyFontTextMesh wakeUpRequireText;
	/// <summary>
	/// Resting spot captured in InitData, so the shortage hint's float-up tween restarts from the
	/// same place on every click.
	/// </summary>
	Vector3 wakeUpRequireTextPos;

	public Transform wakeUpBtn;
	public Transform oneKeyWakeUpBtn;
	public Transform upgradeBtn;
	public Transform oneKeyFullLevelBtn;
	public GameObject toSprite;
	public GameObject maxLevelSprite;
	public tk2dSlicedSprite yellowBg;
	/// <summary>
	/// The smaller background heights (160 and 36) are used while the skill can still level up; the
	/// max pair (220 and 96) is used once it is maxed.
	/// </summary>
	float yellowBgY = 160;
	float maxYellowBgY = 220;
	public tk2dSlicedSprite brownBg;
	float brownBgY = 36;
	float maxBrownBgY = 96;
	public Transform DescTran;
    public void Init()
    {
        Instance = this;
    }
    public void InitData(int modelId)
    {
        this.modelId = modelId;
		wakeUpRequireTextPos = wakeUpRequireText.transform.localPosition;
        skillName = SingletonBase<PlayerData>.Instance.GetPlayerSkillNameByModelId(modelId);
        curLevel = SingletonBase<PlayerData>.Instance.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill);
        // Level 3 gives the skill name followed by "3"; level 0 gives the name followed by "0",
        // which is the dormant entry whose cost the wake-up button uses.
        skillId = skillName + curLevel;//获取当前等级进入ID
        maxLevel = PlayerSkillData.Instance.GetMaxLevel(skillId);
        // There is no next-level cost to read at max level, so costType is left untouched.
        if (curLevel < maxLevel)
        {
            costType = PlayerSkillData.Instance.GetCostType(skillId);
        }
        nameText.text = PlayerSkillData.Instance.GetName(skillId) + "：";
        descText.text = PlayerSkillData.Instance.GetDesc(skillId);
        iconSprite.SetSprite(PlayerSkillData.Instance.GetIconName(skillId));
        iconSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
        // Level 0 displays LV.1 and the use times of levels 1 and 2, previewing what waking gives,
        // while the cost comes from the level-0 entry.
        if (curLevel == 0)//沉睡状态
        {
            costCount = PlayerSkillData.Instance.GetCostNum(skillId);
            levelText.text = "LV.1";
            curCountText.text = PlayerSkillData.Instance.GetUseTime(skillName + (curLevel + 1)).ToString();//当前将达到的等级状态
            nextCountText.text = PlayerSkillData.Instance.GetUseTime(skillName + (curLevel + 2)).ToString();
            // Shows the cost icon name, then the held count over the required count, for example
            // "3/5".
            wakeUpDescText.text = PlayerSkillData.Instance.GetCostIconName(skillId) + " " + SingletonBase<PlayerData>.Instance.GetItemNum(costType) + "/" + PlayerSkillData.Instance.GetCostNum(skillId);
            wakeUpBtn.gameObject.SetActive(true);
			oneKeyWakeUpBtn.gameObject.SetActive(true);
            upgradeBtn.gameObject.SetActive(false);
			oneKeyFullLevelBtn.gameObject.SetActive(false);
            toSprite.SetActive(true);
			nextCountText.gameObject.SetActive(true);
            maxLevelSprite.SetActive(false);
            yellowBg.dimensions = new Vector2(390, yellowBgY);
            brownBg.dimensions = new Vector2(360, brownBgY);
            levelText.gameObject.SetActive(true);
            DescTran.localPosition = Vector3.zero;
        }
        else if (curLevel < maxLevel)//可升级状态
        {
            costCount = PlayerSkillData.Instance.GetCostNum(skillId);
            levelText.text = "LV." + curLevel;
            curCountText.text = PlayerSkillData.Instance.GetUseTime(skillId).ToString();
            // The next value reads the entry for curLevel + 1; the current value reads the entry
            // for the current skillId.
            nextCountText.text = PlayerSkillData.Instance.GetUseTime(skillName + (curLevel + 1)).ToString();
            costIconSprite.SetSprite(PlayerSkillData.Instance.GetCostIconName(skillId));
            costCountText.text = PlayerSkillData.Instance.GetCostNum(skillId).ToString();
            toSprite.SetActive(true);
            nextCountText.gameObject.SetActive(true);

            wakeUpBtn.gameObject.SetActive(false);
			oneKeyWakeUpBtn.gameObject.SetActive(false);
            upgradeBtn.gameObject.SetActive(true);
			oneKeyFullLevelBtn.gameObject.SetActive(true);
            maxLevelSprite.SetActive(false);
            yellowBg.dimensions = new Vector2(390, yellowBgY);
            brownBg.dimensions = new Vector2(360, brownBgY);
            levelText.gameObject.SetActive(true);
            DescTran.localPosition = Vector3.zero;
        }
        else//已满级状态
        {
            // Hides the next value and every action button, enlarges both backgrounds and moves
            // the description 20 units left.
            levelText.text = "LV." + curLevel;
            curCountText.text = PlayerSkillData.Instance.GetUseTime(skillId) + "";
            toSprite.SetActive(false);
            nextCountText.gameObject.SetActive(false);
            wakeUpBtn.gameObject.SetActive(false);
			oneKeyWakeUpBtn.gameObject.SetActive(false);
            upgradeBtn.gameObject.SetActive(false);
			oneKeyFullLevelBtn.gameObject.SetActive(false);
            maxLevelSprite.SetActive(true);
            yellowBg.dimensions = new Vector2(390, maxYellowBgY);
            brownBg.dimensions = new Vector2(360, maxBrownBgY);
            levelText.gameObject.SetActive(false);
            DescTran.localPosition = new Vector3(-20, 0, 0);
        }
        // Runs after the branches above so its pay-version rule overrides the button visibility
        // they set.
        PayVersionSetting();
    }

    /// <summary>
    /// Reads the cost again instead of using the field. If short it shows the gap, e.g. 3 held of 5
    /// shows "x2". Otherwise it pays the cost, sets level 1 and rebuilds the panel.
    /// </summary>
    void WakeUpBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        int itemNum = SingletonBase<PlayerData>.Instance.GetItemNum(costType);
        int costCount = PlayerSkillData.Instance.GetCostNum(skillId);
        if (itemNum < costCount)
        {
            wakeUpRequireText.gameObject.SetActive(true);
			wakeUpRequireText.text = "缺少" + PlayerSkillData.Instance.GetCostIconName(skillId) + "x" + (costCount - itemNum);
            wakeUpRequireText.transform.localPosition = wakeUpRequireTextPos;
            // Snaps the hint back to its saved position, then moves it 50 units up over 0.6 s;
            // HideCallBack hides it when the move ends.
            wakeUpRequireText.transform.DOLocalMove(wakeUpRequireTextPos + new Vector3(0, 50, 0), 0.6f).SetEase(Ease.Linear).OnComplete(HideCallBack);
        }
        else
        {
            SingletonBase<PlayerData>.Instance.ReduceItemNum(costType, costCount);
            // Waking always writes level 1, whatever curLevel was.
            SingletonBase<PlayerData>.Instance.SetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill, 1);
            // Rebuilds so that curLevel, skillId and the cached costs switch to the level-1 entry.
            InitData(modelId);
        }
    }

    /// <summary>
    /// If the pay version is on and the OneKeyToFullLevel purchase is not active, hides the one-key
    /// button and places the upgrade button at (0, -20, 0).
    /// </summary>
    void PayVersionSetting()
    {
        if (SingletonBase<PlayerData>.Instance.GetPayVersionEnable() && SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.OneKeyToFullLevel) == false)
        {
            oneKeyFullLevelBtn.gameObject.SetActive(false);
            upgradeBtn.localPosition = new Vector3(0, -20, 0);
        }
    }

    void HideCallBack()
    {
        wakeUpRequireText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Compares against the cached costType and costCount. When short, it opens a coin or jewel
    /// gift box and passes GiftBoxCallBack, which performs the upgrade when invoked. A short
    /// balance of any other cost type does nothing.
    /// </summary>
    void UpgradeBtnOnClick()
    {
        if (SingletonBase<PlayerData>.Instance.GetItemNum(costType) < costCount)
        {
            if (costType == PlayerData.ItemType.Coin)
            {
                GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
            }
            else if (costType == PlayerData.ItemType.Jewel)
            {
                GiftBox.Instance.Show(GiftType.JewelGift, GiftBoxCallBack);
            }
        }
        else
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
            SetPlayerData();
        }
    }

    /// <summary>
    /// Deducts the cost and stores curLevel + 1, then rebuilds. The event is sent after InitData,
    /// so skillId and curLevel already hold the new level: upgrading from 2 to 3 reports the
    /// level-3 name with "_3".
    /// </summary>
    void SetPlayerData()
    {
        SingletonBase<PlayerData>.Instance.ReduceItemNum(costType, costCount);
        SingletonBase<PlayerData>.Instance.SetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill, curLevel + 1);
        InitData(modelId);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Skill_Upgrade, new string[] { "技能升级", PlayerSkillData.Instance.GetName(skillId) + "_" + curLevel });
    }

	/// <summary>
	/// Runs the same upgrade as a paid click, through SetPlayerData but without the cash-register
	/// sound.
	/// </summary>
	void GiftBoxCallBack()
    {
		SetPlayerData();
    }

	/// <summary>
	/// Sets the full-level box's modelId field before asking UIController to show that box.
	/// </summary>
	void OneKeyFullLevelBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink);
		OneKeySkillFullLevelBox.Instance.modelId = modelId;
		UIController.Instance.Show(UIBoxType.OneKeySkillFullLevelBox);
	}
}
