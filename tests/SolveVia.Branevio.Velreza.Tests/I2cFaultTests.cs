/*
 * Checks that a module which stops answering on the bus is reported as a failed I2C transfer
 * exactly once, and stays failed until acknowledged. The test opens the board and subscribes one
 * shared list to the I2cFailed event of one module of each of the four kinds. It then passes each
 * module through Unplug in turn. Unplug adds a second handler, silences the module through the
 * native call, syncs twice, and checks the status and that each handler saw the module only once.
 * The shared list is cleared for each module, but earlier handlers stay attached, so a module that
 * raised again later would break the next check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class I2cFaultTests : BoardTest
    {
        public I2cFaultTests() : base(3) { }

        /// <summary>
        /// The stand-in driver's switch for a module that stops answering on the bus.
        /// </summary>
        [DllImport("SolveVia.Branevio.Velreza.Native.so")]
        private static extern void stub_set_module_answering(byte board, string kind, byte module, bool answering);

        [Fact]
        public void ModuleThatStopsAnswering_FailsOnceThroughBothEvents_UntilAcknowledged()
        {
            Board.Open();

            var digitalOutput = Board.DigitalOutputModules[0];
            var digitalInput = Board.DigitalInputModules[1];
            var analogOutput = Board.AnalogOutputModules[0];
            var analogInput = Board.AnalogInputModules[1];
            digitalOutput.I2cFailed += _typed.Add;
            digitalInput.I2cFailed += _typed.Add;
            analogOutput.I2cFailed += _typed.Add;
            analogInput.I2cFailed += _typed.Add;

            Unplug(digitalOutput, "digital_output", digitalOutput.Address, () => digitalOutput.I2cStatus, digitalOutput.AcknowledgeI2cFailure);
            Unplug(digitalInput, "digital_input", digitalInput.Address, () => digitalInput.I2cStatus, digitalInput.AcknowledgeI2cFailure);
            Unplug(analogOutput, "analog_output", analogOutput.Address, () => analogOutput.I2cStatus, analogOutput.AcknowledgeI2cFailure);
            Unplug(analogInput, "analog_input", analogInput.Address, () => analogInput.I2cStatus, analogInput.AcknowledgeI2cFailure);
        }

        private readonly List<object> _typed = new();

        private void Unplug(IIOModule module, string kind, byte address, Func<I2cResult> status, Action acknowledge)
        {
            _typed.Clear();
            var raised = new List<IIOModule>();
            // The handler is kept in a local so that the same delegate instance can be removed in
            // the finally block.
            TypedEventHandler<IIOModule> handler = raised.Add;
            module.I2cFailed += handler;
            try
            {
                stub_set_module_answering(Board.Address, kind, address, false);
                // Two syncs run against the silent module while each list must still hold one
                // entry, so the second sync must not raise the failure again while it is
                // unacknowledged.
                Board.Sync();
                Board.Sync();
                Assert.Equal(I2cResult.NotAcknowledged, status());
                Assert.Equal(new object[] { module }, _typed);
                Assert.Equal(new[] { module }, raised);
            }
            finally
            {
                // Answering is restored even if an assertion fails, so later modules and tests on
                // the same board find this module reachable.
                stub_set_module_answering(Board.Address, kind, address, true);
                module.I2cFailed -= handler;
            }
            // No Sync runs between acknowledging and reading the status, so the acknowledgement
            // alone must move it from NotAcknowledged back to Success.
            acknowledge();
            Assert.Equal(I2cResult.Success, status());
        }
    }
}
