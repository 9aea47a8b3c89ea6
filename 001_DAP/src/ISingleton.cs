using UnityEngine;

/// <summary>
/// Behaviour with one instance per scene; Instance finds it on first use, active or not, and again
/// after it has been destroyed.
/// </summary>
public class ISingleton<T> : MonoBehaviour where T : ISingleton<T>
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>(true);
            }
            return s_Instance;
        }
    }
}
