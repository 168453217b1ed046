/*
 * Fills the reward slots from the draw boxes and skips the selected box, because that box was the
 * drawn prize. Show then plays the Get sound and opens the box.
 */
using UnityEngine;

/// <summary>
/// Shows the bundle rewards bought after the draw: every box except the drawn (selected) one.
/// </summary>
public class GameRewardBox : MonoBehaviour
{
    public static GameRewardBox Instance;
    public tk2dSprite[] rewardIcons;
    public tk2dTextMesh[] countTexts;

    public void Init()
    {
        Instance = this;
    }

    public void InitData(GameRewardItemData[] items)
    {
        // slot moves on only when a slot is filled. Example: with four boxes and the second one
        // selected, boxes 1, 3 and 4 fill slots 0, 1 and 2. Boxes beyond rewardIcons.Length are
        // dropped, and countTexts must be at least as long as rewardIcons.
        int slot = 0;
        foreach (GameRewardItemData item in items)
        {
            if (!item.isSelected && slot < rewardIcons.Length)
            {
                rewardIcons[slot].SetSprite(item.iconName);
                countTexts[slot].text = "X" + item.count;
                slot++;
            }
        }
    }

    public void Show()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Get);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
}
