using UnityEngine;
using PathologicalGames;

public class ItemBase : MonoBehaviour
{
    public ItemType itemType;

    public virtual void Init()
    {
    }

    public virtual void Reset()
    {
        gameObject.SetActive(true);
    }

    public virtual void HideItem()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts an item of that type (the prefab named after it, from "ItemPool") where this one stands
    /// and hides this one; this one's itemType is left as it was.
    /// </summary>
    public virtual void ChangeItem(ItemType type)
    {
        Transform newItem = PoolManager.Pools["ItemPool"].Spawn(type.ToString());
        newItem.position = transform.position;
        HideItem();
    }
}
