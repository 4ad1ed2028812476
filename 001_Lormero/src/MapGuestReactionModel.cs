/*
 * Relays reactions from every guest of one generator through a single OnGuestReaction event,
 * attaching to guests already present and to each new one announced by OnGuestGenerated. When the
 * generator is disposed, it detaches from the guests listed in Guests and from the generator, then
 * raises its own OnDisposed.
 */
using System;

public class MapGuestReactionModel
{
    public event Action<IGuestModel, GuestReaction> OnGuestReaction;
    public event Action OnDisposed;

    private readonly IGuestGeneratorModel generator;

    public MapGuestReactionModel(IGuestGeneratorModel generator)
    {
        this.generator = generator;

        foreach (IGuestModel guest in generator.Guests)
        {
            guest.OnReaction += OnReaction;
        }

        generator.OnGuestGenerated += OnGuestGenerated;
        generator.OnDisposed += OnGeneratorDisposed;
    }

    private void OnGuestGenerated(IGuestModel guest)
    {
        guest.OnReaction += OnReaction;
    }

    private void OnReaction(IGuestModel model, GuestReaction reaction)
    {
        OnGuestReaction?.Invoke(model, reaction);
    }

    private void OnGeneratorDisposed()
    {
        foreach (IGuestModel guest in generator.Guests)
        {
            guest.OnReaction -= OnReaction;
        }

        generator.OnGuestGenerated -= OnGuestGenerated;
        generator.OnDisposed -= OnGeneratorDisposed;
        OnDisposed?.Invoke();
    }
}
