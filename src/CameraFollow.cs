/*
 * Moves and tilts its own transform in each LateUpdate to chase target, using height, distance and
 * angle offsets. While the game is won, the run has not started, or isStopFollow is set, it only
 * copies the current position into posCamera. Following therefore resumes from wherever another
 * script left the camera, with no jump. Handlers that OnEnable subscribes to GameData events
 * change height and tween distance when the flight or road state changes. ActiveShake adds a short
 * random sideways offset, and the elevator methods change how fast height catches up. Init must
 * run before following starts, so the offsets hold their normal values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float angleNormal = 9f;
    public float distanceNormal = -8f;
    public float heightNormal = 3f;

    [HideInInspector]
    public float angle;
    [HideInInspector]
    public float distance;
    [HideInInspector]
    public float height;
    /// <summary>
    /// Lerp fraction for y per frame: 1 × 0.016 closes only about 1.6% of the gap, so height trails
    /// slowly; EnterElevator raises this to 10 and LeaveElevator restores 1.
    /// </summary>
    private float upSpeed = 1;//上升速度（和位置左右一样，比较小 在换车时候使用）

    /// <summary>
    /// Carried between frames; every lerp starts from last frame's value rather than from
    /// transform.position.
    /// </summary>
    private Vector3 posCamera;

    /// <summary>
    /// Added after each lerp rather than inside it, so the shake is not smoothed away.
    /// </summary>
    private Vector3 shakeRandomValue;

    private Vector3 angleCam;

    private bool isWin;

    [HideInInspector]
    public bool isStopFollow;
    public static CameraFollow Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        angle = angleNormal;
        distance = distanceNormal;
        height = heightNormal;
        GetComponent<Camera>().farClipPlane = 190;

        isWin = false;
        shakeRandomValue = Vector3.zero;
        posCamera = new Vector3(0, height, distance);//基础为高度
        angleCam = new Vector3(angle, 0, 0);
    }

    private void LateUpdate()
    {
        // Syncing posCamera here means the first following frame after a pause in control lerps
        // from the current spot.
        if (isWin || !GameData.Instance.isStartRun || isStopFollow)
        {
            posCamera.x = transform.position.x;
            posCamera.y = transform.position.y;
            posCamera.z = transform.position.z;
            return;
        }
        // Checked after the sync above, so while paused posCamera is not refreshed and the camera
        // simply holds still.
        if (GameData.Instance.IsPause)
        {
            return;
        }
        // A missing target, or one with negative z, leaves the camera where it is.
        if (target != null && target.position.z >= 0)
        {
            posCamera.x = GetPosX();
            // While flying or when isCameraFlowJump is set, height tracks the target; otherwise it
            // tracks the road, so ordinary jumps do not bob the camera.
            if (GameData.Instance.isCameraFlowJump || GameData.Instance.CurPlayerState == PlayerState.FlyLeft || GameData.Instance.CurPlayerState == PlayerState.FlyRight)//飞行时候，摄像机y高度跟随
            {
                posCamera.y = Mathf.Lerp(posCamera.y, this.target.position.y + height,
                    upSpeed * Time.smoothDeltaTime) + shakeRandomValue.y;
            }
            else//位置为road 的y高度
            {
                posCamera.y = Mathf.Lerp(posCamera.y, GameData.Instance.CurRoadHeight + height,
                    upSpeed * Time.smoothDeltaTime) + shakeRandomValue.y;
            }

            // The z fraction scales with run speed: runSpeed 20 at a 0.016 s frame gives 20 ×
            // 0.016 × 1.5 = 0.48.
            posCamera.z = Mathf.Lerp(posCamera.z, this.target.position.z + distance,
                GameData.Instance.runSpeed * Time.smoothDeltaTime * 1.5f);

            transform.position = posCamera;

            // Pitch eases toward angle, yaw is forced to 0 and roll is kept as it is.
            angleCam.x = Mathf.Lerp(transform.eulerAngles.x, angle,
                 1f* Time.smoothDeltaTime);
            angleCam.y = 0;
            angleCam.z = transform.eulerAngles.z;
            transform.eulerAngles = angleCam;
        }
    }


    /// <summary>
    /// Same caching as in CameraController: the road centre is computed once per flight and held
    /// until the player leaves the flying states.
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
        // A 30 × 0.016 = 0.48 fraction, so the sideways follow is fast; the shake offset is added
        // afterwards.
        return Mathf.Lerp(posCamera.x, this.target.position.x, 30f * Time.smoothDeltaTime) + shakeRandomValue.x;
    }

    private float GetRoadCenterX(int direction)
    {
        return RoadConst.GetCenterX(RoadConst.GetRoadPosition(PlayerController.Instance.CurRunRoadPosition, GameData.Instance.CurMainType, GameData.Instance.CurSecondaryType, direction), GameData.Instance.CurMainType);
    }

    public void Win()
    {
        isWin = true;
    }
    /// <summary>
    /// 剩下一点血变色时候 & 血量爆表时候
    /// </summary>
    public void ActiveShake()
    {
        StartCoroutine(ShakeCamera());
    }

    IEnumerator ShakeCamera()
    {
        float count = 0;
        // Runs for about 0.25 s, picking a new x offset in ±0.3 each frame, then zeroes the whole
        // offset.
        while (count <= 0.25f)
        {
            count += Time.smoothDeltaTime;
            shakeRandomValue.x = UnityEngine.Random.Range(-0.3f, 0.3f);
            yield return 0;
        }
        shakeRandomValue = Vector3.zero;
    }

    #region 状态改变

    void PlayerStateChange(PlayerState playerState)
    {
        switch (playerState)
        {
            case PlayerState.FlyLeft:
            case PlayerState.FlyRight:
                break;
            default:
                break;

        }
    }

    void PlayerFlyStateChange(PlayerFlyState playerState)
    {
        switch (playerState)
        {
            case PlayerFlyState.BeforeFlyLeft:
            case PlayerFlyState.BeforeFlyRight:
                // Before a flight, height drops to 2.5 and distance tweens to -12 over 0.5 s after
                // a 0.3 s delay; killing "DistanceID" first stops an earlier distance tween from
                // competing.
                height = 2.5f;
                DOTween.Kill("DistanceID");
                DOTween.To(() => distance, x => distance = x, -12, 0.5f).SetEase(Ease.Linear).SetDelay(0.3f).SetId("DistanceID");
                break;
            case PlayerFlyState.Null:
            case PlayerFlyState.AfterFlyLeft:
            case PlayerFlyState.AfterFlyRight:
                // Restores the normal height and tweens distance back to -8 with the same timing
                // and id.
                height = heightNormal;
                DOTween.Kill("DistanceID");
                DOTween.To(() => distance, x => distance = x, -8, 0.5f).SetEase(Ease.Linear).SetDelay(0.3f).SetId("DistanceID");
                break;
        }
    }

    void PlayerRoadStateChange(PlayerRoadState playerRoadState)
    {
        switch (playerRoadState)
        {
            case PlayerRoadState.TunnelRoad:
                break;
            case PlayerRoadState.LowBridge:
                break;
            default:
                // Tunnel and low-bridge states leave height unchanged; every other road state
                // tweens it back to heightNormal over 0.5 s.
                DOTween.To(() => height, x => height = x, heightNormal, 0.5f);
                break;
        }
    }

    #endregion

    public void ResetCameraAtOnce()
    {
        angle = angleNormal;
        distance = distanceNormal;
        height = heightNormal;

        // Places posCamera directly at the target plus the normal offsets, so the next following
        // frame starts already settled, then clears the GameData request flag.
        posCamera = new Vector3(target.position.x,
                    this.target.position.y + height, this.target.position.z + distance);

        angleCam = new Vector3(angle, 0, 0);
        GameData.Instance.isResetCameraAtOnce = false;
    }

    public void EnterElevator()
    {
        upSpeed = 10;
    }

    public void LeaveElevator()
    {
        upSpeed = 1;
    }

    private void OnEnable()
    {
        // Reads GameData.Instance, so GameData must already exist when this component is enabled.
        GameData.Instance.PlayerStateChangeEvent += PlayerStateChange;
        GameData.Instance.PlayerFlyStateChangeEvent += PlayerFlyStateChange;
        GameData.Instance.PlayerRoadStateChangeEvent += PlayerRoadStateChange;
    }
}
