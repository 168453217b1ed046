using UnityEngine;

/// <summary>
/// Its system lies outside this part of the game: only the Instance and the Init that GameController calls.
/// </summary>
public class TurnDirectionController : MonoBehaviour
{
    public static TurnDirectionController Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
    }
}
