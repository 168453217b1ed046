using UnityEngine;

/// <summary>
/// Shown when the app returns mid-run; its button continues the paused run.
/// </summary>
public class GameResumeBox : MonoBehaviour
{
    public static GameResumeBox Instance;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ResumeBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (GameData.Instance.isSpaceGame)
        {
            SpaceGameData.Instance.IsPause = false;
        }
        else
        {
            GameData.Instance.IsPause = false;
        }
        Hide();
    }
}
