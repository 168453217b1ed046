using UnityEngine;
using PathologicalGames;

public class CollectEffectManager : MonoBehaviour
{
    public static CollectEffectManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Spawns the effect prefab of that name from the "EffectPool" pool at the position.
    /// </summary>
    public void Place(string name, Vector3 position)
    {
        PoolManager.Pools["EffectPool"].Spawn(name).position = position;
    }
}
