using UnityEngine;

/// <summary>
/// A database asset loaded once from Resources/Databases/, named after its type.
/// </summary>
public abstract class ResourcesDatabase<T> : ScriptableObject where T : ResourcesDatabase<T>
{
    private static T instance;

    public static T Instance => instance == null ? instance = Resources.Load<T>("Databases/" + typeof(T).Name) : instance;
}
