/*
 * Exercises the background loop of board 4. One test starts the loop on an open board, waits for
 * three Synced events and checks that no more arrive after Stop. The other shows Start failing on
 * a closed board, and a running loop reporting an error and stopping once its board is closed.
 */
using System;
using System.Threading;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class BackgroundSyncTests : BoardTest
    {
        public BackgroundSyncTests() : base(4) { }

        [Fact]
        public void StartedLoop_SyncsAndRaisesSynced_UntilStopped()
        {
            var sync = Board.BackgroundSync;
            var synced = 0;
            BackgroundSync sender = null;
            using var thrice = new CountdownEvent(3);
            TypedEventHandler<BackgroundSync> handler = s =>
            {
                sender = s;
                // Only the first three calls signal, because signalling a CountdownEvent that is
                // already at zero throws on the loop's thread.
                if (Interlocked.Increment(ref synced) <= 3)
                    thrice.Signal();
            };
            sync.Synced += handler;
            try
            {
                Board.Open();
                sync.Priority = ThreadPriority.AboveNormal;
                Assert.Equal(ThreadPriority.AboveNormal, sync.Priority);

                sync.Start();
                Assert.True(sync.IsRunning);
                Assert.True(thrice.Wait(TimeSpan.FromSeconds(5)));
                sync.Stop();

                Assert.False(sync.IsRunning);
                Assert.Same(sync, sender);
                // Taken after Stop; any Synced raised during the 20 ms wait would change the count
                // and fail the comparison.
                var after = Volatile.Read(ref synced);
                Thread.Sleep(20);
                Assert.Equal(after, Volatile.Read(ref synced));
            }
            finally
            {
                sync.Synced -= handler;
                // Priority is restored because Instances hands every test the same board object.
                sync.Priority = ThreadPriority.Normal;
            }
        }

        [Fact]
        public void LoopWhoseBoardIsClosed_RaisesExceptionThrownAndStops()
        {
            var sync = Board.BackgroundSync;
            Assert.Throws<InvalidOperationException>(sync.Start);

            Exception thrown = null;
            using var raised = new ManualResetEventSlim();
            TypedEventHandler<BackgroundSync, Exception> handler = (s, e) => { thrown = e; raised.Set(); };
            sync.ExceptionThrown += handler;
            try
            {
                Board.Open();
                sync.Start();
                // Closing the board under the running loop makes its next sync fail, which the
                // loop turns into ExceptionThrown before stopping.
                Board.Close();

                Assert.True(raised.Wait(TimeSpan.FromSeconds(5)));
                Assert.IsType<InvalidOperationException>(thrown);
                Assert.Contains("Board 4 is not open", thrown.Message);
                Assert.False(sync.IsRunning);
            }
            finally
            {
                sync.ExceptionThrown -= handler;
            }
        }
    }
}
