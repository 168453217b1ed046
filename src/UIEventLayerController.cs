/// <summary>
/// Keeps the UI event layer that takes input.
/// </summary>
public class UIEventLayerController : MonoSingletonBase<UIEventLayerController>
{
    public UIEventLayer eventLayer = UIEventLayer.UI;

    public void SetEventLayer(UIEventLayer layer)
    {
        eventLayer = layer;
    }
}
