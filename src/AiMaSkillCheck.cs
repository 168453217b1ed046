/*
 * When a trigger touches a collider tagged Item whose ItemBase is an ObstacleBase not listed in
 * either no-change set, it turns the obstacle into a pink package and bumps a GameData achievement
 * counter for the item's type.
 */
using System;
using UnityEngine;

/// <summary>
/// 碰撞道具进行成就统计
/// </summary>
public class AiMaSkillCheck : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            ItemBase item = col.GetComponent<ItemBase>();

            // Both the item's name and its type are checked, and a match in either set leaves the
            // item unchanged and uncounted.
            if (ItemBaseConst.CannotChangeItems.Contains(item.name) ||
                ItemBaseConst.CannotChangeItemTypes.Contains(item.itemType))
            {
                return;
            }

            if (item is ObstacleBase)
            {
                item.ChangeItem(ItemType.PinkPackage);
                CalculateItemCount(item.itemType);
            }
        }
    }

    void CalculateItemCount(ItemType type)
    {
        switch (type)
        {
            case ItemType.QuanTou:
                MonoSingletonBase<GameData>.Instance.DodgeQuanTouCount++;
                break;
            case ItemType.Blackboard:
                MonoSingletonBase<GameData>.Instance.RollBlackboardCount++;
                break;
            case ItemType.Clown:
                MonoSingletonBase<GameData>.Instance.DodgeClownCount++;
                break;
            case ItemType.SandBag:
                MonoSingletonBase<GameData>.Instance.DodgeSandbagCount++;
                break;
        }
    }
}
