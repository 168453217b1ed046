/*
 * Pop-up that shows the one-key full level price text. On buy it pays for
 * PayItemType.OneKeyFullLevel and passes the result to the UpgradePart's callback.
 */
using UnityEngine;
using PayBuild;

/// <summary>
/// One-key full level offer for a character; the upgrade panel's callback applies the purchase.
/// </summary>
public class OneKeyFullLevelBox : PopupBox
{
    [HideInInspector]
    public static OneKeyFullLevelBox Instance;
    public EasyFontTextMesh tipText;
    private UpgradePart upgradePart;

    public override void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// Call InitData before the buy button can be pressed, because BuyBtnOnClick takes its pay
    /// callback from the stored upgradePart.
    /// </summary>
    public void InitData(int modelId, UpgradePart upgradePart)
    {
        this.upgradePart = upgradePart;
        tipText.text = PayTipsData.Instance.GetTipText((int)PayItemType.OneKeyFullLevel);
    }

    protected override UIBoxType BoxType
    {
        get { return UIBoxType.OneKeyFullLevelBox; }
    }

    private void BuyBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        PayBuildPayManage.Instance.Pay((int)PayItemType.OneKeyFullLevel, upgradePart.UpgradeToFullLevelCallBack);
    }
}
