using UnityEngine;
using DG.Tweening;

/// <summary>
/// Daily sign-in box; the sign-in itself lies outside this part of the game.
/// </summary>
public class SigninBox : UIBoxBase
{
    [HideInInspector]
    public static SigninBox Instance;
    /// <summary>
    /// Today's sign-in is done.
    /// </summary>
    [HideInInspector]
    public bool IsSignIn;
    private float playTime = 0.4f;

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        DOTween.Kill(transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.SigninBox, 0f, 0.5f);
    }

    public override void Hide()
    {
        DOTween.Kill(transform);
        transform.DOScale(Vector3.zero, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.SigninBox);
        UIController.Instance.Hide(UIBoxType.SigninBox);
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
}
