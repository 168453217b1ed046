/*
 * Keeps a static reference to one manager, set by Init, so callers can reach the methods that show
 * or stop particles by type.
 */
using UnityEngine;
using DG.Tweening;

public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Stays null until Init runs, and each later Init call replaces it with that instance.
    /// </summary>
    public static ParticleManager Instance;

    public void Init()
    {
        Instance = this;
    }
    public void ShowParticle(PlayerParticleType type)
    {
        switch (type)
        {
        default:
            break;

        }
    }

    public void StopParticle(PlayerParticleType type)
    {
        switch (type)
        {
        default:
            break;

        }
    }
}
