/*
 * PIN keypad contract: shows entry for a required PIN given as a list of ints, with a message and
 * completion callback, and reports whether the keypad is showing.
 */
using System.Collections.Generic;

namespace SRDebugger.Services
{
    public interface IPinEntryService
    {
        bool IsShowingKeypad { get; }
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool allowCancel = true);
        
        /// <summary>
        /// Overload with blockInput; its attribute marks it obsolete and says blockInput is
        /// ignored, and allowCancel has no default here.
        /// </summary>
        [System.Obsolete("blockInput param is deprecated (and ignored), please use overload without it.")]
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool blockInput, bool allowCancel);
    }
}
