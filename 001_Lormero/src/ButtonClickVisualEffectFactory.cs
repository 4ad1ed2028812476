/*
 * Lazily creates one shared pool of button click effects from a Resources prefab and hands out its
 * elements.
 */
using Lormero.Utils;
using UnityEngine;

/// <summary>
/// Pooled click effects for buttons.
/// </summary>
public class ButtonClickVisualEffectFactory
{
    private const string PATH = "ButtonClickVisualEffect";
    private const string POOL = "ButtonClickVisualEffectPool";

    private static ButtonClickVisualEffectFactory _instance;

    public static ButtonClickVisualEffectFactory Instance => _instance ?? (_instance = new ButtonClickVisualEffectFactory());

    private readonly ObjectPool pool;

    public ButtonClickVisualEffectFactory()
    {
        // The pool starts empty with initial size 0. It is created on first use of Instance and
        // shared by all later callers.
        pool = ObjectPoolManager.Instance.GetOrCreatePool(POOL, Resources.Load<ButtonClickVisualEffect>(PATH), 0);
    }

    public ButtonClickVisualEffect GetElement()
    {
        return pool.GetElement<ButtonClickVisualEffect>();
    }
}
