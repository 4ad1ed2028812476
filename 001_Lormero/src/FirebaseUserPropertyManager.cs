/// <summary>
/// Declares an empty class with no fields or methods, so it does nothing.
/// </summary>
public class FirebaseUserPropertyManager {

}
