/*
 * Lets any component, a Transform included, switch its whole GameObject on or off.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static void SetActive(this Component component, bool value)
    {
        component.gameObject.SetActive(value);
    }
}
