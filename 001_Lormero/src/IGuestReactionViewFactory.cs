/// <summary>
/// Creates guest reaction views.
/// </summary>
public interface IGuestReactionViewFactory
{
    GuestReactionView Create();
}
