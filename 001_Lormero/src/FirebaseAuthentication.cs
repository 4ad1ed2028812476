/// <summary>
/// Firebase sign-in: the social platform whose account it is connected with.
/// </summary>
public class FirebaseAuthentication
{
    public SocialPlatform ConnectedPlatform { get; set; }
}
