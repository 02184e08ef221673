using UnityEngine;

/// <summary>
/// One component of type T per scene: the scene's own, else a new GameObject named after T holding one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (!instance)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
                }
            }
            return instance;
        }
    }
}
