/*
 * Checks that AdCooldown, running on a CoroutineRunner driven by PlayerLoop.Step, grants two
 * retries, refuses the third while its cooldown runs, and then ends the cooldown exactly once and
 * allows retries again.
 */
using Lormero.Ads.Core;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    [Collection("engine")]
    public class AdCooldownTests
    {
        [Fact]
        public void RetriesRunOutThenTheCooldownGivesThemBack()
        {
            PlayerLoop.Reset();
            var runner = new GameObject("runner").AddComponent<CoroutineRunner>();
            var cooldown = new AdCooldown(runner, 2, 10);
            var expired = 0;
            cooldown.OnCooldownExpired += () => expired++;

            Assert.True(cooldown.Retry());
            Assert.True(cooldown.Retry());
            Assert.False(cooldown.Retry());
            PlayerLoop.Step(0.1f);
            Assert.True(cooldown.IsCooldownActive);

            // These 110 frames of 0.1 seconds, plus the one above, make 11.1 seconds of game time,
            // enough for the cooldown to end and raise OnCooldownExpired once.
            for (int i = 0; i < 110; i++)
            {
                PlayerLoop.Step(0.1f);
            }

            Assert.False(cooldown.IsCooldownActive);
            Assert.Equal(1, expired);
            Assert.True(cooldown.Retry());
        }
    }
}
