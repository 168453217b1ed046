using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes and remembers which box the UI scene opens with.
/// </summary>
public class LoadingPage : MonoSingletonBase<LoadingPage>
{
    public UIBoxType showUIBoxType = UIBoxType.MainInterface;

    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
