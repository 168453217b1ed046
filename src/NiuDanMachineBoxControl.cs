using UnityEngine;

/// <summary>
/// Capsule machine box: the start button runs one round of the capsules until one drops.
/// </summary>
public class NiuDanMachineBoxControl : PopupBox
{
    [HideInInspector]
    public static NiuDanMachineBoxControl Instance;
    public NiuDanController[] niuDans;
    [HideInInspector]
    public bool isRunning;

    public override void Init()
    {
        Instance = this;
        foreach (NiuDanController niuDan in niuDans)
        {
            niuDan.Init();
            niuDan.SavePosition();
        }
    }

    protected override UIBoxType BoxType
    {
        get { return UIBoxType.NiuDanBox; }
    }

    private void StartBtnOnClick()
    {
        if (isRunning)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        foreach (NiuDanController niuDan in niuDans)
        {
            niuDan.ResetPosition();
            niuDan.StartRolling();
        }
        isRunning = true;
    }

    /// <summary>
    /// Called by the capsule that dropped: the round is over.
    /// </summary>
    public void FinishDiuDanMotionCallback()
    {
        isRunning = false;
    }
}
