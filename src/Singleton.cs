using UnityEngine;

/// <summary>
/// Inherit from this base class to create a singleton.
/// e.g. public class MyClassName : Singleton<MyClassName> {}
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance;

    // Singleton flag for persistance
    public bool isPersistant = false;

    /// <summary>
    /// A persistent singleton keeps the first instance across scene loads and destroys later
    /// duplicates; a non-persistent one lets the newest instance replace Instance.
    /// </summary>
    public virtual void Awake()
    {
        if (isPersistant) //If singleton is persistent, we will use the right implementation
        {
            if (!Instance)
            {
                Instance = this as T;
            }
            else
            {
                // The duplicate is destroyed at the end of the frame, so the DontDestroyOnLoad
                // call below still runs on it.
                DestroyObject(this.gameObject);
            }
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Instance = this as T;
        }

    }
}
