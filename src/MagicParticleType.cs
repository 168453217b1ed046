/*
 * Two particle kinds stored as int: BombParticle is 0, CoinParticle is 1.
 */
using UnityEngine;

public enum MagicParticleType : int
{
	BombParticle,
	CoinParticle
}
