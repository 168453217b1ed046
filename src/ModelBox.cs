/*
 * Serves as the character screen box. Show always opens on the select part for the selected model,
 * refreshes the achievement badge, slides the box in from hidePos and shows the black background.
 * Hide starts the slide out and tells UIController and the event layer at once. The object is
 * deactivated only when the slide finishes.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Character screen: the detail part of the selected model, swapped for the upgrade part.
/// </summary>
public class ModelBox : UIBoxBase
{
    [HideInInspector]
    public static ModelBox Instance;
    public SelectPart selectPart;
    public UpgradePart upgradePart;
    public EasyFontTextMesh achieveCountText;
    /// <summary>
    /// Each slide lasts this many seconds. hidePos is the off-screen start and end point of the
    /// slides.
    /// </summary>
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    public override void Init()
    {
        Instance = this;
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        selectPart.gameObject.SetActive(true);
        upgradePart.gameObject.SetActive(false);
        selectPart.Init(SingletonBase<PlayerData>.Instance.GetSelectedModel());
        ShowTotalAchieveCount();
        // This kill stops an unfinished Hide slide, whose completion callback would otherwise
        // deactivate the box that was just shown.
        DOTween.Kill(transform);
        // The box is snapped off-screen first, so every Show slides in the same way.
        transform.localPosition = hidePos;
        transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ModelBox);
    }

    public override void Hide()
    {
        // This kill stops an unfinished Show slide, so the two slides never run at once.
        DOTween.Kill(transform);
        transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.ModelBox);
        UIController.Instance.Hide(UIBoxType.ModelBox);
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

    public void ChangeToUpgradePart()
    {
        // Nothing here switches back; the next Show resets the box to the select part.
        selectPart.gameObject.SetActive(false);
        upgradePart.gameObject.SetActive(true);
    }

    /// <summary>
    /// Puts the number of claimable achievements on the badge; the badge hides at 0.
    /// </summary>
    public void ShowTotalAchieveCount()
    {
        int count = AchievementBox.Instance.GetTotalAchieveCount();
        achieveCountText.text = count.ToString();
        // Example: a count of 0 hides the badge, and a count of 3 shows "3".
        achieveCountText.gameObject.SetActive(count > 0);
    }
}
