/*
 * Runs the camera rig through the opening sequence and then keeps its position and aim tied to the
 * player. StartRun plays the opening animations and particles, then the ControlFollow coroutine
 * narrows the field of view and turns on position following. It tweens followCamera to its run
 * offset and, once that move completes, hands over to CameraFollow.
 * CameraFollow.Instance.isStopFollow is raised while this class tweens followCamera and lowered
 * when each tween completes. Init must run before StartRun, because the zoom reads the Camera that
 * Init fetches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/*
*游戏摄像机控制 (单例)
*初始化 初始化完成后开始游戏控制
*移动跟随 ->在不同位置有不同跟随状态     前后左右
 */
public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static CameraController Instance;
    public Transform player;//相对位置
    public Transform followCamera;//本身

    /// <summary>
    /// Set by Init from followCamera; ControlFollow's field-of-view tween reads it.
    /// </summary>
    private Camera myCamera;

    [Header("动画")]
    public Animation cameraAnim;
    public Animation loveAnim;
    [Header("跟随")]
    //单独的状态后指向都有单独的值
    public Transform targetBox;
    public bool posFollow;
    /// <summary>
    /// While true, LateUpdate turns followCamera toward targetBox; StartFollow clears it once the
    /// intro move has finished.
    /// </summary>
    private bool rotaFollow = true;
    public float posFollowSpeed;
    /// <summary>
    /// Used as a Slerp fraction each frame: at 60 fps, 10 × 0.0167 ≈ 0.17 of the remaining angle is
    /// closed per frame.
    /// </summary>
    private float rotationFollowSpeed = 10;
    [Header("特效")]
    public ParticleSystem CameraPS;
    public ParticleSystem LovePS;

    /// <summary>
    /// Reused buffer; MoveForward overwrites all three components before assigning it.
    /// </summary>
    private Vector3 pos = Vector3.zero;
    private bool isWin;

    private void Awake()
    {
        Instance = this;
    }

    

    private void LateUpdate()
    {
        if (rotaFollow)
        {
            Quaternion q = Quaternion.LookRotation(targetBox.position - followCamera.position);
            followCamera.rotation = Quaternion.Slerp(followCamera.rotation, q, rotationFollowSpeed * Time.deltaTime);
        }
    }

    public void Init()
    {
        myCamera = followCamera.GetComponent<Camera>();
    }

    public void MoveForward()
    {
        if (!posFollow)
        {
            return;
        }
        pos.x = GetPosX();
        // Player heights below 1.5 pin the rig to y 0, so a y of 1.2 gives 0 while 3.0 is followed
        // as 3.0.
        if (player.localPosition.y < 1.5f)
        {
            pos.y = 0;
        }
        else
        {
            pos.y = player.localPosition.y;
        }
        // Only z is smoothed: with posFollowSpeed 30 and a 0.016 s frame, the fraction is 0.48, so
        // about half the gap closes per call.
        pos.z = Mathf.Lerp(transform.position.z, player.localPosition.z, posFollowSpeed * Time.deltaTime);

        transform.position = pos;
    }
    /// <summary>
    /// True while the player is not flying; the first call in FlyLeft or FlyRight computes the road
    /// centre once, caches it in posX and reuses it for the rest of that flight.
    /// </summary>
    bool getFlag;
    float posX = 0;
    private float GetPosX()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.FlyLeft)
        {
            if (getFlag)
            {
                getFlag = false;
                posX = GetRoadCenterX(1);
            }
            return posX;
        }
        else if (GameData.Instance.CurPlayerState == PlayerState.FlyRight)
        {
            if (getFlag)
            {
                getFlag = false;
                posX = GetRoadCenterX(-1);
            }
            return posX;
        }
        getFlag = true;
        return player.localPosition.x;
    }

    private float GetRoadCenterX(int direction)
    {
        return RoadConst.GetCenterX(RoadConst.GetRoadPosition(PlayerController.Instance.CurRunRoadPosition, GameData.Instance.CurMainType, GameData.Instance.CurSecondaryType, direction), GameData.Instance.CurMainType);
    }

    public void StartRun()
    {
        cameraAnim.Play("opening");
        loveAnim.Play("opening");

        CameraPS.gameObject.SetActive(true);
        CameraPS.Play();
        LovePS.gameObject.SetActive(true);
        LovePS.Play();

        // Started by name, so it can be stopped with StopCoroutine("ControlFollow").
        StartCoroutine("ControlFollow");
    }

    //开始跑
    IEnumerator ControlFollow()
    {
        rotaFollow = true;
        yield return new WaitForSeconds(5.367f);
        // Tweens the field of view to 45 over 2 s; the next 2 s wait lets the zoom finish before
        // following starts.
        DOTween.To(() => myCamera.fieldOfView, x => myCamera.fieldOfView = x, 45, 2);
        yield return new WaitForSeconds(2);

        posFollowSpeed = 30;
        posFollow = true;
        // Keeps CameraFollow from driving the camera until DOLocalMove completes and StartFollow
        // clears the flag.
        CameraFollow.Instance.isStopFollow = true;
        followCamera.DOLocalMove(new Vector3(0, 95, -8), 2).OnComplete(StartFollow);
        CameraPS.Stop();
        CameraPS.gameObject.SetActive(false);
        LovePS.Stop();
        LovePS.gameObject.SetActive(false);
    }

    void StartFollow()
    {
        // Stops LateUpdate from overriding the camera's rotation once following has begun.
        rotaFollow = false;
        CameraFollow.Instance.isStopFollow = false;
    }

    //胜利后摄像机动作 
    public void Win()
    {
        isWin = true;
        StartCoroutine(WaitToWin());
    }

    IEnumerator WaitToWin()
    {
        yield return new WaitForSeconds(0.5f);
        followCamera.DOLocalMove(new Vector3(0, -35, -50), 2);
    }

    /// <summary>
    /// 展示技能
    /// </summary>
    public void ShowPlayerSkill(int modelId)
    {
        CameraFollow.Instance.isStopFollow = true;
        // Only kinds 1 to 7 move the camera; for any other kind the method returns with
        // isStopFollow still true.
        int modelKind = IDTool.GetModleKind(modelId);
        switch (modelKind)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:

                // Both tweens target the same transform: the first dips to (0, 94, -6) over 0.6 s,
                // and the second starts after that 0.6 s delay, returns to the run offset (0, 95,
                // -8) over 0.267 s, and re-enables CameraFollow when it completes.
                followCamera.DOLocalMove(new Vector3(0, 94, -6), 0.6f);
                followCamera.DOLocalMove(new Vector3(0, 95, -8), 0.267f).SetDelay(0.6f).OnComplete(StopFollowCallBack);


                break;
        }
    }

    void StopFollowCallBack()
    {
        CameraFollow.Instance.isStopFollow = false;

    }
}
