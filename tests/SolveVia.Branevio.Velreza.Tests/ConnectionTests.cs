/*
 * Works on board 0: opens it, syncs, and checks the reported information and the settings. The
 * base class closes the board after each test.
 */
using System;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class ConnectionTests : BoardTest
    {
        public ConnectionTests() : base(0) { }

        [Fact]
        public void OpenSyncClose_ExchangesOutputsAndInputsWhileOpen()
        {
            Assert.False(Board.IsOpen);
            Board.Open();
            Assert.True(Board.IsOpen);

            // Set before the sync so that it goes out in that exchange. The input module of the
            // same index reads back the same word, and the one sync adds exactly one I2C
            // iteration.
            Board.DigitalOutputModules[1].State = 0x8001;
            var iterations = Board.NumberOfI2cIterations;
            Board.Sync();

            Assert.Equal(0x8001, Board.DigitalInputModules[1].State);
            Assert.Equal(iterations + 1, Board.NumberOfI2cIterations);

            Board.Close();
            Assert.False(Board.IsOpen);
        }

        [Fact]
        public void BoardInformation_IsReported_AndSettingsAreReadBack()
        {
            Board.Open();
            Board.Sync();

            Assert.Equal(new Version(1, 2), Board.FirmwareVersion);
            Assert.Equal(new Version(2, 0), Board.HardwareVersion);
            Assert.Equal(1, Board.UsbInterval);
            Assert.InRange(Board.I2cIterationTime, 0, 10000);
            Assert.True(Board.NumberOfI2cIterations > 0);

            Board.NumberOfUsbFramesToSync = 5;
            Board.I2cOutputSettlingTime = 7;
            Assert.Equal(5, Board.NumberOfUsbFramesToSync);
            Assert.Equal(7, Board.I2cOutputSettlingTime);

            // The settings go back to 1 and 0 so that later tests on board 0 start from them.
            Board.NumberOfUsbFramesToSync = 1;
            Board.I2cOutputSettlingTime = 0;
        }
    }
}
