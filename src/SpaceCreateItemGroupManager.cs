using UnityEngine;

/// <summary>
/// Holds the space mode's item groups; SpacePlayerController scrolls its transform.
/// </summary>
public class SpaceCreateItemGroupManager : MonoBehaviour
{
    public static SpaceCreateItemGroupManager Instance;

    private void Awake()
    {
        Instance = this;
    }
}
