/*
 * Instantiates calendar prefabs loaded from Resources by name under a parent. The calendar window
 * is cached in a static field and reused, while event and timer views are new on every call; Lazy
 * variants wait until Value is read.
 */
using System;
using UnityEngine;

public static class CalendarViewFactory
{
	private static CalendarUIView instance;

	public static CalendarEventUIView CreateCalendarEventUIView(Transform parent)
	{
		return UnityEngine.Object.Instantiate(Resources.Load<CalendarEventUIView>("CalendarEventUIView"), parent);
	}

	public static Lazy<CalendarUIView> CreateLazyCalendarUIView(Transform parent)
	{
		return new Lazy<CalendarUIView>(() => Create(parent));
	}

	public static CalendarUIView Create(Transform parent)
	{
		// Unity's null check also catches a destroyed window, so a new one is made; parent matters
		// only at creation.
		if (instance == null)
		{
			instance = UnityEngine.Object.Instantiate(Resources.Load<CalendarUIView>("CalendarUIView"), parent);
		}

		return instance;
	}

	public static Lazy<CalendarTimerUIView> CreateTimerLazy(Transform container)
	{
		return new Lazy<CalendarTimerUIView>(() => CreateTimer(container));
	}

	public static CalendarTimerUIView CreateTimer(Transform container)
	{
		return UnityEngine.Object.Instantiate(Resources.Load<CalendarTimerUIView>("CalendarTimerUIView"), container);
	}
}
