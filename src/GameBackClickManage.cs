/// <summary>
/// Whether the Android back key may act in the play scene.
/// </summary>
public class GameBackClickManage : MonoSingletonBase<GameBackClickManage>
{
    public bool AndroidBackKeyEnable;
}
