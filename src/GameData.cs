/// <summary>
/// State of the current run, read by the scripts and set by the run.
/// </summary>
public class GameData : MonoSingletonBase<GameData>
{
    /// <summary>
    /// Init clears every one of these flags at the start of a run.
    /// </summary>
    public bool isStartRun;
    public bool isWin;
    public bool IsDead;
    public bool IsPause;
    public bool isSpaceGame;
    public bool isRoleRelay;
    public bool isCameraFlowJump;
    public bool isResetCameraAtOnce;

    /// <summary>
    /// Init sets runSpeed to 20 for each new run.
    /// </summary>
    public float runSpeed;
    public float CurRoadHeight;
    public float CollectCoin;
    /// <summary>
    /// Init resets CoinMultiple and ScorePercent to 1.
    /// </summary>
    public float CoinMultiple;
    public float ScoreCount;
    public float ScorePercent;
    /// <summary>
    /// Init sets CoinPercent to 1 plus the selected model's coin bonus: a bonus of 0.2 gives 1.2.
    /// </summary>
    public float CoinPercent;
    public float appleConut;
    public float pearConut;
    public float ginsengConut;
    public float grapeConut;
    public float bananaConut;

    public int DodgeQuanTouCount;
    public int RollBlackboardCount;
    public int DodgeClownCount;
    public int DodgeSandbagCount;

    /// <summary>
    /// Init combines Left, Middle and Right with bitwise OR, so MainType values act as lane flags
    /// and several lanes can be open at once.
    /// </summary>
    public MainType CurMainType;
    public SecondaryType CurSecondaryType;

    public event System.Action<PlayerState> PlayerStateChangeEvent;
    public event System.Action<PlayerFlyState> PlayerFlyStateChangeEvent;
    public event System.Action<PlayerRoadState> PlayerRoadStateChangeEvent;

    /// <summary>
    /// Init writes these backing fields directly, so resetting them to Null raises none of the
    /// three events.
    /// </summary>
    private PlayerState curPlayerState;
    private PlayerFlyState curPlayerFlyState;
    private PlayerRoadState curPlayerRoadState;

    /// <summary>
    /// Raises PlayerStateChangeEvent when the value changes.
    /// </summary>
    public PlayerState CurPlayerState
    {
        get { return curPlayerState; }
        set
        {
            // Assigning the value the state already holds returns early, so subscribers hear only
            // real changes.
            if (curPlayerState == value)
            {
                return;
            }
            curPlayerState = value;
            // The event is null when nothing has subscribed, so it is invoked only after this
            // check.
            if (PlayerStateChangeEvent != null)
            {
                PlayerStateChangeEvent(value);
            }
        }
    }

    public PlayerFlyState CurPlayerFlyState
    {
        get { return curPlayerFlyState; }
        set
        {
            if (curPlayerFlyState == value)
            {
                return;
            }
            curPlayerFlyState = value;
            if (PlayerFlyStateChangeEvent != null)
            {
                PlayerFlyStateChangeEvent(value);
            }
        }
    }

    public PlayerRoadState CurPlayerRoadState
    {
        get { return curPlayerRoadState; }
        set
        {
            if (curPlayerRoadState == value)
            {
                return;
            }
            curPlayerRoadState = value;
            if (PlayerRoadStateChangeEvent != null)
            {
                PlayerRoadStateChangeEvent(value);
            }
        }
    }

    /// <summary>
    /// Starts a run: flags off, counts 0, all three main lanes and no secondary road, states Null.
    /// </summary>
    public override void Init()
    {
        isStartRun = isWin = IsDead = IsPause = isSpaceGame = isRoleRelay = isCameraFlowJump = isResetCameraAtOnce = false;
        CurRoadHeight = CollectCoin = ScoreCount = 0;
        appleConut = pearConut = ginsengConut = grapeConut = bananaConut = 0;
        DodgeQuanTouCount = RollBlackboardCount = DodgeClownCount = DodgeSandbagCount = 0;
        CoinMultiple = 1;
        ScorePercent = 1;
        // This needs ModelData and PlayerData to be loaded, and it reads the model selected when
        // Init runs.
        CoinPercent = 1 + ModelData.Instance.GetCoinAddPercent(PlayerData.Instance.GetSelectedModel());
        runSpeed = 20;
        CurMainType = MainType.Left | MainType.Middle | MainType.Right;
        CurSecondaryType = SecondaryType.None;
        curPlayerState = PlayerState.Null;
        curPlayerFlyState = PlayerFlyState.Null;
        curPlayerRoadState = PlayerRoadState.Null;
    }
}
