/// <summary>
/// The app's Firebase services: the sign-in it is connected with and crash reporting.
/// </summary>
public class FirebaseManager
{
    /// <summary>
    /// Whether Firebase's native dependencies were found usable; read by Android builds only.
    /// </summary>
    public static bool DependencyAvailable { get; private set; }

    public FirebaseAuthentication Auth { get; } = new FirebaseAuthentication();
    public FirebaseCrashlytics Crashlytics { get; } = new FirebaseCrashlytics();
}
