using UnityEngine;
using DG.Tweening;
using PayBuild;

/// <summary>
/// One-key full level offer for a character; the upgrade panel's callback applies the purchase.
/// </summary>
public class OneKeyFullLevelBox : UIBoxBase
{
    [HideInInspector]
    public static OneKeyFullLevelBox Instance;
    public EasyFontTextMesh tipText;
    private UpgradePart upgradePart;
    private float playTime = 0.4f;

    public override void Init()
    {
        Instance = this;
    }

    public void InitData(int modelId, UpgradePart upgradePart)
    {
        this.upgradePart = upgradePart;
        tipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.OneKeyFullLevel);
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.OneKeyFullLevelBox, 0f, 0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOScale(Vector3.zero, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.OneKeyFullLevelBox);
        UIController.Instance.Hide(UIBoxType.OneKeyFullLevelBox);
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
        PayBuildPayManage.Instance.Pay((int)PayItemType.OneKeyFullLevel, upgradePart.UpgradeToFullLevelCallBack);
    }
}
