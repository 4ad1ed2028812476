/*
 * Loads the tutorial companion prefab from Resources once, instantiates it with no parent, and
 * returns the requested view component from that one instance. The search includes inactive
 * children. The lazy variants pass the matching Create call to LazyWrapper as a delegate instead
 * of calling it. The big, small and custom views all come from the same shared instance.
 */
using UnityEngine;

public class TutorialCompanionViewFactory
{
    private const string PATH = "TutorialCompanion";

    private GameObject existingPrefab = null;

    public ILazy<TutorialCompanionBigUIView> CreateBigLazy() => new LazyWrapper<TutorialCompanionBigUIView>(() => CreateBig());

    public TutorialCompanionBigUIView CreateBig()
    {
        // Unity's overloaded == also treats a destroyed object as null, so a new copy is made if
        // the earlier one was destroyed.
        if (existingPrefab == null)
        {
            existingPrefab = UnityEngine.Object.Instantiate(
                Resources.Load<GameObject>(PATH),
                null);
        }

        // The true argument includes inactive objects, so the view is found even while hidden.
        return existingPrefab.GetComponentInChildren<TutorialCompanionBigUIView>(true);
    }

    public ILazy<TutorialCompanionSmallUIView> CreateSmallLazy() => new LazyWrapper<TutorialCompanionSmallUIView>(() => CreateSmall());

    public TutorialCompanionSmallUIView CreateSmall()
    {
        if (existingPrefab == null)
        {
            existingPrefab = UnityEngine.Object.Instantiate(
                Resources.Load<GameObject>(PATH),
                null);
        }

        return existingPrefab.GetComponentInChildren<TutorialCompanionSmallUIView>(true);
    }

    public ILazy<TutorialCompanionSmallCustomUIView> CreateSmallCustomLazy() => new LazyWrapper<TutorialCompanionSmallCustomUIView>(() => CreateSmallCustom());

    public TutorialCompanionSmallCustomUIView CreateSmallCustom()
    {
        if (existingPrefab == null)
        {
            existingPrefab = UnityEngine.Object.Instantiate(
                Resources.Load<GameObject>(PATH),
                null);
        }

        return existingPrefab.GetComponentInChildren<TutorialCompanionSmallCustomUIView>(true);
    }
}
