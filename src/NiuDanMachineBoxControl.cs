using UnityEngine;
using DG.Tweening;

/// <summary>
/// Capsule machine box: the start button runs one round of the capsules until one drops.
/// </summary>
public class NiuDanMachineBoxControl : UIBoxBase
{
    [HideInInspector]
    public static NiuDanMachineBoxControl Instance;
    public NiuDanController[] niuDans;
    [HideInInspector]
    public bool isRunning;
    private float playTime = 0.4f;

    public override void Init()
    {
        Instance = this;
        foreach (NiuDanController niuDan in niuDans)
        {
            niuDan.Init();
            niuDan.SavePosition();
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.NiuDanBox, 0f, 0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOScale(Vector3.zero, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.NiuDanBox);
        UIController.Instance.Hide(UIBoxType.NiuDanBox);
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

    private void StartBtnOnClick()
    {
        if (isRunning)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        foreach (NiuDanController niuDan in niuDans)
        {
            niuDan.ResetPosition();
            niuDan.StartRolling();
        }
        isRunning = true;
    }

    /// <summary>
    /// Called by the capsule that dropped: the round is over.
    /// </summary>
    public void FinishDiuDanMotionCallback()
    {
        isRunning = false;
    }
}
