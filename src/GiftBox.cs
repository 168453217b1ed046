using System;
using UnityEngine;
using DG.Tweening;
using PayBuild;

/// <summary>
/// Gift pack offer: pays the PayItemType named like the GiftType; only "Success" grants the pack.
/// </summary>
public class GiftBox : UIBoxBase
{
    [HideInInspector]
    public static GiftBox Instance;
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh tipText;
    private GiftType giftType;
    private int payId;
    private Action callback;
    private float playTime = 0.4f;

    public override void Init()
    {
        Instance = this;
    }

    public void Show(GiftType type, Action callback)
    {
        giftType = type;
        this.callback = callback;
        payId = (int)Enum.Parse(typeof(PayItemType), type.ToString());
        titleText.text = PayTipsData.Instance.GetName(payId);
        tipText.text = PayTipsData.Instance.GetTipText(payId);
        UIController.Instance.Show(UIBoxType.GiftBox);
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.GiftBox, 0f, 0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOScale(Vector3.zero, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.GiftBox);
        UIController.Instance.Hide(UIBoxType.GiftBox);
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
        PayBuildPayManage.Instance.Pay(payId, PayCallBack);
    }

    private void PayCallBack(string result)
    {
        if (result != "Success")
        {
            return;
        }
        PlayerData.ItemType[] types = PayTipsData.Instance.GetGiftItemTypes(payId);
        int[] counts = PayTipsData.Instance.GetGiftItemCounts(payId);
        for (int i = 0; i < types.Length; i++)
        {
            SingletonBase<PlayerData>.Instance.AddItemNum(types[i], counts[i]);
        }
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_Gift, new string[] { "礼包", giftType.ToString() });
        Hide();
        if (callback != null)
        {
            callback();
        }
    }
}
