using UnityEngine;

/// <summary>
/// Instance is the live T in the scene, else a new GameObject carrying T. No Awake is defined
/// here, so a subclass may declare its own.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
