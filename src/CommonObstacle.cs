/*
 * Resetting also reactivates each direct child and puts it back at zero local position and
 * identity rotation.
 */
using UnityEngine;

public class CommonObstacle : ObstacleBase 
{
    public override void Reset()
    {
        base.Reset();
        int count = transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(true);
            transform.GetChild(i).localPosition=Vector3.zero;
            transform.GetChild(i).localRotation=Quaternion.identity;
        }
    }
}
