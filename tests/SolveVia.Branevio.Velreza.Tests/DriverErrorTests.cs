/*
 * Uses board 5, which is never opened, to check how driver failures surface as .NET exceptions
 * that carry the driver's message.
 */
using System;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class DriverErrorTests : BoardTest
    {
        public DriverErrorTests() : base(5) { }

        [Fact]
        public void SyncOfAClosedBoard_ThrowsTheDriversExceptionWithItsMessage()
        {
            var exception = Assert.Throws<InvalidOperationException>(Board.Sync);
            Assert.Equal("Board 5 is not open", exception.Message);
            Assert.False(Board.IsOpen);
        }

        [Fact]
        public void AnalogOutputOutOfRange_ThrowsArgumentOutOfRange_AndKeepsTheValue()
        {
            var channel = Board.AnalogOutputModules[1].Channels[0];
            channel.RawValue = 1000;

            var exception = Assert.Throws<ArgumentOutOfRangeException>(() => channel.RawValue = 4096);
            Assert.Contains("Raw value 4096 of analog output 1.0 on board 5", exception.Message);
            Assert.Throws<ArgumentOutOfRangeException>(() => channel.Voltage = 10.5f);
            Assert.Throws<ArgumentOutOfRangeException>(() => channel.Voltage = -0.1f);

            // A rejected write leaves the channel as it was, so the 1000 set earlier still reads
            // back after three failed writes.
            Assert.Equal(1000, channel.RawValue);
        }
    }
}
