/*
 * Keeps a bomb particle and a coin particle in the scene and plays one of them at a given point.
 */
using UnityEngine;

public class MagicGiftController : MonoBehaviour
{
    public static MagicGiftController Instance;

    public ParticleSystem bombParticle;
    public ParticleSystem coinParticle;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Plays the particle of that type at the position.
    /// </summary>
    public void MagicParticle(MagicParticleType type, Vector3 position)
    {
        // Any type other than BombParticle plays the coin particle. Each call moves the single
        // shared system, so a call made during play moves the running effect.
        ParticleSystem particle = type == MagicParticleType.BombParticle ? bombParticle : coinParticle;
        particle.transform.position = position;
        particle.Play();
    }
}
