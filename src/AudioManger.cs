using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound output is a device these machines lack: it keeps which sounds are playing.
/// </summary>
public class AudioManger : MonoBehaviour
{
    public enum SoundName
    {
        Blink,
        ButtonClick,
        CashMachine,
        CharacterDisplay,
        CloseBtClick,
        CoinCollision,
        FireWork,
        Get,
        MagnetBlink,
        SkillUI,
        Star
    }

    public enum PlaySoundType
    {
        OnlySound
    }

    public static AudioManger Instance;

    public List<SoundName> playing = new List<SoundName>();

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        playing.Clear();
    }

    public void PlaySound(SoundName name)
    {
        if (!playing.Contains(name))
        {
            playing.Add(name);
        }
    }

    /// <summary>
    /// The number picks the clip variant (a model id, or 101); one sound name plays either way.
    /// </summary>
    public void PlaySound(SoundName name, int id)
    {
        PlaySound(name);
    }

    public void PlaySound(SoundName name, PlaySoundType type)
    {
        PlaySound(name);
    }

    public void StopSound(SoundName name)
    {
        playing.Remove(name);
    }
}
