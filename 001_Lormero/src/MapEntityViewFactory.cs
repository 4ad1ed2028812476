/*
 * Each method returns a Lazy whose first Value read loads the named prefab from Resources and
 * instantiates it under the given parent. Later reads return that same instance, and if Value is
 * never read, no instance is made.
 */
using System;
using UnityEngine;

public static class MapEntityViewFactory
{
    public static Lazy<MapEntranceUIView> LazyCreateEntranceUI(Transform parent) =>
        new Lazy<MapEntranceUIView>(() => GameObject.Instantiate(Resources.Load<MapEntranceUIView>("MapEntranceUIView"), parent));

    public static Lazy<MapAttractionUIView> LazyCreateAttractionUIs(Transform parent) =>
        new Lazy<MapAttractionUIView>(() => GameObject.Instantiate(Resources.Load<MapAttractionUIView>("MapAttractionUIView"), parent));

    public static Lazy<EntranceBottleneckBadgeUIView> LazyEntranceBottleneckBadgeUIView(Transform parent) =>
        new Lazy<EntranceBottleneckBadgeUIView>(() => GameObject.Instantiate(Resources.Load<EntranceBottleneckBadgeUIView>("EntranceBottleneckBadgeUIView"), parent));
}
