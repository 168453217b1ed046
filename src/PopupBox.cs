/*
 * Base for pop-up boxes. Show activates the box, centres it and scales it up from zero with an
 * overshoot, and shows the black background for its BoxType. Hide scales the box out and
 * deactivates it when the tween ends. Hide also immediately clears the background, restores
 * UIController's previous box and sets the event layer back to UI.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pop-up box that scales in over the black background and scales out when it hides.
/// </summary>
public abstract class PopupBox : UIBoxBase
{
    private float playTime = 0.4f;

    protected abstract UIBoxType BoxType { get; }

    public override void Show()
    {
        gameObject.SetActive(true);
        // Killing running tweens first stops an unfinished Hide from deactivating the box after it
        // has been shown again.
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(BoxType, 0f, 0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOScale(Vector3.zero, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(BoxType);
        UIController.Instance.Hide(BoxType);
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

    protected void CloseBtnOnClick()
    {
        Back();
    }
}
