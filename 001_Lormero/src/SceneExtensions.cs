using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneExtensions
{
    /// <summary>
    /// The first root object of the scene carrying a T, or null.
    /// </summary>
    public static T FindRootObjectOfType<T>(this Scene scene) where T : Component
    {
        foreach (var root in scene.GetRootGameObjects())
        {
            var component = root.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }

        return null;
    }
}
