/// <summary>
/// Social profile with an id, a display name and a user picture.
/// </summary>
public interface ISocialProfile {
    string Id { get; }

    string Name { get; }

    IUserPicture Picture { get; }
}
