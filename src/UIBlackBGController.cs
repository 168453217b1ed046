/*
 * Drives the single black backdrop sprite placed behind dialogs. ShowBlackBG chooses a layer,
 * sorting order and target alpha from the dialog type, then tweens the sprite color. HideBlackBG
 * drops the backdrop back to the level of the dialog underneath, or fades it to clear. Both
 * methods share the layer, sortingOrder and color fields and one tween ID, so each call cancels
 * the previous fade. Init has to run first to fetch the sprite and renderer.
 */
using UnityEngine;
using DG.Tweening;

public class UIBlackBGController : MonoBehaviour
{
    [HideInInspector]
    public static UIBlackBGController Instance;
    tk2dSprite blackBg;
	public Renderer renderer;
    /// <summary>
    /// These three fields persist between calls; a dialog type missing from a switch reuses
    /// whatever values were last set.
    /// </summary>
    int layer;
    int sortingOrder;
    Color color;

    public void Init()
    {
        Instance = this;
        blackBg = GetComponent<tk2dSprite>();
		renderer = GetComponent<Renderer>();
    }

    public void ShowBlackBG(UIBoxType dialogType, float showTime = 0, float colorA = 0.5f)
    {
        switch (dialogType)
        {
            // Main screens get a fully transparent backdrop on layer 5.
            case UIBoxType.MainInterface:
            case UIBoxType.ModelBox:
            case UIBoxType.DuplicateBox:
                layer = 5;
                sortingOrder = 0;
                color = new Color(1, 1, 1, 0);
                break;

            case UIBoxType.SettingBox:
            case UIBoxType.ShopBox:
            case UIBoxType.QuitGameBox:
            case UIBoxType.ConversionCenterBox:
            case UIBoxType.StrengthBox:
            case UIBoxType.ComplainBox:
            case UIBoxType.LevelInfoBox:
            case UIBoxType.LockLevelBox:
            case UIBoxType.AoteJiazhuBox:
            case UIBoxType.PlayerWakeUpBox:
            case UIBoxType.LockWuJinBox:
            case UIBoxType.OneKeyFullLevelBox:
            case UIBoxType.AchievementBox:
            case UIBoxType.ActivityNoticeBox:
            case UIBoxType.DoubleCoinBox:
            case UIBoxType.SigninBox:
			case UIBoxType.PlayerSkillBox:
            case UIBoxType.NiuDanBox:
                // Ordinary dialogs use layer 12 with alpha colorA, which defaults to 0.5.
                layer = 12;
                sortingOrder = 0;
                color = new Color(1, 1, 1, colorA);
                break;

            case UIBoxType.KeyConversionBox:
            case UIBoxType.TurnplateReward:
                // Dialogs of this group and the next use layer 13 with order 30 or 60, ranking
                // above the layer-12 group.
                layer = 13;
                sortingOrder = 30;
                color = new Color(1, 1, 1, colorA);
                break;

            case UIBoxType.ShopSureBox:
            case UIBoxType.GiftBox:
			case UIBoxType.OneKeySkillFullLevelBox:
            case UIBoxType.SigninReward:
                layer = 13;
                sortingOrder = 60;
                color = new Color(1, 1, 1, colorA);
                break;

            case UIBoxType.KeyConversionReward:
                layer = 14;
                sortingOrder = 60;
                color = new Color(1, 1, 1, colorA);
                break;

            // WaitingBox sits highest, on layer 14 with order 90.
            case UIBoxType.WaitingBox:
                layer = 14;
                sortingOrder = 90;
                color = new Color(1, 1, 1, colorA);
                break;
        }

        gameObject.layer = layer;
		renderer.sortingOrder = sortingOrder;

        // Killing by ID first stops an earlier fade from overwriting this one; a showTime of 0
        // sets the color at once.
        DOTween.Kill("BlackBgTween");
        DOTween.To(() => blackBg.color, x => blackBg.color = x, color, showTime).SetId<Tweener>("BlackBgTween");
    }

    /// <summary>
    /// Closing a dialog that sits on another one restores that lower dialog's backdrop at alpha
    /// 0.5. For example, closing KeyConversionReward puts back layer 13 and order 30, the values
    /// KeyConversionBox sets.
    /// </summary>
    public void HideBlackBG(UIBoxType dialogType, float showTime = 0)
    {
        switch (dialogType)
        {
            case UIBoxType.ShopSureBox:
            case UIBoxType.KeyConversionBox:
			case UIBoxType.OneKeySkillFullLevelBox:
            case UIBoxType.TurnplateReward:
                layer = 12;
                sortingOrder = 0;
                color = new Color(1, 1, 1, 0.5f);
                break;

            case UIBoxType.KeyConversionReward:
                layer = 13;
                sortingOrder = 30;
                color = new Color(1, 1, 1, 0.5f);
                break;

            case UIBoxType.MainInterface:
            case UIBoxType.SettingBox:
            case UIBoxType.ModelBox:
            case UIBoxType.ShopBox:
            case UIBoxType.QuitGameBox:
            case UIBoxType.ConversionCenterBox:
            case UIBoxType.DuplicateBox:
            case UIBoxType.StrengthBox:
            case UIBoxType.ComplainBox:
            case UIBoxType.GiftBox:
            case UIBoxType.LevelInfoBox:
            case UIBoxType.LockLevelBox:
            case UIBoxType.AoteJiazhuBox:
            case UIBoxType.PlayerWakeUpBox:
            case UIBoxType.LockWuJinBox:
            case UIBoxType.OneKeyFullLevelBox:
            case UIBoxType.AchievementBox:
            case UIBoxType.ActivityNoticeBox:
            case UIBoxType.DoubleCoinBox:
			case UIBoxType.SigninBox:
			case UIBoxType.PlayerSkillBox:
            case UIBoxType.NiuDanBox:
            case UIBoxType.SigninReward:
            case UIBoxType.WaitingBox:
                // These types fade the backdrop to clear only; layer and sortingOrder keep their
                // last values.
                color = new Color(1, 1, 1, 0);
                break;
        }

        gameObject.layer = layer;
		renderer.sortingOrder = sortingOrder;
        DOTween.Kill("BlackBgTween");
        DOTween.To(() => blackBg.color, x => blackBg.color = x, color, showTime).SetId<Tweener>("BlackBgTween");
    }
}
