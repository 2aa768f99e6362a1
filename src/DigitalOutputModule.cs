/*
 * Wraps a native digital output module and its channels. The constructor gets the module handle
 * for an address on a Velreza header, registers a managed callback for I2C failures, and builds
 * one Channel per native channel. Each property read or write goes to a native call through
 * Extensions.HandleError, which turns a native error into an exception. Native I2C failures arrive
 * through the callback and are raised again as the I2cFailed event, which can also be subscribed
 * to through IIOModule.
 */
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    public class DigitalOutputModule : IIOModule
    {
        private delegate void PrivateI2cFailedHandler();

        /// <summary>
        /// Held in a field so the delegate stays reachable while native code keeps the function
        /// pointer made from it; if the delegate were collected, that pointer would point at
        /// nothing.
        /// </summary>
        private PrivateI2cFailedHandler _onI2cFailed;

        internal DigitalOutputModule(Velreza header, byte address)
        {
            Header = header;

            Handle = Native.velreza_get_digital_output_module(header.Handle, address);

            // The error flag is checked right after the lookup, before the handle is used for the
            // subscription or the channel lookups.
            if (Native.velreza_error())
                throw Extensions.GetNativeException();

            _onI2cFailed = OnI2cFailed;

            var onI2cFailedFunction = Marshal.GetFunctionPointerForDelegate(_onI2cFailed);

            Extensions.HandleError(
                (h, hh) => Native.digital_output_subscribe_i2c_failed(h, hh),
                Handle,
                onI2cFailedFunction);

            var channels = ImmutableArray<Channel>.Empty.ToBuilder();

            // Capacity is also the loop bound, so a native count of 4 creates channels with
            // addresses 0 to 3.
            channels.Capacity = Native.digital_output_get_number_of_channels(Handle);

            for (var i = 0; i < channels.Capacity; i++)
                channels.Add(new Channel(this, (byte)i));

            Channels = channels.ToImmutableArray();
        }

        internal IntPtr Handle { get; }

        public IReadOnlyList<Channel> Channels { get; }

        public ushort State
        {
            get => Extensions.HandleError(Native.digital_output_get_state, Handle);

            set => Extensions.HandleError(Native.digital_output_set_state, Handle, value);
        }

        event TypedEventHandler<IIOModule> IIOModule.I2cFailed
        {
            // value.Invoke makes a new delegate on each call, but delegates compare by target and
            // method, so remove finds the one that add stored.
            add { I2cFailed += value.Invoke; }
            remove { I2cFailed -= value.Invoke; }
        }

        public Velreza Header { get; }

        public byte Address => Extensions.HandleError(Native.digital_output_get_address, Handle);

        public I2cResult I2cStatus => Extensions.HandleError(Native.digital_output_get_i2c_result, Handle);

        public event TypedEventHandler<DigitalOutputModule> I2cFailed;

        /// <summary>
        /// Runs when the native callback fires; does nothing if no handler is subscribed.
        /// </summary>
        private void OnI2cFailed() => I2cFailed?.Invoke(this);

        public void AcknowledgeI2cFailure() => Extensions.HandleError(Native.digital_output_acknowledge_i2c_failure, Handle);

        public class Channel : IIOChannel
        {
            internal Channel(DigitalOutputModule module, byte address)
            {
                Module = module;

                Handle = Native.digital_output_get_channel(Module.Handle, address);

                if (Native.velreza_error())
                    throw Extensions.GetNativeException();
            }

            internal IntPtr Handle { get; }

            public DigitalOutputModule Module { get; }

            IIOModule IIOChannel.Module => Module;

            public byte Address => Extensions.HandleError(
                Native.digital_output_channel_get_address,
                Handle);

            public bool State
            {
                get => Extensions.HandleError(Native.digital_output_channel_get_state, Handle);

                set => Extensions.HandleError(Native.digital_output_channel_set_state, Handle, value);
            }
        }
    }
}
