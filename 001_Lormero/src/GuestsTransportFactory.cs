/*
 * Builds a guest-transport unit from a pooled GuestsTransportView, a GuestsTransportModel that
 * runs its coroutines on that view, and a GuestsTransportController that joins both with the
 * disembark range and sound effects. The prefab is loaded from Resources, and the named pool is
 * fetched or created when the factory is constructed.
 */
using UnityEngine;
using Lormero.Utils;

public class GuestsTransportFactory
{
	private const string VIEW_POOL = "GuestsTransportViewPool";
	private const string VIEW_PATH = "GuestsTransportView";

	public static GuestsTransportFactory instance;

	public static GuestsTransportFactory Instance => instance ?? new GuestsTransportFactory();

	private readonly ObjectPool guestPool;
	private readonly GuestsTransportView prefab;

	public GuestsTransportFactory()
	{
		prefab = Resources.Load<GuestsTransportView>(VIEW_PATH);
		guestPool = ObjectPoolManager.Instance.GetOrCreatePool(VIEW_POOL, prefab);
	}

	public GuestsTransportController Create(int guestCount, IGuestGeneratorModel generator, Range<Vector3> disembarkRange, ISoundEffectsModel soundEffects)
	{
		var view = CreateView();
		var model = CreateModel(guestCount, view, generator);
		return new GuestsTransportController(view, model, disembarkRange, soundEffects);
	}

	private GuestsTransportView CreateView()
	{
		var view = guestPool.GetElement<GuestsTransportView>();
		// A pooled view may still carry the parent and position from its last use, so both are
		// reset before it is shown.
		view.transform.SetParent(null, false);
		view.transform.position = Vector3.zero;
		view.SetActive(true);
		return view;
	}

	private GuestsTransportModel CreateModel(int guestCount, ICoroutineRunner runner, IGuestGeneratorModel generator)
	{
		return new GuestsTransportModel(guestCount, runner, generator, RandomProvider.Instance);
	}
}
