/*
 * Shows a clickable badge while the entrance model reports a bottleneck and hides it when the
 * bottleneck ends; clicking the badge calls the model's Interact. The badge view is lazy and is
 * created only when a bottleneck first starts. Its click listener is attached exactly once, either
 * here if the view already exists or at that first creation.
 */
using System;

public class EntranceBottleneckBadgeUIController
{
    private readonly IMapEntranceModel model;
    private readonly Lazy<EntranceBottleneckBadgeUIView> view;

    public EntranceBottleneckBadgeUIController(IMapEntranceModel model, Lazy<EntranceBottleneckBadgeUIView> view)
    {
        this.model = model;
        this.view = view;

        this.model.OnBottleneckDetected += BottleneckStart;
        this.model.OnBottleneckEnded += BottleneckEnd;
        if (view.IsValueCreated)
        {
            AddViewListeners();
        }

        // Hides a badge that already exists, without forcing the lazy view to be created just to
        // hide it.
        BottleneckEnd();
    }

    private void BottleneckStart()
    {
        InitializeView();
        view.Value.Enable();
    }

    private void BottleneckEnd()
    {
        if (view.IsValueCreated)
        {
            view.Value.Disable();
        }
    }

    private void OpenEntranceUI()
    {
        model.Interact();
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }

        AddViewListeners();
    }

    private void AddViewListeners()
    {
        view.Value.OnClick += OpenEntranceUI;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClick -= OpenEntranceUI;
        }
    }

    public void Dispose()
    {
        model.OnBottleneckDetected -= BottleneckStart;
        model.OnBottleneckEnded -= BottleneckEnd;

        RemoveViewListeners();
    }
}
