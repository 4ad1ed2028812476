// Stands in for the Fingers gesture library (DigitalRubyShared) types the tree's delegates name; the game uses no
// member of them, and no touch input arrives headless.
namespace DigitalRubyShared
{
    public class GestureRecognizer { }

    public struct GestureTouch { }
}
