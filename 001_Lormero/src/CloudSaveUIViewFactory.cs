/*
 * Instantiates the cloud-save window and its confirmation dialog from Resources prefabs under a
 * parent, with Lazy wrappers that wait until Value is read. No instance is cached, so each direct
 * call creates a new object.
 */
using System;
using UnityEngine;

public static class CloudSaveUIViewFactory
{
	public static Lazy<CloudSaveUIView> CreateLazy(Transform parent)
	{
		return new Lazy<CloudSaveUIView>(() => Create(parent));
	}

	public static CloudSaveUIView Create(Transform parent)
	{
		return UnityEngine.Object.Instantiate(Resources.Load<CloudSaveUIView>("CloudSaveUIView"), parent);
	}

	public static Lazy<CloudSaveConfirmationUIView> CreateConfirmationLazy(Transform parent)
	{
		return new Lazy<CloudSaveConfirmationUIView>(() => CreateConfirmation(parent));
	}

	public static CloudSaveConfirmationUIView CreateConfirmation(Transform parent)
	{
		return UnityEngine.Object.Instantiate(Resources.Load<CloudSaveConfirmationUIView>("CloudSaveConfirmationUIView"), parent);
	}
}
