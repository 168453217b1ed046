// Stand-in for 2D Toolkit (tk2d) sprites: a sprite is only its name, colour, scale and sort order; no art is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>The sprite last set (SetSprite); the host reads it.</summary>
    public string spriteName;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int SortingOrder;

    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
    }
}
