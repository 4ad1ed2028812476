/*
 * Creates management center UI views from Resources prefabs under a given parent. Each view can be
 * made immediately or wrapped in a Lazy, so the prefab is loaded and instantiated on first Value
 * access.
 */
using System;
using UnityEngine;

public static class ManagementCenterViewFactory
{
    /// <summary>
    /// The parent is captured when the Lazy is made. Nothing is created until Value is read, and
    /// later reads return the same instance.
    /// </summary>
    public static Lazy<ManagementCenterUIView> LazyCreateUIView(Transform parent) => new Lazy<ManagementCenterUIView>(() => CreateUIView(parent));
    public static ManagementCenterUIView CreateUIView(Transform parent) => GameObject.Instantiate(Resources.Load<ManagementCenterUIView>("ManagementCenterUIView"), parent);
    public static Lazy<ManagementCenterNotificationBadgeUIView> LazyNotificationBadgeUIView(Transform parent) => new Lazy<ManagementCenterNotificationBadgeUIView>(() => CreateNotificationBadgeUIView(parent));
    public static ManagementCenterNotificationBadgeUIView CreateNotificationBadgeUIView(Transform parent) => GameObject.Instantiate(Resources.Load<ManagementCenterNotificationBadgeUIView>("ManagementCenterNotificationBadgeUIView"), parent);
    public static Lazy<CityManagementUIView> LazyCreateCityManagementUIView(Transform parent) => new Lazy<CityManagementUIView>(() => CreateCityManagementUIView(parent));
    public static CityManagementUIView CreateCityManagementUIView(Transform parent) => GameObject.Instantiate(Resources.Load<CityManagementUIView>("CityManagementUIView"), parent);
}
