using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Instance is the component found in the scene, or else a new GameObject
/// named after T that carries it and is kept by DontDestroyOnLoad.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour, ISingletonMonoBehaviour where T : MonoSingletonBase<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    bool ISingletonMonoBehaviour.isSingletonObject
    {
        get { return true; }
    }

    public virtual void Init()
    {
    }
}
