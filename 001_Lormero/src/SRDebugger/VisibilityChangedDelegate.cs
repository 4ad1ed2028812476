/*
 * Callback type carrying the new visibility as a bool.
 */
namespace SRDebugger
{
	public delegate void VisibilityChangedDelegate(bool isVisible);
}
