using UnityEngine;
using DG.Tweening;
using PayBuild;

/// <summary>
/// One-key full level offer for the character's own skill.
/// </summary>
public class OneKeySkillFullLevelBox : UIBoxBase
{
    [HideInInspector]
    public static OneKeySkillFullLevelBox Instance;
    [HideInInspector]
    public int modelId;
    public EasyFontTextMesh tipText;
    private float playTime = 0.4f;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        tipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.OneKeyFullLevel);
        gameObject.SetActive(true);
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.OneKeySkillFullLevelBox, 0f, 0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOScale(Vector3.zero, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.OneKeySkillFullLevelBox);
        UIController.Instance.Hide(UIBoxType.OneKeySkillFullLevelBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
    }

    private void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    private void CloseBtnOnClick()
    {
        Back();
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
        data.SetPlayerSkillLevel(modelId, PlayerData.SkillItemType.OwnSkill, PlayerSkillData.Instance.GetMaxLevel(skillName + level));
        PlayerOwnSkill.Instance.InitData(modelId);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_OneKeySkillFullLevel, new string[] { "技能满级", skillName });
        Hide();
    }
}
