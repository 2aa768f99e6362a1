using System;

namespace SolveVia.Branevio.Velreza.Tests
{
    /// <summary>
    /// Each test class works on a board of its own, so classes can run side by side; after each
    /// test the board's loop is stopped and the board closed, as the shared instances require.
    /// </summary>
    public abstract class BoardTest : IDisposable
    {
        protected BoardTest(byte address) => Board = Velreza.Instances[address];

        protected Velreza Board { get; }

        public void Dispose()
        {
            Board.BackgroundSync.Stop();
            if (Board.IsOpen)
                Board.Close();
        }
    }
}
