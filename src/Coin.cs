/*
 * A collectible coin that, when picked up, plays effects and a sound, adds the coin multiplier to
 * the collected total and hides itself.
 */
using UnityEngine;
using PathologicalGames;

public class Coin : PropsBase
{
    private SpawnPool itemPool;
    public Animation anim;

	public override void Init ()
	{
        base.Init();
	}

	public override void GetItem ()
	{
        PlayerController.Instance.PlayGetCoinParticle();
	    // Adds CoinMultiple rather than one, so with a multiplier of 2 each coin counts twice.
	    MonoSingletonBase<GameData>.Instance.CollectCoin += MonoSingletonBase<GameData>.Instance.CoinMultiple;

        AudioManger.Instance.PlaySound(AudioManger.SoundName.Get,101);
        HideObj();
        
        if (QualitySetting.IsHighQuality)
        {
            CollectEffectManager.Instance.Place("UICoin", new Vector3(47,375,0));
        }
	}

	public override void PlayItemAnimation ()
    {
        anim.Play();
	}

    public override void Reset()
    {
       
        base.Reset();
        // Stops the animation that PlayItemAnimation started.
        anim.Stop();
    }
}
