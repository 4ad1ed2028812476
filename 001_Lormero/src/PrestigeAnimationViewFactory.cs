/*
 * Instantiates the prestige animation prefab from Resources with no parent.
 */
using UnityEngine;

public static class PrestigeAnimationViewFactory
{
    public static PrestigeAnimationView Create() => GameObject.Instantiate(Resources.Load<PrestigeAnimationView>("PrestigeAnimation"));
}
