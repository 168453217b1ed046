/*
 * Controls the player ship in a space run. Init spawns the selected model from the
 * "SpaceModelPool" pool, plus a second role model when the relay skill is on; StartGame picks one
 * of them, plays an entry sequence, and starts the UpdateAction coroutine that LeaveGame stops by
 * name. After a short delay, each frame applies drag input, which moves and banks the ship, and
 * scrolls the item group downward at runSpeed. isMarchingOut and isDeparturing block input during
 * the entry and departure tweens. Init must run before StartGame, and the relay branch needs the
 * role model that Init spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class SpacePlayerController : MonoBehaviour
{
    public static SpacePlayerController Instance;

    private SpawnPool modelPool;

    /// <summary>
    /// True only while a press that began during active play is held.
    /// </summary>
    private bool activeInput;
    /// <summary>
    /// Set on release; each frame the ship's yaw steps back toward 0 until the next press clears
    /// it.
    /// </summary>
    private bool lerpToZero;
    private Vector3 currentPos;
    private Vector3 direction;
    private Vector3 runDirection;
    /// <summary>
    /// Lane centers from SpaceRoadConst, -100 and 100.
    /// </summary>
    private float leftSideX = SpaceRoadConst.Left_Center;
    private float rightSideX = SpaceRoadConst.Right_Center;

    private AnimatorManager selectedAnimatorController;
    private Transform selectedModelTran;
    private int selectedModelId;

    private AnimatorManager roleAnimatorController;
    private Transform roleModelTran;
    private int roleModelId;

    /// <summary>
    /// 当前模型动画控制器
    /// </summary>
    [HideInInspector]
    public AnimatorManager animatorController;
    /// <summary>
    /// 当前模型节点
    /// </summary>
    private Transform modelTran;

    /// <summary>
    /// 初始位置
    /// </summary>
    private Vector3 startPos = new Vector3(0, -550f, 0f);

    /// <summary>
    /// Play-area size in world units: a drag across the full screen width moves 480 units, across
    /// the full height 800.
    /// </summary>
    private float height = 800;
    private float width = 480;
    /// <summary>
    /// Clamp margins for CheckBeyond: x stays within -140..140 and y within -300..100.
    /// </summary>
    public float paddingLeft = 100f;
    public float paddingRight = 100f;
    public float paddingTop = 300f;
    public float paddingBottom = 100;

    /// <summary>
    /// Banking limit in degrees and the step applied each frame while turning or easing back.
    /// </summary>
    public float MaxAngle = 40;
    public float angleSpeed = 3;

    public bool isMarchingOut = true;

    public ParticleSystem FeiXingParticle;
    public ParticleSystem JinBiParticle;
    public ParticleSystem JinBiDaParticle;
    public ParticleSystem JiFenParticle;

    /// <summary>
    /// Durations of the two entry tweens; UpdateAction's start delay is derived from them.
    /// </summary>
    public static float MarchingOutForwardTime = 0.7f;
    public static float MarchingOutBackTime = 1f;

    public bool isDeparturing = false;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 所有模型的对象池，在初始化的时候，预先实例化所有模型
    /// </summary>
    public void Init()
    {
        // The pool is fetched once and then reused on later calls.
        if (modelPool == null)
        {
            modelPool = PoolManager.Pools["SpaceModelPool"];
        }
        selectedModelId = SingletonBase<PlayerData>.Instance.GetSelectedModel();
        selectedModelTran = modelPool.Spawn(ModelData.Instance.GetPrefabName(selectedModelId));
        selectedModelTran.parent = transform;
        selectedModelTran.localPosition = Vector3.zero;
        selectedModelTran.localScale = new Vector3(30, 30, 30);
        selectedAnimatorController = selectedModelTran.GetComponent<AnimatorManager>();
        selectedAnimatorController.Init(true);

        // The role model is spawned only when the relay skill is on; otherwise roleModelTran stays
        // unassigned.
        if (SingletonBase<PlayerData>.Instance.GetRoleRelaySkillState())
        {
            roleModelId = PlayerController.Instance.GetRoleModelId();
            roleModelTran = modelPool.Spawn(ModelData.Instance.GetPrefabName(roleModelId));
            roleModelTran.parent = transform;
            roleModelTran.localPosition = Vector3.zero;
            roleModelTran.localScale = new Vector3(30, 30, 30);
            roleAnimatorController = roleModelTran.GetComponent<AnimatorManager>();
            roleAnimatorController.Init(true);
        }
    }

    public void StartGame()
    {
        // Only the chosen model is active; the other is hidden so one ship shows.
        if (MonoSingletonBase<GameData>.Instance.isRoleRelay)
        {
            animatorController = roleAnimatorController;
            modelTran = roleModelTran;
            roleModelTran.gameObject.SetActive(true);
            selectedModelTran.gameObject.SetActive(false);
        }
        else
        {
            animatorController = selectedAnimatorController;
            modelTran = selectedModelTran;
            if (roleModelTran)
            {
                roleModelTran.gameObject.SetActive(false);
            }
            selectedModelTran.gameObject.SetActive(true);
        }
        animatorController.SpaceFly();
        PlayFeiXingParticle();

        isDeparturing = false;
        StartMarchingOut();
        // Started by name so LeaveGame can stop it with StopCoroutine("UpdateAction").
        StartCoroutine("UpdateAction");
    }

    private void StartMarchingOut()
    {
        // Blocks input until FinishMarchingOut. The ship rises from y -550 to -80 in 0.7 s while
        // spinning, then settles back to -272 over 1 s.
        isMarchingOut = true;
        transform.localPosition = startPos;
        transform.DOLocalMove(new Vector3(0, -80, 0), MarchingOutForwardTime).SetEase(Ease.Linear).OnComplete(MarchingOutBack);
        StartCoroutine(StartRotate(MarchingOutForwardTime));
    }

    private void MarchingOutBack()
    {
        transform.DOLocalMove(new Vector3(0, -272, 0), MarchingOutBackTime).SetEase(Ease.Linear).OnComplete(FinishMarchingOut);
        // Snaps the spin from StartRotate back to facing forward.
        modelTran.DORotate(new Vector3(0, 0, 0), 0.1f);
    }

    private void FinishMarchingOut()
    {
        // Ramps runSpeed from its current value to maxRunSpeed over 2 s, then releases input.
        DOTween.To(() => MonoSingletonBase<SpaceGameData>.Instance.runSpeed, x => MonoSingletonBase<SpaceGameData>.Instance.runSpeed = x, MonoSingletonBase<SpaceGameData>.Instance.maxRunSpeed, 2).SetEase(Ease.Linear);
        isMarchingOut = false;
    }

    public void StartDeparture()
    {
        // Blocks input until FinishDeparture.
        isDeparturing = true;
        DepartureToCenter();
    }

    public void DepartureToCenter()
    {
        float duration = 0.4f;
        // Uses world-space DOMove, unlike the local moves of the entry; cloud speed eases to 0
        // over the same 0.4 s.
        transform.DOMove(new Vector3(0, -100, 0), duration).SetEase(Ease.InSine).OnComplete(DepartureForward);
        modelTran.DORotate(new Vector3(0, 0, 0), duration).SetEase(Ease.Linear);
        DOTween.To(() => MonoSingletonBase<SpaceGameData>.Instance.cloudSpeed, x => MonoSingletonBase<SpaceGameData>.Instance.cloudSpeed = x, 0, duration).SetEase(Ease.InSine);
    }

    private void DepartureForward()
    {
        // After centering, the ship flies up to y 480 in 1 s.
        transform.DOMove(new Vector3(0, 480, 0), 1f).OnComplete(FinishDeparture);
    }

    private void FinishDeparture()
    {
        isDeparturing = false;
    }

    IEnumerator StartRotate(float time)
    {
        float rotateSpeed = 20;
        // Turns the model 20 degrees about y each frame until the given seconds have elapsed.
        while (time > 0)
        {
            time -= Time.deltaTime;
            modelTran.Rotate(new Vector3(0, rotateSpeed, 0));
            yield return 0;
        }
    }

    public void LeaveGame()
    {
        StopCoroutine("UpdateAction");
    }

    IEnumerator UpdateAction()
    {
        // Start delay of 0.7 + 1 - 1 = 0.7 s; once used up, time stays at or below 0 and no longer
        // waits.
        float time = MarchingOutForwardTime + MarchingOutBackTime - 1;
        while (true)
        {
            while (MonoSingletonBase<SpaceGameData>.Instance.IsPause)
            {
                yield return 0;
            }
            while (time > 0)
            {
                time -= Time.deltaTime;
                yield return 0;
            }
            DirectionAngleInput();
            MoveForward();
            yield return 0;
        }
    }

    private void MoveForward()
    {
        //移动、判断地图移动出边界
        runDirection = new Vector3(0, MonoSingletonBase<SpaceGameData>.Instance.runSpeed, 0);
        // Moves the world rather than the ship: the item group shifts down by runSpeed *
        // deltaTime, and Distance grows by the same amount. Example: runSpeed 300 over a 0.02 s
        // frame moves 6 units.
        SpaceCreateItemGroupManager.Instance.transform.localPosition -= runDirection * Time.deltaTime;
        //跑动距离统计
        MonoSingletonBase<SpaceGameData>.Instance.Distance += MonoSingletonBase<SpaceGameData>.Instance.runSpeed * Time.deltaTime;
    }

    /// <summary>
    /// 输入方向、角度判断
    /// </summary>
    private void DirectionAngleInput()
    {
        //暂停状态，不再接收操作
        if (MonoSingletonBase<SpaceGameData>.Instance.IsPause)
        {
            return;
        }
        if (isMarchingOut || isDeparturing)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The press point is stored so each held frame moves by the delta since the previous
            // frame.
            currentPos = Input.mousePosition;
            activeInput = true;
            lerpToZero = false;
        }
        if (Input.GetMouseButton(0) && activeInput)
        {
            float orgX = transform.position.x;
            Vector3 mouseMove = Input.mousePosition - currentPos;
            // Screen pixels become world units. Example: on a 1600-pixel-tall screen, a 100-pixel
            // drag moves 800 * 100 / 1600 = 50 units.
            float moveY = height * mouseMove.y / Screen.height;
            float moveX = width * mouseMove.x / Screen.width;
            Vector3 per = new Vector3(moveX, moveY, 0);
            transform.position += per;
            currentPos = Input.mousePosition;
            //角色的安全判断
            CheckBeyond();
            float curX = transform.position.x;
            //判断左右
            RotatePlayer(orgX, curX);
        }
        if (Input.GetMouseButtonUp(0))
        {
            activeInput = false;
            lerpToZero = true;
        }
        if (lerpToZero)
        {

            // Euler y comes back in 0..360; values above 180 become negative so the step works
            // toward 0 from either side. Example: 10 with speed 3 goes 7, 4, 1, then snaps to 0.
            Vector3 euler = modelTran.rotation.eulerAngles;
            if (euler.y > 180)
            {
                euler.y = euler.y - 360;
            }
            if (euler.y < angleSpeed && euler.y > -angleSpeed)
            {
                euler.y = 0;
            }
            else if (euler.y >= angleSpeed)
            {
                euler.y -= angleSpeed;
            }
            else if (euler.y <= angleSpeed)
            {
                euler.y += angleSpeed;
            }
            modelTran.rotation = Quaternion.Euler(euler);
        }
    }

    private void CheckBeyond()
    {
        //角色的安全判断
        Vector3 pos = transform.position;
        // Clamping uses world position, so the margins assume the parent does not offset the ship.
        if (pos.x < -width / 2 + paddingLeft)
        {
            pos.x = -width / 2 + paddingLeft;
        }
        if (transform.position.x > width / 2 - paddingRight)
        {
            pos.x = width / 2 - paddingRight;
        }
        if (transform.position.y < -height / 2 + paddingBottom)
        {
            pos.y = -height / 2 + paddingBottom;
        }
        if (transform.position.y > height / 2 - paddingTop)
        {
            pos.y = height / 2 - paddingTop;
        }
        transform.position = pos;
    }

    private void RotatePlayer(float orgX, float curX)
    {
        //正在向上移动
        Vector3 euler = modelTran.rotation.eulerAngles;
        if (euler.y > 180)
        {
            euler.y = euler.y - 360;
        }

        // Moving right banks toward negative yaw and moving left toward positive; a reversal snaps
        // to 0 before stepping. The limit check runs before the step, so -39 becomes -42 in one
        // frame and is set to -40 on the next.
        if (curX - orgX > 0)
        {
            if (euler.y > 0)
            {
                euler.y = 0;
            }
            if (euler.y > -MaxAngle)
            {
                euler.y -= angleSpeed;
            }
            else
            {
                euler.y = -MaxAngle;
            }
        }
        else if (curX - orgX < 0)
        {
            if (euler.y < 0)
            {
                euler.y = 0;
            }
            if (euler.y < MaxAngle)
            {
                euler.y += angleSpeed;
            }
            else
            {
                euler.y = MaxAngle;
            }
        }
        modelTran.rotation = Quaternion.Euler(euler);
    }

    public void PlayFeiXingParticle()
    {
        FeiXingParticle.gameObject.SetActive(true);
        FeiXingParticle.Play();
    }

    /// <summary>
    /// Deactivating the object hides the effect at once along with stopping it.
    /// </summary>
    public void StopFeiXingParticle()
    {
        FeiXingParticle.gameObject.SetActive(false);
        FeiXingParticle.Stop();
    }

    public void PlayJinBiParticle()
    {
        JinBiParticle.gameObject.SetActive(true);
        JinBiParticle.Play();
    }

    public void PlayJiFenParticle()
    {
        JiFenParticle.gameObject.SetActive(true);
        JiFenParticle.Play();
    }

    public void PlayJinBiDaParticle()
    {
        JinBiDaParticle.gameObject.SetActive(true);
        JinBiDaParticle.Play();
    }


}
