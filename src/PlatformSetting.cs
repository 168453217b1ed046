using UnityEngine;

/// <summary>
/// Purchase platform settings, on the prefab UIScene/PlatformSetting and kept across scenes.
/// </summary>
public class PlatformSetting : MonoBehaviour
{
    public static PlatformSetting Instance;
    public PlatformItemType PlatformType;
    public bool PayVersionEnable = false;
    public PayVersionItemType PayVersionType = PayVersionItemType.LiBaoBai;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
