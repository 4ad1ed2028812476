/*
 * Creates the migration feedback view from its Resources prefab, either directly or wrapped in a
 * Lazy that instantiates it on first Value access.
 */
using System;
using UnityEngine;

public static class MigrationFeedbackViewFactory
{
    public static Lazy<MigrationFeedbackView> LazyCreate(Transform parent) => new Lazy<MigrationFeedbackView>(() => Create(parent));
    public static MigrationFeedbackView Create(Transform parent) => GameObject.Instantiate(Resources.Load<MigrationFeedbackView>("MigrationFeedbackView"), null);
}
