/*
 * Drives one lazily created earned-item view. While the show animation runs, the view cannot be
 * closed, and closing it raises ShowComplete so the next item can play.
 */
using System;

public class EarnedItemController : IEarnedItemController, IDisposable
{
	protected readonly Lazy<IEarnedItemView> view;

	public bool IsAnimating { get; private set; }
	public event Action ShowComplete;

	public EarnedItemController(Lazy<IEarnedItemView> view)
	{
		this.view = view;
	}

	public void Show(IEarnableItem item)
	{

		// Checked before Value is read, so the listeners are attached once, on the Show that
		// creates the view.
		if (!view.IsValueCreated)
			AddViewListeners();

		view.Value.CanClose = false;
		IsAnimating = true;
		view.Value.Show(item);
	}

	protected void AddViewListeners()
	{
		view.Value.OnAnimationComplete += OnAnimationComplete;
		view.Value.OnClose += OnClose;
	}

	private void OnAnimationComplete()
	{
		IsAnimating = false;
		view.Value.CanClose = true;
	}

	private void OnClose() => ShowComplete();

	private void RemoveViewListeners()
	{
		view.Value.OnAnimationComplete -= OnAnimationComplete;
		view.Value.OnClose -= OnClose;
	}

	public void Dispose()
	{
		if (view.IsValueCreated)
			RemoveViewListeners();
	}
}
