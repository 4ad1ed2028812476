// Stands in for Google Play Core's PlayAsyncOperation (Google.Play.Common): an operation that is finished when made,
// usable as a coroutine yield instruction.
using System;

namespace Google.Play.Common
{
    public struct VoidResult { }

    public class PlayAsyncOperation<TResult, TError> : UnityEngine.CustomYieldInstruction
    {
        private readonly TResult result;

        private readonly bool successful;

        public TError Error { get; }

        public override bool keepWaiting => false;

        internal PlayAsyncOperation(TResult result, TError error, bool successful)
        {
            this.result = result;
            Error = error;
            this.successful = successful;
        }

        public TResult GetResult()
        {
            if (!this.successful)
            {
                throw new InvalidOperationException("GetResult called on a failed operation: " + Error);
            }
            return result;
        }
    }
}
