/*
 * Builds the language selection panel from a Resources prefab under a given parent, either at once
 * or later, when the Lazy's Value is first read.
 */
using System;
using UnityEngine;

public static class LanguageSelectionUIViewFactory
{
    private const string SETTINGS_VIEW = "LanguageSelectionUIView";

    public static Lazy<LanguageSelectionUIView> CreateLazy(Transform parent)
    {
        return new Lazy<LanguageSelectionUIView>(() => { return Create(parent); });
    }

    public static LanguageSelectionUIView Create(Transform parent)
    {
        return GameObject.Instantiate(Resources.Load<LanguageSelectionUIView>(SETTINGS_VIEW), parent);
    }
}
