// Stand-in for 2D Toolkit (tk2d): sprite types; sliced sprites keep their size, clipped ones their clip corner.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = Vector2.one;
}
