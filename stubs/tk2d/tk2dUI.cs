// Stand-in for 2D Toolkit (tk2d): text mesh, UI mask, scrollable area, sprite collection and UI manager, holding values only.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size = Vector2.one;

    /// <summary>Rebuilds the mask mesh in 2D Toolkit; nothing to draw here.</summary>
    public void Build()
    {
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public float ContentLength;
    private float value;

    /// <summary>Scroll position, 0 (start) to 1 (end).</summary>
    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

/// <summary>Keeps tk2dUITime up to date, as 2D Toolkit's UI manager does.</summary>
public class tk2dUIManager : MonoBehaviour
{
    private void Awake()
    {
        tk2dUITime.Init();
    }

    private void Update()
    {
        tk2dUITime.Update();
    }
}
