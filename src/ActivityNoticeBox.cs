/*
 * Shows an activity notice at most about once a day. Init sets isNeedToShow when more than a day
 * has passed since the date stored in PlayerData. Show plays an elastic scale-in, clears the flag
 * and stores the current time. Hide, Back and the buttons slide the box away and deactivate it
 * when the tween ends.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
using MiniJSON;


public class ActivityNoticeBox : UIBoxBase
{
    public static ActivityNoticeBox Instance;
    private float playTime = .4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    [HideInInspector]
    public bool isNeedToShow = false;

    private string lastShowDate = null;
    public override void Init()
    {
        Instance = this;
        TextAsset dataAsset = Resources.Load("Data/ActivityNoticeJsonData", typeof(TextAsset)) as TextAsset;

        Dictionary<string, System.Object> nodesDic = Json.Deserialize(dataAsset.text) as Dictionary<string, System.Object>;

        lastShowDate = SingletonBase<PlayerData>.Instance.GetLastActivityNoticeDate();
        if (string.IsNullOrEmpty(lastShowDate))
            lastShowDate = DateTime.MinValue.ToString();

        DateTime nowTime = DateTime.Now;
        float dif = (float)(nowTime - DateTime.Parse(lastShowDate)).TotalDays;
        // The gap must be strictly more than one day: 30 hours gives 1.25 and shows the notice,
        // while 20 hours gives about 0.83 and does not.
        if (dif > 1)
        {
            isNeedToShow = true;
        }
        else
        {
            isNeedToShow = false;
        }
    }

    public override void Show()
    {
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ActivityNoticeBox, 0, 0.5f);
        gameObject.SetActive(true);

        // Stops any running hide slide, then resets position and scale so the scale-in starts from
        // the centre at zero size.
        DOTween.Kill(transform);
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.zero;

        this.transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		
        isNeedToShow = false;
        // The date is stored when the box is shown, not when it is closed.
        SingletonBase<PlayerData>.Instance.SetLastActivityNoticeDate(DateTime.Now.ToString());
    }

    public override void Hide()
    {
        UIController.Instance.Hide(UIBoxType.ActivityNoticeBox);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.ActivityNoticeBox);

        DOTween.Kill(transform);
        // Slides to -hidePos, which is 1000 units down, and deactivates the object only when the
        // slide finishes, so the movement stays visible.
        this.transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.OutBack).OnComplete(HideCallBack);

    }

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    private void HideCallBack()
    {
        gameObject.SetActive(false);
    }

    void ComformBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    void ExchangeBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Opens KeyConversionBox on top without hiding this box.
        UIController.Instance.Show(UIBoxType.KeyConversionBox);
    }

    void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
}
