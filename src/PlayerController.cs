/*
 * Player component that holds the coin particle and the current run lane, which Init resets to the
 * main middle. It also offers a shortcut to the relay role's model id stored in PlayerData.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    public ParticleSystem coinParticle;

    [HideInInspector]
    public RoadPosition CurRunRoadPosition;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        CurRunRoadPosition = RoadPosition.MainMiddle;
    }

    public void PlayGetCoinParticle()
    {
        coinParticle.Play();
    }

    /// <summary>
    /// The relay role's model id.
    /// </summary>
    public int GetRoleModelId()
    {
        return SingletonBase<PlayerData>.Instance.GetRoleRelayModelId();
    }
}
