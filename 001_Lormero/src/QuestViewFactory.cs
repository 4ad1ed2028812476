/*
 * Loads the QuestsUIView prefab once and caches the instance; the lazy variant uses System.Lazy,
 * whose factory runs at most once per Lazy object.
 */
using System;
using UnityEngine;

public static class QuestViewFactory
{
    private static QuestUIView questUIInstance;

    public static Lazy<QuestUIView> LazyCreateQuestUI(Transform parent)
    {
        return new Lazy<QuestUIView>(() => CreateQuestUI(parent));
    }

    public static QuestUIView CreateQuestUI(Transform parent)
    {
        if (questUIInstance == null)
        {
            questUIInstance = UnityEngine.Object.Instantiate(Resources.Load<QuestUIView>("QuestsUIView"), parent);
        }

        return questUIInstance;
    }
}
