/*
 * Checks PromiseUtil.WaitAll: the combined promise succeeds with the collection of its inputs only
 * after every input has ended, whether it succeeded or failed.
 */
using System.Collections.Generic;
using Nortaria.Promises;
using Xunit;

namespace Game.Tests
{
    public class PromiseUtilTests
    {
        [Fact]
        public void WaitAllSucceedsOnceEverySubpromiseEndsFailuresIncluded()
        {
            var ok = new Promise();
            var failed = new Promise();
            ICollection<Promise> result = null;

            PromiseUtil.WaitAll(ok, failed).WhenSuccess(r => result = r);
            ok.Succeed();
            // One input has ended and the other has not, so the callback has not run yet.
            Assert.Null(result);
            failed.Fail();

            Assert.Equal(2, result.Count);
        }

        [Fact]
        public void WaitAllWithNoSubpromisesSucceedsAtOnce()
        {
            bool done = false;
            // With no inputs, the callback runs during the WhenSuccess call.
            PromiseUtil.WaitAll().WhenSuccess(r => done = true);
            Assert.True(done);
        }
    }
}
