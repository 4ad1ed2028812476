/*
 * Builds the settings view from its Resources prefab under a given parent. CreateLazy defers the
 * build until the Lazy's Value is first read and then returns that same instance.
 */
using System;
using UnityEngine;

public static class SettingsUIViewFactory
{
	private const string SETTINGS_VIEW = "SettingsUIView";

	public static Lazy<SettingsUIView> CreateLazy(Transform parent)
	{
		return new Lazy<SettingsUIView>(() => Create(parent));
	}

	public static SettingsUIView Create(Transform parent)
	{
		SettingsUIView original = Resources.Load<SettingsUIView>(SETTINGS_VIEW);
		return UnityEngine.Object.Instantiate<SettingsUIView>(original, parent);
	}
}
