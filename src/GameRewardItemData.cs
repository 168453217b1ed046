/*
 * Represents one draw box. Each setter stores its value in a hidden field and also updates the
 * display. GameRewardBox.InitData later reads iconName, count and isSelected from these fields to
 * list the other prizes.
 */
using UnityEngine;

/// <summary>
/// One of the four prize boxes of the level result draw.
/// </summary>
public class GameRewardItemData : MonoBehaviour
{
    public tk2dSprite boxSprite;
    public GameObject selectedSprite;
    public GameObject rewardContent;
    public tk2dSprite rewardIcon;
    public tk2dTextMesh countText;
    public ParticleSystem rewardParticle;
    public ParticleSystem selectedParticle;
    /// <summary>
    /// These fields are filled at runtime by the setters below, not in the inspector.
    /// </summary>
    [HideInInspector]
    public PlayerData.ItemType itemType;
    [HideInInspector]
    public string iconName;
    [HideInInspector]
    public int count;
    [HideInInspector]
    public bool isSelected;

    /// <summary>
    /// Copper for 0-1 stars, silver for 2, gold for 3.
    /// </summary>
    public void SetBoxSprite(int stars)
    {
        // Example: 4 stars gives gold, 2 gives silver, and 1, 0 or any negative count gives
        // copper.
        boxSprite.SetSprite(stars >= 3 ? "box_gold" : stars == 2 ? "box_silver" : "box_copper");
    }

    public void SetItemType(PlayerData.ItemType type)
    {
        itemType = type;
    }

    public void SetRewardIcon(string name)
    {
        iconName = name;
        rewardIcon.SetSprite(name);
    }

    public void SetCountText(int num)
    {
        // The count is kept as a number so that GameRewardBox can show it again.
        count = num;
        countText.text = "X" + num;
    }

    public void SetSelectedSprite(bool flag)
    {
        // GameRewardBox skips any box with isSelected set.
        isSelected = flag;
        selectedSprite.SetActive(flag);
    }

    public void ShowRewardContent(bool flag)
    {
        rewardContent.SetActive(flag);
    }

    public void ShowRewardParticle()
    {
        rewardParticle.Play();
    }

    public void ShowSelectedParticle()
    {
        selectedParticle.Play();
    }
}
