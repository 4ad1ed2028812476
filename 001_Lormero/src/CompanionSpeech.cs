/// <summary>
/// Immutable title and body text pair, set only by its constructor.
/// </summary>
public readonly struct CompanionSpeech
{
    public readonly string Title;
    public readonly string Body;
    public CompanionSpeech(string title, string body)
    {
        Title = title;
        Body = body;
    }
}
