/// <summary>
/// Holds only an Initialize method whose body is empty, so calling it does nothing.
/// </summary>
public class GAManager {
    public void Initialize() {
    }
}
