// Stand-in for Stan's Assets' SA_Singleton<T> (global namespace): the component singleton its plug-ins derive
// from. The first use of Instance (or instance) makes a GameObject named after T that carries T and is kept
// with DontDestroyOnLoad.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }

    public static T instance { get { return Instance; } }
}
