/*
 * Offers a gift pack in the play scene. Show turns the GiftType's name into the PayItemType value
 * used as the pay id, and that id supplies the title, the tip text and the payment request. When
 * Show is asked to pause, it pauses the mode being played (space or normal), and Hide lifts that
 * pause later. A payment that returns "Success" adds the pack through GiftBox.AddGiftItems,
 * reports the purchase, hides the box and then runs the callback.
 */
using System;
using UnityEngine;
using PayBuild;

/// <summary>
/// Gift pack offer in the play scene, like GiftBox; may pause the run while it is open.
/// </summary>
public class GameGiftBox : MonoBehaviour
{
    public static GameGiftBox Instance;
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh tipText;
    private GiftType giftType;
    private int payId;
    private Action callback;
    private bool isPause;

    public void Init()
    {
        Instance = this;
    }

    public void Show(GiftType type, Action callback, bool isPause)
    {
        giftType = type;
        this.callback = callback;
        this.isPause = isPause;
        // Enum.Parse throws if PayItemType has no member with the same name as the GiftType.
        payId = (int)Enum.Parse(typeof(PayItemType), type.ToString());
        titleText.text = PayTipsData.Instance.GetName(payId);
        tipText.text = PayTipsData.Instance.GetTipText(payId);
        if (isPause)
        {
            SetPause(true);
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Hide uses the flag from the last Show, so a box shown without pausing never unpauses a
        // run.
        if (isPause)
        {
            SetPause(false);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the pause flag of the mode being played.
    /// </summary>
    private void SetPause(bool pause)
    {
        if (GameData.Instance.isSpaceGame)
        {
            SpaceGameData.Instance.IsPause = pause;
        }
        else
        {
            GameData.Instance.IsPause = pause;
        }
    }

    private void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    private void BuyBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        PayBuildPayManage.Instance.Pay(payId, PayCallBack);
    }

    private void PayCallBack(string result)
    {
        // On any other result the box stays open and nothing is granted.
        if (result != "Success")
        {
            return;
        }
        GiftBox.AddGiftItems(payId);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_Gift, new string[] { "礼包", giftType.ToString() });
        // Hiding before the callback means a paused run is already resumed when the callback runs.
        Hide();
        if (callback != null)
        {
            callback();
        }
    }
}
