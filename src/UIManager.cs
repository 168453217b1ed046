/*
 * Publishes itself as the static Instance in Awake; Init hands on to the four boxes' own Init
 * methods, and UnLockWuJinBox's Init is where that box sets its static Instance.
 */
using UnityEngine;

/// <summary>
/// Play scene UI: inits the game boxes.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public GameResumeBox gameResumeBox;
    public GameRewardBox gameRewardBox;
    public UnLockWuJinBox unLockWuJinBox;
    public GameGiftBox gameGiftBox;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        gameResumeBox.Init();
        gameRewardBox.Init();
        unLockWuJinBox.Init();
        gameGiftBox.Init();
    }
}
