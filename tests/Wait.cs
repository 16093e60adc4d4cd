/*
 * Polls a condition every 50 ms on the calling thread until it holds.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace IXVEVO.ZENLELIX.Tests
{
    static class Wait
    {
        /// <summary>Waits up to 45 s for the condition.</summary>
        public static void Until(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Checked only after each false result, so a condition that turns true after 45 s
                // still returns; a failed assertion throws, ending the wait.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(45), "never: " + what);
                Thread.Sleep(50);
            }
        }
    }
}
