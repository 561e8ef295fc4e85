/*
 * Instance returns the first active T found, otherwise a new object holding one.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            return FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
