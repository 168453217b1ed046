/*
 * Fills a bar by resizing a mask that covers the unfilled part: a proportion of 0.25 on width 136
 * leaves a mask width of 102.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public tk2dUIMask ProgressMask;
    public float width = 136;
    public float Height = 20;
    public void SetProgress(float proportion)
    {
        float w = width * Mathf.Clamp01(proportion);
        ProgressMask.size = new Vector2(width - w, ProgressMask.size.y);
        transform.FindChild("Mask").GetComponent<tk2dUIMask>().Build();
    }
}
