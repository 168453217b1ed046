using UnityEngine;

public class MissionPromptCheckManager : MonoBehaviour
{
    public static MissionPromptCheckManager Instace;

    private void Awake()
    {
        Instace = this;
    }

    /// <summary>
    /// Puts a mission arrow away.
    /// </summary>
    public void Recycle(Transform arrow)
    {
        arrow.gameObject.SetActive(false);
    }
}
