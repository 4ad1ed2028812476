// Stands in for the SRDebugger types the tree's SRDebugger interfaces name but does not declare.
namespace SRDebugger
{
    public enum PinAlignment { TopLeft, TopRight, BottomLeft, BottomRight, CenterLeft, CenterRight, TopCenter, BottomCenter }
}

namespace SRDebugger.Services
{
    public delegate void PinEntryCompleteCallback(bool validPinEntered);

    public interface IConsoleService { }

    public class BugReport { }
}
