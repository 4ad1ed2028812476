/// <summary>
/// Base for map entities: it places the model at the view's position, forwards view clicks to
/// model.Interact, and disposes itself when the model reports disposal. Dispose is virtual, so the
/// model's OnDisposed event runs a derived class's override too.
/// </summary>
public abstract class MapEntityController<TModel, TView> : System.IDisposable where TModel : IInteractableEntity where TView : MapEntityView
{
	protected readonly TModel model;
	protected readonly TView view;
	private readonly ISoundEffectsModel audioModel;

	public MapEntityController(TModel model, TView view, ISoundEffectsModel audioModel)
	{
		this.model = model;
		this.view = view;
		this.audioModel = audioModel;

		// The model's position is taken from the view once, at construction.
		this.model.SetPosition(this.view.Position);

		AddListeners();
	}

	private void AddListeners()
	{
		model.OnDisposed += Dispose;
		view.OnClick += HandleViewInteraction;
	}

	private void RemoveListeners()
	{
		model.OnDisposed -= Dispose;
		view.OnClick -= HandleViewInteraction;
	}

	private void HandleViewInteraction()
	{
		model.Interact();
	}

	public virtual void Dispose()
	{
		RemoveListeners();
		// Guarded because view disposal is skipped if the view is null.
		if (view != null)
			view.Dispose();
	}
}
