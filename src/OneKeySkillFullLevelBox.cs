/*
 * Pop-up that sells the one-key full level for a character's own skill. Show fills the price text,
 * and the buy button starts the payment. A successful payment sets the new skill level, refreshes
 * PlayerOwnSkill, logs the purchase and hides the box. Set modelId before the box is shown.
 */
using UnityEngine;
using PayBuild;

/// <summary>
/// One-key full level offer for the character's own skill.
/// </summary>
public class OneKeySkillFullLevelBox : PopupBox
{
    [HideInInspector]
    public static OneKeySkillFullLevelBox Instance;
    [HideInInspector]
    public int modelId;
    public EasyFontTextMesh tipText;

    public override void Init()
    {
        Instance = this;
    }

    protected override UIBoxType BoxType
    {
        get { return UIBoxType.OneKeySkillFullLevelBox; }
    }

    /// <summary>
    /// The tip text is filled before base.Show, so it is already in place when the scale-in starts.
    /// </summary>
    public override void Show()
    {
        tipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.OneKeyFullLevel);
        base.Show();
    }

    private void BuyBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        PayBuildPayManage.Instance.Pay((int)PayItemType.OneKeyFullLevel, PayCallBack);
    }

    /// <summary>
    /// Only "Success" raises the own skill to the max level of its data rows.
    /// </summary>
    private void PayCallBack(string result)
    {
        if (result != "Success")
        {
            return;
        }
        PlayerData data = SingletonBase<PlayerData>.Instance;
        string skillName = data.GetPlayerSkillNameByModelId(modelId);
        int level = data.GetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill);
        // The row id is the skill name plus the current level. A kind 2 model at level 1 reads row
        // ZhangXiaoJiao1, and that row's MaxLevel becomes the new level.
        data.SetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill, PlayerSkillData.Instance.GetMaxLevel(skillName + level));
        PlayerOwnSkill.Instance.InitData(modelId);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_OneKeySkillFullLevel, new string[] { "技能满级", skillName });
        Hide();
    }
}
