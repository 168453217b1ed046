using UnityEngine;

/// <summary>
/// Tells the player the endless mode is now open.
/// </summary>
public class UnLockWuJinBox : MonoBehaviour
{
    public static UnLockWuJinBox Instance;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Get);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void CloseBtnOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
}
