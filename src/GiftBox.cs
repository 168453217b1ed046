/*
 * Offers a gift pack as a popup in the UI scene. Show stores the type and the callback, resolves
 * the pay id from the GiftType's name, fills the texts and asks UIController to open the GiftBox
 * box. Buying starts a payment. Only a "Success" result adds the items, sends the purchase event,
 * hides the box and runs the callback. AddGiftItems is static, so GameGiftBox grants packs through
 * it as well.
 */
using System;
using UnityEngine;
using PayBuild;

/// <summary>
/// Gift pack offer: pays the PayItemType named like the GiftType; only "Success" grants the pack.
/// </summary>
public class GiftBox : PopupBox
{
    [HideInInspector]
    public static GiftBox Instance;
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh tipText;
    private GiftType giftType;
    private int payId;
    private Action callback;

    public override void Init()
    {
        Instance = this;
    }

    public void Show(GiftType type, Action callback)
    {
        giftType = type;
        this.callback = callback;
        // Enum.Parse throws if no PayItemType member has the same name as the GiftType.
        payId = (int)Enum.Parse(typeof(PayItemType), type.ToString());
        titleText.text = PayTipsData.Instance.GetName(payId);
        tipText.text = PayTipsData.Instance.GetTipText(payId);
        UIController.Instance.Show(UIBoxType.GiftBox);
    }

    /// <summary>
    /// This is the UIBoxType the PopupBox base uses to identify this popup.
    /// </summary>
    protected override UIBoxType BoxType
    {
        get { return UIBoxType.GiftBox; }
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
        AddGiftItems(payId);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_Gift, new string[] { "礼包", giftType.ToString() });
        // The box is hidden before the callback runs, so the callback can open other UI.
        Hide();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Adds what the gift pack of that PayItemType value holds to the profile.
    /// </summary>
    public static void AddGiftItems(int payId)
    {
        PlayerData.ItemType[] types = PayTipsData.Instance.GetGiftItemTypes(payId);
        int[] counts = PayTipsData.Instance.GetGiftItemCounts(payId);
        // Entry i of types is paired with entry i of counts, so counts needs at least as many
        // entries as types. Example: types {A, B} and counts {500, 2} add 500 of A and 2 of B.
        for (int i = 0; i < types.Length; i++)
        {
            SingletonBase<PlayerData>.Instance.AddItemNum(types[i], counts[i]);
        }
    }
}
