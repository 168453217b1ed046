/*
 * Start sets up the scene: on first entry it creates the platform setup object from Resources,
 * then calls Init on each manager in a fixed order and sets the fog distances. OnApplicationPause
 * acts only when the app resumes during a live run; it then pauses the game and shows the resume
 * box.
 */
using UnityEngine;
/// <summary>
/// 游戏控管
/// </summary>
public class GameController : MonoBehaviour
{
    void Start()
    {
        if (UIController.FirstIn)
        {
            //创建内购平台
            GameObject platformObj = (GameObject)GameObject.Instantiate(Resources.Load("UIScene/PlatformSetting"));
            platformObj.transform.position = Vector3.zero;
            platformObj.SetActive(true);
        }

        UIManager.Instance.Init();
        GameData.Instance.Init();
        SingletonBase<MissionCheckManager>.Instance.Init();
        CreateRoadManage.Instance.Init();
        CreateItemGroupManage.Instance.Init();
        PlayerController.Instance.Init();
        DestroyController.Instance.Init();
        TurnDirectionController.Instance.Init();
        MagicGiftController.Instance.Init();
        CameraController.Instance.Init();
        CameraFollow.Instance.Init();
        ItemDropManager.Instance.Init();
        AudioManger.Instance.Init();

        // Fog begins 20 units from the camera and ends at 200.
        RenderSettings.fogStartDistance = 20f;
        RenderSettings.fogEndDistance = 200f;
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {//暂停时

        }
        else
        { //开始时
            // Only a run that has started and is neither won nor lost is paused on return.
            if (GameData.Instance.isStartRun && !GameData.Instance.isWin && !GameData.Instance.IsDead)
            {

                // Space mode keeps its pause flag in SpaceGameData. Checking the flag first avoids
                // showing the resume box again if the game is already paused.
                if (GameData.Instance.isSpaceGame)
                {
                    if (!SpaceGameData.Instance.IsPause)
                    {
                        SpaceGameData.Instance.IsPause = true;
                        GameResumeBox.Instance.Show();
                    }
                }
                else
                {
                    if (!GameData.Instance.IsPause)
                    {
                        GameData.Instance.IsPause = true;
                        GameResumeBox.Instance.Show();
                    }
                }
            }

        }
    }
}
