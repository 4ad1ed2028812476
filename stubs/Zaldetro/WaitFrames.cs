// Stands in for the Zaldetro SDK's WaitFrames yield instruction: waits the given number of frames.
namespace Zaldetro.MonoBehaviour
{
    public class WaitFrames : UnityEngine.CustomYieldInstruction
    {
        private int frames;

        public WaitFrames(int frames) => this.frames = frames;

        public override bool keepWaiting => frames-- > 0;
    }
}
