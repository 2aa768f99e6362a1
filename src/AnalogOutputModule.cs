/*
 * Wraps one native analog output module and its channels. The module constructor resolves its
 * handle under the parent Velreza, hooks the native I2C-failure callback and builds one Channel
 * for each index the native side reports. Channels subscribe to no callbacks. They read and write
 * raw value and voltage straight through their native handle, while the voltage and raw limits are
 * static and read from the native side.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    public class AnalogOutputModule : IIOModule
    {
        /// <summary>
        /// Created by AnalogOutputModule's constructor, with the channel's index in Channels as its
        /// address.
        /// </summary>
        public class Channel : IIOChannel
        {
            #region Interop
            /// <summary>
            /// Unlike input channels, no callback is subscribed here, so no delegate has to be kept
            /// alive.
            /// </summary>
            internal Channel(AnalogOutputModule module, byte address)
            {
                Module = module;
                // Module.Handle is set before the module builds any channel, so it is valid here.
                Handle = Native.analog_output_get_channel(Module.Handle, address);
                // The native error flag is checked before the handle is stored for later use.
                if (Native.velreza_error())
                    throw Extensions.GetNativeException();
            }
            #endregion
            
            #region Properties
            internal IntPtr Handle { get; }
            
            public AnalogOutputModule Module { get; }
            IIOModule IIOChannel.Module => Module;

            public Byte Address
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_output_channel_get_address(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            
            /// <summary>
            /// Static and fetched without a handle or HandleError, so every channel reads the same
            /// value on each access; note that it is typed float while RawValue is UInt16.
            /// </summary>
            public static float MaximumRawValue => Native.analog_output_channel_get_maximum_raw_value();
            
            public UInt16 RawValue
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_output_channel_get_raw_value(h),
                        
                        //Client pointer
                        Handle
                    );
                
                // The raw code is written as given; no comparison with MaximumRawValue is made on
                // the managed side.
                set =>
                    Extensions.HandleError(
                        //Client pointer target
                        (h, v) => Native.analog_output_channel_set_raw_value(h, v),
                        
                        //Client pointer
                        Handle, 
                        
                        //Value
                        value
                    );
            }
            
            /// <summary>
            /// Limits for Voltage shared by all channels, read from the native side on every access
            /// like MaximumRawValue.
            /// </summary>
            public static float MinimumVoltage => Native.analog_output_channel_get_minimum_voltage();
            public static float MaximumVoltage => Native.analog_output_channel_get_maximum_voltage();
            
            public float Voltage
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_output_channel_get_voltage(h),
                        
                        //Client pointer
                        Handle
                    );
                
                // The float goes to the native call unchanged, and no managed clamp to
                // MinimumVoltage or MaximumVoltage is applied.
                set =>
                    Extensions.HandleError(
                        //Client pointer target
                        (h, v) => Native.analog_output_channel_set_voltage(h, v),
                        
                        //Client pointer
                        Handle,
                        
                        //Value
                        value
                    );
            }
            #endregion
        }

        #region Interop
        /// <summary>
        /// Kept in a field so the delegate behind the native function pointer stays reachable while
        /// the native side may still call it.
        /// </summary>
        PrivateI2cFailedHandler _onI2cFailed;
        
        internal AnalogOutputModule(Velreza header, byte address)
        {
            Header = header;
            Handle =
                Native.velreza_get_analog_output_module(header.Handle, address);
            
            // Native lookups signal failure through the error flag, which is checked before the
            // handle is used to subscribe.
            if (Native.velreza_error())
                throw Extensions.GetNativeException();

            _onI2cFailed = OnI2cFailed;
            IntPtr functionPointer = Marshal.GetFunctionPointerForDelegate(_onI2cFailed);
            Extensions.HandleError(
                (h, hh) => Native.analog_output_subscribe_i2c_failed(h, hh),
                Handle,
                functionPointer
            );

            // With a native count of 2, the loop builds channels for addresses 0 and 1; a count of
            // 0 leaves Channels empty.
            var channels
                = ImmutableArray.CreateBuilder<Channel>(Native.analog_output_get_number_of_channels(Handle));

            for (byte ii = 0; ii < channels.Capacity; ii++)
                channels.Add(new Channel(this, ii));

            // The copied array is fixed, so the set of channels never changes after construction.
            Channels = channels.ToImmutableArray();
        }
        #endregion
        
        #region Properties
        internal IntPtr Handle { get; }

        public IReadOnlyList<Channel> Channels { get; }
        
        public Velreza Header { get; }
        
        public Byte Address
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.analog_output_get_address(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        public I2cResult I2cStatus
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.analog_output_get_i2c_result(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        /// <summary>
        /// Each IIOModule handler is wrapped through its Invoke, and removal succeeds only when the
        /// same handler instance is passed back.
        /// </summary>
        event TypedEventHandler<IIOModule> IIOModule.I2cFailed
        {
            add => I2cFailed += value.Invoke;
            remove => I2cFailed -= value.Invoke;
        }
        
        public event TypedEventHandler<AnalogOutputModule> I2cFailed;
        private void OnI2cFailed()
        {
            I2cFailed?.Invoke(this);
        }
        #endregion
        
        /// <summary>
        /// Only signals the native module; the current state is always read back through I2cStatus.
        /// </summary>
        public void AcknowledgeI2cFailure()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.analog_output_acknowledge_i2c_failure(h),
                
                //Client pointer
                Handle
            );
        }

        private delegate void PrivateI2cFailedHandler();
    }
}
