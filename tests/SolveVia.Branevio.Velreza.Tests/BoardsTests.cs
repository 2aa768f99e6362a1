/*
 * Checks the board list without opening any board. It expects eight boards at addresses 0 to 7,
 * each with two modules of every kind, 16 channels on digital modules and 4 on analog ones.
 */
using System.Linq;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class BoardsTests
    {
        [Fact]
        public void Instances_ListTheEightBoardsWithModulesAndChannelsSizedByTheDriver()
        {
            Assert.Equal(Enumerable.Range(0, 8), Velreza.Instances.Select(b => (int)b.Address));

            foreach (var board in Velreza.Instances)
            {
                Assert.Equal(2, board.DigitalOutputModules.Count);
                Assert.Equal(2, board.DigitalInputModules.Count);
                Assert.Equal(2, board.AnalogOutputModules.Count);
                Assert.Equal(2, board.AnalogInputModules.Count);

                Assert.All(board.DigitalOutputModules, m => Assert.Equal(16, m.Channels.Count));
                Assert.All(board.DigitalInputModules, m => Assert.Equal(16, m.Channels.Count));
                Assert.All(board.AnalogOutputModules, m => Assert.Equal(4, m.Channels.Count));
                Assert.All(board.AnalogInputModules, m => Assert.Equal(4, m.Channels.Count));
            }

            // Spot-checks one module's back references: its Header is the board, and every
            // channel's Module, reached through IIOChannel, is the module itself.
            var input = Velreza.Instances[7].AnalogInputModules[1];
            Assert.Same(Velreza.Instances[7], input.Header);
            Assert.Equal(1, input.Address);
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, input.Channels.Select(c => c.Address));
            Assert.All(input.Channels, c => Assert.Same(input, ((IIOChannel)c).Module));
        }
    }
}
