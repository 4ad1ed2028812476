using System;

/// <summary>
/// The signed-in player: once the platform sign-in succeeds, Firebase signs in under the platform
/// user id and that id's cloud save becomes available.
/// </summary>
public class User
{
    public event Action<AuthState> OnFirebaseAuthStateChange;

    public AuthHandler AuthHandler { get; } = new AuthHandler();
    public CloudPersistence CloudPersistence { get; private set; }
    public AuthState FirebaseAuthState { get; private set; }

    public void SignIn()
    {
        AuthHandler.PlatformAuth.Authenticate(HandlePlatformAuthenticated);
    }

    private async void HandlePlatformAuthenticated(bool authenticated)
    {
        if (!authenticated)
        {
            return;
        }

        SetFirebaseAuthState(AuthState.Connecting);
        string userId = AuthHandler.PlatformAuth.UserId;
        Persistence.UpdateLastUsedUserId(userId);
        CloudPersistence = new CloudPersistence(userId);
        // The cached cloud save is read before Connected is raised, as listeners fetch it at once.
        await CloudPersistence.Initialize();
        SetFirebaseAuthState(AuthState.Connected);
    }

    private void SetFirebaseAuthState(AuthState state)
    {
        FirebaseAuthState = state;
        OnFirebaseAuthStateChange?.Invoke(state);
    }
}
