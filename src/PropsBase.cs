/// <summary>
/// Base for pickups; HideObj calls HideItem by default.
/// </summary>
public class PropsBase : ItemBase
{
    public virtual void GetItem()
    {
    }

    public virtual void PlayItemAnimation()
    {
    }

    public virtual void HideObj()
    {
        HideItem();
    }
}
