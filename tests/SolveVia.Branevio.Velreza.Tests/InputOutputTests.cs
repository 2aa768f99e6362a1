/*
 * Exercises read-back and event behaviour of the digital and analog, input and output modules.
 * Output tests only set properties and read them back, without opening the board. Input tests open
 * the board, drive an output module, call Sync and check the input module with the same index,
 * which the assertions expect to mirror that output. Tests that change NumberOfConversions set it
 * back to 1 before returning.
 */
using System.Collections.Generic;
using Xunit;

namespace SolveVia.Branevio.Velreza.Tests
{
    public class InputOutputTests : BoardTest
    {
        public InputOutputTests() : base(1) { }

        [Fact]
        public void DigitalOutputs_ModuleAndChannelStatesAreReadBackInStep()
        {
            var module = Board.DigitalOutputModules[1];

            // 0x0005 has bits 0 and 2 set, so channels 0 and 2 read true and channel 1 false; each
            // bit of State maps to the channel of the same index.
            module.State = 0x0005;
            Assert.True(module.Channels[0].State);
            Assert.False(module.Channels[1].State);
            Assert.True(module.Channels[2].State);

            module.Channels[15].State = true;
            module.Channels[0].State = false;
            // Starting from 0x0005, setting bit 15 gives 0x8005, and clearing bit 0 then gives
            // 0x8004.
            Assert.Equal(0x8004, module.State);

            Assert.Equal(1, module.Address);
            Assert.Equal(15, module.Channels[15].Address);
        }

        [Fact]
        public void DigitalInputs_TakeTheStateOnSync_AndRaiseStateChangedForEachChange()
        {
            Board.Open();
            // The first Sync sets a baseline with channel 0 on before any handler is attached, so
            // the events below come only from the change to 0x0024.
            Board.DigitalOutputModules[0].State = 0x0001;
            Board.Sync();

            var input = Board.DigitalInputModules[0];
            var changed = new List<byte>();
            var moduleChanged = 0;
            foreach (var channel in input.Channels)
                channel.StateChanged += c => changed.Add(c.Address);
            input.StateChanged += _ => moduleChanged++;

            Board.DigitalOutputModules[0].State = 0x0024;
            Board.Sync();

            Assert.Equal(0x0024, input.State);
            Assert.True(input.Channels[5].State);
            Assert.False(input.Channels[0].State);
            // Going from 0x0001 to 0x0024 turns bit 0 off and bits 2 and 5 on, so three channel
            // events arrive in address order, while the module event fires once for the whole
            // change.
            Assert.Equal(new byte[] { 0, 2, 5 }, changed);
            Assert.Equal(1, moduleChanged);
        }

        [Fact]
        public void AnalogOutputs_RawValueAndVoltageAreReadBackWithinTheRange()
        {
            var channel = Board.AnalogOutputModules[0].Channels[3];

            Assert.Equal(4095, AnalogOutputModule.Channel.MaximumRawValue);
            Assert.Equal(0, AnalogOutputModule.Channel.MinimumVoltage);
            Assert.Equal(10, AnalogOutputModule.Channel.MaximumVoltage);

            channel.RawValue = 4095;
            Assert.Equal(4095, channel.RawValue);
            // 4095 is the full-scale raw value, so the voltage reads back as MaximumVoltage.
            Assert.Equal(10, channel.Voltage, 3);

            channel.Voltage = 2.5f;
            // 2.5 V over a 0 to 10 V range on 0 to 4095 gives 1023.75, which is expected as 1024,
            // so the value is rounded rather than truncated; 1024 / 4095 × 10 ≈ 2.5006 still reads
            // back as 2.5 to two decimals.
            Assert.Equal(1024, channel.RawValue);
            Assert.Equal(2.5, channel.Voltage, 2);
        }

        [Fact]
        public void AnalogInputs_ConvertOnSync_AndRaiseTheirEvents()
        {
            Board.Open();
            var input = Board.AnalogInputModules[1];
            var channel = input.Channels[2];
            var completed = 0;
            var changed = 0;
            channel.ConversionCompleted += _ => completed++;
            channel.RawValueChanged += _ => changed++;

            channel.NumberOfConversions = 4;
            Assert.Equal(4, channel.NumberOfConversions);
            // A nonzero conversion count keeps the channel enabled; the last test shows that zero
            // disables it.
            Assert.True(channel.IsEnabled);

            Board.AnalogOutputModules[1].Channels[2].Voltage = 5;
            Board.Sync();

            // The expected window is centred on 32768 with a tolerance of 8 counts.
            Assert.InRange(channel.RawValue, 32760, 32776);
            Assert.Equal(5, channel.Voltage, 2);
            Assert.Equal(0.02, channel.Current, 4);
            Assert.Equal(1, completed);
            Assert.Equal(1, changed);

            channel.NumberOfConversions = 1;
        }

        [Fact]
        public void InputEvents_FireForWhatChanged_AndNotForWhatDidNot()
        {
            Board.Open();
            var digital = Board.DigitalInputModules[1];
            var analog = Board.AnalogInputModules[0];
            Board.DigitalOutputModules[1].State = 0x0100;
            Board.AnalogOutputModules[0].Channels[0].RawValue = 100;
            Board.AnalogOutputModules[0].Channels[1].RawValue = 200;
            // Zero conversions disables channel 1, so after the next Sync it must raise neither
            // event.
            analog.Channels[1].NumberOfConversions = 0;
            Board.Sync();

            var digitalEvents = 0;
            var completed = new List<byte>();
            var changed = new List<byte>();
            foreach (var channel in digital.Channels)
                channel.StateChanged += _ => digitalEvents++;
            digital.StateChanged += _ => digitalEvents++;
            foreach (var channel in analog.Channels)
            {
                channel.ConversionCompleted += c => completed.Add(c.Address);
                channel.RawValueChanged += c => changed.Add(c.Address);
            }

            // Both the channel 0 and channel 1 sources change, but channel 1 is disabled, so only
            // channel 0 raises RawValueChanged. ConversionCompleted still fires for every enabled
            // channel (0, 2 and 3), even where the value did not change.
            Board.AnalogOutputModules[0].Channels[0].RawValue = 300;
            Board.AnalogOutputModules[0].Channels[1].RawValue = 400;
            Board.Sync();

            // The digital output feeding this input still holds 0x0100 from the first Sync, so
            // neither channel nor module events fire.
            Assert.Equal(0, digitalEvents);
            Assert.False(analog.Channels[1].IsEnabled);
            Assert.Equal(new byte[] { 0, 2, 3 }, completed);
            Assert.Equal(new byte[] { 0 }, changed);

            analog.Channels[1].NumberOfConversions = 1;
        }
    }
}
